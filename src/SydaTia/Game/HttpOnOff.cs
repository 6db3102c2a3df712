/*
 * Holds audit and online version flags and decides from them whether packets are closed.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class HttpOnOff : TSingleton<HttpOnOff>
    {
        private bool m_IsAuditVersion;
        private bool m_IsOnLineVersion;
        private bool m_IsClosePacket;
        public bool IsAuditVersion
        {
            get
            {
                return m_IsAuditVersion;
            }
            set
            {
                m_IsAuditVersion = value;
            }
        }

        public bool IsClosePacket()
        {
            // The online flag takes precedence: when it is set, the stored close-packet flag
            // decides. Otherwise an audit version closes packets and any other version leaves them
            // open.
            if (m_IsOnLineVersion)
            {
                return m_IsClosePacket;
            }
            if (m_IsAuditVersion)
            {
                return true;
            }
            return false;
        }
    }
}
