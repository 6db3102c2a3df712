// Part of the Unity engine stand-in: marks an engine UI field that placeholder prefabs fill with
// a blank child (other engine fields are left as they are, e.g. Toggle.group stays null).
using System;

namespace UnityEngine.StandIn
{
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class PlaceholderChildAttribute : Attribute
    {
    }
}
