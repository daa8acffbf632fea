// Stand-in of the Unity engine (not the engine): facts of the device; its id is kept in the data folder, or set by the host or a test.
namespace UnityEngine
{
	using System;
	using System.IO;

	public sealed class SystemInfo
	{
		private static string deviceId;

		/// <summary>
		/// The id set last, else the one kept in "device-id" under Application.persistentDataPath (made on first use),
		/// so the same data folder is the same device.
		/// </summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (!string.IsNullOrEmpty(SystemInfo.deviceId))
					return SystemInfo.deviceId;
				string file = Path.Combine(Application.persistentDataPath, "device-id");
				if (File.Exists(file))
				{
					string kept = File.ReadAllText(file).Trim();
					if (kept.Length > 0)
						return kept;
				}
				string id = Guid.NewGuid().ToString("N");
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(file, id);
				return id;
			}
			set { SystemInfo.deviceId = value; }
		}
	}
}
