/*
 * Formats an int parameter as token text, using the culture tag read from localization when
 * culture is set, and plain ToString otherwise.
 */
using elbeRo.Extensions;
using elbeRo.Localization;
using elbeRo.StateMachine.Parameters;
using System.Globalization;
using UnityEngine;

namespace StoryTime.StoryStateMachine
{
	public class IntToken : AbstractToken<IntParameter>
	{
		[SerializeField]
		private bool culture = false;

		public override string Value
		{
			get
			{
				if (culture)
				{
					string cultureTag = Localizer.Get("CultureInfo");
					return parameter.Value.IntToStringCulture(cultureTag);
				}
				else
				{
					// ToString without a format provider formats with the current thread culture.
					return parameter.Value.ToString();
				}
			}
		}
	}
}
