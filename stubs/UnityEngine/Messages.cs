// Stand-in of the Unity engine (not the engine): sends Unity's messages (Awake, Update, ...) by reflection.
namespace UnityEngine
{
	using System;
	using System.Collections.Concurrent;
	using System.Reflection;

	internal static class Messages
	{
		private static readonly ConcurrentDictionary<(Type, string), MethodInfo> Cache = new ConcurrentDictionary<(Type, string), MethodInfo>();

		/// <summary>The most derived method of that name, public or not, as Unity finds it.</summary>
		internal static MethodInfo Find(Type type, string name)
		{
			return Messages.Cache.GetOrAdd((type, name), key =>
			{
				for (Type t = key.Item1; t != null && t != typeof(Object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == key.Item2 && !m.IsAbstract && !m.ContainsGenericParameters)
							return m;
					}
				}
				return null;
			});
		}

		/// <summary>Sends a message; an exception in the game's handler is logged, as Unity does, and does not stop the frame.</summary>
		internal static void Send(object target, string name, object[] args = null)
		{
			try
			{
				Messages.Invoke(target, name, args);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		internal static object Invoke(object target, string name, object[] args)
		{
			MethodInfo method = Messages.Find(target.GetType(), name);
			if (method == null)
				return null;
			ParameterInfo[] parameters = method.GetParameters();
			object[] call = new object[parameters.Length];
			for (int i = 0; i < call.Length; i++)
				call[i] = args != null && i < args.Length ? args[i] : (parameters[i].ParameterType.IsValueType ? Activator.CreateInstance(parameters[i].ParameterType) : null);
			try
			{
				return method.Invoke(method.IsStatic ? null : target, call);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
