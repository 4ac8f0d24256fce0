/*
 * LoadRes, which makes an instance of a prefab known by its name. In the global namespace so that
 * files without `using SydaTia.Game` or `using Qarth` (CoolSnowView) reach it.
 */
using UnityEngine;

public static class UnityExtensions
{
    /// <summary>The Resources folder that holds the prefabs loaded by name.</summary>
    public const string PREFAB_FOLDER = "Prefabs/";

    /// <summary>
    /// Instantiates the prefab Resources/Prefabs/&lt;name&gt; and returns the new object, without a parent.
    /// </summary>
    public static GameObject LoadRes(this string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        GameObject prefab = Resources.Load<GameObject>(PREFAB_FOLDER + name);
        if (prefab == null)
        {
            Debug.LogError("LoadRes: no prefab " + PREFAB_FOLDER + name);
            return null;
        }
        return Object.Instantiate(prefab);
    }
}
