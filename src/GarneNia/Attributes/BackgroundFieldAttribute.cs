using UnityEngine;

namespace GarneNia.Attributes
{
    /// <summary>
    /// A PropertyAttribute with no members, acting as a marker that a custom inspector drawer can
    /// key on.
    /// </summary>
    public class BackgroundFieldAttribute : PropertyAttribute
    {
    }
}
