/*
 * Modal options dialog for one setting, the project folder, held in a text box that
 * ProjectDirectory reads and writes directly. OK and Cancel close the dialog through their
 * DialogResult values. Browse fills the text box from a FolderBrowserFrm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FLide
{
	public class FLideOptionsFrm : System.Windows.Forms.Form
	{
		#region Public Options Properties

		/// <summary>
		/// Returns the box text as typed, even when it is empty. Whether the folder exists is
		/// checked later, when the file tree is built.
		/// </summary>
		public string ProjectDirectory
		{
			get { return txtProjectDirectory.Text; }
			set { txtProjectDirectory.Text = value; }
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtProjectDirectory;
		private System.Windows.Forms.Button btnProjectDirectoryBrowse;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		private System.ComponentModel.Container components = null;

		public FLideOptionsFrm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtProjectDirectory = new System.Windows.Forms.TextBox();
			this.btnProjectDirectoryBrowse = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Project Directory";
			// 
			// txtProjectDirectory
			// 
			this.txtProjectDirectory.Location = new System.Drawing.Point(16, 24);
			this.txtProjectDirectory.Name = "txtProjectDirectory";
			this.txtProjectDirectory.Size = new System.Drawing.Size(168, 20);
			this.txtProjectDirectory.TabIndex = 1;
			this.txtProjectDirectory.Text = "";
			// 
			// btnProjectDirectoryBrowse
			// 
			this.btnProjectDirectoryBrowse.Location = new System.Drawing.Point(192, 24);
			this.btnProjectDirectoryBrowse.Name = "btnProjectDirectoryBrowse";
			this.btnProjectDirectoryBrowse.Size = new System.Drawing.Size(56, 23);
			this.btnProjectDirectoryBrowse.TabIndex = 2;
			this.btnProjectDirectoryBrowse.Text = "Browse";
			this.btnProjectDirectoryBrowse.Click += new System.EventHandler(this.btnProjectDirectoryBrowse_Click);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(288, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(288, 40);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// FLideOptionsFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(370, 319);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnOk,
																		  this.btnProjectDirectoryBrowse,
																		  this.txtProjectDirectory,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "FLideOptionsFrm";
			this.Text = "FLideOptionsFrm";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The text box changes only when the folder browser returns OK, so cancelling it keeps the
		/// typed path.
		/// </summary>
		private void btnProjectDirectoryBrowse_Click(object sender, System.EventArgs e)
		{
			FolderBrowserFrm fbrwsFrm = new FolderBrowserFrm();
			if (fbrwsFrm.ShowDialog() == DialogResult.OK)
				txtProjectDirectory.Text = fbrwsFrm.Directory;
		}
	}
}
