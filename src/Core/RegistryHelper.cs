/*
 * Reads and writes values under HKEY_CURRENT_USER\Software\<root>, where a backslash-separated
 * name gives a subkey path plus a final value name. Each access opens or creates its key, uses it
 * and closes it, reusing the rKey field, so no key stays open between calls. Failures in the
 * indexer and list members are written to the console and swallowed; reads then return an empty
 * string or null.
 */
using System;
using System.Collections;

using Microsoft.Win32;
using System.IO;

namespace GalveDex.Core
{
	/// <summary>
	/// Summary description for RegistryHelper.
	/// </summary>
	internal class RegistryHelper
	{
		private RegistryKey rKey;
		private string sRootName;

		public RegistryHelper(string Root)
		{
			sRootName = "Software\\" + Root;
			// Opening with an empty name creates the root key at construction if it does not exist
			// yet.
			rKey = GetRegKeyFromCurrentUser("");
			rKey.Close();
		}
		
		public object this[ string name ]
		{
			get
			{
				try
				{
					// For "Window\Main" the value "Main" is read from key <root>\Window; a name
					// without a backslash is read from the root key itself.
					int idx = name.LastIndexOf("\\"); 
					rKey = GetRegKeyFromCurrentUser(name);
					object v;
					if (!(idx == -1))
						v = rKey.GetValue(name.Substring(idx + 1, name.Length - idx-1));
					else
						v = rKey.GetValue(name);
					rKey.Close();
					return v;
				}
				catch(Exception e){
					Console.WriteLine(e.ToString());
					return "";
				}
			}
			set
			{
				 try
				{
					int idx = name.LastIndexOf("\\"); 
					rKey = GetRegKeyFromCurrentUser(name);

					if (!(idx == -1))
						rKey.SetValue(name.Substring(idx + 1, name.Length - idx - 1), value);
					else
						rKey.SetValue(name, value);

					rKey.Close();
				}
				catch(Exception e){
					Console.WriteLine(e.ToString());
				}
			}
		}

		private RegistryKey GetRegKeyFromCurrentUser(string name)
		{
			try
			{
				RegistryKey key;
		
				// Strips the last segment, the value name, leaving only the subkey path to open or
				// create.
				int idx = name.LastIndexOf("\\"); 
				if (!(idx == -1))
					name = name.Substring(0, idx);
				else
					name = "";

				key = Registry.CurrentUser.OpenSubKey(sRootName + "\\" + name, true);
				if (key == null) 
					key = Registry.CurrentUser.CreateSubKey(sRootName + "\\" + name);
				return key;
			}
			catch(Exception e){
				Console.WriteLine(e.ToString());
				return null;
			}
		}

		private RegistryKey getRegKeyFromClassesRoot(string name)
		{
			try
			{
				RegistryKey key;

				int idx = name.LastIndexOf("\\");
				if (!(idx == -1))
					name = name.Substring(0, idx); 
				else
					name = "";

				key = Registry.ClassesRoot.OpenSubKey(sRootName + "\\" + name, true);
				if (key == null)
					key = Registry.ClassesRoot.CreateSubKey(sRootName + "\\" + name);
				return key;
			}
			catch(Exception e){
				Console.WriteLine(e.ToString());
				return null;
			}
		}

		public ArrayList RecentFiles
		{
			get
			{
				try
				{
					ArrayList recent = new ArrayList();
									
					// The trailing "a" is a placeholder segment that gets stripped, so the list
					// lives in the "Recent Files" key as file0, file1 and so on.
					rKey = GetRegKeyFromCurrentUser("Recent Files\\a");
					int index = 0;
					string str;
					// Reading stops at the first missing index; entries whose files no longer
					// exist are skipped but still advance the index.
					while ((str = (string)rKey.GetValue("file" + index)) != null)
					{
						if (File.Exists(str))
						{
							recent.Add(str);
						}
						index++;
					}
					rKey.Close();
					return recent;
				}
				catch(Exception e){
					Console.WriteLine(e.ToString());
					return null;
				}
			}
			set
			{
				try
				{
					rKey = GetRegKeyFromCurrentUser("");
					// The old list is removed whole so stale higher indexes cannot survive, and
					// indexes are rewritten without gaps because the reader stops at the first
					// gap.
					rKey.DeleteSubKeyTree("Recent Files");
					rKey.Close();
					rKey = GetRegKeyFromCurrentUser("Recent Files\\a");
					int index = 0;
					foreach (string filename in value)
					{
						if (File.Exists(filename))
						{		
							rKey.SetValue("file" + index.ToString(), filename);
							index++;
						}
					}
					rKey.Close();
				}
				catch(Exception e){
					Console.WriteLine(e.ToString());
				}
			}
		}
		
		public void Delete()
		{
			try
			{
				rKey = Registry.CurrentUser;
				rKey.DeleteSubKeyTree(sRootName);
				rKey.Close();
			}
			catch(Exception e){
				Console.WriteLine(e.ToString());
			}
		}
	}
}
