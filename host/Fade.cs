namespace Host
{
	using elbeRo.UI.Transition;

	/// <summary>A window's fade in and out, as the scene gives one. Nothing is drawn, so it only takes its time.</summary>
	public sealed class Fade : AbstractTransition
	{
		protected override void Apply(float progress)
		{
		}
	}
}
