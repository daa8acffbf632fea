/*
 * Formats a float parameter as token text, either with the culture tag read from localization or
 * invariantly with a fixed number of decimals.
 */
using elbeRo.Extensions;
using elbeRo.Localization;
using elbeRo.StateMachine.Parameters;
using System.Globalization;
using UnityEngine;

namespace StoryTime.StoryStateMachine
{
	public class FloatToken : AbstractToken<FloatParameter>
	{
		[SerializeField]
		private bool culture = false;
		[SerializeField]
		private int digits = 2;

		public override string Value
		{
			get
			{
				if(culture)
				{
					string cultureTag = Localizer.Get("CultureInfo");
					return parameter.Value.ToStringCulture(digits, cultureTag);
				}
				else
				{
					// With digits 2, the value 3.14159 becomes "3.14"; the invariant culture
					// always uses a period as the decimal separator.
					return parameter.Value.ToString("F" + digits, CultureInfo.InvariantCulture);
				}	
			}
		}
	}
}
