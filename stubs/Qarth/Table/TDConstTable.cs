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
        static readonly TDRows<TDKeyValue> m_Rows = new TDRows<TDKeyValue>("Const", TDKeyValue.GetFieldHeadIndex(), row => row.key);
        public static TDTableMetaData metaData { get { return m_Rows.metaData; } }

        /// <summary>Fills the static fields and settable static properties of type from the rows named like them.</summary>
        public static void InitArrays(Type type)
        {
            if (type == null) return;
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            int set = 0;
            foreach (var field in type.GetFields(flags))
            {
                if (field.IsLiteral) continue;
                TDKeyValue row;
                if (!m_Rows.TryGetData(field.Name, out row)) continue;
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
                TDKeyValue row;
                if (!m_Rows.TryGetData(prop.Name, out row)) continue;
                object value;
                if (!TryConvert(row.value, prop.PropertyType, out value))
                {
                    Log.e("TDConstTable: {0}.{1} cannot take '{2}'", type.Name, prop.Name, row.value);
                    continue;
                }
                setter.Invoke(null, new[] { value });
                set++;
            }
            Log.i("TDConstTable.InitArrays({0}): {1} values set from {2} rows", type.Name, set, m_Rows.count);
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
