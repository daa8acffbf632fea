// Stand-in of the Unity engine (not the engine): a texture that keeps its size; loading an image reads the size of a PNG.
namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		/// <summary>A blank placeholder (what a data file's art reference becomes).</summary>
		private Texture2D() : this(1, 1) { }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Reads the size from a PNG header; any other data keeps the current size.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0)
				return false;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				this.width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				this.height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return true;
		}
	}
}
