/*
 * Holds the available themes and applies the active one to the scene's tilemaps and clouds. The
 * active theme ID is kept in save data, and InitializeManager restores it, falling back to
 * ThemeDefault when the saved ID matches no theme. Applying a theme loads resource sprite sets
 * named from a fixed prefix plus the theme's tile-set name, puts them on shared Tile assets, then
 * refreshes every tilemap so the new sprites appear.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class TileManager : Manager {
	public ThemeEntity[] themes;
	public ThemeEntity activeTheme;

	public Tile[] backgroundTiles;
	public Tile[] skyTiles;
	public Tile[] mountainTiles;
	public Tile[] treeTiles;

	public Tilemap sky;
	public Tilemap mountains;
	public Tilemap backgroundTrees;
	public Tilemap midgroundTrees;
	public Tilemap foregroundTrees;
	public Tilemap background;
	public Tilemap midground;
	public Tilemap foreground;

	public Cloud[] clouds;

	public ThemeEntity FindThemeByID(EntityID entityID) {
		for (int i = 0; i < themes.Length; i++) {
			if (themes[i].GetEntityID() == entityID) {
				return themes[i];
			}
		}
		return null;
	}

	public void SetActiveTheme(ThemeEntity theme) {
		SaveActiveThemeID(theme.GetEntityID());
		// This must be assigned before SetTiles below, which reads it back through GetActiveTheme.
		activeTheme = theme;
		GetTowerManager().UpdateTowerTiles();
		SetTiles(GetActiveTheme().themeTiles);
		for (int i = 0; i < clouds.Length; i++) {
			clouds[i].UpdateClouds();
		}
	}

	public void SaveActiveThemeID(EntityID newID) {
		GetSaveManager().SetSaveInt("ThemeActiveTheme", (int)newID);
	}

	public EntityID GetActiveThemeID() {
		return (EntityID)GetSaveManager().GetSaveInt("ThemeActiveTheme");
	}

	public bool IsThemeActive(EntityID entityID) {
		if (GetActiveTheme().GetEntityID() == entityID) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns every theme whatever slot number is passed.
	/// </summary>
	public override GameEntity[] GetEntityListBySlotID(int slotNumber) {
		return themes;
	}

	public void SetToNormal() {
		SetTiles("Default");
	}

	public ThemeEntity GetActiveTheme() {
		return activeTheme;
	}

	public override void InitializeManager() {
		if (FindThemeByID(GetActiveThemeID()) == null) {
			SetActiveTheme(FindThemeByID(EntityID.ThemeDefault));
		}
		else {
			SetActiveTheme(FindThemeByID(GetActiveThemeID()));
		}
		for (int i = 0; i < clouds.Length; i++) {
			clouds[i].Initialize();
		}
	}

	public void SetToRandomTileSet() {
		if (Random.Range(0, 2) == 0) {
			SetTiles("Black");
		}
		else {
			SetTiles("Default");
		}
	}

	public void SetTiles(string tileSetName) {
		// With "Black" this loads GroundTilesBlack, SkyBlack, MountainsBlack and TreesBlack.
		SetTiles(backgroundTiles, "GroundTiles" + tileSetName);
		SetTiles(skyTiles, "Sky" + tileSetName);
		SetTiles(mountainTiles, "Mountains" + tileSetName);
		SetTiles(treeTiles, "Trees" + tileSetName);
		// Tilemaps redraw the changed Tile assets only when refreshed.
		sky.RefreshAllTiles();
		mountains.RefreshAllTiles();
		backgroundTrees.RefreshAllTiles();
		midgroundTrees.RefreshAllTiles();
		foregroundTrees.RefreshAllTiles();
		background.RefreshAllTiles();
		midground.RefreshAllTiles();
		foreground.RefreshAllTiles();
	}

	public void SetTiles(Tile[] tiles, string tileSetName) {
		Sprite[] sprites = Resources.LoadAll<Sprite>(tileSetName);

		// Tile i takes sprite i when that sprite is named tileSetName_i, or is named exactly
		// tileSetName for a single-sprite set; otherwise the tile keeps its previous sprite.
		for (int i = 0; i < tiles.Length; i++) {
			if (sprites[i].name == tileSetName + "_" + i) {
				tiles[i].sprite = sprites[i];
			}
			else if (sprites[i].name == tileSetName) {
				tiles[i].sprite = sprites[i];
			}
			
		}
	}
}
