namespace Tests.Framework
{
	using System;
	using System.IO;
	using elbeRo.Extensions;
	using elbeRo.Localization;
	using UnityEngine;
	using Xunit;

	public sealed class LocalizerTests : GameTest
	{
		public LocalizerTests()
		{
			DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Resources")))
			{
				dir = dir.Parent;
			}

			Resources.Root = Path.Combine(dir.FullName, "src", "Resources");
		}

		[Fact]
		public void ShippedTextIsFoundInTheCurrentLanguage()
		{
			Assert.Contains("English", Localizer.Languages);
			Assert.Equal("English", Localizer.CurrentLanguage);
			Assert.Equal("OK", Localizer.Get("Button.Label.OK"));
			Assert.Equal("en-US", "CultureInfo".GetLocalized());
		}

		[Fact]
		public void UnknownIdComesBackUnchanged()
		{
			Assert.Equal("Sorry", Localizer.Get("Sorry"));
		}
	}
}
