/*
 * Builds the scene in code and plays Unity's frame loop against it. Load removes every live
 * GameObject and builds the managers, themes, floors, swipe controls and panels, filling their
 * serialized fields before any Start runs; Frame then sends Start once per object and Update to
 * all. Swipe and Touch set Input.touches and run a frame per step, so FingersScript's Update hands
 * the touches to its gestures. Find and Click let the example and the tests reach objects by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DigitalRubyShared;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using TouchPhase = UnityEngine.TouchPhase;

/// <summary>
/// Plays Unity's part: builds the GameObjects of the scene with their serialized fields, as a scene
/// file would hold them, runs the frame loop and plays touches.
/// </summary>
public static class Scene {
	/// <summary>
	/// GameObjects that have had Start; cleared by Load so a rebuilt scene starts again.
	/// </summary>
	private static readonly HashSet<GameObject> started = new HashSet<GameObject>();

	public static void Load() {
		// Copied first because Destroy removes from the list being walked.
		foreach (GameObject gameObject in Object.live.ToArray()) {
			Object.Destroy(gameObject);
		}
		started.Clear();

		// Creation order is the order FindObjectOfType and Frame follow, so SaveManager starts
		// first; FingersScript is made here so that FingersScript.Instance finds this one rather
		// than building another.
		Add<SaveManager>("SaveManager");
		UIManager ui = Add<UIManager>("UIManager");
		TowerManager tower = Add<TowerManager>("TowerManager");
		TileManager tiles = Add<TileManager>("TileManager");
		Add<FingersScript>("FingersScript");

		// Default can hold 0 and Black 1, so only Black can be bought, and once; each theme object
		// is named by its EntityID, e.g. ThemeBlack.
		ThemeEntity black = Theme(EntityID.ThemeBlack, "Black", 1, "A tower of black stone.");
		tiles.themes = new[] { Theme(EntityID.ThemeDefault, "Default", 0, null), black };
		// Every public Tile[] field gets two empty tiles and every Tilemap field its own object
		// named after the field, whatever fields TileManager declares.
		foreach (FieldInfo field in typeof(TileManager).GetFields()) {
			if (field.FieldType == typeof(Tile[])) {
				field.SetValue(tiles, new[] { new Tile(), new Tile() });
			}
			else if (field.FieldType == typeof(Tilemap)) {
				field.SetValue(tiles, Add<Tilemap>(field.Name));
			}
		}
		tiles.clouds = new[] { Cloud("Cloud1"), Cloud("Cloud2") };

		// Listed top down by height: four special floors, then plain floors named by height such
		// as Floor0 and Floor-10, down to -90 below ground.
		tower.floors = new[] {
			Floor(EntityID.FloorBuildAbove, 6, 30), Floor(EntityID.FloorGreatHall1, 6, 25),
			Floor(EntityID.FloorMortar1, 5, 20), Floor(EntityID.FloorObservatory1, 4, 15),
			Floor(EntityID.Floor, 4, 10), Floor(EntityID.Floor, 5, 5), Floor(EntityID.Floor, 6, 0),
			Floor(EntityID.Floor, 6, -10), Floor(EntityID.Floor, 6, -50), Floor(EntityID.Floor, 6, -60),
			Floor(EntityID.Floor, 6, -85), Floor(EntityID.Floor, 6, -90)
		};
		// FloorBuildAbove, the first floor, is shown at start.
		tower.activeFloor = tower.floors[0];
		// Combat and reinforcement floors are kept out of floors, so they get no walls and
		// UpdateTowerTiles never reaches them; each can be unlocked once.
		tower.combatFloor = Entity<FloorEntity>("FloorCombat", EntityID.FloorCombat, 1);
		tower.reinforcementFloor = Entity<FloorEntity>("FloorReinforcement", EntityID.FloorReinforcement, 1);

		SwipeManager swipes = Add<SwipeManager>("SwipeManager");
		swipes.upButton = Button("Up", () => Console.WriteLine("Up clicked"));
		swipes.downButton = Button("Down", () => Console.WriteLine("Down clicked"));
		swipes.Image = new GameObject("Image");
		// Left swipes need the reinforcement floor unlocked, right swipes the combat floor.
		swipes.leftSwipe = Requirement("LeftSwipe", tower.reinforcementFloor);
		swipes.rightSipe = Requirement("RightSwipe", tower.combatFloor);

		// TowerPanel is the active screen at start; the other panels exist for UIManager.FindUI to
		// find.
		ui.activeUI = Panel<UIPanel>("TowerPanel", UIID.UITower, null);
		Panel<UIPanel>("CombatPanel", UIID.UICombat, null);
		Panel<UIPanel>("ReinforcementsPanel", UIID.UIReinforcements, null);
		UIOptionsPanel options = Panel<UIOptionsPanel>("OptionsPanel", UIID.UIOptions, null);
		options.swipesText = Add<Text>("SwipesText");
		Button("Swipes", swipes.ToggleSwipes);
		UIPanel shop = Panel<UIPanel>("ShopPanel", UIID.UIShop, black);
		// PressMainButton reads the panel's gameEntity at click time, so swapping gameEntity later
		// changes what Buy purchases.
		shop.mainButton = Button("Buy", shop.PressMainButton);

		// Reward and skin share the id CreatureSkin1, so both count under the save key
		// QuantityCreatureSkin1.
		RewardGameEntity reward = Entity<RewardGameEntity>("SkinReward", EntityID.CreatureSkin1, 1);
		reward.gameEntity = Entity<CreatureSkinEntity>("CreatureSkin1", EntityID.CreatureSkin1, 1);
		UIBuySkinPanel skin = Panel<UIBuySkinPanel>("SkinPanel", UIID.UIBuySkin, reward);
		skin.mainButton = Button("BuySkin", skin.PressMainButton);
		skin.equipButton = Button("Equip", skin.PressEquipButton);
		skin.equipText = Add<Text>("EquipText");

		// ShopSoul and EventPanel are made only so they can be found by name and set on the hall
		// panel.
		UIGreatHallFloorPanel hall = Panel<UIGreatHallFloorPanel>("GreatHallPanel", UIID.UIGreatHall, Entity<GameEntity>("ShopApocalypse", EntityID.ShopApocalypse, 0));
		Entity<GameEntity>("ShopSoul", EntityID.ShopSoul, 0);
		Entity<GameEntity>("EventPanel", EntityID.EventPanel, 0);
		// Sub-panels for ShopApocalypse, ShopSoul and EventPanel; each Transform carries its
		// GameObject's name.
		hall.differentPanels = new[] { new GameObject("ApocalypseShop").transform, new GameObject("SoulShop").transform, new GameObject("Event").transform };
	}

	/// <summary>
	/// One frame as Unity runs it: Start once on each live component, then Update on each.
	/// </summary>
	public static void Frame() {
		foreach (GameObject gameObject in Object.live.ToArray()) {
			// HashSet.Add gives false for an object already started, so Start runs once per object
			// across frames.
			if (started.Add(gameObject)) {
				gameObject.SendMessage("Start");
			}
		}
		// A fresh copy, so it also holds objects created during the Start pass.
		foreach (GameObject gameObject in Object.live.ToArray()) {
			gameObject.SendMessage("Update");
		}
	}

	/// <summary>
	/// The fingers move together from (x1, y1) to (x2, y2) in a few frames, then lift.
	/// </summary>
	public static void Swipe(float x1, float y1, float x2, float y2, int fingers = 1) {
		// Five frames at quarter steps: from x 100 to 400 they touch at 100, 175, 250, 325 and
		// 400, as Began, three Moved and Ended.
		for (int step = 0; step <= 4; step++) {
			Touch(x1 + (x2 - x1) * step / 4, y1 + (y2 - y1) * step / 4, fingers, step == 0 ? TouchPhase.Began : step == 4 ? TouchPhase.Ended : TouchPhase.Moved);
		}
		// One more frame with no touches, as after the fingers lift.
		Input.touches = new Touch[0];
		Frame();
	}

	public static void Touch(float x, float y, int fingers, TouchPhase phase) {
		// Fingers get ids 0, 1 and so on, all at the same point.
		Input.touches = Enumerable.Range(0, fingers).Select(i => new Touch { fingerId = i, position = new Vector2 { x = x, y = y }, phase = phase }).ToArray();
		Frame();
	}

	public static Component Find(string name, Type type) {
		// AddComponent copies the GameObject's name, so a wall is found as FloorMortar1LeftWall;
		// an unknown name throws.
		return Object.FindObjectsOfType<Component>().FirstOrDefault(c => c.name == name && type.IsInstanceOfType(c)) ?? throw new ArgumentException("unknown name " + name);
	}

	public static T Find<T>(string name) where T : Component {
		return (T)Find(name, typeof(T));
	}

	/// <summary>
	/// As Unity's event system: onClick runs only when the button is active and interactable.
	/// </summary>
	public static void Click(string name) {
		Button button = Find<Button>(name);
		// An inactive or non-interactable button does nothing and raises no error.
		if (button.gameObject.activeSelf && button.interactable) {
			button.onClick.Invoke();
		}
	}

	private static T Add<T>(string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	private static T Entity<T>(string name, EntityID entityID, double maxQuantity) where T : GameEntity, new() {
		T entity = Add<T>(name);
		entity.entityID = entityID;
		entity.maxQuantity = maxQuantity;
		return entity;
	}

	private static ThemeEntity Theme(EntityID entityID, string set, double maxQuantity, string longDesc) {
		// Sprites are named set plus field name, e.g. "Black buildWallLeft"; array fields get two,
		// ending " 0" and " 1".
		ThemeEntity theme = Entity<ThemeEntity>(entityID.ToString(), entityID, maxQuantity);
		theme.themeTiles = set;
		theme.longDesc = longDesc;
		foreach (FieldInfo field in typeof(ThemeEntity).GetFields()) {
			if (field.FieldType == typeof(Sprite)) {
				field.SetValue(theme, new Sprite { name = set + " " + field.Name });
			}
			else if (field.FieldType == typeof(Sprite[])) {
				field.SetValue(theme, new[] { new Sprite { name = set + " " + field.Name + " 0" }, new Sprite { name = set + " " + field.Name + " 1" } });
			}
		}
		return theme;
	}

	private static FloorEntity Floor(EntityID entityID, int size, float height) {
		// Plain floors are named from their height: -10 gives Floor-10.
		FloorEntity floor = Entity<FloorEntity>(entityID == EntityID.Floor ? "Floor" + height : entityID.ToString(), entityID, 0);
		floor.size = size;
		floor.transform.position = new Vector3 { y = height };
		floor.leftWall = Add<SpriteRenderer>(floor.name + "LeftWall");
		floor.rightWall = Add<SpriteRenderer>(floor.name + "RightWall");
		return floor;
	}

	private static Cloud Cloud(string name) {
		Cloud cloud = Add<Cloud>(name);
		cloud.spriteRenderer = Add<SpriteRenderer>(name + "Sprite");
		// Cloud.Initialize places the cloud at an x from 0 to 20.
		cloud.width = 20;
		return cloud;
	}

	private static Requirement Requirement(string name, GameEntity entity) {
		Requirement requirement = Add<Requirement>(name);
		requirement.requiredEntities = new[] { entity };
		return requirement;
	}

	private static GameButton Button(string name, UnityAction onClick) {
		GameButton button = Add<GameButton>(name);
		button.onClick.AddListener(onClick);
		return button;
	}

	private static T Panel<T>(string name, UIID uiID, GameEntity entity) where T : UIPanel, new() {
		T panel = Add<T>(name);
		panel.uiID = uiID;
		panel.gameEntity = entity;
		return panel;
	}
}
