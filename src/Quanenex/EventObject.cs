/*
 * Empty component that derives from BaseClass and adds no members of its own.
 */
using UnityEngine;

namespace Quanenex
{
    public class EventObject : BaseClass
    {
	}
}
