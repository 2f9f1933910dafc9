/*
 * Modal Yes/No/Cancel prompt whose message comes from the constructor. Each button carries a
 * DialogResult, so clicking one closes the form and ShowDialog returns that value for the caller
 * to act on.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FLide
{
	public class FLSaveChangesFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblChangedText;
		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnNo;
		private System.Windows.Forms.Button btnCancel;

		private System.ComponentModel.Container components = null;

		public FLSaveChangesFrm(string sChangedText)
		{
			InitializeComponent();
			// The label exists only after InitializeComponent, so this has to follow it. The label
			// has a fixed 424 by 56 size, so long text wraps within that area.
			lblChangedText.Text = sChangedText;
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
			this.lblChangedText = new System.Windows.Forms.Label();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblChangedText
			// 
			this.lblChangedText.Location = new System.Drawing.Point(8, 8);
			this.lblChangedText.Name = "lblChangedText";
			this.lblChangedText.Size = new System.Drawing.Size(424, 56);
			this.lblChangedText.TabIndex = 0;
			// 
			// btnYes
			// 
			this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnYes.Location = new System.Drawing.Point(104, 72);
			this.btnYes.Name = "btnYes";
			this.btnYes.TabIndex = 1;
			this.btnYes.Text = "Yes";
			// 
			// btnNo
			// 
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNo.Location = new System.Drawing.Point(184, 72);
			this.btnNo.Name = "btnNo";
			this.btnNo.TabIndex = 2;
			this.btnNo.Text = "No";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// FLSaveChangesFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 101);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnNo,
																		  this.btnYes,
																		  this.lblChangedText});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "FLSaveChangesFrm";
			this.Text = "FLSaveChangesFrm";
			this.ResumeLayout(false);

		}
	}
}
