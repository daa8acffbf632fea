// Stand-in of the Unity engine (not the engine): a list of rendering commands; it keeps them (as text) and never runs them.
namespace UnityEngine.Rendering
{
	using System.Collections.Generic;
	using System.Globalization;

	public sealed class CommandBuffer
	{
		/// <summary>The commands added so far, one line each, oldest first.</summary>
		public readonly List<string> Commands = new List<string>();

		public string name { get; set; } = string.Empty;

		public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter)
		{
			this.Add("GetTemporaryRT", nameID, width, height, depthBuffer, filter);
		}

		public void ReleaseTemporaryRT(int nameID) { this.Add("ReleaseTemporaryRT", nameID); }

		public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) { this.Add("Blit", source, dest); }

		public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat) { this.Add("Blit", source, dest, mat != null ? mat.name : "null"); }

		public void SetGlobalTexture(string name, RenderTargetIdentifier value) { this.Add("SetGlobalTexture", name, value); }

		public void SetGlobalVector(string name, Vector4 value) { this.Add("SetGlobalVector", name, value); }

		private void Add(string command, params object[] args)
		{
			this.Commands.Add(command + " " + string.Join(" ", System.Array.ConvertAll(args, a => System.Convert.ToString(a, CultureInfo.InvariantCulture))));
		}
	}
}
