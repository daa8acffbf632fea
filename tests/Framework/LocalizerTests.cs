/*
 * Checks that Localizer finds shipped text in the current language and returns an unknown id
 * unchanged.
 */
namespace Tests.Framework
{
	using elbeRo.Extensions;
	using elbeRo.Localization;
	using Xunit;

	public sealed class LocalizerTests : GameTest
	{
		[Fact]
		public void ShippedTextIsFoundInTheCurrentLanguage()
		{
			Assert.Equal("OK", Localizer.Get("Button.Label.OK"));
			// The CultureInfo entry names the language in use.
			Assert.Equal("en-US", "CultureInfo".GetLocalized());
		}

		[Fact]
		public void UnknownIdComesBackUnchanged()
		{
			Assert.Equal("Sorry", Localizer.Get("Sorry"));
		}
	}
}
