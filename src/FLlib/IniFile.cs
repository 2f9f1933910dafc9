using System;
using System.Collections;
using System.IO;

namespace FLlib
{
	/// <summary>
	/// An INI document: [Section] headers, key = value entries, ; comment lines and blank lines,
	/// all kept in file order. Sections and keys may repeat.
	/// </summary>
	public class IniFile
	{
		/// <summary>
		/// Name is null for the comment and blank lines before the first header.
		/// </summary>
		protected class Section
		{
			public string Name;
			public ArrayList Entries = new ArrayList();
		}

		/// <summary>
		/// Key is null for a comment or blank line; Value then holds the line.
		/// </summary>
		protected class Entry
		{
			public string Key;
			public string Value;
		}

		protected ArrayList Sections = new ArrayList();
		private string sFilename;

		public string Filename
		{
			get { return sFilename; }
		}

		public string Name
		{
			get { return Path.GetFileName(sFilename); }
		}

		public bool Load(string sFile)
		{
			try
			{
				using (FileStream fs = new FileStream(sFile, FileMode.Open, FileAccess.Read))
					if (!Update(fs)) return false;
				sFilename = sFile;
				return true;
			}
			catch(Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Reads INI text from the stream; the contents stay as they were when it does not parse.
		/// The stream is left open for the caller.
		/// </summary>
		public bool Update(Stream s)
		{
			ArrayList aSections = Parse(new StreamReader(s));
			if (aSections == null) return false;
			Sections = aSections;
			return true;
		}

		public bool Save()
		{
			try
			{
				using (StreamWriter sw = new StreamWriter(sFilename, false))
					sw.Write(ToString());
				return true;
			}
			catch(Exception)
			{
			}
			return false;
		}

		public override string ToString()
		{
			StringWriter sw = new StringWriter();
			foreach (Section sec in Sections)
			{
				if (sec.Name != null)
					sw.WriteLine("[{0}]", sec.Name);
				foreach (Entry ent in sec.Entries)
				{
					if (ent.Key == null)
						sw.WriteLine(ent.Value);
					else
						sw.WriteLine("{0} = {1}", ent.Key, ent.Value);
				}
			}
			return sw.ToString();
		}

		/// <summary>
		/// Null when an entry stands before the first header, a header lacks its ']', or a line in
		/// a section has no '=' or an empty key. Only the first '=' splits key from value.
		/// </summary>
		protected static ArrayList Parse(TextReader tr)
		{
			ArrayList aSections = new ArrayList();
			Section sec = new Section();
			aSections.Add(sec);
			string sLine;
			while ((sLine = tr.ReadLine()) != null)
			{
				sLine = sLine.Trim();
				Entry ent = new Entry();
				if (sLine.Length == 0 || sLine.StartsWith(";"))
					ent.Value = sLine;
				else if (sLine.StartsWith("["))
				{
					int iEnd = sLine.IndexOf(']');
					if (iEnd < 0) return null;
					sec = new Section();
					sec.Name = sLine.Substring(1, iEnd - 1).Trim();
					aSections.Add(sec);
					continue;
				}
				else
				{
					int iSep = sLine.IndexOf('=');
					if (sec.Name == null || iSep <= 0) return null;
					ent.Key = sLine.Substring(0, iSep).Trim();
					ent.Value = sLine.Substring(iSep + 1).Trim();
				}
				sec.Entries.Add(ent);
			}
			return aSections;
		}
	}
}
