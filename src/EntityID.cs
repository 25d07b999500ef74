/// <summary>
/// Member names form save keys and a theme's int value is saved, so order matters.
/// </summary>
public enum EntityID {
	ThemeDefault,
	ThemeBlack,
	CreatureSkin1,
	Floor,
	FloorMortar1,
	FloorObservatory1,
	FloorBuildAbove,
	FloorGreatHall1,
	FloorCombat,
	FloorReinforcement,
	ShopApocalypse,
	ShopSoul,
	EventPanel
}
