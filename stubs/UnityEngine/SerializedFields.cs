// Stand-in of the Unity engine (not the engine): Unity's rules for serialized fields, used to copy objects and to read data files.
namespace UnityEngine
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Text.Json;

	internal static class SerializedFields
	{
		internal static IEnumerable<Type> TypesOf(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types.Where(t => t != null);
			}
		}

		/// <summary>Public fields and [SerializeField] ones, base classes first, as Unity serializes them.</summary>
		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
			{
				// Fields the compiler generates are left out, so the backing field of an
				// auto-property marked [field: SerializeField] is not serialized here, though
				// Unity serializes it.
				fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => !f.IsInitOnly && !f.IsNotSerialized && !f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerializedFields.IsSerializable(f.FieldType)));
			}
			return fields;
		}

		internal static bool IsSerializable(Type type)
		{
			// Arrays of arrays, and lists of lists, pass the check here as long as the innermost
			// element type passes; Unity does not serialize them.
			if (type.IsArray)
				return type.GetArrayRank() == 1 && SerializedFields.IsSerializable(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return SerializedFields.IsSerializable(type.GetGenericArguments()[0]);
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsAbstract || type.IsInterface || type.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(type))
				return false;
			// Any type marked [Serializable] passes, so a Dictionary field counts as serialized
			// here, though Unity does not serialize dictionaries.
			return type.IsSerializable || (type.IsValueType && type.Namespace == "UnityEngine");
		}

		/// <summary>Copies a non-scene object (e.g. a ScriptableObject) field by field.</summary>
		internal static Object Copy(Object original, Dictionary<Object, Object> map)
		{
			Object copy = original is ScriptableObject ? ScriptableObject.Construct(original.GetType()) : (Object)Activator.CreateInstance(original.GetType(), true);
			map[original] = copy;
			SerializedFields.CopyFields(original, copy, map);
			return copy;
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			if (from is Object fromObject && to is Object toObject && !(from is Component))
				toObject.name = fromObject.name;
			foreach (FieldInfo field in SerializedFields.Fields(from.GetType()))
				field.SetValue(to, SerializedFields.CopyValue(field.GetValue(from), field.FieldType, map, 0));
		}

		private static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			// A null field of a plain serializable class stays null in the copy; Unity's
			// serializer does not keep null for such a field and gives it a new instance.
			if (value == null || depth > 10)
				return value;
			if (value is Object unityObject)
				return map.TryGetValue(unityObject, out Object mapped) ? mapped : unityObject;
			if (value is string || type.IsPrimitive || type.IsEnum || value.GetType().IsPrimitive)
				return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(SerializedFields.CopyValue(array.GetValue(i), array.GetType().GetElementType(), map, depth + 1), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				Type element = value.GetType().GetGenericArguments()[0];
				foreach (object item in list)
					copy.Add(SerializedFields.CopyValue(item, element, map, depth + 1));
				return copy;
			}
			if (value.GetType().IsValueType && value.GetType().Namespace == "UnityEngine")
				return value;
			object result = SerializedFields.New(value.GetType());
			foreach (FieldInfo field in SerializedFields.Fields(value.GetType()))
				field.SetValue(result, SerializedFields.CopyValue(field.GetValue(value), field.FieldType, map, depth + 1));
			return result;
		}

		/// <summary>A serialized class is made with its parameterless constructor, or without a constructor when it has none.</summary>
		internal static object New(Type type)
		{
			return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
		}

		/// <summary>Sets an object's serialized fields from a JSON object; references to other objects are resolved by name.</summary>
		internal static void Read(object target, JsonElement json, Func<string, Type, Object> resolve)
		{
			foreach (FieldInfo field in SerializedFields.Fields(target.GetType()))
			{
				if (json.TryGetProperty(field.Name, out JsonElement value) || SerializedFields.TryFormerName(field, json, out value))
					field.SetValue(target, SerializedFields.ReadValue(value, field.FieldType, field.GetValue(target), resolve));
			}
			if (target is Object unityObject && !(target is Component) && json.TryGetProperty("m_Name", out JsonElement name))
				unityObject.name = name.GetString();
		}

		private static bool TryFormerName(FieldInfo field, JsonElement json, out JsonElement value)
		{
			value = default(JsonElement);
			foreach (UnityEngine.Serialization.FormerlySerializedAsAttribute former in field.GetCustomAttributes<UnityEngine.Serialization.FormerlySerializedAsAttribute>())
			{
				if (json.TryGetProperty(former.oldName, out value))
					return true;
			}
			return false;
		}

		internal static object ReadValue(JsonElement json, Type type, object existing, Func<string, Type, Object> resolve)
		{
			if (json.ValueKind == JsonValueKind.Null)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (typeof(Object).IsAssignableFrom(type))
				return resolve(json.GetString(), type);
			if (type == typeof(string))
				return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
			if (type.IsEnum)
				return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt64());
			if (type == typeof(bool))
				return json.ValueKind == JsonValueKind.Number ? json.GetInt32() != 0 : json.GetBoolean();
			if (type.IsPrimitive)
				return Convert.ChangeType(json.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				JsonElement[] items = json.EnumerateArray().ToArray();
				Array array = Array.CreateInstance(element, items.Length);
				for (int i = 0; i < items.Length; i++)
					array.SetValue(SerializedFields.ReadValue(items[i], element, null, resolve), i);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in json.EnumerateArray())
					list.Add(SerializedFields.ReadValue(item, element, null, resolve));
				return list;
			}
			object result = existing ?? SerializedFields.New(type);
			if (json.ValueKind == JsonValueKind.Array && type.IsValueType)
			{
				FieldInfo[] components = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
				int i = 0;
				foreach (JsonElement item in json.EnumerateArray())
					components[i++].SetValue(result, Convert.ChangeType(item.GetDouble(), components[i - 1].FieldType));
				return result;
			}
			SerializedFields.Read(result, json, resolve);
			return result;
		}

	}
}
