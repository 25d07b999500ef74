/*
 * Tests the game scripts through the example's scene, wiping saved prefs and rebuilding the scene
 * before each test. A test sets what it needs, runs Scene.Frame so Start and the managers' setup
 * run, then drives input through Scene.Swipe, Touch and Click and checks floor names, labels,
 * saved prefs and sprite names. Parallel runs are turned off because the live object list,
 * PlayerPrefs and Input.touches are static and shared by every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DigitalRubyShared;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;
using Object = UnityEngine.Object;
using TouchPhase = UnityEngine.TouchPhase;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scripts' features, then the rules they rest on, through the example's scene from a fresh save. Serialized
/// fields are set before the first frame, where Start runs.
/// </summary>
public class GameTests {
	public GameTests() {
		// DeleteAll also rewrites the prefs file, so no test sees another's purchases or settings.
		PlayerPrefs.DeleteAll();
		Scene.Load();
	}

	private static T Get<T>() where T : Object {
		return Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// Name of the active floor, FloorBuildAbove at start.
	/// </summary>
	private static string Floor() {
		return Get<TowerManager>().GetActiveFloor().name;
	}

	/// <summary>
	/// One purchase raises the saved quantity to 1, which makes a plain GameEntity count as
	/// unlocked.
	/// </summary>
	private static void Unlock(string name) {
		Scene.Find<GameEntity>(name).PurchaseOrUnlockSuccessful();
	}

	/// <summary>
	/// Horizontal one-finger swipes of 300 pixels, from x 100 to 400 and back.
	/// </summary>
	private static void Right() {
		Scene.Swipe(100, 100, 400, 100);
	}

	private static void Left() {
		Scene.Swipe(400, 100, 100, 100);
	}

	/// <summary>
	/// Renders a wall pair as "left | right", the form every wall assertion compares.
	/// </summary>
	private static string Walls(Func<bool, Sprite> wall) {
		return wall(true).name + " | " + wall(false).name;
	}

	private static string Walls(string floor) {
		FloorEntity entity = Scene.Find<FloorEntity>(floor);
		return Walls(left => left ? entity.leftWall.sprite : entity.rightWall.sprite);
	}

	[Fact]
	public void SwipesReachCombatAndReinforcementFloorsOnceUnlockedAndGoBack() {
		// With nothing unlocked the requirements hold the tower floor; once unlocked, a swipe the
		// other way returns to the floor left before.
		Scene.Frame();
		Right();
		Assert.Equal("FloorBuildAbove", Floor());
		Left();
		Assert.Equal("FloorBuildAbove", Floor());
		Unlock("FloorCombat");
		Unlock("FloorReinforcement");
		Right();
		Assert.Equal("FloorCombat", Floor());
		Left();
		Assert.Equal("FloorBuildAbove", Floor());
		Left();
		Assert.Equal("FloorReinforcement", Floor());
		Right();
		Assert.Equal("FloorBuildAbove", Floor());
	}

	[Fact]
	public void SwipeUpClicksDownAndDownClicksUpWhileInteractable() {
		Scene.Frame();
		SwipeManager swipes = Get<SwipeManager>();
		string clicked = "";
		swipes.upButton.onClick.AddListener(() => clicked += "Up");
		swipes.downButton.onClick.AddListener(() => clicked += "Down");
		// Swiping up clicks Down and swiping down clicks Up, giving "DownUp"; the third swipe
		// reaches a non-interactable button and adds nothing.
		Scene.Swipe(100, 100, 100, 400);
		Scene.Swipe(100, 400, 100, 100);
		swipes.downButton.interactable = false;
		Scene.Swipe(100, 100, 100, 400);
		Assert.Equal("DownUp", clicked);
	}

	[Fact]
	public void SwipesSettingIsSavedShownAndObeyedOnlyOnTowerScreens() {
		// Combat is unlocked first, so staying on FloorBuildAbove shows the setting at work, not
		// the requirement.
		Unlock("FloorCombat");
		Scene.Frame();
		Scene.Click("Swipes");
		Assert.Equal(1, PlayerPrefs.GetInt("MasterSwipesOff"));
		Assert.Equal("Swipes: Off", Get<UIOptionsPanel>().swipesText.text);
		Right();
		Assert.Equal("FloorBuildAbove", Floor());
		// Swipes go back on, yet the options screen still ignores them while the reinforcements
		// screen takes them.
		Scene.Click("Swipes");
		Get<UIManager>().OpenUI(UIID.UIOptions);
		Right();
		Assert.Equal("FloorBuildAbove", Floor());
		Get<UIManager>().OpenUI(UIID.UIReinforcements);
		Right();
		Assert.Equal("FloorCombat", Floor());
	}

	[Fact]
	public void DraggingAPanelIgnoresSwipesUntilItEnds() {
		Unlock("FloorCombat");
		Scene.Frame();
		// While a panel drag is on, the swipe is ignored; once it ends the same swipe reaches
		// combat.
		Get<SwipeManager>().DraggingPanel(true);
		Right();
		Assert.Equal("FloorBuildAbove", Floor());
		Get<SwipeManager>().DraggingPanel(false);
		Right();
		Assert.Equal("FloorCombat", Floor());
	}

	[Fact]
	public void BuyingTheSecondThemeAppliesItAndTheDefaultCannotBeBought() {
		Scene.Frame();
		UIPanel shop = Scene.Find<UIPanel>("ShopPanel");
		ThemeEntity black = (ThemeEntity)shop.gameEntity;
		// The default theme has max quantity 0, so Buy adds nothing, yet it reports unlocked.
		shop.gameEntity = Scene.Find<ThemeEntity>("ThemeDefault");
		Scene.Click("Buy");
		Assert.True(shop.gameEntity.IsUnlocked());
		Assert.Equal(0, shop.gameEntity.GetQuantity());
		shop.gameEntity = black;
		// Buying Black saves its int EntityID as ThemeActiveTheme and re-skins tiles, walls and
		// clouds.
		Scene.Click("Buy");
		Assert.Equal((int)EntityID.ThemeBlack, PlayerPrefs.GetInt("ThemeActiveTheme"));
		Assert.Equal("SkyBlack_1", Get<TileManager>().skyTiles[1].sprite.name);
		Assert.Equal("Black buildWallLeft | Black buildWallRight", Walls("FloorBuildAbove"));
		// A cloud takes one of two cloud sprites at random, so only the prefix is checked.
		Assert.StartsWith("Black cloudTypes", Get<TileManager>().clouds[1].spriteRenderer.sprite.name);
		Assert.Equal("A tower of black stone.", black.GetSecondaryText());
	}

	[Fact]
	public void RestartBringsBackTheSavedThemeOrFallsBackToTheDefault() {
		Scene.Frame();
		// Buy clicks the shop's own entity, Black, so the restart brings Black back; an unknown
		// saved id, 99, falls back to the default.
		Scene.Click("Buy");
		Scene.Load();
		Scene.Frame();
		Assert.Equal("ThemeBlack", Get<TileManager>().GetActiveTheme().name);
		PlayerPrefs.SetInt("ThemeActiveTheme", 99);
		Scene.Load();
		Scene.Frame();
		Assert.Equal("ThemeDefault", Get<TileManager>().GetActiveTheme().name);
	}

	[Fact]
	public void WallsFollowFloorTypeSizeAndDepth() {
		Scene.Frame();
		// Mortar takes the cannon wall on the left and a size-5 normal wall on the right; a dirt
		// floor may take either of two sprites, so the pattern accepts any index.
		Assert.Equal("Default cannonWall | Default rightWall5", Walls("FloorMortar1"));
		Assert.Equal("Default leftWall6 | Default rightWall6", Walls("Floor0"));
		Assert.Matches("^Default dirtLevelLeft . \\| Default dirtLevelRight .$", Walls("Floor-10"));
	}

	[Fact]
	public void SetTilesSetToNormalAndSetToRandomTileSet() {
		Scene.Frame();
		TileManager tiles = Get<TileManager>();
		tiles.SetTiles("Black");
		Assert.Equal("TreesBlack_1", tiles.treeTiles[1].sprite.name);
		tiles.SetToNormal();
		Assert.Equal("TreesDefault_1", tiles.treeTiles[1].sprite.name);
		HashSet<string> seen = new HashSet<string>();
		for (int i = 0; i < 50; i++) {
			// Both the Black and Default sets must turn up across fifty random picks.
			tiles.SetToRandomTileSet();
			seen.Add(tiles.backgroundTiles[0].sprite.name);
		}
		Assert.Equal(new[] { "GroundTilesBlack_0", "GroundTilesDefault_0" }, seen.OrderBy(n => n, StringComparer.Ordinal));
	}

	[Fact]
	public void FindThemeByIDIsThemeActiveAndGetEntityListBySlotID() {
		Scene.Frame();
		TileManager tiles = Get<TileManager>();
		Assert.Equal("ThemeBlack", tiles.FindThemeByID(EntityID.ThemeBlack).name);
		Assert.Null(tiles.FindThemeByID(EntityID.FloorCombat));
		Assert.True(tiles.IsThemeActive(EntityID.ThemeDefault));
		Assert.False(tiles.IsThemeActive(EntityID.ThemeBlack));
		// Slot 7 gives the same themes, in the same order.
		Assert.Equal(tiles.themes, tiles.GetEntityListBySlotID(7));
	}

	[Fact]
	public void SkinPanelShowsBuyThenEquipWhichTogglesASavedLabel() {
		Scene.Frame();
		UIBuySkinPanel skin = Get<UIBuySkinPanel>();
		Get<UIManager>().OpenUI(UIID.UIBuySkin);
		// Equip before buying leaves the label Inactive and the buy button shown.
		Scene.Click("Equip");
		Assert.True(skin.mainButton.gameObject.activeSelf);
		Assert.Equal("Inactive", skin.equipText.text);
		Scene.Click("BuySkin");
		Assert.False(skin.mainButton.gameObject.activeSelf);
		Scene.Click("Equip");
		Assert.Equal("Active", skin.equipText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("SkinEquippedCreatureSkin1"));
		Scene.Click("Equip");
		Assert.Equal("Inactive", skin.equipText.text);
	}

	[Fact]
	public void GreatHallPanelShowsTheSubPanelOfItsEntity() {
		Scene.Frame();
		UIGreatHallFloorPanel hall = Get<UIGreatHallFloorPanel>();
		// Each shop or event entity shows exactly one sub-panel; a theme matches none, so every
		// sub-panel is hidden and the joined names are empty.
		foreach ((string entity, string shown) in new[] { ("ShopApocalypse", "ApocalypseShop"), ("ShopSoul", "SoulShop"), ("EventPanel", "Event"), ("ThemeBlack", "") }) {
			hall.gameEntity = Scene.Find<GameEntity>(entity);
			Get<UIManager>().OpenUI(UIID.UIGreatHall);
			Assert.Equal(shown, string.Concat(hall.differentPanels.Where(p => p.gameObject.activeSelf).Select(p => p.name)));
		}
	}

	[Fact]
	public void BelowWallBandsChangeAtTheirEdges() {
		// No frame runs here: these tests call ThemeEntity directly with the sprites Load gave it.
		ThemeEntity theme = Scene.Find<ThemeEntity>("ThemeDefault");
		// Half a unit either side of -50 and -85 pins where the bands change.
		Assert.Matches("^Default dirtTransitionLevelLeft . \\| Default dirtTransitionLevelRight .$", Walls(left => theme.GetBelowWallSprite(-49.5f, left)));
		Assert.Matches("^Default stoneLevelLeft . \\| Default stoneLevelRight .$", Walls(left => theme.GetBelowWallSprite(-50.5f, left)));
		Assert.Matches("^Default stoneTransitionLevelLeft . \\| Default stoneTransitionLevelRight .$", Walls(left => theme.GetBelowWallSprite(-84.5f, left)));
		Assert.Matches("^Default lavaLevelLeft . \\| Default lavaLevelRight .$", Walls(left => theme.GetBelowWallSprite(-85.5f, left)));
	}

	[Fact]
	public void UpperWallsOfMortarObservatoryBuildAndGreatHallFloors() {
		ThemeEntity theme = Scene.Find<ThemeEntity>("ThemeDefault");
		Assert.Equal("Default cannonWall | Default rightWall4", Walls(left => theme.GetUpperWallSprite(EntityID.FloorMortar1, 4, left)));
		Assert.Equal("Default observatoryWall | Default rightWall5", Walls(left => theme.GetUpperWallSprite(EntityID.FloorObservatory1, 5, left)));
		Assert.Equal("Default buildWallLeft | Default buildWallRight", Walls(left => theme.GetUpperWallSprite(EntityID.FloorBuildAbove, 4, left)));
		Assert.Equal("Default grandhallWallLeft | Default grandhallWallRight", Walls(left => theme.GetUpperWallSprite(EntityID.FloorGreatHall1, 4, left)));
	}

	[Fact]
	public void NormalWallsBySizeWithAnyOtherSizeAsSix() {
		ThemeEntity theme = Scene.Find<ThemeEntity>("ThemeDefault");
		Assert.Equal("Default leftWall4 | Default rightWall4", Walls(left => theme.GetNormalWall(4, left)));
		Assert.Equal("Default leftWall5 | Default rightWall5", Walls(left => theme.GetNormalWall(5, left)));
		// Size 0 stands for any other size and falls back to the six-wide walls.
		Assert.Equal("Default leftWall6 | Default rightWall6", Walls(left => theme.GetNormalWall(0, left)));
	}

	[Fact]
	public void SetTilesKeepsATileSpriteWhenTheLoadedNameDoesNotFit() {
		// Puts a Resources/Odd folder beside the test binaries; LoadAll returns its files by name
		// in ordinal order, Odd then Other, and tiles[1] keeps its sprite rather than taking
		// Other.
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Odd");
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "Odd.png"), "");
		File.WriteAllText(Path.Combine(folder, "Other.png"), "");
		Tile[] tiles = { new Tile(), new Tile { sprite = new Sprite { name = "kept" } } };
		Get<TileManager>().SetTiles(tiles, "Odd");
		Assert.Equal("Odd", tiles[0].sprite.name);
		Assert.Equal("kept", tiles[1].sprite.name);
	}

	[Fact]
	public void ShortSwipesAndWrongFingerCountsDoNothing() {
		Unlock("FloorCombat");
		// Two fingers are required: the 40-pixel swipe is too short, and one or three fingers are
		// the wrong count.
		Get<SwipeManager>().SwipeTouchCount = 2;
		Scene.Frame();
		Scene.Swipe(100, 100, 140, 100, 2);
		Scene.Swipe(100, 100, 400, 100, 1);
		Scene.Swipe(100, 100, 400, 100, 3);
		Assert.Equal("FloorBuildAbove", Floor());
		Scene.Swipe(100, 100, 400, 100, 2);
		Assert.Equal("FloorCombat", Floor());
	}

	[Fact]
	public void EndWhenTouchEndsActsOnlyWhenTheTouchEnds() {
		Unlock("FloorCombat");
		Get<SwipeManager>().SwipeMode = SwipeGestureRecognizerEndMode.EndWhenTouchEnds;
		Scene.Frame();
		// In this mode the Moved frame 300 pixels along does not act; only the Ended frame does.
		Scene.Touch(100, 100, 1, TouchPhase.Began);
		Scene.Touch(400, 100, 1, TouchPhase.Moved);
		Assert.Equal("FloorBuildAbove", Floor());
		Scene.Touch(400, 100, 1, TouchPhase.Ended);
		Assert.Equal("FloorCombat", Floor());
	}
}
