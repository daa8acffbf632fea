namespace elbeRo.Debugging.Console
{
	/// <summary>
	/// Base of the debug console tabs: a console names its tab and draws its controls when the
	/// DebugConsole calls OnGUI in its IMGUI pass.
	/// </summary>
	public abstract class AbstractConsole : IConsole
	{
		/// <summary>
		/// The text of the console's tab.
		/// </summary>
		public abstract string Name
		{
			get;
		}

		/// <summary>
		/// Draws the console's controls and runs the command of a clicked one.
		/// </summary>
		public abstract void OnGUI ();

		/// <summary>
		/// Called when the DebugConsole that owns the console is destroyed.
		/// </summary>
		public virtual void Dispose ()
		{
		}
	}
}
