// Stand-in of the NativeShare plug-in (not the system share sheet): writes each share the game asks for to the log; nothing is shown.

public static class NativeShare
{
	public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText)
	{
		UnityEngine.Debug.Log("NativeShare: shares " + filePath + " (" + mimeType + ") body \"" + body + "\" url \"" + url + "\" subject \"" + subject + "\"" + (chooser ? " in a chooser \"" + chooserText + "\"" : string.Empty));
	}
}
