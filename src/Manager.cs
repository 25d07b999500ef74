/// <summary>
/// Base for managers: the private Start calls the virtual InitializeManager; the slot list is empty
/// unless overridden.
/// </summary>
public class Manager : GameClass {
	private void Start() {
		InitializeManager();
	}

	public virtual void InitializeManager() {
	}

	public virtual GameEntity[] GetEntityListBySlotID(int slotNumber) {
		return new GameEntity[0];
	}
}
