/*
 * Snapshot of a parameter that copies its name, hash, type and every value slot at once, whatever
 * the type. Vector, quaternion and color values are held in serialization wrapper types. Object
 * and instance references are kept only in memory.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	/// <summary>
	/// Used to save state machine parameters to xml or any other type of data storage.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ParameterRecord
	{
		[SerializeField]
		[DataMember]
		public string name;

		[SerializeField]
		[DataMember]
		public int hash;

		[SerializeField]
		[DataMember]
		public bool boolValue;

		[SerializeField]
		[DataMember]
		public int intValue;

		[SerializeField]
		[DataMember]
		public float floatValue;

		[SerializeField]
		[DataMember]
		public string stringValue;

        [SerializeField]
        [DataMember]
        public Serialization.SerializedVector2 vector2Value;

        [SerializeField]
        [DataMember]
        public Serialization.SerializedVector3 vector3Value;

        [SerializeField]
        [DataMember]
        public Serialization.SerializedQuaternion quaternionValue;

        [SerializeField]
        [DataMember]
        public Serialization.SerializedColor colorValue;

		/// <summary>
		/// Both references are NonSerialized and have no DataMember, so neither Unity nor data
		/// contract serialization stores them. A record read back from storage has no reference
		/// here.
		/// </summary>
		[NonSerialized]
		public UnityEngine.Object objectValue;

		[NonSerialized]
		public object instanceValue;

		[SerializeField]
		[DataMember]
		public ParameterType type = ParameterType.Bool;

		public ParameterRecord(IStateMachineParameter parameter)
		{
			InitializeFromParameter(parameter);
		}

		/// <summary>
		/// Public, so an existing record can be refreshed. It overwrites every field, including the
		/// type.
		/// </summary>
		public void InitializeFromParameter(IStateMachineParameter parameter)
		{
			name = parameter.Name;
			hash = parameter.Hash;
			type = parameter.Type;
			boolValue = parameter.BoolValue;
			intValue = parameter.IntValue;
			floatValue = parameter.FloatValue;
			stringValue = parameter.StringValue;
            // The Unity values are converted into the wrapper types on assignment.
            // LightweightParameterRecord turns them back with ToVector2, ToVector3, ToQuaternion
            // and ToColor.
            vector2Value = parameter.Vector2Value;
            vector3Value = parameter.Vector3Value;
            quaternionValue = parameter.QuaternionValue;
            colorValue = parameter.ColorValue;
			objectValue = parameter.ObjectValue;
			instanceValue = parameter.InstanceValue;
		}
	}
}
