using elbeRo.Localization;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace StoryTime.StoryStateMachine
{
	public class StringToken : AbstractToken<StringParameter>
	{
		[SerializeField]
		private bool localize = true;

		public override string Value
		{
			get
			{
				// When localize is set, the parameter value is treated as a localization id.
				return localize ? Localizer.Get(parameter.Value) : parameter.Value;
			}
		}
	}
}
