// Stand-in of the Unity engine (not the engine): a slider that keeps its value between 0 and 1.
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		private float valueValue;

		public virtual float value
		{
			get { return this.valueValue; }
			set { this.valueValue = Mathf.Clamp01(value); }
		}
	}
}
