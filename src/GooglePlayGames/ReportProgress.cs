/*
 * Internal callback-style delegate taking an id, a double progress value and an Action<bool> for
 * the outcome.
 */
using System;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
