// Stand-in for the Qarth framework's save-data JSON: writes and reads a save object with LitJson the way Unity's
// JsonUtility would see it: public instance fields only (no properties, no private fields, nothing [NonSerialized]
// or readonly), nested objects, arrays and lists (also of lists); enums as numbers; EInt/EFloat as numbers;
// BigInteger as its decimal string; references to engine objects and delegates are left out. Dictionaries (which
// JsonUtility would drop) are written as JSON objects keyed by the key's text and read back.
// Also registers LitJson's own importers/exporters for EInt, EFloat and BigInteger, so JsonMapper handles them too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using LitJson;

namespace Qarth
{
    public static class SaveJson
    {
        const int MaxDepth = 64;

        static SaveJson() { RegisterLitJsonTypes(); }

        static bool s_Registered;

        /// <summary>Lets LitJson's JsonMapper write and read EInt, EFloat and BigInteger (and float).</summary>
        public static void RegisterLitJsonTypes()
        {
            if (s_Registered) return;
            s_Registered = true;
            JsonMapper.RegisterExporter<EInt>((v, w) => w.Write((int)v));
            JsonMapper.RegisterExporter<EFloat>((v, w) => w.Write(FloatToDouble(v)));
            JsonMapper.RegisterExporter<float>((v, w) => w.Write(FloatToDouble(v)));
            JsonMapper.RegisterExporter<BigInteger>((v, w) => w.Write(v.ToString()));
            JsonMapper.RegisterImporter<int, EInt>(v => v);
            JsonMapper.RegisterImporter<long, EInt>(v => (int)v);
            JsonMapper.RegisterImporter<int, EFloat>(v => (float)v);
            JsonMapper.RegisterImporter<double, EFloat>(v => (float)v);
            JsonMapper.RegisterImporter<double, float>(v => (float)v);
            JsonMapper.RegisterImporter<int, float>(v => (float)v);
            JsonMapper.RegisterImporter<string, BigInteger>(v => new BigInteger(v));
            JsonMapper.RegisterImporter<int, BigInteger>(v => new BigInteger(v));
            JsonMapper.RegisterImporter<long, BigInteger>(v => new BigInteger(v));
        }

        static double FloatToDouble(float f)
        {
            return double.Parse(f.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        // ---------------------------------------------------------------- writing

        public static string ToJson(object obj, bool pretty = true)
        {
            var sb = new StringBuilder();
            var writer = new JsonWriter(sb) { PrettyPrint = pretty };
            WriteValue(writer, obj, 0);
            return sb.ToString();
        }

        /// <summary>True for the values a field may hold in the save (engine objects and delegates are left out).</summary>
        static bool IsSaved(Type t)
        {
            if (typeof(UnityEngine.Object).IsAssignableFrom(t)) return false;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsPointer || t == typeof(IntPtr) || t == typeof(Type)) return false;
            return true;
        }

        public static IEnumerable<FieldInfo> SavedFields(Type t)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Only public fields that are not readonly and not [NonSerialized] get through
                // here. Private fields marked [SerializeField] are left out, unlike Unity's
                // JsonUtility, which writes them. Public fields whose class lacks [Serializable]
                // are still written, where JsonUtility skips them.
                if (f.IsInitOnly || f.IsNotSerialized || !IsSaved(f.FieldType)) continue;
                yield return f;
            }
        }

        static void WriteValue(JsonWriter w, object v, int depth)
        {
            if (depth > MaxDepth) throw new JsonException("SaveJson: nesting deeper than " + MaxDepth + " (a loop?)");
            // A null value is written as JSON null. Unity's JsonUtility instead writes a null
            // string as "" and a null nested serializable object as an object of its default field
            // values.
            if (v == null) { w.Write((string)null); return; }
            switch (v)
            {
                case string s: w.Write(s); return;
                case bool b: w.Write(b); return;
                case int i: w.Write(i); return;
                case short i: w.Write(i); return;
                case ushort i: w.Write(i); return;
                case byte i: w.Write(i); return;
                case sbyte i: w.Write(i); return;
                case char c: w.Write(c.ToString()); return;
                case uint u: w.Write((long)u); return;
                case long l: w.Write(l); return;
                case ulong ul: w.Write(ul); return;
                case float f: w.Write(FloatToDouble(f)); return;
                case double d: w.Write(d); return;
                case decimal m: w.Write(m); return;
                case EInt ei: w.Write((int)ei); return;
                case EFloat ef: w.Write(FloatToDouble(ef)); return;
                case BigInteger bi: w.Write(bi.ToString()); return;
                // DateTime is written as round-trip ("o") text and read back in ReadValue. Unity's
                // JsonUtility leaves DateTime fields out.
                case DateTime dt: w.Write(dt.ToString("o", CultureInfo.InvariantCulture)); return;
            }
            var t = v.GetType();
            if (t.IsEnum) { w.Write(Convert.ToInt64(v, CultureInfo.InvariantCulture)); return; }
            if (v is IDictionary dict)
            {
                w.WriteObjectStart();
                foreach (DictionaryEntry e in dict)
                {
                    if (e.Value != null && !IsSaved(e.Value.GetType())) continue;
                    w.WritePropertyName(Convert.ToString(e.Key, CultureInfo.InvariantCulture));
                    WriteValue(w, e.Value, depth + 1);
                }
                w.WriteObjectEnd();
                return;
            }
            if (v is IEnumerable list)
            {
                w.WriteArrayStart();
                foreach (var item in list)
                {
                    if (item != null && !IsSaved(item.GetType())) { w.Write((string)null); continue; }
                    WriteValue(w, item, depth + 1);
                }
                w.WriteArrayEnd();
                return;
            }
            w.WriteObjectStart();
            foreach (var f in SavedFields(t))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(v), depth + 1);
            }
            w.WriteObjectEnd();
        }

        // ---------------------------------------------------------------- reading

        public static T FromJson<T>(string json) { return (T)FromJson(typeof(T), json); }

        public static object FromJson(Type type, string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            return ReadValue(type, data, null);
        }

        static object ReadValue(Type t, JsonData d, object existing)
        {
            if (d == null || d.GetJsonType() == JsonType.None)
                return t.IsValueType ? (existing ?? Activator.CreateInstance(t)) : null;

            if (t == typeof(string)) return d.IsString ? (string)d : d.ToJson();
            if (t == typeof(BigInteger)) return new BigInteger(ScalarText(d));
            if (t == typeof(EInt)) return new EInt((int)ToDouble(d));
            if (t == typeof(EFloat)) return new EFloat((float)ToDouble(d));
            if (t == typeof(bool)) return d.IsBoolean ? (bool)d : ToDouble(d) != 0;
            if (t == typeof(DateTime)) return DateTime.Parse(ScalarText(d), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (t.IsEnum) return Enum.ToObject(t, d.IsString ? (object)Enum.Parse(t, (string)d) : Convert.ToInt64(ToDouble(d)));
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (d.IsLong && (t == typeof(long) || t == typeof(ulong))) return Convert.ChangeType((long)d, t);
                if (d.IsInt) return Convert.ChangeType((int)d, t, CultureInfo.InvariantCulture);
                if (d.IsLong) return Convert.ChangeType((long)d, t, CultureInfo.InvariantCulture);
                return Convert.ChangeType(ToDouble(d), t, CultureInfo.InvariantCulture);
            }
            if (t.IsArray)
            {
                if (!d.IsArray) return null;
                var elementType = t.GetElementType();
                var arr = Array.CreateInstance(elementType, d.Count);
                for (int i = 0; i < d.Count; i++) arr.SetValue(ReadValue(elementType, d[i], null), i);
                return arr;
            }
            if (typeof(IDictionary).IsAssignableFrom(t) && t.IsGenericType)
            {
                if (!d.IsObject) return null;
                var args = t.GetGenericArguments();
                var dict = (IDictionary)Activator.CreateInstance(t, true);
                foreach (var key in d.Keys)
                {
                    object k = args[0] == typeof(string) ? key
                        : args[0].IsEnum ? Enum.Parse(args[0], key)
                        : Convert.ChangeType(key, args[0], CultureInfo.InvariantCulture);
                    dict[k] = ReadValue(args[1], d[key], null);
                }
                return dict;
            }
            if (typeof(IList).IsAssignableFrom(t) && t.IsGenericType)
            {
                if (!d.IsArray) return null;
                var elementType = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t, true);
                for (int i = 0; i < d.Count; i++) list.Add(ReadValue(elementType, d[i], null));
                return list;
            }
            if (!d.IsObject) return existing;
            object obj = existing ?? Activator.CreateInstance(t, true);
            return Populate(obj, d);
        }

        static object Populate(object obj, JsonData d)
        {
            if (!d.IsObject) return obj;
            var keys = new HashSet<string>(d.Keys);
            foreach (var f in SavedFields(obj.GetType()))
            {
                if (!keys.Contains(f.Name)) continue;
                var current = f.GetValue(obj);
                f.SetValue(obj, ReadValue(f.FieldType, d[f.Name], f.FieldType.IsValueType ? current : null));
            }
            return obj;
        }

        static string ScalarText(JsonData d)
        {
            if (d.IsString) return (string)d;
            if (d.IsInt) return ((int)d).ToString(CultureInfo.InvariantCulture);
            if (d.IsLong) return ((long)d).ToString(CultureInfo.InvariantCulture);
            if (d.IsDouble) return ((double)d).ToString("R", CultureInfo.InvariantCulture);
            if (d.IsBoolean) return ((bool)d) ? "1" : "0";
            return d.ToJson();
        }

        static double ToDouble(JsonData d)
        {
            if (d.IsInt) return (int)d;
            if (d.IsLong) return (long)d;
            if (d.IsDouble) return (double)d;
            if (d.IsBoolean) return (bool)d ? 1 : 0;
            if (d.IsString) return double.Parse((string)d, NumberStyles.Float, CultureInfo.InvariantCulture);
            return 0;
        }
    }
}
