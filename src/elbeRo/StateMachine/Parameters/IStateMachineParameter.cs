/*
 * Declares a typed state machine parameter identified by name and hash, holding a default and a
 * current value for each supported kind. Type selects which of these value pairs is meaningful. A
 * parameter is filled either from a lightweight record or by copying defaults from another
 * parameter. Conditions can compare two parameters through ValueEquals, ValueLessThan and
 * ValueGreaterThan.
 */
using System;

using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	public interface IStateMachineParameter
	{
		string		Name { get; set; }
		int			Hash { get; }
	
		bool		DefaultBoolValue { get; set; }
		int			DefaultIntValue { get; set; }
		float		DefaultFloatValue { get; set; }
		string		DefaultStringValue { get; set; }
		Vector2		DefaultVector2Value { get; set; }
		Vector3		DefaultVector3Value { get; set; }
		Quaternion	DefaultQuaternionValue { get; set; }
		Color		DefaultColorValue { get; set; }
		UnityEngine.Object	DefaultObjectValue { get; set; }

		bool		BoolValue { get; set; }
		int			IntValue { get; set; }
		float		FloatValue { get; set; }
		string		StringValue { get; set; }
		Vector2		Vector2Value { get; set; }
		Vector3		Vector3Value { get; set; }
		Quaternion	QuaternionValue { get; set; }
		Color		ColorValue { get; set; }
		UnityEngine.Object	ObjectValue { get; set; }
		/// <summary>
		/// Unlike the other kinds, the instance value has no default counterpart.
		/// </summary>
		object		InstanceValue { get; set; }

		bool		Hidden { get; }
		ParameterType Type { get; set; }

		void		InitializeFromRecord(LightweightParameterRecord parameter);
		void		InitializeDefaultValuesFromParameter(IStateMachineParameter parameter);

		bool		ValueEquals(IStateMachineParameter rhs);
		bool		ValueLessThan(IStateMachineParameter rhs);
		bool		ValueGreaterThan(IStateMachineParameter rhs);
	}

	/// <summary>
	/// The numeric values are explicit; Trigger and GameObject have no value property of their own
	/// in this interface.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute]
	public enum ParameterType
	{
		[System.Runtime.Serialization.EnumMemberAttribute]
		Float = 0,
		[System.Runtime.Serialization.EnumMemberAttribute]
		Int = 1,
		[System.Runtime.Serialization.EnumMemberAttribute]
		Bool = 2,
		[System.Runtime.Serialization.EnumMemberAttribute]
		Trigger = 3,
		[System.Runtime.Serialization.EnumMemberAttribute]
		String = 4,
		[System.Runtime.Serialization.EnumMemberAttribute]
		Vector2 = 5,
		[System.Runtime.Serialization.EnumMemberAttribute]
		Vector3 = 6,
		[System.Runtime.Serialization.EnumMemberAttribute]
		Quaternion = 7,
		[System.Runtime.Serialization.EnumMemberAttribute]
		Color = 8,
		[System.Runtime.Serialization.EnumMemberAttribute]
		Object = 9,
		[System.Runtime.Serialization.EnumMemberAttribute]
		GameObject = 10,
		[System.Runtime.Serialization.EnumMemberAttribute]
		Instance = 11,
	}
}
