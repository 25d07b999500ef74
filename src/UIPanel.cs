using UnityEngine;

public class UIPanel : GameClass
{
	public UIID uiID;
	public GameEntity gameEntity;
	public GameButton mainButton;

	public UIID GetUIUD()
	{
		return uiID;
	}

	public GameEntity GetGameEntity()
	{
		return gameEntity;
	}

	public virtual void UpdatePanel()
	{

	}

	/// <summary>
	/// Wired to mainButton. There is no currency in these files, so only the max quantity limits a purchase.
	/// </summary>
	public void PressMainButton()
	{
		if (GetGameEntity().GetQuantity() < GetGameEntity().GetMaxQuantity())
		{
			GetGameEntity().PurchaseOrUnlockSuccessful();
		}
		UpdatePanel();
	}
}
