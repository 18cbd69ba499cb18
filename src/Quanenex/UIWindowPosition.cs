/*
 * Ten window targets, GamePlay 0 through FightPVP 9, in declaration order.
 */
namespace Quanenex
{
	public enum UIWindowPosition {
		GamePlay,
		Shop,
		Setting,
		Chapter,
		PVP,
		Inventory,
		DetailCharacter,
		ChestReward,
		Fight,
		FightPVP,
	}
}
