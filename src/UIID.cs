/// <summary>
/// Tags each UIPanel; UIManager.FindUI looks panels up by this value.
/// </summary>
public enum UIID {
	UITower,
	UICombat,
	UIReinforcements,
	UIOptions,
	UIShop,
	UIBuySkin,
	UIGreatHall
}
