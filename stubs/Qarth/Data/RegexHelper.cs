// Stand-in for the Qarth framework's RegexHelper: replaces registered tokens (e.g. "<user_name>") in a text with what
// their getter returns at the time of the call.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Qarth
{
    public class RegexHelper
    {
        readonly Dictionary<string, Func<string>> m_Processes = new Dictionary<string, Func<string>>();
        Regex m_Regex;

        public void RegisterKeyProcess(string key, Func<string> getter)
        {
            if (string.IsNullOrEmpty(key) || getter == null) return;
            m_Processes[key] = getter;
            m_Regex = null;
        }

        /// <summary>The text with every registered token replaced; unknown tokens stay as they are.</summary>
        public string ProcessString(string raw)
        {
            if (string.IsNullOrEmpty(raw) || m_Processes.Count == 0) return raw;
            if (m_Regex == null)
            {
                var keys = new List<string>();
                foreach (var k in m_Processes.Keys) keys.Add(Regex.Escape(k));
                keys.Sort((a, b) => b.Length.CompareTo(a.Length));
                m_Regex = new Regex(string.Join("|", keys));
            }
            return m_Regex.Replace(raw, m => m_Processes[m.Value]() ?? "");
        }
    }
}
