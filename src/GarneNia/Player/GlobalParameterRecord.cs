/*
 * Stores one named global parameter as a tagged value: a type tag plus one field for each
 * supported kind. Each setter sets the tag and its field together. The getters return their field
 * without checking the tag, so GlobalParamters does that check before reading. Switching kinds
 * moves only the tag and leaves the old field's value in place.
 */
using System.Runtime.Serialization;
using UnityEngine;

namespace GarneNia.Player
{
    [System.Serializable, DataContract]
    public class GlobalParameterRecord
    {
        public enum ParameterType
        {
            // IMPORTANT: Adding new types here requires adding the corresponding methods.
            Bool,
            Int,
            Float,
            String,
            Object
        }

        [SerializeField, DataMember]
        private string key;

        /// <summary>
        /// Defaults to Bool, the enum's first member, until a setter runs, so a fresh record reads
        /// as a Bool holding false.
        /// </summary>
        [SerializeField, DataMember]
        private ParameterType type;

        [SerializeField, DataMember]
        private bool boolValue;

        [SerializeField, DataMember]
        private int intValue;

        [SerializeField, DataMember]
        private float floatValue;

        [SerializeField, DataMember]
        private string stringValue;

        /// <summary>
        /// Not saved, as in a story's parameter records: the value is an engine object, which the
        /// saved record cannot hold, so it is null after loading.
        /// </summary>
        [SerializeField]
        private object objectValue;

        public GlobalParameterRecord(string key)
        {
            // The key has no setter, so it stays fixed for the record's life, and lookups in
            // GlobalParamters match on it.
            this.key = key;
        }

        public string Key
        {
            get { return key; }
        }

        public ParameterType Type
        {
            get { return type; }
        }

        // bool
        public void SetBool(bool boolValue)
        {
            this.type      = ParameterType.Bool;
            this.boolValue = boolValue;
        }

        public bool GetBool()
        {
            // Returns the field whatever Type says. After SetInt(5), GetBool() still returns false
            // or whatever bool was stored earlier.
            return boolValue;
        }

        // int
        public void SetInt(int intValue)
        {
            this.type     = ParameterType.Int;
            this.intValue = intValue;
        }

        public int GetInt()
        {
            return intValue;
        }

        // float
        public void SetFloat(float floatValue)
        {
            this.type       = ParameterType.Float;
            this.floatValue = floatValue;
        }

        public float GetFloat()
        {
            return floatValue;
        }

        // string
        public void SetString(string stringValue)
        {
            this.type        = ParameterType.String;
            this.stringValue = stringValue;
        }

        public string GetString()
        {
            return stringValue;
        }

        // object
        public void SetObject(object objectValue)
        {
            this.type        = ParameterType.Object;
            this.objectValue = objectValue;
        }

        public object GetObject()
        {
            return objectValue;
        }
    }
}
