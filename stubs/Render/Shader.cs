// Stand-in for Unity's Shader: the art is missing, so Shader.Find gives a blank shader carrying the name asked for.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (!s_Found.TryGetValue(name, out var s) || s == null)
                s_Found[name] = s = new Shader { name = name };
            return s;
        }
    }
}
