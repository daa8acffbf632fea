/*
 * Compact copy of one state machine parameter: its name, its hash, its type and a single value
 * boxed as an object. It is filled either from a live parameter or from a ParameterRecord. The
 * type field guards all access, so each As method returns its value only when the stored type
 * equals the type it asks for. Each Set method writes only on such a match, and no Set method
 * changes the type. The DataMember fields, including the private value, are what data contract
 * serialization stores.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	[Serializable]
	[DataContract]
	public class LightweightParameterRecord
	{
		/// <summary>
		/// Copied as it is from the source; nothing here computes or checks it.
		/// </summary>
		[DataMember]
		public int hash;

		[DataMember]
		public string name = string.Empty;

		/// <summary>
		/// Bool type with a boxed false is the state before any initialization, so a record built
		/// with the parameterless constructor reads as false through AsBool.
		/// </summary>
		[DataMember]
		public ParameterType type = ParameterType.Bool;

		/// <summary>
		/// Holds one boxed value whose runtime type follows the type field. Object and GameObject
		/// records both hold the object slot.
		/// </summary>
		[DataMember]
		private object value = false;

		/// <summary>
		/// Leaves the Bool type and false value defaults in place.
		/// </summary>
		public LightweightParameterRecord()
		{
		}

		public LightweightParameterRecord(IStateMachineParameter parameter)
		{
			InitializeFromParameter(parameter);
		}

		public LightweightParameterRecord(ParameterRecord record)
		{
			InitializeFromRecord(record);
		}

		private void InitializeFromParameter(IStateMachineParameter parameter)
		{
			// Only the slot that matches the parameter's type is read. A type outside the listed
			// cases keeps the boxed false.
			name = parameter.Name;
			hash = parameter.Hash;
			type = parameter.Type;

			// Triggers are stored as bools. Instance values come from the instance value, as they
			// do when built from a record.
			switch (parameter.Type)
			{
				case ParameterType.Bool: value = parameter.BoolValue; break;
				case ParameterType.Color: value = parameter.ColorValue; break;
				case ParameterType.Float: value = parameter.FloatValue; break;
				case ParameterType.Object: case ParameterType.GameObject: value = parameter.ObjectValue; break;
				case ParameterType.Instance: value = parameter.InstanceValue; break;
				case ParameterType.Int: value = parameter.IntValue; break;
				case ParameterType.Quaternion: value = parameter.QuaternionValue; break;
				case ParameterType.String: value = parameter.StringValue; break;
				case ParameterType.Trigger: value = parameter.BoolValue; break;
				case ParameterType.Vector2: value = parameter.Vector2Value; break;
				case ParameterType.Vector3: value = parameter.Vector3Value; break;
			}
		}

		private void InitializeFromRecord(ParameterRecord record)
		{
			name = record.name;
			hash = record.hash;
			type = record.type;

			switch (record.type)
			{
				case ParameterType.Bool: value = record.boolValue; break;
				// The serialized wrapper is turned back into a Unity Color so that AsColour can
				// unbox it directly. The Quaternion and vector cases do the same.
				case ParameterType.Color: value = record.colorValue.ToColor(); break;
				case ParameterType.Float: value = record.floatValue; break;
				// ParameterRecord keeps its object and instance references out of serialization,
				// so these hold a value only when that record was built in memory from a live
				// parameter.
				case ParameterType.Object: case ParameterType.GameObject: value = record.objectValue; break;
				case ParameterType.Instance: value = record.instanceValue; break;
				case ParameterType.Int: value = record.intValue; break;
				case ParameterType.Quaternion: value = record.quaternionValue.ToQuaternion(); break;
				case ParameterType.String: value = record.stringValue; break;
				case ParameterType.Trigger: value = record.boolValue; break;
				case ParameterType.Vector2: value = record.vector2Value.ToVector2(); break;
				case ParameterType.Vector3: value = record.vector3Value.ToVector3(); break;
			}
		}

		public bool AsBool()
		{
			return AsInternal(ParameterType.Bool, false);
		}

		public Color AsColour()
		{
			return AsInternal<Color>(ParameterType.Color);
		}

		public float AsFloat()
		{
			// For a Float record holding a boxed int 3, the value is not a float but is
			// IConvertible, so it is converted to 3f.
			return AsInternal<float>(ParameterType.Float);
		}

		public GameObject AsGameObject()
		{
			// A record typed Object is not read here even when it holds a GameObject, because the
			// type check makes this return null.
			return AsInternal<GameObject>(ParameterType.GameObject);
		}

		public object AsInstance()
		{
			return AsInternal<object>(ParameterType.Instance);
		}

		public int AsInt()
		{
			return AsInternal<int>(ParameterType.Int);
		}

		public UnityEngine.Object AsObject()
		{
			return AsInternal<UnityEngine.Object>(ParameterType.Object);
		}

		public Quaternion AsQuat()
		{
			return AsInternal<Quaternion>(ParameterType.Quaternion);
		}

		public string AsString()
		{
			return AsInternal<string>(ParameterType.String);
		}

		public bool AsTrigger()
		{
			// Triggers are read only through this method, and AsBool on a Trigger record returns
			// false.
			return AsInternal(ParameterType.Trigger, false);
		}

		public Vector2 AsVec2()
		{
			return AsInternal<Vector2>(ParameterType.Vector2);
		}

		public Vector3 AsVec3()
		{
			return AsInternal<Vector3>(ParameterType.Vector3);
		}

		/// <summary>
		/// Returns the value as type T on match.
		/// </summary>
		private T AsInternal<T>(ParameterType parameterType, T defaultValue = default(T))
		{
			// A type mismatch returns default(T), not the given default. On a match a boxed value of
			// another type (a record read back as a Float that holds an int) is converted.
			return type == parameterType ? (value is T || !(value is IConvertible) ? (T)value : (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture)) : default(T);
		}

		public void SetBool(bool newValue)
		{
			SetInternal(ParameterType.Bool, newValue);
		}

		public void SetColour(Color newValue)
		{
			SetInternal(ParameterType.Color, newValue);
		}

		public void SetFloat(float newValue)
		{
			SetInternal(ParameterType.Float, newValue);
		}

		public void SetGameObject(GameObject newValue)
		{
			SetInternal(ParameterType.GameObject, newValue);
		}

		public void SetInstance(object newValue)
		{
			// Accepts any object, boxed as given, and nothing checks its runtime type.
			SetInternal(ParameterType.Instance, newValue);
		}

		public void SetInt(int newValue)
		{
			SetInternal(ParameterType.Int, newValue);
		}

		public void SetObject(UnityEngine.Object newValue)
		{
			SetInternal(ParameterType.Object, newValue);
		}

		public void SetQuat(Quaternion newValue)
		{
			SetInternal(ParameterType.Quaternion, newValue);
		}

		public void SetString(string newValue)
		{
			SetInternal(ParameterType.String, newValue);
		}

		public void SetTrigger(bool newValue)
		{
			SetInternal(ParameterType.Trigger, newValue);
		}

		public void SetVec2(Vector2 newValue)
		{
			SetInternal(ParameterType.Vector2, newValue);
		}

		public void SetVec3(Vector3 newValue)
		{
			SetInternal(ParameterType.Vector3, newValue);
		}

		/// <summary>
		/// Sets the value as type T.
		/// </summary>
		private void SetInternal<T>(ParameterType parameterType, T newValue)
		{
			// A mismatch is ignored silently. SetFloat on an Int record leaves the value
			// unchanged, and the type is never altered.
			if (type == parameterType)
			{
				value = newValue;
			}
		}
	}
}
