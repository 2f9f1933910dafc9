using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace FLide
{
	/// <summary>
	/// Quick wrapper around .NET folder browser functions.
	/// </summary>
	public class FolderBrowserFrm : FolderNameEditor
	{
		private FolderBrowserDialog fBrowser;
		
		public FolderBrowserFrm()
		{
			fBrowser = new FolderBrowserDialog();
			// The dialog opens at the desktop.
			fBrowser.RootFolder = System.Environment.SpecialFolder.Desktop;
		}

		public DialogResult ShowDialog()
		{
			return fBrowser.ShowDialog();
		}

		/// <summary>
		/// Only meaningful after ShowDialog returns OK.
		/// </summary>
		public string Directory
		{
			get
			{
				return fBrowser.SelectedPath;
			}
		}
		
		public string Description
		{
			get
			{
				return fBrowser.Description;
			}
			set
			{
				fBrowser.Description = value;
			}
		}
	}
}
