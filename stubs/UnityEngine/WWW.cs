// Stand-in of the Unity engine (not the engine): a download that reads file:// URLs and local paths for real; other URLs fail (no network here).
namespace UnityEngine
{
	using System;
	using System.IO;

	public sealed class WWW : CustomYieldInstruction, IDisposable
	{
		private readonly byte[] data;
		private Texture2D loadedTexture;

		public WWW(string url)
		{
			this.url = url;
			string path = WWW.LocalPath(url);
			if (path == null)
				this.error = "Cannot connect to destination host";
			else if (!File.Exists(path))
				this.error = "404 Not Found";
			else
			{
				try
				{
					this.data = File.ReadAllBytes(path);
				}
				catch (IOException e)
				{
					this.error = e.Message;
				}
				catch (UnauthorizedAccessException e)
				{
					this.error = e.Message;
				}
			}
		}

		public string url { get; private set; }

		/// <summary>Null when the download succeeded.</summary>
		public string error { get; private set; }

		public float progress { get { return 1f; } }

		public override bool keepWaiting { get { return false; } }

		/// <summary>The image read, or an 8 by 8 texture when the data is no image (as Unity does).</summary>
		public Texture2D texture
		{
			get
			{
				if (this.loadedTexture == null)
				{
					this.loadedTexture = new Texture2D(8, 8);
					this.loadedTexture.LoadImage(this.data);
				}
				return this.loadedTexture;
			}
		}

		public void Dispose() { }

		private static string LocalPath(string url)
		{
			if (string.IsNullOrEmpty(url))
				return null;
			if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.IsFile)
				return uri.LocalPath;
			if (url.IndexOf("://", StringComparison.Ordinal) < 0 && Path.IsPathRooted(url))
				return url;
			return null;
		}
	}
}
