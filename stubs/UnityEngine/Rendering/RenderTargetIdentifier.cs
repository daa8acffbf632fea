// Stand-in of the Unity engine (not the engine): a render target, either one the engine names or a temporary one by property id.
namespace UnityEngine.Rendering
{
	public struct RenderTargetIdentifier
	{
		private readonly BuiltinRenderTextureType type;
		private readonly int nameID;

		public RenderTargetIdentifier(BuiltinRenderTextureType type)
		{
			this.type = type;
			this.nameID = -1;
		}

		public RenderTargetIdentifier(int nameID)
		{
			this.type = BuiltinRenderTextureType.None;
			this.nameID = nameID;
		}

		public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) { return new RenderTargetIdentifier(type); }

		public static implicit operator RenderTargetIdentifier(int nameID) { return new RenderTargetIdentifier(nameID); }

		public override string ToString() { return this.type != BuiltinRenderTextureType.None ? this.type.ToString() : "#" + this.nameID; }
	}
}
