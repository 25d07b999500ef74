/*
 * Holds the tower's floors and which one is shown, switches to the combat or reinforcement floor
 * and back, and sets every listed floor's wall sprites from the active theme.
 */
using UnityEngine;

public class TowerManager : Manager {
	public FloorEntity[] floors;
	public FloorEntity activeFloor;
	public FloorEntity combatFloor;
	public FloorEntity reinforcementFloor;

	/// <summary>
	/// Only one floor is remembered: combat, then reinforcement, then returning lands on the combat
	/// floor.
	/// </summary>
	private FloorEntity lastFloor;

	public FloorEntity GetActiveFloor() {
		return activeFloor;
	}

	public void SetCombatFloor() {
		lastFloor = activeFloor;
		activeFloor = combatFloor;
	}

	public void SetReenforcementFloor() {
		lastFloor = activeFloor;
		activeFloor = reinforcementFloor;
	}

	public void ReturnToLastFloorAfterCombat() {
		activeFloor = lastFloor;
	}

	public void UpdateTowerTiles() {
		for (int i = 0; i < floors.Length; i++) {
			floors[i].leftWall.sprite = GetWallSprite(floors[i], true);
			floors[i].rightWall.sprite = GetWallSprite(floors[i], false);
		}
	}

	/// <summary>
	/// Floors below ground (height under 0) get a wall by depth, the others by floor type and size.
	/// </summary>
	private Sprite GetWallSprite(FloorEntity floor, bool left) {
		float height = floor.transform.position.y;
		// Height 0 counts as above ground, so Floor0 gets a normal wall and Floor-10 a dirt wall.
		if (height < 0) {
			return GetTileManager().GetActiveTheme().GetBelowWallSprite(height, left);
		}
		return GetTileManager().GetActiveTheme().GetUpperWallSprite(floor.GetEntityID(), floor.size, left);
	}
}
