/*
 * Subclasses BattleManager without adding or overriding any member.
 */
using UnityEngine;
namespace Quanenex{
	public class TutorialBattleManager : BattleManager
	{
	}
}
