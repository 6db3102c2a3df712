using System;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Shows a picture from the net on the Image of its object (added when missing). Setting
    /// imageUrl loads it through CacheImageMgr (disk cache, keyed by the URL's MD5, else a
    /// download); an empty URL clears the picture.
    /// </summary>
    public class NetImageView : MonoBehaviour
    {
        private string m_ImageUrl;
        private Image m_Image;

        public string imageUrl
        {
            get { return m_ImageUrl; }
            set
            {
                m_ImageUrl = value;
                LoadImage();
            }
        }

        private void LoadImage()
        {
            Image image = GetImage();
            if (string.IsNullOrEmpty(m_ImageUrl))
            {
                image.sprite = null;
                return;
            }

            string url = m_ImageUrl;
            try
            {
                TSingleton<CacheImageMgr>.S.DownLoad(url, EncryptUtil.Md532(url), tex =>
                {
                    // Skipped when the view is gone or shows another URL by now.
                    if (tex == null || this == null || m_ImageUrl != url)
                    {
                        return;
                    }
                    image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                });
            }
            catch (UriFormatException e)
            {
                Log.w("NetImageView: bad image url {0}: {1}", url, e.Message);
            }
        }

        private Image GetImage()
        {
            if (m_Image == null)
            {
                m_Image = GetComponent<Image>();
                if (m_Image == null)
                {
                    m_Image = gameObject.AddComponent<Image>();
                }
            }
            return m_Image;
        }
    }
}
