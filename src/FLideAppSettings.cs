/*
 * String-keyed settings kept in a Hashtable and stored as a text file. The file holds a header
 * line, then one key=value line per entry. Load rebuilds a store from such a file and Save writes
 * one back.
 */
using System;
using System.Collections;
using System.IO;

namespace FLide
{
	[Serializable]
	public class FLideAppSettings
	{
		private const string FileHeader = "[FLideAppSettings]";

		protected Hashtable Properties;

		public object this[string sIndex]
		{
			get 
			{
				// A missing key reads as null, which is how BuildFileBrowser tells that no project
				// folder is set.
				if (Properties.ContainsKey(sIndex) == false) return null;

				return Properties[sIndex];
			}
			set { Properties[sIndex] = value; }
		}

		public FLideAppSettings()
		{
			Properties = new Hashtable();
			InitializeSettings();
		}

		protected void InitializeSettings()
		{
		}

		#region Load/Save code

		public static FLideAppSettings Load(string sFile)
		{
			try
			{
				FLideAppSettings settings = new FLideAppSettings();
				using (StreamReader sr = new StreamReader(sFile))
				{
					// An empty file, or one whose first line differs from the header, is rejected
					// as a whole and returns null.
					if (sr.ReadLine() != FileHeader) return null;
					string sLine;
					while ((sLine = sr.ReadLine()) != null)
					{
						// The line splits at its first '=', so "a=b=c" gives key "a" and value
						// "b=c". Lines with no '=' or an empty key are skipped, and a repeated key
						// keeps its last value.
						int iSep = sLine.IndexOf('=');
						if (iSep <= 0) continue;
						settings[sLine.Substring(0, iSep)] = sLine.Substring(iSep + 1);
					}
				}
				return settings;
			}
			catch(Exception)
			{
			}
			return null;
		}

		public bool Save(string sFile)
		{
			try
			{
				using (StreamWriter sw = new StreamWriter(sFile, false))
				{
					sw.WriteLine(FileHeader);
					foreach (DictionaryEntry de in Properties)
					{
						// Null entries are not written, so after a reload they read as missing
						// keys.
						if (de.Value == null) continue;
						sw.WriteLine("{0}={1}", de.Key, de.Value);
					}
				}
				return true;
			}
			catch(Exception)
			{
			}
			return false;
		}

		#endregion
	}
}
