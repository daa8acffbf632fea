// Stand-in of the NativeShare plug-in (not the system share sheet): keeps each share the game asks for.
using System.Collections.Generic;

public static class NativeShare
{
	/// <summary>The file path of each share, oldest first.</summary>
	public static readonly List<string> SharedFiles = new List<string>();

	public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText)
	{
		NativeShare.SharedFiles.Add(filePath);
	}
}
