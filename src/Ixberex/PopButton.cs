using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Marks a button that pops when pressed; its owner switches it on and off through enabled.
    /// </summary>
    public class PopButton : MonoBehaviour
    {
    }
}
