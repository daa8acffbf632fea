/*
 * Controls one state machine through a settable runtime and a set of typed parameters. Parameters
 * are counted, read by name or index, filtered by type or predicate, and seeded from lightweight
 * records; each value type then has a getter and setter pair addressed either by name or by int
 * id.
 */
using UnityEngine;
using System.Collections.Generic;

using elbeRo.StateMachine.Parameters;
using elbeRo.Graphs;
using elbeRo.Database;

namespace elbeRo.StateMachine
{
    public interface IStateMachineController : IGraphController
    {
        IStateMachine StateMachine
        {
            get;
        }
        IStateMachineRuntime Runtime
        {
            get;
            set;
        }
        int ParameterCount
        {
            get;
        }
        IStateMachineParameter GetParameter(string name);
        IStateMachineParameter GetParameterAt(int index);
        bool ValidateParameterIndex(int index);
        /// <summary>
        /// Takes the same LightweightParameterRecord array that an IStateMachineRecord exposes as
        /// Parameters.
        /// </summary>
        void InitializeParameters(LightweightParameterRecord[] parameters);
        List<IStateMachineParameter> GetParameters(ParameterType type);
        List<IStateMachineParameter> GetParameters();
        List<IStateMachineParameter> FindParameters(System.Predicate<IStateMachineParameter> predicate);
        IStateMachineParameter GetSerializedParameter(int index);
        bool HasParameter(string parameterName);
        bool HasParameter(int id);
        /// <summary>
        /// Unlike GetParameter, which returns the parameter itself, FindParameter returns an int.
        /// </summary>
        int FindParameter(string parameterName);
        int FindParameter(int id);
        void SetBool(string name, bool value);
        void SetBool(int id, bool value);
        bool GetBool(string name);
        bool GetBool(int id);
        void SetFloat(string name, float value);
        void SetFloat(int id, float value);
        float GetFloat(string name);
        float GetFloat(int id);
        void SetInt(string name, int value);
        void SetInt(int id, int value);
        int GetInt(string name);
        int GetInt(int id);
        /// <summary>
        /// A trigger has only setters, with no matching getter.
        /// </summary>
        void SetTrigger(string name);
        void SetTrigger(int id);
        void SetString(string name, string value);
        void SetString(int id, string value);
        string GetString(string name);
        string GetString(int id);
        void SetVector2(string name, Vector2 value);
        void SetVector2(int id, Vector2 value);
        Vector2 GetVector2(string name);
        Vector2 GetVector2(int id);
        void SetVector3(string name, Vector3 value);
        void SetVector3(int id, Vector3 value);
        Vector3 GetVector3(string name);
        Vector3 GetVector3(int id);
        void SetQuaternion(string name, Quaternion value);
        void SetQuaternion(int id, Quaternion value);
        Quaternion GetQuaternion(string name);
        Quaternion GetQuaternion(int id);
        void SetColor(string name, Color value);
        void SetColor(int id, Color value);
        Color GetColor(string name);
        Color GetColor(int id);
        /// <summary>
        /// Object resolves to UnityEngine.Object through the UnityEngine using, so only Unity
        /// objects fit here; SetInstance below takes any plain object.
        /// </summary>
        void SetObject(string name, Object value);
        void SetObject(int id, Object value);
        Object GetObject(string name);
        Object GetObject(int id);
        void SetInstance(string name, object value);
        void SetInstance(int id, object value);
        object GetInstance(string name);
        object GetInstance(int id);
    }
}
