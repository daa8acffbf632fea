// Stand-in of the Unity engine (not the engine): a Java object. There is no Java here: a class of the same full name
// written in C# (the plug-in stand-ins under stubs/) takes the calls; without one, calls do nothing and reads give the default.
namespace UnityEngine
{
	using System;
	using System.Linq;
	using System.Reflection;

	public class AndroidJavaObject : IDisposable
	{
		private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic;
		private readonly Type type;
		private readonly object instance;

		internal AndroidJavaObject(string className, bool isClass, object[] args)
		{
			this.type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(SerializedFields.TypesOf).FirstOrDefault(t => t.FullName == className);
			if (this.type != null && !isClass && !(this.type.IsAbstract && this.type.IsSealed))
				this.instance = Activator.CreateInstance(this.type, args);
		}

		private AndroidJavaObject(object instance)
		{
			this.instance = instance;
			this.type = instance.GetType();
		}

		public void Call(string methodName, params object[] args) { this.Invoke(BindingFlags.Instance, methodName, args); }

		public void CallStatic(string methodName, params object[] args) { this.Invoke(BindingFlags.Static, methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return AndroidJavaObject.Convert<ReturnType>(this.Invoke(BindingFlags.Static, methodName, args)); }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (this.type == null)
				return default(FieldType);
			FieldInfo field = this.type.GetField(fieldName, BindingFlags.Static | AndroidJavaObject.Members);
			PropertyInfo property = this.type.GetProperty(fieldName, BindingFlags.Static | AndroidJavaObject.Members);
			return AndroidJavaObject.Convert<FieldType>(field != null ? field.GetValue(null) : property?.GetValue(null));
		}

		/// <summary>
		/// Frees nothing, as no Java reference is held; Unity's Dispose releases its JNI global
		/// reference.
		/// </summary>
		public void Dispose() { }

		private object Invoke(BindingFlags kind, string methodName, object[] args)
		{
			MethodInfo method = this.type?.GetMethods(kind | AndroidJavaObject.Members).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			// A method not found by name and argument count gives null, so typed calls get the
			// default; Unity matches the Java signature and throws an AndroidJavaException.
			if (method == null || (kind == BindingFlags.Instance && this.instance == null))
				return null;
			object[] call = args.Select(a => a is AndroidJavaObject o ? o.instance : a).ToArray();
			return method.Invoke(kind == BindingFlags.Static ? null : this.instance, call);
		}

		private static T Convert<T>(object value)
		{
			if (value == null)
				return default(T);
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(value);
			return (T)value;
		}
	}
}
