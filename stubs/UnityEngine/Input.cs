// Stand-in for Unity's Input and PlayerPrefs. Input is fed each frame by the console player;
// PlayerPrefs keeps ints, floats and strings in a JSON file (the player's --prefs path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Input
    {
        static readonly List<Touch> s_Touches = new List<Touch>();
        static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static int touchCount => s_Touches.Count;
        public static Touch GetTouch(int index) => s_Touches[index];
        public static Touch[] touches => s_Touches.ToArray();
        // A touch screen: the mouse never moves or presses.
        public static Vector3 mousePosition => Vector3.zero;
        /// <summary>
        /// Unlike Unity, no touch is turned into mouse input here. Unity's
        /// Input.simulateMouseWithTouches is on by default, so there a touch also presses the left
        /// mouse button and moves mousePosition.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);

        /// <summary>The player's finger for the coming frame.</summary>
        public static void SetTouch(Vector2 position, TouchPhase phase)
        {
            // Only one touch, finger 0, can exist at a time here, whereas Unity reports every
            // finger on the screen.
            s_Touches.Clear();
            s_Touches.Add(new Touch { fingerId = 0, position = position, phase = phase });
        }
        public static void PressKey(KeyCode key) => s_KeysDown.Add(key);

        internal static void EndFrame()
        {
            s_Touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < s_Touches.Count; i++)
            {
                var t = s_Touches[i]; t.phase = TouchPhase.Stationary; s_Touches[i] = t;
            }
            s_KeysDown.Clear();
        }
    }

    public static class PlayerPrefs
    {
        internal static string s_Path = "playerprefs.json";
        static Dictionary<string, object> s_Values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(s_Path) && new FileInfo(s_Path).Length > 0)
                {
                    foreach (var kv in JsonNode.Parse(File.ReadAllText(s_Path)).AsObject())
                    {
                        var v = kv.Value.AsValue();
                        if (v.GetValueKind() == JsonValueKind.String) s_Values[kv.Key] = v.GetValue<string>();
                        else if (v.ToJsonString().Contains('.') || v.ToJsonString().Contains('E')) s_Values[kv.Key] = v.GetValue<float>();
                        else s_Values[kv.Key] = v.GetValue<int>();
                    }
                }
                return s_Values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0)
        {
            if (!Values.TryGetValue(key, out var v)) return defaultValue;
            return v is float f ? f : v is int i ? i : defaultValue;
        }
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save()
        {
            var obj = new JsonObject();
            foreach (var kv in Values.OrderBy(k => k.Key, StringComparer.Ordinal))
            {
                obj[kv.Key] = kv.Value switch
                {
                    int i => JsonValue.Create(i),
                    float f => JsonNode.Parse(FloatText(f)),
                    _ => JsonValue.Create((string)kv.Value),
                };
            }
            File.WriteAllText(s_Path, obj.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        static string FloatText(float f)
        {
            var s = f.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
            return s.Contains('.') || s.Contains('E') ? s : s + ".0";
        }
    }
}
