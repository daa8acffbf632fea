// Stand-in of the Unity engine (not the engine): shaders by name and shader property ids.
namespace UnityEngine
{
	using System.Collections.Generic;

	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, Shader> Shaders = new Dictionary<string, Shader>();
		private static readonly Dictionary<string, int> PropertyIds = new Dictionary<string, int>();

		private Shader() { }

		/// <summary>Every shader name is known: the first Find of a name makes it, later ones return the same shader.</summary>
		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			if (!Shader.Shaders.TryGetValue(name, out Shader shader) || !shader)
				Shader.Shaders[name] = shader = new Shader { name = name };
			return shader;
		}

		/// <summary>The same id for the same name, a new one for each new name.</summary>
		public static int PropertyToID(string name)
		{
			if (!Shader.PropertyIds.TryGetValue(name, out int id))
				Shader.PropertyIds[name] = id = Shader.PropertyIds.Count + 1;
			return id;
		}
	}
}
