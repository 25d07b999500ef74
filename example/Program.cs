/*
 * Drives the scene from text commands: swipe, click, send, set and show. Main loads the scene and
 * runs one frame so every Start has run, then for each input line snapshots the state text from
 * Show, runs the command, and prints either the command's own output or the state lines that are
 * new after it. Send and set find their target by object name and turn the argument word into the
 * parameter or field type through Parse.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DigitalRubyShared;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Starts the scene as Unity would, then takes commands from standard input, one a line, and prints
/// what each changed or returned.
/// </summary>
public static class Program {
	public static void Main() {
		Scene.Load();
		Scene.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			// The state before the command is compared line by line with Show after it, and only
			// lines absent before are printed, e.g. "active floor: FloorCombat" after a right
			// swipe.
			string before = Show();
			try {
				string output = Run(words);
				string[] changed = Show().Split('\n').Except(before.Split('\n')).ToArray();
				Console.WriteLine(output ?? (changed.Length > 0 ? string.Join("\n", changed) : "no change"));
			}
			catch (Exception e) {
				// Reflection wraps an exception thrown inside an invoked method in
				// TargetInvocationException, so the inner one carries the useful message; a
				// missing word shows up as an index error.
				Console.WriteLine((e.InnerException ?? e).Message);
			}
		}
	}

	private static string Run(string[] words) {
		switch (words[0]) {
			case "swipe":
				// An optional sixth word is the finger count, default one: "swipe 100 100 400 100
				// 2" swipes right with two fingers.
				Scene.Swipe(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]), words.Length > 5 ? int.Parse(words[5]) : 1);
				return null;
			case "click":
				Scene.Click(words[1]);
				return null;
			case "send":
				GameObject target = Scene.Find<Component>(words[1]).gameObject;
				// Looked up only to learn the argument type: zero parameters without an argument
				// word, one with it; words after the fourth are ignored.
				MethodInfo method = target.components.SelectMany(c => c.GetType().GetMethods())
					.FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Length == Math.Min(words.Length - 3, 1))
					?? throw new ArgumentException("unknown method " + words[2]);
				// SendMessage does its own lookup, so a method of that name on every component of
				// the object is called, private ones included.
				object result = target.SendMessage(words[2], words.Length > 3 ? Parse(words[3], method.GetParameters()[0].ParameterType) : null);
				// Void methods and null results fall through to the change diff in Main.
				return result == null ? null : "returned " + Format(result);
			case "set":
				// The value goes to the first component on that object that has a public field of
				// that name.
				Component component = Scene.Find<Component>(words[1]).gameObject.components.FirstOrDefault(c => c.GetType().GetField(words[2]) != null)
					?? throw new ArgumentException("unknown field " + words[2]);
				FieldInfo field = component.GetType().GetField(words[2]);
				field.SetValue(component, Parse(words[3], field.FieldType));
				return null;
			case "show":
				return Show();
			default:
				throw new ArgumentException("unknown command " + words[0]);
		}
	}

	private static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A value as the method or field takes it: true/false, a number, an enum member's name or a scene object's name.
	/// </summary>
	private static object Parse(string word, Type type) {
		// Enum names match case-sensitively, e.g. UIOptions for a UIID.
		if (type.IsEnum) {
			return Enum.Parse(type, word);
		}
		// Unity objects are found by name in the scene, limited to the parameter's type.
		if (typeof(Object).IsAssignableFrom(type)) {
			return Scene.Find(word, type);
		}
		return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
	}

	private static string Format(object value) {
		if (value is Object obj) {
			return obj.name;
		}
		// Strings are enumerable too, so they are excluded here to avoid joining their characters.
		if (value is IEnumerable list && !(value is string)) {
			return string.Join(" ", list.Cast<object>().Select(Format));
		}
		return value.ToString();
	}

	private static string Show() {
		UIManager ui = Object.FindObjectOfType<UIManager>();
		TowerManager tower = Object.FindObjectOfType<TowerManager>();
		TileManager tiles = Object.FindObjectOfType<TileManager>();
		UIBuySkinPanel skin = Object.FindObjectOfType<UIBuySkinPanel>();
		string show = "active UI: " + ui.activeUI.GetUIUD() + "\nactive floor: " + tower.GetActiveFloor().name
			+ "\nactive theme: " + tiles.GetActiveTheme().name + "\nswipes on: " + Object.FindObjectOfType<SwipeManager>().IsSwipesOn()
			+ "\ntiles: " + Format(new[] { tiles.backgroundTiles, tiles.skyTiles, tiles.mountainTiles, tiles.treeTiles }.SelectMany(t => t).Select(t => t.sprite?.name));
		foreach (FloorEntity floor in tower.floors) {
			show += $"\nfloor {floor.name}: height {floor.transform.position.y}, size {floor.size}, walls {floor.leftWall.sprite.name} | {floor.rightWall.sprite.name}";
		}
		foreach (Cloud cloud in tiles.clouds) {
			show += $"\ncloud {cloud.name}: {cloud.spriteRenderer.sprite.name} at x {cloud.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture)}";
		}
		return show + "\noptions panel: " + Object.FindObjectOfType<UIOptionsPanel>().swipesText.text
			+ "\nskin panel shows: " + Format(new[] { skin.mainButton, skin.equipButton }.Where(b => b.gameObject.activeSelf)) + ", label " + skin.equipText.text
			+ "\ngreat hall sub-panel shows: " + Format(Object.FindObjectOfType<UIGreatHallFloorPanel>().differentPanels.Where(p => p.gameObject.activeSelf));
	}
}
