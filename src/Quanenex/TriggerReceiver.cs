/*
 * Relays each 2D trigger enter and exit on this object's collider to the matching method of
 * Behaviour. Behaviour has to be assigned before any trigger fires.
 */
using UnityEngine;

namespace Quanenex
{
    // Forwards trigger events to the assigned behaviour
    // ---------------------------------------------------------------------------------------------------- //
    public class TriggerReceiver : BaseClass
    {
        public BasicBehaviour Behaviour;

        public void OnTriggerEnter2D(Collider2D collision)
        {
            Behaviour.DoTriggerEnter(collision);
        }

        public void OnTriggerExit2D(Collider2D collision)
        {
            Behaviour.DoTriggerExit(collision);
        }
    }
}
