/*
 * Category attribute whose text is looked up in the language resources on first use and then
 * cached; a missing translation shows as the key prefixed with '!'.
 */
using System;
using System.ComponentModel;
using System.Resources;

using GalveDex.Language;

namespace GalveDex.Core
{
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class SRCategoryAttribute : CategoryAttribute
	{
		private bool replaced;
		private string resourceValue = null;

		public SRCategoryAttribute(string category) : base(category) {}

		protected override string GetLocalizedString(string value)
		{
			if (!replaced)
			{
				replaced = true;
				resourceValue = GalveDex.Language.Lang.GetString(value);
				if (string.IsNullOrEmpty(resourceValue))
					resourceValue = '!' + value;
			}
			return resourceValue;
		}
	}
}
