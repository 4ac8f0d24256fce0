/*
 * Keeps the vibration (buzzer) switch in memory and mirrors each change to PlayerPrefs, loading it
 * once when the singleton is created.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class Setting : TSingleton<Setting>
    {
    	private bool m_IsBuzzerAble;
        
        private const string BUZZER = "BUZZER";
        
        public override void OnSingletonInit ()
        {
            LoadPrefs();
        }
        
        public bool isBuzzerAble
        {
	        get { return m_IsBuzzerAble; }
	        set
	        {
		        if (m_IsBuzzerAble == value)
			        return;
		        
		        m_IsBuzzerAble = value;
		        // Stored inverted: 0 means on and 1 means off, so a missing key, which GetInt
		        // reads as 0, leaves vibration on.
		        PlayerPrefs.SetInt(BUZZER, value ? 0 : 1);
	        }
        }

        private void LoadPrefs ()
        {
	        m_IsBuzzerAble = PlayerPrefs.GetInt(BUZZER).Equals(0);
        }
    }
}
