/// <summary>
/// Equipped state is a saved 1 or 0 under "SkinEquipped" plus entityID; toggling flips it.
/// </summary>
public class CreatureSkinEntity : GameEntity {
	public bool IsEquipped() {
		return GetSaveManager().GetSaveInt("SkinEquipped" + entityID) == 1;
	}

	public void ToggleEquip() {
		GetSaveManager().SetSaveInt("SkinEquipped" + entityID, IsEquipped() ? 0 : 1);
	}
}
