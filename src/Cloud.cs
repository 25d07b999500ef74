using UnityEngine;

public class Cloud : GameClass {
	public SpriteRenderer spriteRenderer;
	public float width;

	public void UpdateClouds() {
		Sprite[] cloudTypes = GetTileManager().GetActiveTheme().cloudTypes;
		spriteRenderer.sprite = cloudTypes[Random.Range(0, cloudTypes.Length)];
	}

	/// <summary>
	/// Places the cloud at a random x within the width of sky.
	/// </summary>
	public void Initialize() {
		transform.position = new Vector3 { x = Random.Range(0f, width), y = transform.position.y };
	}
}
