// Stand-in for the Qarth framework's AutoTranslation: keeps a Text showing the language table's text for its key.
using UnityEngine;
using UnityEngine.UI;

namespace Qarth
{
    public class AutoTranslation : MonoBehaviour
    {
        [SerializeField] string m_Key;

        public void SetKey(string key)
        {
            m_Key = key;
            Translate();
        }

        void OnEnable() { Translate(); }

        /// <summary>Sets the Text's text to the key's translation.</summary>
        public void Translate()
        {
            if (string.IsNullOrEmpty(m_Key)) return;
            var text = GetComponent<Text>();
            if (text != null) text.text = TDLanguageTable.Get(m_Key);
        }
    }
}
