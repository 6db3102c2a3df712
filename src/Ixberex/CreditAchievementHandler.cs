/*
 * An empty class whose Obsolete attribute points callers to CreditTaskHandler.
 */
using System;
using UnityEngine;

namespace Ixberex
{
    [Obsolete("Use CreditTaskHandler instead.")]
    public class CreditAchievementHandler
    {
    }
}
