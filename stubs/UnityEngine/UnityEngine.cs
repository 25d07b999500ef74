// Stand-in for the Unity engine, not Unity itself: only the members that src/, the example and the
// tests call. It draws nothing and has no physics or asset pipeline; its only scene is the list of
// live GameObjects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static readonly List<GameObject> live = new List<GameObject>();

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Includes components of inactive GameObjects, unlike Unity, which skips them by
            // default.
            return live.SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject, removed at once; Unity also destroys components and waits until
            // the frame ends.
            live.Remove(obj as GameObject);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            // Unlike in Unity, the Transform is not among components, so FindObjectsOfType never
            // returns it.
            transform = new Transform { gameObject = this, name = name };
            live.Add(this);
        }

        public void SetActive(bool value)
        {
            // Only sets the flag; Unity also calls OnEnable or OnDisable.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Calls the method on each component that has it, private ones of base classes too, and returns
        /// the last result. Overloads are told apart by their parameter count: one when a value is given.
        /// </summary>
        public object SendMessage(string methodName, object value = null)
        {
            // Unity's SendMessage returns nothing and logs an error on no receiver; this one
            // returns the last result and stays silent.
            object result = null;
            foreach (Component component in components.ToArray())
            {
                for (Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (value == null ? 0 : 1));
                    if (method != null)
                    {
                        result = method.Invoke(component, value == null ? null : new[] { value });
                        break;
                    }
                }
            }
            return result;
        }
    }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AnimatorOverrideController : Object
    {
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>
        /// Both bounds are included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * random.Next(int.MaxValue) / (int.MaxValue - 1f);
        }
    }

    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            return Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path))
                .Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal)
                .Select(n => new T { name = n }).ToArray();
        }
    }

    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static readonly Dictionary<string, int> prefs = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
            // Writes the file on every set; Unity keeps changes in memory until PlayerPrefs.Save
            // or quit.
            Save();
        }

        public static void DeleteAll()
        {
            prefs.Clear();
            Save();
        }

        private static void Save()
        {
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tile : Object
    {
        public Sprite sprite;
    }

    public class Tilemap : Component
    {
        /// <summary>
        /// Empty here; Unity redraws every tile.
        /// </summary>
        public void RefreshAllTiles()
        {
        }
    }
}

namespace UnityEngine.Advertisements
{
}
