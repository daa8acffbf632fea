using System;

using UnityEngine;

using elbeRo.StateMachine.Parameters;
using Object = UnityEngine.Object;
using elbeRo.Serialization;


namespace elbeRo.StateMachine
{
	/// <summary>
	/// Used to store and persists data against an <see cref="IStateMachine"/>.
	/// </summary>
	public interface IStateMachineRecord : ISerializedUnique
	{
		/// <summary>
		/// Gets the Hash of the Curret State
		/// </summary>
		int CurrentStateUniqueHash
		{
			get;
		}

		/// <summary>
		/// Gets the state machines parameters
		/// </summary>
		LightweightParameterRecord[] Parameters
		{
			get;
		}

		/// <summary>
		/// sets the  current state
		/// </summary>
		/// <param name="state">State.</param>
		void SetState(IState state);

		/// <summary>
		/// Synchronizes the parameters with the Statemachine
		/// </summary>
		/// <param name="statemachineController">State machine controller.</param>
		void SynchronizeParameters (IStateMachineController statemachineController);

		/// <summary>
		/// return the parameter at index
		/// </summary>
		/// <param name="index">The zero-based index to return.</param>
		LightweightParameterRecord GetParameterAt(int index);

		/// <summary>
		/// return the state machne controller instance
		/// </summary>
		IStateMachineController GetController ();
		/// <summary>
		/// Parameters can be found by name or by hash, matching the overloads of the setters and
		/// getters.
		/// </summary>
		LightweightParameterRecord FindParameter(string name);
		LightweightParameterRecord FindParameter (int hash);
		/// <summary>
		/// Reset clears the record's stored state.
		/// </summary>
		void Reset ();
		void SetInt (string name, int value);
		void SetInt (int hash, int value);
		int GetInt (string name);
		int GetInt (int hash);
		void SetBool (string name, bool value);
		void SetBool (int hash, bool value);
		bool GetBool (string name);
		bool GetBool (int hash);
		void SetFloat (string name, float value);
		void SetFloat (int hash, float value);
		float GetFloat (string name);
		float GetFloat (int hash);
		void SetString (string name, string value);
		void SetString (int hash, string value);
		string GetString (string name);
		string GetString (int hash);
		void SetColor (string name, Color value);
		void SetColor (int hash, Color value);
		Color GetColor (string name);
		Color GetColor (int hash);
		void SetVector2 (string name, Vector2 value);
		void SetVector2 (int hash, Vector2 value);
		Vector2 GetVector2 (string name);
		Vector2 GetVector2 (int hash);
		void SetVector3 (string name, Vector3 value);
		void SetVector3 (int hash, Vector3 value);
		Vector3 GetVector3 (string name);
		Vector3 GetVector3 (int hash);
		void SetQuaternion (string name, Quaternion value);
		void SetQuaternion (int hash, Quaternion value);
		Quaternion GetQuaternion (string name);
		Quaternion GetQuaternion (int hash);
		/// <summary>
		/// Object here is UnityEngine.Object through the alias, and SetInstance takes any object.
		/// </summary>
		void SetObject (string name, Object value);
		void SetObject (int hash, Object value);
		Object GetObject (string name);
		Object GetObject (int hash);
		void SetInstance (string name, object value);
		void SetInstance (int hash, object value);
		object GetInstance (string name);
		object GetInstance (int hash);
	}
}
