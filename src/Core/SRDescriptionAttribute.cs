/*
 * Description attribute that translates its text through the language resources on the first read
 * of Description and keeps the result; an untranslated key becomes the key prefixed with '!'.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace GalveDex.Core
{
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class SRDescriptionAttribute : DescriptionAttribute
	{
		private bool replaced = false;

		public override string Description
		{
			get
			{
			

				if (!replaced) 
				{
					replaced = true;
					string tmp = GalveDex.Language.Lang.GetString(base.Description);
					if (string.IsNullOrEmpty(tmp))
						DescriptionValue = '!' + DescriptionValue;
					else
						DescriptionValue = tmp;
				}
				return base.Description;
			}
		}

		public SRDescriptionAttribute(string description) : base(description) {}

	}
}
