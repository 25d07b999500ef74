public class RewardGameEntity : GameEntity {
	/// <summary>
	/// The entity that the reward holds.
	/// </summary>
	public GameEntity gameEntity;
}
