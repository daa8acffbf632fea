/*
 * Keeps global parameters as a list of GlobalParameterRecord, looked up by key. Each setter finds
 * the record for its key or appends a new one, then sets the value and type. Storing a different
 * kind under an existing key therefore retypes that record instead of adding a second one. Each
 * getter returns the caller's default unless a record with that key exists and its Type matches
 * the requested kind.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarneNia.Player
{
    [Serializable, DataContract]
    public class GlobalParamters : List<GlobalParameterRecord>
    {
        public GlobalParamters() : base() {}

        // bool
        public void SetBool(string key, bool boolValue)
        {
            GlobalParameterRecord record;
            // Appends a record only when none has this key, so writes through these setters keep
            // one record per key.
            if (!TryGetParameterRecord(key, out record))
            {
                record = new GlobalParameterRecord(key);
                Add(record);
            }

            record.SetBool(boolValue);
        }

        public bool GetBool(string key, bool defaultValue = false)
        {
            GlobalParameterRecord record;
            if (TryGetParameterRecord(key, out record))
            {
                // Example: after SetInt("level", 3), GetBool("level") returns the default false,
                // and GetInt("level") returns 3.
                if (record.Type == GlobalParameterRecord.ParameterType.Bool)
                {
                    return record.GetBool();
                }
            }

            return defaultValue;
        }

        // int
        public void SetInt(string key, int intValue)
        {
            GlobalParameterRecord record;
            if (!TryGetParameterRecord(key, out record))
            {
                record = new GlobalParameterRecord(key);
                Add(record);
            }

            record.SetInt(intValue);
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            GlobalParameterRecord record;
            if (TryGetParameterRecord(key, out record))
            {
                if (record.Type == GlobalParameterRecord.ParameterType.Int)
                {
                    return record.GetInt();
                }
            }

            return defaultValue;
        }

        // float
        public void SetFloat(string key, float floatValue)
        {
            GlobalParameterRecord record;
            if (!TryGetParameterRecord(key, out record))
            {
                record = new GlobalParameterRecord(key);
                Add(record);
            }

            record.SetFloat(floatValue);
        }

        public float GetFloat(string key, float defaultValue = 0f)
        {
            GlobalParameterRecord record;
            if (TryGetParameterRecord(key, out record))
            {
                // A key holding a different kind yields defaultValue, never a conversion, so an
                // int stored as 2 is not read back as 2f.
                if (record.Type == GlobalParameterRecord.ParameterType.Float)
                {
                    return record.GetFloat();
                }
            }

            return defaultValue;
        }

        // string
        public void SetString(string key, string stringValue)
        {
            GlobalParameterRecord record;
            if (!TryGetParameterRecord(key, out record))
            {
                record = new GlobalParameterRecord(key);
                Add(record);
            }

            record.SetString(stringValue);
        }

        public string GetString(string key, string defaultValue = null)
        {
            GlobalParameterRecord record;
            if (TryGetParameterRecord(key, out record))
            {
                if (record.Type == GlobalParameterRecord.ParameterType.String)
                {
                    return record.GetString();
                }
            }

            return defaultValue;
        }

        // object
        public void SetObject(string key, object objectValue)
        {
            GlobalParameterRecord record;
            if (!TryGetParameterRecord(key, out record))
            {
                record = new GlobalParameterRecord(key);
                Add(record);
            }

            record.SetObject(objectValue);
        }

        public object GetObject(string key, object defaultValue = null)
        {
            GlobalParameterRecord record;
            if (TryGetParameterRecord(key, out record))
            {
                // The tag is checked, but objectValue is not a data member, so after a load this
                // can return null while the tag still says Object.
                if (record.Type == GlobalParameterRecord.ParameterType.Object)
                {
                    return record.GetObject();
                }
            }

            return defaultValue;
        }

        private bool TryGetParameterRecord(string key, out GlobalParameterRecord record)
        {
            // List.Find scans in order and returns the first match or null. Because the class is a
            // List, a direct Add could create a second record with the same key, and these lookups
            // would never reach it.
            record = Find(r => r.Key == key);
            return record != null;
        }
    }
}
