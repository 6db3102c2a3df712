/*
 * Loads images by URL through a disk cache under the persistent data path. Each image is stored as
 * a PNG named from an identifier. It is read from disk when that file exists; otherwise it is
 * fetched over HTTP, written to the cache, and then passed to the callback. The SetIcon overloads
 * use the URL's hash code as the identifier, and the Wechat, Facebook and game-library helpers go
 * through them.
 */
using System;
using System.IO;
using Ixberex;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CacheImageMgr : TSingleton<CacheImageMgr>
    {
        string path = Application.persistentDataPath;
        /// <summary>
        /// Template for cache file names: the identifier 123 becomes 123.png.
        /// </summary>
        string name = "{0}.png";

        static UnityAction<Texture2D> cacheEvent;

        public string LocalPath
        {
            get { return path; }
        }

        public void DownLoad(string url, string identifyId, Action<Texture2D> action = null)
        {
            LoadTexture(url, identifyId, action);
        }

        private void LoadTexture(string url, string identifyId, Action<Texture2D> action = null)
        {
            if(string.IsNullOrEmpty(url))
            {
                return;
            }
            else
            {
                // The file's existence alone picks the source, so once a file exists for an
                // identifier, the network is not asked for that identifier again.
                if (!IsExistTexture(string.Format(name, identifyId)))
                {
                    LoadNetWorkTexture(url, identifyId, action);
                }
                else
                {
                    LoadLocalTexture(url, identifyId, action);
                }
            }
        }

        private void LoadLocalTexture(string url,string identifyId, Action<Texture2D> action = null)
        {
            
            // The cached file is read synchronously on the caller's thread, so the callback runs
            // before LoadTexture returns.
            FileStream fileStream = new FileStream(Path.Combine(path, string.Format(name, identifyId)), FileMode.Open, FileAccess.Read);
            fileStream.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[fileStream.Length];
            fileStream.Read(bytes, 0, (int)fileStream.Length);
            fileStream.Close();
            fileStream.Dispose();
            fileStream = null;

            // The 50x50 size is only an initial size; LoadImage resizes the texture to the
            // dimensions of the decoded PNG.
            Texture2D texture = new Texture2D(50, 50);
            texture.LoadImage(bytes);

            if (action != null)
            {
                action(texture);
            }
            
        }

        private void LoadNetWorkTexture(string url, string identifyId, Action<Texture2D> action = null)
        {
            // The texture is saved before the callback runs, so the next request for the same
            // identifier takes the local path. new Uri throws on a malformed URL.
            TSingleton<HttpWwwRequest>.S.GetTexture(new Uri(url).AbsoluteUri, (tex) => {
                this.SaveTex2Local(string.Format(name, identifyId), tex);
                if (action != null)
                {
                    action(tex);
                }
            });
        }

        public bool IsExistTexture(string name)
        {
            return File.Exists(GetPathByName(name));
        }

        /// <summary>
        /// 获取路径
        /// </summary>
        public string GetPathByName(string nam)
        {
            return Path.Combine(this.path, nam);
        }

        public void SaveTex2Local(string name, Texture2D tex)
        {
            if (tex != null)
            {
                // A null texture writes nothing, so no cache file is created and a later call for
                // the same identifier goes to the network again.
                byte[] bytes = tex.EncodeToPNG();
                System.IO.File.WriteAllBytes(GetPathByName(name), bytes);
            }
        }

        /// <summary>
        /// 获取游戏库logo
        /// </summary>
        public void SetGamelibsIcon(Image image, string userurl = null)
        {
            // The default sprite is set first and stays in place when the URL is empty or the
            // loaded texture is null; otherwise the callback replaces it.
            image.sprite = TMonoSingleton<GameplayMgr>.S.ResLoader.FindSprite
                ("TurnPacketSpritesData", "gamelibs_default_icon");
            SetIcon(image, userurl);
        }

        /// <summary>
        /// 获取微信头像
        /// </summary>
        public void SetWechatHeadIcon(Image image, string userurl=null)
        {
            if(!string.IsNullOrEmpty(userurl))
                SetIcon(image, userurl);
        }

        /// <summary>
        /// 获取微信头像
        /// </summary>
        public void SetWechatHeadIcon(RawImage rawImage, string userurl = null)
        {
            if (!string.IsNullOrEmpty(userurl))
                SetIcon(rawImage, userurl);
        }

        /// <summary>
        /// 获取脸书头像
        /// </summary>
        public void SetFBHeadIcon(Image image, string userid = null)
        {
            if (!string.IsNullOrEmpty(userid))
            {
                string curUrl = string.Format("http://graph.facebook.com/{0}/picture?type=large", userid);
                // Builds the same key that SetIcon will derive from this URL, so the existence
                // check looks at the file SetIcon will use.
                string tempHeadId = curUrl.GetHashCode().ToString();
                if (!IsExistTexture(string.Format(name, tempHeadId)))
                {
                    // If this user's picture is not cached yet, the stored Facebook player name
                    // preference is cleared before loading starts.
                    PlayerPrefs.SetString("fb_record_login_player_name", "");
                }
                SetIcon(image, curUrl);
            }
        }

        public void SetIcon(Image image, string userurl =null)
        {
            if (!string.IsNullOrEmpty(userurl))
            {
                Action<Texture2D> hanlder = (tex) =>
                {
                    if (tex != null)
                    {
                        image.sprite = Sprite.Create(
                            tex,
                            new Rect(0, 0, tex.width, tex.height),
                            Vector2.zero);
                    }
                };
                // The cache key is the URL's string hash code written as decimal text, which may
                // be negative, so the file name contains no URL characters.
                DownLoad(userurl, userurl.GetHashCode().ToString(), hanlder);
            }
        }

        public void SetIcon(RawImage rawImage, string userurl = null)
        {
            if (!string.IsNullOrEmpty(userurl))
            {
                Action<Texture2D> hanlder = (tex) =>
                {
                    if (tex != null)
                    {
                        rawImage.texture = tex;
                    }
                };
                DownLoad(userurl, userurl.GetHashCode().ToString(), hanlder);
            }
        }
    }
}
