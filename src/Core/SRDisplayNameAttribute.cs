/*
 * Display-name attribute that translates its text through the language resources on the first read
 * of DisplayName and keeps the result; an untranslated key becomes the key prefixed with '!'.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace GalveDex.Core
{
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class SRDisplayNameAttribute : DisplayNameAttribute
	{
		private bool replaced = false;
		
		public override string DisplayName
		{
			get
			{
				if (!replaced) 
				{
					replaced = true;
					string tmp = GalveDex.Language.Lang.GetString(base.DisplayName);
					if (string.IsNullOrEmpty(tmp))
						DisplayNameValue = '!' + DisplayNameValue;
					else
						DisplayNameValue = tmp;
				}
				return base.DisplayName;
			}
		}

		public SRDisplayNameAttribute(string displayName) : base(displayName) {}
	}
}
