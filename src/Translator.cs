/*
 * Maps a fixed status or menu tag to its English text, rebuilding the table on every call.
 */
using System.Collections.Generic;

namespace ClipboardRegion
{
	public class Translator
	{
		public static string GetString(string Tag)
		{
			Dictionary<string, string> Messages = new Dictionary<string, string>();

			Messages["MenuButton"] = "Clipboard Region";
			Messages["ExportSuccessful"] = "Data sent to clipboard.";
			// Callers fill {0} with the exception message through string.Format.
			Messages["ExportFailed"] = "Unexpected error: {0}.";
			Messages["ImportSuccessful"] = "Data retrieved from the clipboard.";
			Messages["ImportFailed"] = "Unexpected error: {0}.";

			// An unknown tag throws KeyNotFoundException.
			return Messages[Tag];
		}
	}
}
