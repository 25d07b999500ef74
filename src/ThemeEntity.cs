/*
 * Purchasable theme that bundles the sprites, door animators and tile-set name used to reskin the
 * tower and scenery. Buying or unlocking one makes it the active theme through the tile manager,
 * which then reads themeTiles and these sprites. The default theme always counts as unlocked;
 * other themes count as unlocked once their quantity is above zero. Wall lookups choose a sprite
 * by floor type, wall size, side and depth.
 */
using UnityEngine;

public class ThemeEntity : BonusEntityMultiple {
	/// <summary>
	/// Suffix that TileManager.SetTiles appends to resource prefixes; for example, Sky plus this
	/// value names the sky sprite set.
	/// </summary>
	public string themeTiles;
	public Sprite leftWall4;
	public Sprite leftWall5;
	public Sprite leftWall6;
	public Sprite cannonWall;
	public Sprite observatoryWall;
	public Sprite buildWallLeft;
	public Sprite grandhallWallLeft;
	public Sprite rightWall4;
	public Sprite rightWall5;
	public Sprite rightWall6;
	public Sprite buildWallRight;
	public Sprite grandhallWallRight;

	/// <summary>
	/// Variant pools for walls below ground, chosen by depth band in GetBelowWallSprite; a pool
	/// that is asked for must hold at least one sprite, because an empty one gives index 0 on an
	/// empty array.
	/// </summary>
	public Sprite[] dirtLevelLeft;
	public Sprite[] dirtLevelRight;
	public Sprite[] dirtTransitionLevelLeft;
	public Sprite[] dirtTransitionLevelRight;
	public Sprite[] stoneLevelLeft;
	public Sprite[] stoneLevelRight;
	public Sprite[] stoneTransitionLevelLeft;
	public Sprite[] stoneTransitionLevelRight;
	public Sprite[] lavaLevelLeft;
	public Sprite[] lavaLevelRight;

	public AnimatorOverrideController door;
	public AnimatorOverrideController bigDoor;

	public Sprite[] cloudTypes;

	public Sprite dropOffSprite;

	public string longDesc;
   
	public Sprite brokenTower;
	public Sprite fixedTower;

	public override string GetSecondaryText() {
		return longDesc;
	}

	public override void PurchaseOrUnlockSuccessful() {
		base.PurchaseOrUnlockSuccessful();
		GetTileManager().SetActiveTheme(this);
	}

	public override double GetMaxQuantity() {
		// A maximum of zero keeps the default theme from being bought, while IsUnlocked treats it
		// as always owned.
		if (GetEntityID() == EntityID.ThemeDefault) {
			return 0;
		}

		return base.GetMaxQuantity();
	}

	public override bool IsUnlocked() {
		if (GetEntityID() == EntityID.ThemeDefault) {
			return true;
		}
		
		if (GetQuantity() > 0) {
			return true;
		}
		return false;
	}

	public Sprite GetBelowWallSprite(float height, bool left) {
		if (left) {
			// Depth bands are: above -49.5 dirt, down to -50.5 dirt transition, down to -84.5
			// stone, down to -85.5 stone transition, and lava below that. For example, -50 gives a
			// dirt transition sprite and -85 a stone transition sprite. Random.Range excludes its
			// upper bound, so any element can be picked.
			if (height > -49.5f) {
				return dirtLevelLeft[Random.Range(0, dirtLevelLeft.Length)];
			} else if (height > -50.5f) {
				return dirtTransitionLevelLeft[Random.Range(0, dirtTransitionLevelLeft.Length)];
			} else if (height > -84.5f) {
				return stoneLevelLeft[Random.Range(0, stoneLevelLeft.Length)];
			} else if (height > -85.5f) {
				return stoneTransitionLevelLeft[Random.Range(0, stoneTransitionLevelLeft.Length)];
			} else {
				return lavaLevelLeft[Random.Range(0, lavaLevelLeft.Length)];
			}
		} else {
			if (height > -49.5f) {
				return dirtLevelRight[Random.Range(0, dirtLevelRight.Length)];
			} else if (height > -50.5f) {
				return dirtTransitionLevelRight[Random.Range(0, dirtTransitionLevelRight.Length)];
			} else if (height > -84.5f) {
				return stoneLevelRight[Random.Range(0, stoneLevelRight.Length)];
			} else if (height > -85.5f) {
				return stoneTransitionLevelRight[Random.Range(0, stoneTransitionLevelRight.Length)];
			} else {
				return lavaLevelRight[Random.Range(0, lavaLevelRight.Length)];
			}
		}
	}

	public Sprite GetUpperWallSprite(EntityID entityID, int size, bool left) {
		// Mortar and observatory floors replace only the left wall, build and great hall floors
		// have their own pair, and every other floor falls through to GetNormalWall.
		switch (entityID)
        {
			case EntityID.FloorMortar1:
				if (left) {
					return cannonWall;
				} else {
					return GetNormalWall(size, left);
				}
			case EntityID.FloorObservatory1:
				if (left) {
					return observatoryWall;
				}
				else {
					return GetNormalWall(size, left);
				}
			case EntityID.FloorBuildAbove:
				if (left) {
					return buildWallLeft;
				}
				else {
					return buildWallRight;
				}
			case EntityID.FloorGreatHall1:
				if (left) {
					return grandhallWallLeft;
				}
				else {
					return grandhallWallRight;
				}

			default:
				return GetNormalWall(size, left);
        }
	}

	public Sprite GetNormalWall(int size, bool left) {
		if (size == 4) {
			if (left) {
				return leftWall4;
			}
			else {
				return rightWall4;
			}
		}
		else if (size == 5) {
			if (left) {
				return leftWall5;
			}
			else {
				return rightWall5;
			}
		}
		else {
			if (left) {
				return leftWall6;
			}
			else {
				return rightWall6;
			}
		}
	}
}
