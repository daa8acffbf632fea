// Stand-in of the AppsFlyer install-tracking plug-in (not AppsFlyer): takes its settings and the events it is sent, and sends nothing.
using System.Collections.Generic;

public static class AppsFlyer
{
	public static void setIsDebug(bool shouldEnable)
	{
	}

	public static void setAppID(string appleAppId)
	{
	}

	public static void init(string devKey)
	{
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
	}
}
