/// <summary>
/// A buyable item whose owned count is saved under "Quantity" plus its entityID, e.g.
/// QuantityThemeBlack; it counts as unlocked above zero, and each purchase adds one.
/// </summary>
public class GameEntity : GameClass {
	public EntityID entityID;
	public double maxQuantity;

	public EntityID GetEntityID() {
		return entityID;
	}

	public int GetQuantity() {
		return GetSaveManager().GetSaveInt("Quantity" + entityID);
	}

	public virtual double GetMaxQuantity() {
		return maxQuantity;
	}

	public virtual bool IsUnlocked() {
		return GetQuantity() > 0;
	}

	public virtual string GetSecondaryText() {
		return "";
	}

	public virtual void PurchaseOrUnlockSuccessful() {
		GetSaveManager().SetSaveInt("Quantity" + entityID, GetQuantity() + 1);
	}
}
