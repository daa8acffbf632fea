/*
 * Formats an integer as a string for a culture name, falling back to the localized "CultureInfo"
 * entry when no culture is passed.
 */
using elbeRo.Localization;
using elbeRo.ProfanityFilter;
using elbeRo.UI;
using elbeRo.UI.Window;

namespace GarneNia.Extensions
{
    public static class IntExtension
    {
        public static string ToCredits(this int i, string cultureString = null)
        {
            // Only null triggers the fallback; any other string, including an empty one, is passed
            // through unchanged.
            cultureString = cultureString ?? Localizer.Get("CultureInfo");
            return elbeRo.Extensions.IntExtension.IntToStringCulture(i, cultureString);
        }
    }
}
