/*
 * Holds one language's translation: its name, its translator and, per key, a DialogStrings set
 * with a title and id-to-text pairs.
 */
using System.Collections.Generic;

namespace GalveDex.Dialogs
{
	public class TranslatedLanguage
	{
		public string Language;
		public string Translator;

		public Dictionary<string, DialogStrings> LangStrings = new Dictionary<string, DialogStrings>();

		public class DialogStrings
		{
			public string Title;

			private Dictionary<string, string> strings = new Dictionary<string, string>();

			public string Get(string id)
			{
				// An unknown id gives null instead of throwing.
				return strings.ContainsKey(id) ? strings[id] : null;
			}

			public void Add(string id, string value)
			{
				// Adding an id that already exists replaces its text.
				strings[id] = value;
			}
		}
	}
}
