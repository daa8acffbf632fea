/*
 * Keeps a serializable snapshot of a state machine: the GuidHash of its current state and a list
 * of lightweight parameter records, plus two non-serialized lookups by name and by hash that
 * mirror that list. SynchronizeParameters rebuilds the list and both lookups from a controller; it
 * runs in the constructor and again before each serialization whenever GetController returns a
 * controller. After a load, legacy ParameterRecord entries are converted into lightweight ones and
 * the lookups are rebuilt. The typed setters write to the controller when there is one and then
 * also to the matching record. The typed getters read from the controller when there is one, else
 * from the record, else return a type default.
 */
namespace elbeRo.StateMachine
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using elbeRo.Serialization;
    using elbeRo.StateMachine.Parameters;
    using UnityEngine;

    /// <summary>
    /// Fields carry both Unity's SerializeField and the data contract DataMember attributes, so the
    /// same record can be persisted by either serializer; the OnDeserialized and OnSerializing
    /// callbacks below are bound through the streaming-context attributes.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class AbstractStateMachineRecord : SerializedUnique, IStateMachineRecord
    {
        /// <summary>
        /// Starts with no current state (hash 0, the same value SetState(null) stores) and fills
        /// the parameters from the given controller; a null controller leaves the list and lookups
        /// empty.
        /// </summary>
        public AbstractStateMachineRecord(IStateMachineController statemachineController)
        {
            this.currentStateUniqueHash = 0;

            SynchronizeParameters(statemachineController);
        }

        /// <summary>
        /// Holds the GuidHash of the state last passed to SetState, or 0 when there is none.
        /// </summary>
        [SerializeField]
        [DataMember]
        private int currentStateUniqueHash;

        /// <summary>
        /// Still declared as a data member so older saved data can be read into it; OnDeserialized
        /// moves its entries into lightweightParameters and empties it, so the next save writes it
        /// empty.
        /// </summary>
        [SerializeField]
        [DataMember]
        [Obsolete("Parameter Records are no longer used due to their large size.  Use Lightweight Parameter Records instead.")]
        private List<ParameterRecord> parameters = new List<ParameterRecord>();

        /// <summary>
        /// The persisted parameter list. Its order follows the controller's serialized parameter
        /// order with skipped types left out, and GetParameterAt and ParameterCount index into it
        /// directly.
        /// </summary>
        [SerializeField]
        [DataMember]
        private List<LightweightParameterRecord> lightweightParameters = new List<LightweightParameterRecord>();

        /// <summary>
        /// Never written by any code here; OnDeserialized only empties it when it holds entries.
        /// </summary>
        [NonSerialized]
        [IgnoreDataMember]
        [Obsolete("Unused, but was serialized previously so must be included to maintain serialization compatability.")]
        private Dictionary<string, ParameterRecord> stringParameterDictionary = new Dictionary<string, ParameterRecord>();

        [NonSerialized]
        [IgnoreDataMember]
        [Obsolete("Unused, but was serialized previously so must be included to maintain serialization compatability.")]
        private Dictionary<int, ParameterRecord> intParameterDictionary = new Dictionary<int, ParameterRecord>();

        /// <summary>
        /// Name-to-record index over lightweightParameters, not persisted, so it is rebuilt in
        /// OnDeserialized and SynchronizeParameters and must be kept in step with the list whenever
        /// the list changes.
        /// </summary>
        [NonSerialized]
        [IgnoreDataMember]
        private Dictionary<string, LightweightParameterRecord> stringParameterLookup = new Dictionary<string, LightweightParameterRecord>();

        /// <summary>
        /// Hash-to-record index over lightweightParameters; kept in step with the list the same way
        /// as the name lookup.
        /// </summary>
        [NonSerialized]
        [IgnoreDataMember]
        private Dictionary<int, LightweightParameterRecord> intParameterLookup = new Dictionary<int, LightweightParameterRecord>();

        [IgnoreDataMember]
        public int CurrentStateUniqueHash
        {
            get
            {
                return currentStateUniqueHash;
            }
        }

        /// <summary>
        /// May return null; every typed accessor then works on the stored records alone, and
        /// OnSerializing skips resynchronizing.
        /// </summary>
        public abstract IStateMachineController GetController();

        [IgnoreDataMember]
        public LightweightParameterRecord[] Parameters
        {
            get
            {
                // ToArray builds a new array on every call, so changing the array does not change
                // the list, but its elements are the same record objects the lookups return.
                return lightweightParameters.ToArray();
            }
        }

        [IgnoreDataMember]
        public int ParameterCount
        {
            get
            {
                return lightweightParameters.Count;
            }
        }

        /// <summary>
        /// A null state resets the hash to 0, the same value the constructor and Reset use for no
        /// state.
        /// </summary>
        public virtual void SetState(IState state)
        {
            if (state != null)
            {
                currentStateUniqueHash = state.GuidHash;
            }
            else
            {
                this.currentStateUniqueHash = 0;
            }
        }

        /// <summary>
        /// Clears the state hash, the list and both lookups but does not touch the controller; the
        /// next SynchronizeParameters call, including the one in OnSerializing, fills them again.
        /// </summary>
        public virtual void Reset()
        {
            this.currentStateUniqueHash = 0;

            lightweightParameters.Clear();

            stringParameterLookup.Clear();

            intParameterLookup.Clear();
        }
             
        /// <summary>
        /// Private forwarder bound to the serializer callback, so subclasses extend the
        /// parameterless virtual overload instead of needing the attribute.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext streamingContext)
        {
            OnDeserialized();
        }

        protected virtual void OnDeserialized()
        {
            // The dictionaries are reassigned rather than cleared because a data contract
            // deserializer does not run field initializers, so non-serialized fields arrive null.
            intParameterLookup = new Dictionary<int, LightweightParameterRecord>();
            stringParameterLookup = new Dictionary<string, LightweightParameterRecord>();

            // The list can also be null after a load when the stored data lacks this member.
            if (lightweightParameters == null)
            {
                lightweightParameters = new List<LightweightParameterRecord>();
            }

            //
            // Clean up obsolete dictionaries.
            //
            if (stringParameterDictionary != null && stringParameterDictionary.Count > 0)
            {
                // Clearing drops any entries these legacy dictionaries still hold so they do not
                // stay in memory beside the new lookups.
                stringParameterDictionary.Clear();
            }

            if (intParameterDictionary != null && intParameterDictionary.Count > 0)
            {
                intParameterDictionary.Clear();
            }

            //
            // Convert obsolete records to lightweight.
            //
            if (parameters != null && parameters.Count > 0)
            {
                // Converted entries are appended after any existing lightweight ones without
                // removing duplicates; for example, 2 lightweight records plus 3 legacy records
                // give 5 entries.
                foreach (ParameterRecord parameterRecord in parameters)
                {
                    lightweightParameters.Add(new LightweightParameterRecord(parameterRecord));
                }

                // Emptying the legacy list keeps the conversion from running again on the next
                // load and keeps the next save from writing the old, larger records.
                parameters.Clear();
            }

            //
            // Create lookup dictionaries.
            //
            foreach (LightweightParameterRecord record in lightweightParameters)
            {
                // Indexer assignment instead of Add means a duplicate name or hash overwrites the
                // earlier entry rather than throwing, so after a conversion that duplicates a
                // parameter the lookup points at the later, converted record.
                stringParameterLookup[record.name] = record;
                intParameterLookup[record.hash] = record;
            }
        }
        
        /// <summary>
        /// Runs before the record is written, so the saved parameters reflect the controller at
        /// that moment.
        /// </summary>
        [OnSerializing]
        private void OnSerializing(StreamingContext streamingContext)
        {
            OnSerializing();
        }

        protected virtual void OnSerializing()
        {
            // With a controller, the saved values come from the controller's live parameters,
            // replacing whatever the record's setters had stored; without one, the existing list
            // is written unchanged.
            IStateMachineController controller = this.GetController();

            if (controller != null)
            {
                SynchronizeParameters(controller);
            }
        }

        /// <summary>
        /// Clears the list and both lookups, then rebuilds them from the controller, so the state
        /// hash is left alone. Parameters of type Object, GameObject and Instance are skipped and
        /// never get a record. Example: controller parameters Int, Object, Float, Instance give a
        /// list of Int then Float, and GetParameterAt(1) returns the Float record although it is
        /// controller index 2. A null controller leaves everything empty.
        /// </summary>
        public void SynchronizeParameters(IStateMachineController statemachineController)
        {
            lightweightParameters.Clear();

            stringParameterLookup.Clear();
            
            intParameterLookup.Clear();

            if (statemachineController != null)
            {
                for (int index = 0, count = statemachineController.ParameterCount; index < count; index++)
                {
                    // The returned parameter is used without a null check, so the controller must
                    // return a parameter for every index below its ParameterCount.
                    IStateMachineParameter nonInitParameter = statemachineController.GetSerializedParameter(index);                    

                    if (nonInitParameter.Type != ParameterType.Object
                        && nonInitParameter.Type != ParameterType.GameObject
                        && nonInitParameter.Type != ParameterType.Instance)
                    {

                        LightweightParameterRecord lightweightRecord = new LightweightParameterRecord(nonInitParameter);

                        lightweightParameters.Add(lightweightRecord);

                        // As in OnDeserialized, a repeated name or hash overwrites the earlier
                        // lookup entry while both records stay in the list.
                        stringParameterLookup[lightweightRecord.name] = lightweightRecord;

                        intParameterLookup[lightweightRecord.hash] = lightweightRecord;
                    }
                }
            }
        }

        /// <summary>
        /// Indexes the list directly, so an index outside 0 to ParameterCount minus 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public LightweightParameterRecord GetParameterAt(int index)
        {
            return this.lightweightParameters[index];
        }

        /// <summary>
        /// Returns null and logs a warning when no record has the name; every typed accessor checks
        /// for that null, so a missing parameter degrades to a warning instead of an exception.
        /// </summary>
        public LightweightParameterRecord FindParameter(string name)
        {
            LightweightParameterRecord outRecord = null;

            if (stringParameterLookup.TryGetValue(name, out outRecord) == false)
            {
                Debug.LogWarning("Parameter: " + name + " cannot be found!");
            }

            return outRecord;
        }

        /// <summary>
        /// Same as the name lookup but keyed by the parameter hash, with the same null return and
        /// warning on a miss.
        /// </summary>
        public LightweightParameterRecord FindParameter(int hash)
        {
            LightweightParameterRecord outRecord = null;

            if (intParameterLookup.TryGetValue(hash, out outRecord) == false)
            {
                Debug.LogWarning("Parameter with hash: " + hash + " cannot be found!");
            }

            return outRecord;
        }

        #region Parameter Setters And Getters
            
        /// <summary>
        /// Every setter follows this pattern: the controller is updated first when present, then
        /// the stored record is updated too, so both agree until the next synchronization. A name
        /// with no record still logs a warning even though the controller was set.
        /// </summary>
        public void SetInt(string name, int value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetInt(name, value);
            }

            // The record is looked up even when the controller took the value, so the record is
            // current without waiting for a resynchronization.
            LightweightParameterRecord record = FindParameter(name);

            if (record != null)
            {
                record.SetInt(value);
            }
        }

        public void SetInt(int hash, int value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetInt(hash, value);
            }

            LightweightParameterRecord record = FindParameter(hash);

            if (record != null)
            {
                record.SetInt(value);
            }
        }

        /// <summary>
        /// Every getter follows this pattern: a controller, when present, is the only source and
        /// the record is not consulted; without one the record's value is returned, and a missing
        /// record gives 0 here after the warning from FindParameter.
        /// </summary>
        public int GetInt(string name)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetInt(name);
            }
            
            LightweightParameterRecord record = FindParameter(name);

            return record != null ? record.AsInt() : default(int);
        }

        public int GetInt(int hash)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetInt(hash);
            }

            LightweightParameterRecord record = FindParameter(hash);

            return record != null ? record.AsInt() : default(int);
        }

        /// <summary>
        /// Writes the bool to the controller and the matching record, in that order.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetBool(name, value);
            }

            LightweightParameterRecord record = FindParameter(name);

            if (record != null)
            {
                record.SetBool(value);
            }
        }

        public void SetBool(int hash, bool value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetBool(hash, value);
            }

            LightweightParameterRecord record = FindParameter(hash);

            if (record != null)
            {
                record.SetBool(value);
            }
        }

        /// <summary>
        /// Falls back to the record only without a controller; a missing record gives false.
        /// </summary>
        public bool GetBool(string name)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetBool(name);
            }

            LightweightParameterRecord record = FindParameter(name);

            return record != null ? record.AsBool() : false;
        }

        public bool GetBool(int hash)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetBool(hash);
            }

            LightweightParameterRecord record = FindParameter(hash);

            return record != null ? record.AsBool() : false;
        }

        /// <summary>
        /// Writes the float to the controller and the matching record, in that order.
        /// </summary>
        public void SetFloat(string name, float value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetFloat(name, value);
            }

            LightweightParameterRecord record = FindParameter(name);

            if (record != null)
            {
                record.SetFloat(value);
            }
        }

        public void SetFloat(int hash, float value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetFloat(hash, value);
            }

            LightweightParameterRecord record = FindParameter(hash);

            if (record != null)
            {
                record.SetFloat(value);
            }
        }

        /// <summary>
        /// Without a controller a missing record gives 0.
        /// </summary>
        public float GetFloat(string name)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetFloat(name);
            }

            LightweightParameterRecord record = FindParameter(name);

            return record != null ? record.AsFloat() : default(float);
        }

        public float GetFloat(int hash)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetFloat(hash);
            }

            LightweightParameterRecord record = FindParameter(hash);

            return record != null ? record.AsFloat() : default(float);
        }

        /// <summary>
        /// Writes the string to the controller and the matching record, in that order.
        /// </summary>
        public void SetString(string name, string value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetString(name, value);
            }

            LightweightParameterRecord record = FindParameter(name);

            if (record != null)
            {
                record.SetString(value);
            }
        }

        public void SetString(int hash, string value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetString(hash, value);
            }

            LightweightParameterRecord record = FindParameter(hash);

            if (record != null)
            {
                record.SetString(value);
            }
        }

        /// <summary>
        /// Without a controller a missing record gives null, so callers must allow a null string.
        /// </summary>
        public string GetString(string name)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetString(name);
            }

            LightweightParameterRecord record = FindParameter(name);

            return record != null ? record.AsString() : null;
        }

        public string GetString(int hash)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetString(hash);
            }

            LightweightParameterRecord record = FindParameter(hash);

            return record != null ? record.AsString() : null;
        }

        /// <summary>
        /// Calls the record's SetColour; the controller still uses SetColor.
        /// </summary>
        public void SetColor(string name, Color value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetColor(name, value);
            }

            LightweightParameterRecord record = FindParameter(name);

            if (record != null)
            {
                record.SetColour(value);
            }
        }

        public void SetColor(int hash, Color value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetColor(hash, value);
            }

            LightweightParameterRecord record = FindParameter(hash);

            if (record != null)
            {
                record.SetColour(value);
            }
        }

        /// <summary>
        /// Falls back to Color.black, which has alpha 1, rather than default(Color), which has
        /// alpha 0.
        /// </summary>
        public Color GetColor(string name)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetColor(name);
            }

            LightweightParameterRecord record = FindParameter(name);

            return record != null ? record.AsColour() : Color.black;
        }

        public Color GetColor(int hash)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetColor(hash);
            }

            LightweightParameterRecord record = FindParameter(hash);

            return record != null ? record.AsColour() : Color.black;
        }

        public void SetVector2(string name, Vector2 value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetVector2(name, value);
            }

            LightweightParameterRecord record = FindParameter(name);

            if (record != null)
            {
                record.SetVec2(value);
            }
        }

        public void SetVector2(int hash, Vector2 value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetVector2(hash, value);
            }

            LightweightParameterRecord record = FindParameter(hash);

            if (record != null)
            {
                record.SetVec2(value);
            }
        }

        /// <summary>
        /// Without a controller a missing record gives Vector2.zero.
        /// </summary>
        public Vector2 GetVector2(string name)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetVector2(name);
            }

            LightweightParameterRecord record = FindParameter(name);

            return record != null ? record.AsVec2() : Vector2.zero;
        }

        public Vector2 GetVector2(int hash)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetVector2(hash);
            }

            LightweightParameterRecord record = FindParameter(hash);

            return record != null ? record.AsVec2() : Vector2.zero;
        }

        public void SetVector3(string name, Vector3 value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetVector3(name, value);
            }

            LightweightParameterRecord record = FindParameter(name);

            if (record != null)
            {
                record.SetVec3(value);
            }
        }

        public void SetVector3(int hash, Vector3 value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetVector3(hash, value);
            }

            LightweightParameterRecord record = FindParameter(hash);

            if (record != null)
            {
                record.SetVec3(value);
            }
        }

        /// <summary>
        /// Without a controller a missing record gives Vector3.zero.
        /// </summary>
        public Vector3 GetVector3(string name)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetVector3(name);
            }

            LightweightParameterRecord record = FindParameter(name);

            return record != null ? record.AsVec3() : Vector3.zero;
        }

        public Vector3 GetVector3(int hash)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetVector3(hash);
            }

            LightweightParameterRecord record = FindParameter(hash);

            return record != null ? record.AsVec3() : Vector3.zero;
        }

        public void SetQuaternion(string name, Quaternion value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetQuaternion(name, value);
            }

            LightweightParameterRecord record = FindParameter(name);

            if (record != null)
            {
                record.SetQuat(value);
            }
        }

        public void SetQuaternion(int hash, Quaternion value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetQuaternion(hash, value);
            }

            LightweightParameterRecord record = FindParameter(hash);

            if (record != null)
            {
                record.SetQuat(value);
            }
        }

        /// <summary>
        /// Falls back to Quaternion.identity because default(Quaternion) is all zeros and is not a
        /// usable rotation.
        /// </summary>
        public Quaternion GetQuaternion(string name)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetQuaternion(name);
            }

            LightweightParameterRecord record = FindParameter(name);

            return record != null ? record.AsQuat() : Quaternion.identity;
        }

        public Quaternion GetQuaternion(int hash)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetQuaternion(hash);
            }

            LightweightParameterRecord record = FindParameter(hash);

            return record != null ? record.AsQuat() : Quaternion.identity;
        }

        /// <summary>
        /// SynchronizeParameters never creates records for Object, GameObject or Instance
        /// parameters, so unless a record came from legacy conversion, FindParameter logs a warning
        /// and the value lives only in the controller.
        /// </summary>
        public void SetObject(string name, UnityEngine.Object value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetObject(name, value);
            }

            LightweightParameterRecord record = FindParameter(name);

            if (record != null)
            {
                record.SetObject(value);
            }
        }

        public void SetObject(int hash, UnityEngine.Object value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetObject(hash, value);
            }

            LightweightParameterRecord record = FindParameter(hash);

            if (record != null)
            {
                record.SetObject(value);
            }
        }

        /// <summary>
        /// Without a controller this usually returns null with a warning, because records for
        /// object parameters are normally not created.
        /// </summary>
        public UnityEngine.Object GetObject(string name)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetObject(name);
            }

            LightweightParameterRecord record = FindParameter(name);

            return record != null ? record.AsObject() : null;
        }

        public UnityEngine.Object GetObject(int hash)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetObject(hash);
            }

            LightweightParameterRecord record = FindParameter(hash);

            return record != null ? record.AsObject() : null;
        }
        
        /// <summary>
        /// Instance parameters are skipped by SynchronizeParameters as well, so this normally sets
        /// only the controller and logs a missing-record warning.
        /// </summary>
        public void SetInstance(string name, object value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetInstance(name, value);
            }

            LightweightParameterRecord record = FindParameter(name);

            if (record != null)
            {
                record.SetInstance(value);
            }
        }

        public void SetInstance(int hash, object value)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                controller.SetInstance(hash, value);
            }

            LightweightParameterRecord record = FindParameter(hash);

            if (record != null)
            {
                record.SetInstance(value);
            }
        }

        /// <summary>
        /// Without a controller, the result comes only from a record carried over by legacy
        /// conversion; otherwise it is null.
        /// </summary>
        public object GetInstance(string name)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetInstance(name);
            }

            LightweightParameterRecord record = FindParameter(name);

            return record != null ? record.AsInstance() : null;
        }

        /// <summary>
        /// Hash-keyed counterpart with the same controller-first order and the same null fallback.
        /// </summary>
        public object GetInstance(int hash)
        {
            IStateMachineController controller = GetController();

            if (controller != null)
            {
                return controller.GetInstance(hash);
            }

            LightweightParameterRecord record = FindParameter(hash);

            return record != null ? record.AsInstance() : null;
        }

        #endregion
    }
}
