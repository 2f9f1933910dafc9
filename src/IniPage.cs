/*
 * Shows an INI file as editable text in a tab page. The constructor loads it through IniFile,
 * fills the rich text box with its text form and clears the unsaved mark. Save copies the box text
 * into a memory stream for File.Update, then calls File.Save.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FLlib;
using System.IO;

namespace FLide
{
	public class IniPage : FLTabPage
	{
		private IniFile File;
		private RichTextBox rtEdit;

		public IniPage(string sFile)
		{
			InitializeComponent();		
		
			File = new IniFile();
			if(!File.Load(sFile))
				throw new Exception("Error Loading INI File");

			Name = File.Name;
			Text = File.Name;

			rtEdit.Text = File.ToString();
			HasChanged = false;
		}

		public string Filename
		{
			get
			{
				if(File == null)
					return null;

				return File.Filename;
			}
		}

		public override void Close()
		{
		}

		public override void Save()
		{
			MemoryStream ms = new MemoryStream();
			StreamWriter sw = new StreamWriter(ms);
			// Without AutoFlush the written text could still sit in the writer's buffer, leaving
			// the stream empty when Update reads it.
			sw.AutoFlush = true;
			sw.Write(rtEdit.Text);
			
			// Writing leaves the position at the end, so rewinding lets Update read from the first
			// character.
			ms.Seek(0, SeekOrigin.Begin);
			// Save runs only if Update succeeds, and the unsaved mark stays set unless both
			// succeed.
			if(File.Update(ms) && File.Save())
				HasChanged = false;

			ms.Close();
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

		private void InitializeComponent()
		{
			this.rtEdit = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// rtEdit
			// 
			this.rtEdit.BackColor = System.Drawing.SystemColors.Window;
			this.rtEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtEdit.Name = "rtEdit";
			this.rtEdit.Size = new System.Drawing.Size(300, 300);
			this.rtEdit.TabIndex = 0;
			this.rtEdit.Text = "";
			this.rtEdit.WordWrap = false;
			this.rtEdit.TextChanged += new System.EventHandler(this.rtEdit_TextChanged);
			// 
			// IniPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.rtEdit});
			this.Size = new System.Drawing.Size(300, 300);
			this.Text = ".ini";
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Any edit marks the page unsaved; the constructor clears the mark its own load sets.
		/// </summary>
		private void rtEdit_TextChanged(object sender, System.EventArgs e)
		{
			HasChanged = true;
		}
	}
}
