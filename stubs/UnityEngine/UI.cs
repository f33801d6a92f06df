// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems) and immediate-mode
// GUI (GUI, GUILayout). Nothing is drawn: the player prints what the UI holds, and it answers
// GUI buttons, toggles, selection grids and text fields from the player's gui and type commands.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>The handlers the inspector wires to the button.</summary>
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray()) call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        internal bool pointerOverUI;

        public static EventSystem current = new EventSystem();

        /// <summary>The button clicked last.</summary>
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        /// <summary>True in the frames of a UI click.</summary>
        public bool IsPointerOverGameObject() => pointerOverUI;

        public bool IsPointerOverGameObject(int pointerId) => pointerOverUI;
    }
}

namespace UnityEngine
{
    public class GUIStyle
    {
        public static implicit operator GUIStyle(string styleName) => new GUIStyle();
    }

    public class GUILayoutOption { }

    /// <summary>What one OnGUI pass drew, and the player's input waiting for the next pass.</summary>
    public static class GUIState
    {
        static readonly HashSet<string> presses = new HashSet<string>();
        static readonly Dictionary<int, int> gridPicks = new Dictionary<int, int>();
        static readonly Dictionary<int, string> fieldTexts = new Dictionary<int, string>();
        static List<string> drawing = new List<string>();
        static int grids;
        static int fields;

        /// <summary>The lines the last pass drew: labels, boxes, buttons, toggles, grids and fields.</summary>
        public static IReadOnlyList<string> Lines { get; private set; } = new List<string>();

        /// <summary>Presses the button or toggle with that label on the next pass.</summary>
        public static void Press(string label) => presses.Add(label);

        /// <summary>Picks cell index of the grid-th SelectionGrid (from 1) on the next pass.</summary>
        public static void PickGrid(int grid, int index) => gridPicks[grid] = index;

        /// <summary>The field-th TextField (from 1) holds text from the next pass on.</summary>
        public static void Type(int field, string text) => fieldTexts[field] = text;

        internal static void BeginPass()
        {
            drawing = new List<string>();
            grids = fields = 0;
        }

        internal static void EndPass()
        {
            Lines = drawing;
            presses.Clear();
            gridPicks.Clear();
            fieldTexts.Clear();
        }

        internal static void Clear()
        {
            BeginPass();
            EndPass();
        }

        internal static bool Pressed(string label) => presses.Remove(label);

        internal static int Grid(int selected)
        {
            grids++;
            if (gridPicks.Remove(grids, out int picked)) selected = picked;
            drawing.Add("grid " + grids + ": " + selected);
            return selected;
        }

        internal static string Field(string text)
        {
            fields++;
            if (fieldTexts.Remove(fields, out string typed)) text = typed;
            drawing.Add("field " + fields + ": " + text);
            return text;
        }

        internal static void Draw(string line) => drawing.Add(line);
    }

    public static class GUILayout
    {
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
        public static GUILayoutOption Width(float width) => new GUILayoutOption();

        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
        {
            if (GUIState.Pressed(text)) value = !value;
            GUIState.Draw("[" + text + "] " + (value ? "on" : "off"));
            return value;
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            GUIState.Draw("[" + text + "]");
            return GUIState.Pressed(text);
        }

        public static void Label(string text, params GUILayoutOption[] options) => GUIState.Draw("label: " + text);

        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) => GUIState.Grid(selected);

        public static string TextField(string text, params GUILayoutOption[] options) => GUIState.Field(text);
    }

    public static class GUI
    {
        public static void Box(Rect position, string text) => GUIState.Draw("box: " + text);
        public static void Label(Rect position, string text) => GUIState.Draw("label: " + text);
    }
}
