// Stand-in of the NativeShare plug-in (not the system share sheet): takes each share the game asks for; nothing is shown.

public static class NativeShare
{
	public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText)
	{
	}
}
