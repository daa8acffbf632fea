// Stand-in of the Unity engine (not the engine): a Java object; there is no Java here, so calls do nothing and reads give the default.
namespace UnityEngine
{
	using System;

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { this.ClassName = className; }

		internal string ClassName { get; private set; }

		public void Call(string methodName, params object[] args) { }

		public void CallStatic(string methodName, params object[] args) { }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }

		public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }

		public void Dispose() { }
	}
}
