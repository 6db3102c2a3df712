/*
 * Reads the device's Android secure-settings ID through Unity's Java bridge. It also converts a
 * small dictionary to JSON with LitJson, maps it into testclass, and logs whether an object came
 * back.
 */
using System.Collections.Generic;
using LitJson;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class AndroidMgr : TSingleton<AndroidMgr>
    {
        public string GetAndroidID()
        {
            AndroidJavaClass jcup = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            // The Android ID lookup needs a ContentResolver, which is reached from the current
            // activity that UnityPlayer exposes as a static field.
            AndroidJavaObject currentActivity = jcup.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");

            AndroidJavaClass settingsSecure = new AndroidJavaClass("android.provider.Settings$Secure");
            string android_id = settingsSecure.CallStatic<string>("getString", contentResolver, "android_id");
            // Each Java proxy is disposed only after the ID string has been read from it.
            settingsSecure.Dispose();
            contentResolver.Dispose();
            currentActivity.Dispose();
            jcup.Dispose();

            return android_id;
        }

        public void test()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("test01", "test01111");
            data.Add("test02", "test0222");
            var json = JsonMapper.ToJson(data);
            // The keys test01 and test02 match the public fields of testclass, which is what lets
            // LitJson fill those fields by name.
            testclass clas = JsonMapper.ToObject<testclass>(json);

            Log.e(clas == null);
            if (clas != null)
            {
                Log.e("clas.test01  =  " + clas.test01);
            }
        }
    }

    public class testclass {
        public string test01;
        public string test02;
    }
}
