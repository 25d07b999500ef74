public class Requirement : GameClass {
	public GameEntity[] requiredEntities;

	/// <summary>
	/// True when every required entity is unlocked.
	/// </summary>
	public bool CheckRequirements() {
		for (int i = 0; i < requiredEntities.Length; i++) {
			if (!requiredEntities[i].IsUnlocked()) {
				return false;
			}
		}
		return true;
	}
}
