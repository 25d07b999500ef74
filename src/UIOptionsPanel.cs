/*
 * Sets its label to "Swipes: On" or "Swipes: Off" from the first SwipeManager's current setting.
 */
using DigitalRubyShared;
using UnityEngine.UI;

public class UIOptionsPanel : UIPanel
{
	public Text swipesText;

	public override void UpdatePanel()
	{
		base.UpdatePanel();

		if (FindObjectOfType<SwipeManager>().IsSwipesOn()) swipesText.text = "Swipes: On";
		else swipesText.text = "Swipes: Off";
	}
}
