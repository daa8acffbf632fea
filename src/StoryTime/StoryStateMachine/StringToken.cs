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
				// The parameter value is treated as a localization id.
				return Localizer.Get(parameter.Value);
			}
		}
	}
}
