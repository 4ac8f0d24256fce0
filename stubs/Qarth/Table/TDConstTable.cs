// Stand-in for the Qarth framework's TDConstTable: named constants read from Resources/Table/Const.txt (columns Key and
// Value). InitArrays(type) puts each row's value into the static field or property of that name on the given class,
// converted to its type (numbers, bool, string, enum, or an array of those written as "a,b,c").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Qarth
{
    public static class TDConstTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "Const");
        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataTableStream = new DataStreamReader(fileData);

            int totalRow = dataTableStream.GetRowCount();
            int[] filedIndex = dataTableStream.GetFieldIndex(TDConst.GetFieldHeadIndex());

            for (int i = 0; i < totalRow; i++)
            {
                TDConst memberInstance = new TDConst();
                memberInstance.ReadRow(dataTableStream, filedIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }

            Log.i("Parse Success TDConst");
        }

        static void OnAddRow(TDConst memberInstance)
        {
            string key = memberInstance.key;
            if (string.IsNullOrEmpty(key) || m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDConstTable Id already exists or is empty {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        static Dictionary<string, TDConst> m_DataCache = new Dictionary<string, TDConst>();
        static List<TDConst> m_DataList = new List<TDConst>();
        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }
        public static List<TDConst> dataList
        {
            get
            {
                return m_DataList;
            }
        }
        public static TDConst GetData(string key)
        {
            if (key != null && m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDConst", key));
            return null;
        }

        /// <summary>Fills the static fields and settable static properties of type from the rows named like them.</summary>
        public static void InitArrays(Type type)
        {
            if (type == null) return;
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            int set = 0;
            foreach (var field in type.GetFields(flags))
            {
                if (field.IsLiteral) continue;
                TDConst row;
                if (!m_DataCache.TryGetValue(field.Name, out row)) continue;
                object value;
                if (!TryConvert(row.value, field.FieldType, out value))
                {
                    Log.e("TDConstTable: {0}.{1} cannot take '{2}'", type.Name, field.Name, row.value);
                    continue;
                }
                try
                {
                    field.SetValue(null, value);
                    set++;
                }
                catch (Exception e)
                {
                    Log.e("TDConstTable: cannot set {0}.{1}: {2}", type.Name, field.Name, e.Message);
                }
            }
            foreach (var prop in type.GetProperties(flags))
            {
                var setter = prop.GetSetMethod(true);
                if (setter == null || prop.GetIndexParameters().Length > 0) continue;
                TDConst row;
                if (!m_DataCache.TryGetValue(prop.Name, out row)) continue;
                object value;
                if (!TryConvert(row.value, prop.PropertyType, out value))
                {
                    Log.e("TDConstTable: {0}.{1} cannot take '{2}'", type.Name, prop.Name, row.value);
                    continue;
                }
                setter.Invoke(null, new[] { value });
                set++;
            }
            Log.i("TDConstTable.InitArrays({0}): {1} values set from {2} rows", type.Name, set, m_DataList.Count);
        }

        static bool TryConvert(string text, Type type, out object value)
        {
            text = text ?? "";
            value = null;
            if (type.IsArray)
            {
                var elementType = type.GetElementType();
                var parts = text.Trim().Length == 0 ? new string[0] : text.Split(new[] { ',', ';', '|' });
                var array = Array.CreateInstance(elementType, parts.Length);
                for (int i = 0; i < parts.Length; i++)
                {
                    object element;
                    if (!TryConvert(parts[i].Trim(), elementType, out element)) return false;
                    array.SetValue(element, i);
                }
                value = array;
                return true;
            }
            if (type == typeof(string)) { value = text; return true; }
            string s = text.Trim();
            var culture = CultureInfo.InvariantCulture;
            if (type == typeof(bool))
            {
                if (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) { value = true; return true; }
                if (s == "0" || s.Length == 0 || s.Equals("false", StringComparison.OrdinalIgnoreCase)) { value = false; return true; }
                return false;
            }
            if (type.IsEnum)
            {
                try { value = Enum.Parse(type, s, true); return true; }
                catch (Exception) { return false; }
            }
            if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte) ||
                type == typeof(float) || type == typeof(double) || type == typeof(decimal))
            {
                double d;
                if (s.Length == 0) s = "0";
                if (!double.TryParse(s, NumberStyles.Float, culture, out d)) return false;
                value = Convert.ChangeType(d, type, culture);
                return true;
            }
            return false;
        }
    }
}
