/*
 * Holds the root graph and the parameter sub-assets of one state machine and answers typed reads
 * and writes of parameter values by name or by hash. Instantiate makes the runtime copy:
 * parameters are cloned and pointed at the copy before the graph is cloned, so graph objects that
 * rebind through their Controller find the copy's parameters in place. The copy remembers its
 * asset, and Equals and GetHashCode go through it so an asset and its copies compare equal. Typed
 * accessors share Find, which logs a warning and yields a default value when nothing matches.
 */
using System;
using System.Collections.Generic;
using elbeRo.Graphs;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using Object = UnityEngine.Object;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// The asset of a state machine: its root graph and its parameters (sub-assets). A runtime plays
	/// a clone of it, made by Instantiate, whose parameters hold the live values.
	/// </summary>
	public class StateMachineController : ScriptableObject, IStateMachineController
	{
		/// <summary>
		/// Cloned as a root by Instantiate, with this controller copy as its controller.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		protected SerializedStateMachine rootGraph;

		/// <summary>
		/// Index order is shared with each copy, which replaces entries slot by slot.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		protected List<SerializedParameter> parameters;

		/// <summary>
		/// Not serialized; whoever plays the copy sets it.
		/// </summary>
		[NonSerialized]
		private IStateMachineRuntime runtime;

		/// <summary>
		/// The asset a runtime copy was made from; null in the asset itself.
		/// </summary>
		[NonSerialized]
		private StateMachineController asset;

		/// <summary>
		/// The asset's name unless a subclass keeps an id of its own.
		/// </summary>
		public virtual string Id
		{
			get { return name; }
		}

		public IStateMachine StateMachine
		{
			get { return rootGraph; }
		}

		public IGraph Graph
		{
			get { return rootGraph; }
		}

		public string Name
		{
			get { return name; }
		}

		public IStateMachineRuntime Runtime
		{
			get { return runtime; }
			set { runtime = value; }
		}

		public int ParameterCount
		{
			get { return parameters.Count; }
		}

		protected virtual void OnEnable()
		{
			if (parameters == null)
			{
				parameters = new List<SerializedParameter>();
			}
		}

		/// <summary>
		/// Called when a parameter's default changes; the editor refreshes the asset, the game has
		/// nothing to do.
		/// </summary>
		public static void OnInvalidateController(StateMachineController controller)
		{
		}

		/// <summary>
		/// The asset, for the asset and for each runtime copy of it.
		/// </summary>
		private StateMachineController Asset
		{
			// The cast makes this a plain reference test, bypassing the UnityEngine.Object ==
			// override that also reports destroyed objects as null.
			get { return (object)asset != null ? asset : this; }
		}

		/// <summary>
		/// A runtime copy equals its asset, so the lists that hold the asset find the copy too.
		/// </summary>
		public override bool Equals(object other)
		{
			StateMachineController controller = other as StateMachineController;
			// Example: copies C1 and C2 of asset A, and C3 made from C1, all report A as Asset, so
			// every pair among A, C1, C2 and C3 compares equal; any non-controller falls back to
			// base.Equals.
			return (object)controller != null ? Asset == controller.Asset : base.Equals(other);
		}

		public override int GetHashCode()
		{
			// Matches Equals: a copy hashes as its asset does, so hashed collections treat them as
			// one key.
			return (object)asset != null ? asset.GetHashCode() : base.GetHashCode();
		}

		/// <summary>
		/// The runtime copy: clones of the parameters (live values start from the defaults) and of
		/// the whole graph, whose objects refer to the cloned parameters.
		/// </summary>
		public IGraphController Instantiate(HideFlags hideFlags = HideFlags.HideAndDontSave)
		{
			// Until replaced below, the clone's parameter list still refers to the asset's
			// parameters.
			StateMachineController clone = Object.Instantiate(this);
			clone.name = name;
			clone.hideFlags = hideFlags;
			// Asset rather than this, so a copy made from a copy still points at the first asset.
			clone.asset = Asset;
			for (int i = 0; i < parameters.Count; ++i)
			{
				// Null entries stay null in the clone's copied list.
				if (parameters[i] != null)
				{
					SerializedParameter parameter = Object.Instantiate(parameters[i]);
					parameter.name = parameters[i].name;
					parameter.hideFlags = hideFlags;
					// Each cloned parameter belongs to the copy, not to the asset.
					parameter.controller = clone;
					clone.parameters[i] = parameter;
				}
			}
			// Null parent makes the graph clone a root, so its transitions are rewired as well.
			clone.rootGraph = rootGraph != null ? rootGraph.Instantiate(clone, null, hideFlags) : null;
			return clone;
		}

		public void FindAllNodes(IList<INode> result, Predicate<INode> predicate)
		{
			if (rootGraph == null)
			{
				return;
			}
			foreach (INode node in rootGraph.NodesRecursive)
			{
				// A null predicate accepts every node.
				if (predicate == null || predicate(node))
				{
					result.Add(node);
				}
			}
		}

		#region Parameters

		/// <summary>
		/// Sets the live values from a record, matching by hash, else by name.
		/// </summary>
		public void InitializeParameters(LightweightParameterRecord[] records)
		{
			if (records == null)
			{
				return;
			}
			foreach (LightweightParameterRecord record in records)
			{
				// Hash first, then name: a record whose hash matches no parameter but whose name
				// does still applies; records matching neither are skipped, and parameters without
				// a record keep their values.
				int index = FindParameter(record.hash);
				if (index < 0)
				{
					index = FindParameter(record.name);
				}
				if (index >= 0)
				{
					parameters[index].InitializeFromRecord(record);
				}
			}
		}

		public IStateMachineParameter GetParameter(string name)
		{
			int index = FindParameter(name);
			return index >= 0 ? parameters[index] : null;
		}

		public IStateMachineParameter GetParameterAt(int index)
		{
			// Out of range gives null rather than throwing.
			return ValidateParameterIndex(index) ? parameters[index] : null;
		}

		public IStateMachineParameter GetSerializedParameter(int index)
		{
			return GetParameterAt(index);
		}

		public bool ValidateParameterIndex(int index)
		{
			return index >= 0 && index < parameters.Count;
		}

		public List<IStateMachineParameter> GetParameters(ParameterType type)
		{
			return FindParameters(p => p.Type == type);
		}

		public List<IStateMachineParameter> GetParameters()
		{
			return FindParameters(p => true);
		}

		public List<IStateMachineParameter> FindParameters(Predicate<IStateMachineParameter> predicate)
		{
			List<IStateMachineParameter> result = new List<IStateMachineParameter>();
			// Null entries are skipped, and each call returns a new list.
			foreach (SerializedParameter parameter in parameters)
			{
				if (parameter != null && predicate(parameter))
				{
					result.Add(parameter);
				}
			}
			return result;
		}

		public bool HasParameter(string parameterName)
		{
			return FindParameter(parameterName) >= 0;
		}

		public bool HasParameter(int id)
		{
			return FindParameter(id) >= 0;
		}

		public int FindParameter(string parameterName)
		{
			// Returns -1 when none matches; with duplicate names the first wins.
			return parameters.FindIndex(p => p != null && p.Name == parameterName);
		}

		/// <summary>
		/// The id of a parameter is its hash.
		/// </summary>
		public int FindParameter(int id)
		{
			return parameters.FindIndex(p => p != null && p.Hash == id);
		}

		private SerializedParameter Find(string name)
		{
			int index = FindParameter(name);
			if (index < 0)
			{
				// Returns null after the warning; the typed accessors turn that into their
				// defaults.
				Debug.LogWarning("Parameter: " + name + " cannot be found!");
				return null;
			}
			return parameters[index];
		}

		private SerializedParameter Find(int id)
		{
			int index = FindParameter(id);
			if (index < 0)
			{
				Debug.LogWarning("Parameter with hash: " + id + " cannot be found!");
				return null;
			}
			return parameters[index];
		}

		/// <summary>
		/// Each accessor runs Find, then reads or writes one typed value; when the parameter is
		/// missing a setter does nothing and a getter returns false, 0, null, a zero vector, the
		/// identity quaternion or black.
		/// </summary>
		public void SetBool(string name, bool value) { SetBool(Find(name), value); }
		public void SetBool(int id, bool value) { SetBool(Find(id), value); }
		public bool GetBool(string name) { SerializedParameter p = Find(name); return p != null && p.BoolValue; }
		public bool GetBool(int id) { SerializedParameter p = Find(id); return p != null && p.BoolValue; }
		public void SetFloat(string name, float value) { SerializedParameter p = Find(name); if (p != null) p.FloatValue = value; }
		public void SetFloat(int id, float value) { SerializedParameter p = Find(id); if (p != null) p.FloatValue = value; }
		public float GetFloat(string name) { SerializedParameter p = Find(name); return p != null ? p.FloatValue : 0f; }
		public float GetFloat(int id) { SerializedParameter p = Find(id); return p != null ? p.FloatValue : 0f; }
		public void SetInt(string name, int value) { SerializedParameter p = Find(name); if (p != null) p.IntValue = value; }
		public void SetInt(int id, int value) { SerializedParameter p = Find(id); if (p != null) p.IntValue = value; }
		public int GetInt(string name) { SerializedParameter p = Find(name); return p != null ? p.IntValue : 0; }
		public int GetInt(int id) { SerializedParameter p = Find(id); return p != null ? p.IntValue : 0; }
		/// <summary>
		/// Only sets the bool to true; nothing in this class resets it.
		/// </summary>
		public void SetTrigger(string name) { SetBool(Find(name), true); }
		public void SetTrigger(int id) { SetBool(Find(id), true); }
		public void SetString(string name, string value) { SerializedParameter p = Find(name); if (p != null) p.StringValue = value; }
		public void SetString(int id, string value) { SerializedParameter p = Find(id); if (p != null) p.StringValue = value; }
		public string GetString(string name) { SerializedParameter p = Find(name); return p != null ? p.StringValue : null; }
		public string GetString(int id) { SerializedParameter p = Find(id); return p != null ? p.StringValue : null; }
		public void SetVector2(string name, Vector2 value) { SerializedParameter p = Find(name); if (p != null) p.Vector2Value = value; }
		public void SetVector2(int id, Vector2 value) { SerializedParameter p = Find(id); if (p != null) p.Vector2Value = value; }
		public Vector2 GetVector2(string name) { SerializedParameter p = Find(name); return p != null ? p.Vector2Value : Vector2.zero; }
		public Vector2 GetVector2(int id) { SerializedParameter p = Find(id); return p != null ? p.Vector2Value : Vector2.zero; }
		public void SetVector3(string name, Vector3 value) { SerializedParameter p = Find(name); if (p != null) p.Vector3Value = value; }
		public void SetVector3(int id, Vector3 value) { SerializedParameter p = Find(id); if (p != null) p.Vector3Value = value; }
		public Vector3 GetVector3(string name) { SerializedParameter p = Find(name); return p != null ? p.Vector3Value : Vector3.zero; }
		public Vector3 GetVector3(int id) { SerializedParameter p = Find(id); return p != null ? p.Vector3Value : Vector3.zero; }
		public void SetQuaternion(string name, Quaternion value) { SerializedParameter p = Find(name); if (p != null) p.QuaternionValue = value; }
		public void SetQuaternion(int id, Quaternion value) { SerializedParameter p = Find(id); if (p != null) p.QuaternionValue = value; }
		public Quaternion GetQuaternion(string name) { SerializedParameter p = Find(name); return p != null ? p.QuaternionValue : Quaternion.identity; }
		public Quaternion GetQuaternion(int id) { SerializedParameter p = Find(id); return p != null ? p.QuaternionValue : Quaternion.identity; }
		public void SetColor(string name, Color value) { SerializedParameter p = Find(name); if (p != null) p.ColorValue = value; }
		public void SetColor(int id, Color value) { SerializedParameter p = Find(id); if (p != null) p.ColorValue = value; }
		public Color GetColor(string name) { SerializedParameter p = Find(name); return p != null ? p.ColorValue : Color.black; }
		public Color GetColor(int id) { SerializedParameter p = Find(id); return p != null ? p.ColorValue : Color.black; }
		public void SetObject(string name, Object value) { SerializedParameter p = Find(name); if (p != null) p.ObjectValue = value; }
		public void SetObject(int id, Object value) { SerializedParameter p = Find(id); if (p != null) p.ObjectValue = value; }
		public Object GetObject(string name) { SerializedParameter p = Find(name); return p != null ? p.ObjectValue : null; }
		public Object GetObject(int id) { SerializedParameter p = Find(id); return p != null ? p.ObjectValue : null; }
		public void SetInstance(string name, object value) { SerializedParameter p = Find(name); if (p != null) p.InstanceValue = value; }
		public void SetInstance(int id, object value) { SerializedParameter p = Find(id); if (p != null) p.InstanceValue = value; }
		public object GetInstance(string name) { SerializedParameter p = Find(name); return p != null ? p.InstanceValue : null; }
		public object GetInstance(int id) { SerializedParameter p = Find(id); return p != null ? p.InstanceValue : null; }

		/// <summary>
		/// Shared null guard for SetBool and SetTrigger, whose Find may return null.
		/// </summary>
		private static void SetBool(SerializedParameter parameter, bool value)
		{
			if (parameter != null)
			{
				parameter.BoolValue = value;
			}
		}

		#endregion
	}
}
