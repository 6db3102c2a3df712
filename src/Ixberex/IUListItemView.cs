using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of the components that render one cell of a list view.
    /// </summary>
    public class IUListItemView : MonoBehaviour
    {
    }
}
