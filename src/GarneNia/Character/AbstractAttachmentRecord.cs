using System;
using System.Runtime.Serialization;
using elbeRo.Serialization;

namespace GarneNia.Character
{
    /// <summary>
    /// Empty base for attachment records, marked both Serializable and DataContract.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class AbstractAttachmentRecord : SerializedUnique
    { }
}
