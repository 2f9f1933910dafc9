using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FLide
{
	/// <summary>
	/// Base class for all document tab pages.
	/// </summary>
	public class FLTabPage : TabPage
	{
		public FLTabPage(string sText) : base(sText)	
		{
		}

		public FLTabPage() : base()
		{
		}

		/// <summary>
		/// Setting true appends " *" only once. Setting false trims every trailing space and
		/// asterisk, so a caption like "a*" also becomes "a".
		/// </summary>
		public bool HasChanged
		{
			get
			{
				return bHasChanged;
			}
			set
			{
				bHasChanged = value;
				if(bHasChanged)
				{
					if(!Text.EndsWith(" *"))
						Text += " *";
				}
				else
					Text = Text.TrimEnd(new char[] {' ','*'});
			}
		}
		
		protected bool bHasChanged = false;

		/// <summary>
		/// Close the tabpage.
		/// </summary>
		public virtual void Close()
		{
		}

		/// <summary>
		/// Save the contents of the tabpage.
		/// </summary>
		public virtual void Save()
		{
			// Clears the unsaved marker. Overrides that skip this call keep the asterisk.
			HasChanged = false;
		}


		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion
	}
}
