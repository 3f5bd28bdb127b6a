// A plain stand-in of a UI dissolve effect for this project.
using UnityEngine;

namespace Coffee.UIExtensions
{
    /// <summary>Dissolves its graphic; location 0 is fully shown, 1 fully dissolved.</summary>
    public class UIDissolve : MonoBehaviour
    {
        public float location = 0.5f;
    }
}
