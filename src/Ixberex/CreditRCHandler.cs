/*
 * Base type for the remote-config handlers. It defines the JSON envelope the subclasses parse,
 * whose data.v holds the entry's value as a string, and an empty virtual Init that subclasses
 * extend.
 */
using LitJson;
using Proyecto26;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 远程配置处理根类
    /// </summary>
    public class CreditRCHandler
    {
        public class RemoteConfData
        {
            public string app { get; set; }
            public string k { get; set; }
            public string ns { get; set; }
            public string v { get; set; }
        }

        public class RemoteConfResponse
        {
            public RemoteConfData data { get; set; }
            public string msg { get; set; }
            public bool success { get; set; }
        }

        public virtual void Init(string channelId)
        {
        }
    }
}
