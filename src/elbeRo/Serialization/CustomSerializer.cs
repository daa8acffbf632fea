using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using UnityEngine;

namespace elbeRo.Serialization
{
	/// <summary>
	/// Writes [DataContract] objects as JSON and reads them back. The text names the runtime type of
	/// the object (and of any member whose declared type is an interface, a base class or object),
	/// so records are read back as what they were, without constructors running.
	/// </summary>
	public static class CustomSerializer
	{
		/// <summary>
		/// Engine values that records keep in members typed object (parameter values).
		/// </summary>
		private static readonly Type[] engineValueTypes = { typeof(Vector2), typeof(Vector3), typeof(Quaternion), typeof(Color) };

		private static readonly Dictionary<Assembly, Type[]> contractsByAssembly = new Dictionary<Assembly, Type[]>();

		/// <summary>
		/// The object as JSON.
		/// </summary>
		public static string SerializeToString(object obj)
		{
			DataContractJsonSerializer serializer = CreateSerializer(obj.GetType());

			using (MemoryStream stream = new MemoryStream())
			{
				serializer.WriteObject(stream, obj);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		/// <summary>
		/// The object that SerializeToString wrote.
		/// </summary>
		public static object DeserializeFromString(string text)
		{
			return Deserialize(text, typeof(object));
		}

		/// <summary>
		/// The object that SerializeToString wrote, as T.
		/// </summary>
		public static T DeserializeFromString<T>(string text)
		{
			return (T)Deserialize(text, typeof(T));
		}

		private static object Deserialize(string text, Type type)
		{
			DataContractJsonSerializer serializer = CreateSerializer(type);

			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
			{
				return serializer.ReadObject(stream);
			}
		}

		/// <summary>
		/// A serializer rooted at object, knowing every data contract of the game and of the given
		/// type's assembly, and the engine values.
		/// </summary>
		private static DataContractJsonSerializer CreateSerializer(Type type)
		{
			HashSet<Type> knownTypes = new HashSet<Type>(GetContracts(typeof(CustomSerializer).Assembly));
			knownTypes.UnionWith(GetContracts(type.Assembly));
			knownTypes.UnionWith(engineValueTypes);

			if (type != typeof(object))
			{
				knownTypes.Add(type);
			}

			DataContractJsonSerializerSettings settings = new DataContractJsonSerializerSettings
			{
				KnownTypes = knownTypes,
			};

			return new DataContractJsonSerializer(typeof(object), settings);
		}

		private static Type[] GetContracts(Assembly assembly)
		{
			Type[] contracts;
			if (!contractsByAssembly.TryGetValue(assembly, out contracts))
			{
				contracts = assembly.GetTypes()
					.Where(t => !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters && t.IsDefined(typeof(DataContractAttribute), false))
					.ToArray();
				contractsByAssembly.Add(assembly, contracts);
			}

			return contracts;
		}
	}
}
