// Stand-in of the AppsFlyer install-tracking plug-in (not AppsFlyer): keeps its settings and the events it is sent.
using System.Collections.Generic;

public static class AppsFlyer
{
	public static bool IsDebug { get; private set; }

	public static string AppId { get; private set; }

	public static string DevKey { get; private set; }

	/// <summary>Each event sent, with its values, oldest first.</summary>
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void setIsDebug(bool shouldEnable)
	{
		AppsFlyer.IsDebug = shouldEnable;
	}

	public static void setAppID(string appleAppId)
	{
		AppsFlyer.AppId = appleAppId;
	}

	public static void init(string devKey)
	{
		AppsFlyer.DevKey = devKey;
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		AppsFlyer.Events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, new Dictionary<string, string>(eventValues)));
	}
}
