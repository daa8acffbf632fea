/*
 * A named debug console drawn from OnGUI and released through IDisposable.
 */
using System;

namespace elbeRo.Debugging.Console
{
	public interface IConsole : IDisposable
	{
		string Name
		{
			get;
		}
		void OnGUI ();
	}
}
