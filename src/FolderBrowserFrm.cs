using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace FLide
{
	/// <summary>
	/// Quick wrapper around .NET folder browser functions.
	/// </summary>
	public class FolderBrowserFrm : FolderNameEditor
	{
		private FolderBrowser fBrowser;
		
		public FolderBrowserFrm()
		{
			fBrowser = new FolderBrowser();
			// The dialog opens at the desktop, and ShowTextBox lets the user type a path.
			fBrowser.StartLocation = FolderBrowserFolder.Desktop;
			fBrowser.Style = FolderBrowserStyles.ShowTextBox;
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
				return fBrowser.DirectoryPath;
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
