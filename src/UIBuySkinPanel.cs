/*
 * Toggles which button shows by unlock state, labels the skin Active or Inactive, and flips the
 * skin's equipped state on the equip press.
 */
using UnityEngine;

public class UIBuySkinPanel : UIPanel
{
	public GameButton equipButton;
	public UnityEngine.UI.Text equipText;

	public UIBuySkinPanel()
	{

	}

	public override void UpdatePanel()
	{
		base.UpdatePanel();
		
		if (GetGameEntity().IsUnlocked())
		{
			equipButton.gameObject.SetActive(true);
			mainButton.gameObject.SetActive(false);
		}
		else
		{
			equipButton.gameObject.SetActive(false);
			mainButton.gameObject.SetActive(true);
		}
		
		
		if (GetCreatureSkin().IsEquipped()) equipText.text = "Active";
		else equipText.text = "Inactive";
	}
	
	
	public CreatureSkinEntity GetCreatureSkin(){
	    // Throws InvalidCastException unless the panel's entity is a RewardGameEntity wrapping a
	    // CreatureSkinEntity.
	    return ((CreatureSkinEntity)GetRewardGameEntity().gameEntity);
	}

	public RewardGameEntity GetRewardGameEntity(){
	    return ((RewardGameEntity)GetGameEntity());
	}
	
	public void PressEquipButton(){
	    GetCreatureSkin().ToggleEquip();
	    // Redraws so the label shows the toggled state.
	    UpdatePanel();
	}
}
