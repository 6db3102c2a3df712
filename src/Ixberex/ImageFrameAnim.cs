using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Frame animation of an image. Only the play state is kept (there are no frames to show).
    /// </summary>
    public class ImageFrameAnim : MonoBehaviour
    {
        private bool m_IsPlaying;
        private bool m_IsOnce;

        /// <summary>
        /// Starts playing; once = play a single round instead of looping.
        /// </summary>
        public void Play(bool once)
        {
            m_IsPlaying = true;
            m_IsOnce = once;
        }
    }
}
