using System;

namespace GarneNia.Attributes
{
    /// <summary>
    /// Marks a serialized field as <c>Readonly</c> in the unity inspector.
    /// </summary>
    public class ReadOnlyAttribute : Attribute
    {}
}
