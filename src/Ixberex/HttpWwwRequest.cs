/*
 * Downloads a picture and hands it to a callback as a texture. GetTexture sends a GET with a
 * ten-second timeout through RestClient and gets a promise back. The first handler decodes a
 * successful answer, and the second handles a rejected request. Either way the callback gets a
 * texture or null. Catch logs an exception that escapes either handler, such as one thrown by the
 * callback, as an error.
 */
using System;
using Proyecto26;
using UnityEngine;
using UnityEngine.Networking;

namespace Ixberex
{
    /// <summary>
    /// Picture downloads over HTTP.
    /// </summary>
    public class HttpWwwRequest : TSingleton<HttpWwwRequest>
    {
        private const int TIMEOUT_SECONDS = 10;

        /// <summary>
        /// Downloads the picture and decodes it into a new texture. The callback runs on the frame
        /// loop with the texture, or with null when the download or the decoding fails.
        /// </summary>
        public void GetTexture(string url, Action<Texture2D> callback)
        {
            RestClient.Request(new RequestHelper
            {
                Uri = url,
                Method = UnityWebRequest.kHttpVerbGET,
                Timeout = TIMEOUT_SECONDS,
            }).Then(
                response =>
                {
                    Texture2D texture = null;
                    // Only status 200 counts as success, so an empty or otherwise non-200 answer
                    // takes the warning path and gives null.
                    if (response.StatusCode == 200 && string.IsNullOrEmpty(response.Error)
                        && response.Data != null && response.Data.Length > 0)
                    {
                        // The 2×2 size is only a start; LoadImage resizes the texture to the
                        // picture's own size.
                        texture = new Texture2D(2, 2);
                        if (!texture.LoadImage(response.Data))
                        {
                            Log.w("HttpWwwRequest: {0} is not a picture", url);
                            texture = null;
                        }
                    }
                    else
                    {
                        Log.w("HttpWwwRequest: {0} answered {1} {2}", url, response.StatusCode, response.Error);
                    }

                    // The callback may be null; the download and its logging still happen.
                    if (callback != null)
                    {
                        callback(texture);
                    }
                },
                reject =>
                {
                    Log.w("HttpWwwRequest: {0} failed: {1}", url, reject.Message);
                    if (callback != null)
                    {
                        callback(null);
                    }
                }).Catch(e =>
                {
                    Log.e("HttpWwwRequest: {0}", e);
                });
        }
    }
}
