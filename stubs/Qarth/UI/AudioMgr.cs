// Stand-in for the Qarth framework's AudioMgr: plays nothing; it keeps what plays (the background music, the sounds)
// and the music and sound on/off switches (kept in PlayerPrefs), and logs them.
using System;
using UnityEngine;

namespace Qarth
{
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        const string MUSIC_KEY = "AudioMgr.MusicEnable";
        const string SOUND_KEY = "AudioMgr.SoundEnable";

        bool m_MusicEnable = true;
        bool m_SoundEnable = true;
        int m_NextID = 1;
        int m_BgID = -1;
        string m_BgName;
        bool m_BgPaused;

        public override void OnSingletonInit()
        {
            m_MusicEnable = PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1;
            m_SoundEnable = PlayerPrefs.GetInt(SOUND_KEY, 1) == 1;
        }

        public bool isMusicEnable
        {
            get { return m_MusicEnable; }
            set
            {
                if (m_MusicEnable == value) return;
                m_MusicEnable = value;
                PlayerPrefs.SetInt(MUSIC_KEY, value ? 1 : 0);
                PlayerPrefs.Save();
                Log.i("AudioMgr: music {0}", value ? "on" : "off");
                if (m_BgName != null) Log.i("AudioMgr: music {0} {1}", isBgPlaying ? "plays" : "stops", m_BgName);
            }
        }

        public bool isSoundEnable
        {
            get { return m_SoundEnable; }
            set
            {
                if (m_SoundEnable == value) return;
                m_SoundEnable = value;
                PlayerPrefs.SetInt(SOUND_KEY, value ? 1 : 0);
                PlayerPrefs.Save();
                Log.i("AudioMgr: sound {0}", value ? "on" : "off");
            }
        }

        public bool isBgPlaying { get { return m_BgName != null && m_MusicEnable && !m_BgPaused; } }

        /// <summary>Sets the background music; returns its id.</summary>
        public int PlayBg(string name)
        {
            m_BgName = name;
            m_BgPaused = false;
            m_BgID = m_NextID++;
            Log.i("AudioMgr: background music {0} ({1})", name, m_MusicEnable ? "plays" : "music off");
            return m_BgID;
        }

        /// <summary>Plays a sound while sound is on; returns its id (-1 when sound is off). The callback runs when
        /// the clip (one second here) has ended.</summary>
        public int PlaySound(string name, bool loop = false, Action callBack = null)
        {
            if (!m_SoundEnable) return -1;
            Log.i("AudioMgr: sound {0}{1}", name, loop ? " (loop)" : "");
            if (callBack != null && !loop)
                TMonoSingleton<Timer>.S.Post2Scale(x => callBack(), Resources.Load<AudioClip>("Sound/" + name).length);
            return m_NextID++;
        }

        public int PlaySoundShoot(string name) { return PlaySound(name, false, null); }

        public void Pause(int id)
        {
            if (id != m_BgID || m_BgName == null || m_BgPaused) return;
            m_BgPaused = true;
            Log.i("AudioMgr: background music {0} paused", m_BgName);
        }

        public void Resume(int id)
        {
            if (id != m_BgID || m_BgName == null || !m_BgPaused) return;
            m_BgPaused = false;
            Log.i("AudioMgr: background music {0} resumed", m_BgName);
        }
    }
}
