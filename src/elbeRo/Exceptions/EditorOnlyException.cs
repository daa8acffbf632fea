using System;

namespace elbeRo.Exceptions
{
	/// <summary>
	/// Thrown when code that only works in the editor, outside play mode, runs elsewhere.
	/// </summary>
	public class EditorOnlyException : InvalidOperationException
	{
		public EditorOnlyException()
			: base("This can only be done in the editor, outside play mode.")
		{
		}

		public EditorOnlyException(string message)
			: base(message)
		{
		}
	}
}
