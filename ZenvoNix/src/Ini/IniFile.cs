using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ini
{
	/// <summary>
	/// INI file handled as plain text.
	/// </summary>
	public class IniFile
	{
		public string path;

		public IniFile(string INIPath)
		{
			path=INIPath;
		}

		/// <summary>
		/// Replaces the key inside its section, or adds it at the section's end; a missing section
		/// is added at the end of the file, and a missing file is created.
		/// </summary>
		public void IniWriteValue(string Section,string Key,string Value)
		{
			List<string> lLignes=new List<string>();
			if (File.Exists(path))
			{
				lLignes.AddRange(File.ReadAllLines(path,Encoding.Default));
			}
			string sLigne=Key+"="+Value;
			int iSection=lLignes.FindIndex(s => String.Compare(s.Trim(),"["+Section+"]",true)==0);
			if (iSection<0)
			{
				lLignes.Add("["+Section+"]");
				lLignes.Add(sLigne);
			}
			else
			{
				// The section runs up to the next "[" line; i stops there or on the key's line.
				int i=iSection+1;
				while (i<lLignes.Count && !lLignes[i].Trim().StartsWith("[") && String.Compare(lLignes[i].Split('=')[0].Trim(),Key,true)!=0)
				{
					i++;
				}
				if (i<lLignes.Count && !lLignes[i].Trim().StartsWith("["))
				{
					lLignes[i]=sLigne;
				}
				else
				{
					lLignes.Insert(i,sLigne);
				}
			}
			File.WriteAllLines(path,lLignes.ToArray(),Encoding.Default);
		}
	}
}
