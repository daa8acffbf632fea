namespace Tests
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using UnityEngine;
	using Xunit;

	/// <summary>
	/// Runs every test on a fresh scene, clock, data folder and static state (the singletons, the stand-ins' servers
	/// and caches); the tests share the engine, so they run one at a time.
	/// </summary>
	[Collection("Game")]
	public abstract class GameTest : IDisposable
	{
		protected GameTest()
		{
			Engine.Reset();
			StaticState.Reset();
			this.DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Application.persistentDataPath = this.DataPath;
			Engine.Reset();
		}

		protected string DataPath { get; private set; }

		public virtual void Dispose()
		{
			Engine.Reset();
			Directory.Delete(this.DataPath, true);
		}
	}

	[CollectionDefinition("Game", DisableParallelization = true)]
	public sealed class GameCollection { }

	/// <summary>
	/// Puts the static fields of the game and of the engine back to the values they had before the first test:
	/// a field is set back to its first value, and a collection that was empty then is emptied.
	/// </summary>
	internal static class StaticState
	{
		private static List<KeyValuePair<FieldInfo, object>> initial;

		public static void Reset()
		{
			if (StaticState.initial == null)
			{
				StaticState.initial = StaticState.Fields().Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
				return;
			}
			foreach (KeyValuePair<FieldInfo, object> field in StaticState.initial)
			{
				if (!field.Key.IsInitOnly)
					field.Key.SetValue(null, field.Value);
				if (field.Value is IList list && !list.IsFixedSize && list.Count > 0 && !StaticState.WasFilled(field.Key))
					list.Clear();
				else if (field.Value is IDictionary dictionary && dictionary.Count > 0 && !StaticState.WasFilled(field.Key))
					dictionary.Clear();
			}
		}

		private static readonly HashSet<FieldInfo> Filled = new HashSet<FieldInfo>();

		private static bool WasFilled(FieldInfo field) { return StaticState.Filled.Contains(field); }

		private static IEnumerable<FieldInfo> Fields()
		{
			Assembly[] assemblies = { typeof(Engine).Assembly, typeof(elbeRo.Singleton.ISingleton).Assembly };
			HashSet<Type> types = new HashSet<Type>();
			foreach (Type type in assemblies.SelectMany(a => a.GetTypes()))
			{
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					if (!t.ContainsGenericParameters && assemblies.Contains(t.Assembly))
						types.Add(t);
				}
			}
			foreach (Type type in types)
			{
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsLiteral || field.FieldType.IsPointer)
						continue;
					object value = field.GetValue(null);
					if (value is ICollection collection && collection.Count > 0)
						StaticState.Filled.Add(field);
					yield return field;
				}
			}
		}
	}
}
