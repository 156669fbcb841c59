using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace BlossomTales2
{
	public partial class TranslationLibrary
	{
		/// <summary>
		/// The class is partial, so other members may be declared elsewhere; this constructor takes
		/// no arguments.
		/// </summary>
		public TranslationLibrary()
		{
		}

		private static Dictionary<string, string[]> table;

		/// <summary>
		/// Returns text in Game1.Language from Data/Translations.txt, or text itself when the table
		/// has no entry for it in that language. Each table line is the English text followed by
		/// one tab-separated column per language, in the order of Game1.Languages; "\n" stands for
		/// a line break and lines starting with '#' are comments.
		/// </summary>
		public static string translate(string text)
		{
			if (table == null)
			{
				table = new Dictionary<string, string[]>();
				foreach (string row in File.ReadAllLines("Data/Translations.txt"))
				{
					if (row.Length > 0 && row[0] != '#')
					{
						string[] columns = row.Replace("\\n", "\n").Split('\t');
						table[columns[0]] = columns;
					}
				}
			}
			string[] entry;
			int column = (int)Game1.Language;
			if (table.TryGetValue(text, out entry) && column < entry.Length && entry[column] != "")
			{
				return entry[column];
			}
			return text;
		}
	}
}
