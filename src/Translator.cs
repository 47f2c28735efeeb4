using System.Collections.Generic;
using SMath.Manager;

namespace ClipboardRegion
{
	public class Translator
	{
		public static string GetString(string Tag)
		{
			Dictionary<string, string> Messages = new Dictionary<string, string>();

			var GlobalLang = GlobalParams.CurLang3Letter;

			Messages["MenuButton"] = "Clipboard Region";
			Messages["ExportSuccessful"] = "Data sent to clipboard.";
			Messages["ExportFailed"] = "Unexpected error: {0}.";
			Messages["ImportSuccessful"] = "Data retrieved from the clipboard.";
			Messages["ImportFailed"] = "Unexpected error: {0}.";

			return Messages[Tag];
		}
	}
}
