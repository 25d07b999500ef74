/// <summary>
/// A UIPanel subclass that adds nothing to it.
/// </summary>
public class UIFloorPanel : UIPanel
{
}
