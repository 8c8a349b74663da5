// Stand-in for SnagitCommonDotNet.Utilities.LangHelper: sets the UI thread's culture from the program's three-letter language code.
using System.Globalization;
using System.Threading;

namespace SnagitCommonDotNet.Utilities
{
	public static class LangHelper
	{
		/// <summary>deu, fra, jpn and kor (any case) pick their culture; any other code English. Formatting follows the UI language.</summary>
		public static void SetUiCulture(string languageCode)
		{
			string culture;
			switch ((languageCode ?? string.Empty).ToLowerInvariant())
			{
				case "deu": culture = "de-DE"; break;
				case "fra": culture = "fr-FR"; break;
				case "jpn": culture = "ja-JP"; break;
				case "kor": culture = "ko-KR"; break;
				default: culture = "en"; break;
			}
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
			Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
		}
	}
}
