// Stand-in for the Qarth framework's TableMgr: reads table files (Resources/Table/<tableName>.txt) and hands their
// bytes to each table's parse function, one table a frame in the coroutines. A missing file logs an error and the
// reading goes on.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace Qarth
{
    public class TableMgr : TSingleton<TableMgr>
    {
        /// <summary>Reads TableConfig.preLoadTableArray, calls onFinish, then reads TableConfig.delayLoadTableArray.</summary>
        public IEnumerator PreReadAll(Action onFinish)
        {
            var arr = TableConfig.preLoadTableArray;
            if (arr == null) Log.w("TableMgr: TableConfig.preLoadTableArray is not set");
            yield return ReadAll(arr, onFinish);

            var delay = TableConfig.delayLoadTableArray;
            if (delay != null && delay.Length > 0) yield return ReadAll(delay, null);
        }

        public IEnumerator ReadAll(TDTableMetaData[] arr, Action onFinish)
        {
            int count = 0;
            if (arr != null)
            {
                foreach (var meta in arr)
                {
                    if (ReadSync(meta)) count++;
                    yield return null;
                }
            }
            Log.i("TableMgr: read {0} of {1} tables", count, arr == null ? 0 : arr.Length);
            if (onFinish != null) onFinish();
        }

        /// <summary>Reads and parses one table now; false if its file is missing or its parse failed.</summary>
        public bool ReadSync(TDTableMetaData meta)
        {
            if (meta == null || meta.onParse == null)
            {
                Log.e("TableMgr: a table has no metadata or parse function");
                return false;
            }
            byte[] data = LoadTableData(meta.tableName);
            if (data == null)
            {
                Log.e("TableMgr: table file not found: Table/{0}.txt", meta.tableName);
                return false;
            }
            try
            {
                meta.onParse(data);
                return true;
            }
            catch (Exception e)
            {
                Log.e("TableMgr: parse of table {0} failed: {1}", meta.tableName, e);
                return false;
            }
        }

        /// <summary>The bytes of Resources/Table/&lt;tableName&gt;.txt, read fresh from disk, else through Resources; null if none.</summary>
        public static byte[] LoadTableData(string tableName)
        {
            string file = Path.Combine(Resources.RootPath, "Table", tableName + ".txt");
            if (File.Exists(file)) return File.ReadAllBytes(file);
            var asset = Resources.Load<TextAsset>("Table/" + tableName);
            return asset == null ? null : asset.bytes;
        }
    }
}
