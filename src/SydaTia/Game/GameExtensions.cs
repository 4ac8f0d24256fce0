/*
 * Sprite lookup in a sprite sheet, hex colours, the once-a-day check, handler creation by class
 * name and the rectTransform() shortcut.
 */
using System;
using System.Globalization;
using System.Reflection;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public static class GameExtensions
    {
        private const string LAST_DAY_KEY = "GameExtensions_LastDay";

        private static string s_CheckedDay;
        private static bool s_IsNewDay;

        /// <summary>
        /// The sprite spriteName of the sprite sheet atlasName (Resources/&lt;atlasName&gt;/&lt;spriteName&gt;); the
        /// loader's sheets are the game's sprite sheets. Null for an empty name.
        /// </summary>
        public static Sprite FindSprite(this ResLoader loader, string atlasName, string spriteName)
        {
            if (string.IsNullOrEmpty(spriteName))
            {
                return null;
            }
            string path = string.IsNullOrEmpty(atlasName) ? spriteName : atlasName + "/" + spriteName;
            Sprite sprite = Resources.Load<Sprite>(path);
            if (sprite == null)
            {
                Log.w("FindSprite: no sprite " + path);
            }
            return sprite;
        }

        /// <summary>
        /// "RRGGBB" (or "RRGGBBAA" when hasAlpha), with or without a leading '#', to a Color; alpha is 1 without
        /// hasAlpha. A malformed string gives white and a warning.
        /// </summary>
        public static Color HexToColor(string hex, bool hasAlpha = false)
        {
            string s = hex == null ? string.Empty : hex.Trim().TrimStart('#');
            int needed = hasAlpha ? 8 : 6;
            uint value;
            if (s.Length < needed || !uint.TryParse(s.Substring(0, needed), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                Log.w("HexToColor: bad colour " + hex);
                return Color.white;
            }
            if (!hasAlpha)
            {
                value = (value << 8) | 0xFF;
            }
            return new Color(((value >> 24) & 0xFF) / 255f, ((value >> 16) & 0xFF) / 255f,
                ((value >> 8) & 0xFF) / 255f, (value & 0xFF) / 255f);
        }

        /// <summary>
        /// True when today (local date) differs from the day the game last checked, which is kept in PlayerPrefs.
        /// Every call on the same day of one run gives the same answer, so each hotel loaded at start sees the new day.
        /// </summary>
        public static bool CheckIsNewDay()
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (s_CheckedDay != today)
            {
                s_IsNewDay = PlayerPrefs.GetString(LAST_DAY_KEY, string.Empty) != today;
                PlayerPrefs.SetString(LAST_DAY_KEY, today);
                PlayerPrefs.Save();
                s_CheckedDay = today;
            }
            return s_IsNewDay;
        }

        /// <summary>
        /// A new instance of the class called className (a game class in SydaTia.Game, or a full or plain type name
        /// in any loaded assembly), as T; null when there is no such class or it is not a T.
        /// </summary>
        public static T CreateHandler<T>(string className) where T : class
        {
            Type type = FindType(className);
            if (type == null || type.IsAbstract || !typeof(T).IsAssignableFrom(type))
            {
                Log.e("CreateHandler: no handler class " + className);
                return null;
            }
            return Activator.CreateInstance(type) as T;
        }

        /// <summary>The RectTransform of a UI object.</summary>
        public static RectTransform rectTransform(this Component component)
        {
            if (component == null)
            {
                return null;
            }
            return component.transform as RectTransform;
        }

        private static Type FindType(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                return null;
            }
            Type type = typeof(GameExtensions).Assembly.GetType(typeof(GameExtensions).Namespace + "." + className)
                ?? typeof(GameExtensions).Assembly.GetType(className)
                ?? Type.GetType(className);
            if (type != null)
            {
                return type;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t != null && (t.FullName == className || t.Name == className))
                    {
                        return t;
                    }
                }
            }
            return null;
        }
    }
}
