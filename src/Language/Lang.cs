namespace GalveDex.Language
{
	using System.Resources;

	/// <summary>
	/// The program's user interface texts, read from the English string table Lang.resx.
	/// </summary>
	public static class Lang
	{
		private static readonly ResourceManager strings = new ResourceManager(typeof(Lang));

		/// <summary>
		/// Returns the text for a key, or null when the table has no such key.
		/// </summary>
		public static string GetString(string key)
		{
			return key == null ? null : strings.GetString(key);
		}
	}
}
