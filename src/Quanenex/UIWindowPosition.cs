namespace Quanenex
{
	/// <summary>
	/// Ten positions run from GamePlay = 0 to FightPVP = 9.
	/// </summary>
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
