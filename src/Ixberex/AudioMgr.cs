using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Sound and music switches, kept in PlayerPrefs (both on by default). There is no audio
    /// output: a sound that would play is written to the log.
    /// </summary>
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private const string SOUND_KEY = "AudioMgr_SoundEnable";
        private const string MUSIC_KEY = "AudioMgr_MusicEnable";

        public bool isSoundEnable
        {
            get { return PlayerPrefs.GetInt(SOUND_KEY, 1) != 0; }
            set { SetFlag(SOUND_KEY, value); }
        }

        public bool isMusicEnable
        {
            get { return PlayerPrefs.GetInt(MUSIC_KEY, 1) != 0; }
            set { SetFlag(MUSIC_KEY, value); }
        }

        public void PlaySound(string name, bool loop = false)
        {
            if (!isSoundEnable || string.IsNullOrEmpty(name))
            {
                return;
            }
            Log.i("AudioMgr: play sound {0}{1}", name, loop ? " (loop)" : "");
        }

        private static void SetFlag(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
