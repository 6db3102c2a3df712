using System;
using System.IO;
using LitJson;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Keeps one saved data class: `data` is loaded from `&lt;persistentDataPath&gt;/&lt;T&gt;.json` with
    /// LitJson (a missing or unreadable file gives a fresh instance filled by InitWithEmptyData),
    /// Save writes it back, EnableAutoSave writes it within a second of it being marked dirty.
    /// </summary>
    public class DataClassHandler<T> where T : IDataClass, new()
    {
        private const float AUTO_SAVE_INTERVAL = 1f;

        private static T m_Data;
        private static bool m_IsLoading;
        private static int m_AutoSaveTimer = -1;

        static DataClassHandler()
        {
            DataJsonTypes.Register();
        }

        /// <summary>
        /// The loaded data. Read before any Load, it loads first.
        /// </summary>
        public static T data
        {
            get
            {
                if (m_Data == null && !m_IsLoading)
                {
                    Load();
                }
                return m_Data;
            }
        }

        private static string filePath
        {
            get { return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json"); }
        }

        public static void Load()
        {
            m_IsLoading = true;
            try
            {
                T loaded = ReadFile();
                m_Data = loaded != null ? loaded : new T();
                if (loaded == null)
                {
                    m_Data.InitWithEmptyData();
                }
                m_Data.OnDataLoadFinish();
            }
            finally
            {
                m_IsLoading = false;
            }
        }

        public static void Save()
        {
            if (m_Data == null)
            {
                return;
            }

            try
            {
                string path = filePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonMapper.ToJson(m_Data));

                DataDirtyRecorder recorder = m_Data.GetDirtyRecorder();
                if (recorder != null)
                {
                    recorder.ClearDirty();
                }
            }
            catch (Exception e)
            {
                Log.e("DataClassHandler: saving {0} failed: {1}", typeof(T).Name, e);
            }
        }

        /// <summary>
        /// Checks the data's dirty recorder every second and saves when it is set.
        /// </summary>
        public static void EnableAutoSave()
        {
            if (m_AutoSaveTimer > 0)
            {
                return;
            }

            m_AutoSaveTimer = TMonoSingleton<Timer>.S.Post2Really(count =>
            {
                if (m_Data == null)
                {
                    return;
                }

                DataDirtyRecorder recorder = m_Data.GetDirtyRecorder();
                if (recorder != null && recorder.isDirty)
                {
                    Save();
                }
            }, AUTO_SAVE_INTERVAL, -1);
        }

        private static T ReadFile()
        {
            string path = filePath;
            if (!File.Exists(path))
            {
                return null;
            }

            try
            {
                return JsonMapper.ToObject<T>(File.ReadAllText(path));
            }
            catch (Exception e)
            {
                Log.e("DataClassHandler: {0} is unreadable, starting empty: {1}", path, e.Message);
                return null;
            }
        }
    }
}
