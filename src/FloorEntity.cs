using UnityEngine;

/// <summary>
/// A floor of the tower; its height is transform.position.y.
/// </summary>
public class FloorEntity : GameEntity {
	/// <summary>
	/// 4, 5 or 6 wide.
	/// </summary>
	public int size;
	public SpriteRenderer leftWall;
	public SpriteRenderer rightWall;
}
