/// <summary>
/// A Unity UI button that adds nothing; the scene's buttons are this type.
/// </summary>
public class GameButton : UnityEngine.UI.Button {
}
