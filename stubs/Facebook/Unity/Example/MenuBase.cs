// Stand-in of the Facebook SDK's example scenes (not Facebook's code): an example screen, its controls from GetGui and the result of its last call.
namespace Facebook.Unity.Example
{
	using UnityEngine;

	internal abstract class MenuBase : ConsoleBase
	{
		protected abstract void GetGui();

		protected void HandleResult(IResult result)
		{
			if (result == null)
			{
				this.Status = "Null Response";
				this.LastResponse = string.Empty;
				return;
			}

			this.Status = !string.IsNullOrEmpty(result.Error) ? "Error - Check log for details" : result.Cancelled ? "Cancelled - Check log for details" : "Success - Check log for details";
			this.LastResponse = result.RawResult;
			Debug.Log(result.ToString());
		}

		protected void OnGUI()
		{
			GUILayout.Label(this.GetType().Name + ": " + this.Status);
			this.GetGui();
			if (!string.IsNullOrEmpty(this.LastResponse))
				GUILayout.Label(this.LastResponse);
		}
	}
}
