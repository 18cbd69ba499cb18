/*
 * BattleManager subclass that declares no members of its own.
 */
using UnityEngine;

namespace Quanenex
{
    public class ChallangeBattleManager : BattleManager
    {

    }
}
