/*
 * Holds an override for one named parameter: an enabled flag and one serialized slot for every
 * value kind, all hidden from the default inspector. Construction copies the parameter's default
 * values into every slot. The Set methods then change single slots, and the getters expose them
 * read-only. Enabled is the only guarded member, and it can be changed only outside play mode.
 */
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	[Serializable]
	public class ParameterOverride
	{
		/// <summary>
		/// Fixed at construction. FromStateMachineParameter refreshes the values but never the
		/// name.
		/// </summary>
		[SerializeField, HideInInspector]
		private string parameterName;

		/// <summary>
		/// Starts false, so a new override is off until it is enabled outside play mode.
		/// </summary>
		[SerializeField, HideInInspector]
		private bool enabled;

		[SerializeField, HideInInspector]
		private int intValue;

		[SerializeField, HideInInspector]
		private float floatValue;

		[SerializeField, HideInInspector]
		private string stringValue;

		[SerializeField, HideInInspector]
		private UnityEngine.Object objectReferenceValue;

		[SerializeField, HideInInspector]
		private bool boolValue;

		[SerializeField, HideInInspector]
		private Vector3 vector3Value;

		[SerializeField, HideInInspector]
		private Vector2 vector2Value;

		[SerializeField, HideInInspector]
		private Quaternion quaternionValue;

		[SerializeField, HideInInspector]
		private Color colorValue;

		public ParameterOverride(IStateMachineParameter parameter)
		{
			parameterName = parameter.Name;
			FromStateMachineParameter(parameter);
		}

		public string ParameterName
		{
			get { return parameterName; }
		}

		public int IntValue
		{
			get { return intValue; }
		}

		public float FloatValue
		{
			get { return floatValue; }
		}

		public string StringValue
		{
			get { return stringValue; }
		}

		public UnityEngine.Object ObjectReferenceValue
		{
			get { return objectReferenceValue; }
		}

		public bool BoolValue
		{
			get { return boolValue; }
		}

		public Vector3 Vector3Value
		{
			get { return vector3Value; }
		}

		public Vector2 Vector2Value
		{
			get { return vector2Value; }
		}

		public Quaternion QuaternionValue
		{
			get { return quaternionValue; }
		}

		public Color ColorValue
		{
			get { return colorValue; }
		}

		/// <summary>
		/// Set override value via script.
		/// <para>NOTE: Overriding is only possible in editor. You will have to manually ensure that the parameter overriden within the state machine.</para>
		/// </summary>
		public bool Enabled
		{
			get { return enabled; }
			set
			{
				// Application.isPlaying is true in play mode and in built players, so in a build
				// this setter always throws.
				if (!Application.isPlaying)
				{
					enabled = value;
				}
				else
				{
					throw new Exceptions.EditorOnlyException();
				}
			}
		}

		/// <summary>
		/// Updates <see cref="ParameterOverride"/> value from <see cref="IStateMachineParameter"/> value.
		/// </summary>
		public void FromStateMachineParameter(IStateMachineParameter parameter)
		{
			// Reads the Default values rather than the current runtime ones, and fills all nine
			// slots whatever the parameter's type.
			boolValue = parameter.DefaultBoolValue;
			intValue = parameter.DefaultIntValue;
			floatValue = parameter.DefaultFloatValue;
			stringValue = parameter.DefaultStringValue;
			vector2Value = parameter.DefaultVector2Value;
			vector3Value = parameter.DefaultVector3Value;
			quaternionValue = parameter.DefaultQuaternionValue;
			objectReferenceValue = parameter.DefaultObjectValue;
			colorValue = parameter.DefaultColorValue;
		}

		/// <summary>
		/// Each setter writes its slot regardless of the enabled flag or the parameter's type, and
		/// works in play mode too.
		/// </summary>
		public void SetBool(bool value)
		{
			boolValue = value;
		}

		public void SetInt(int value)
		{
			intValue = value;
		}

		public void SetFloat(float value)
		{
			floatValue = value;
		}

		public void SetString(string value)
		{
			stringValue = value;
		}

		public void SetVector3(Vector3 value)
		{
			vector3Value = value;
		}

		public void SetVector2(Vector2 value)
		{
			vector2Value = value;
		}

		public void SetQuaternion(Quaternion value)
		{
			quaternionValue = value;
		}

		public void SetColor(Color value)
		{
			colorValue = value;
		}

		public void SetObject(UnityEngine.Object value)
		{
			objectReferenceValue = value;
		}
	}
}
