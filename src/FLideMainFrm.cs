/*
 * Main window of the editor. On load it reads FLide.cfg into AppSettings, asking for a project
 * folder when that file cannot be read, and fills the Files tree with the folder's subdirectories
 * and *.ini files. Double-clicking a file node opens it as an IniPage tab in tabMain. The File
 * menu saves and closes those tabs, prompting with FLSaveChangesFrm for changed ones. Closing the
 * window runs the close-all path and writes AppSettings back only when every tab has closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using FLlib;

namespace FLide
{
	public class FLideMainFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Used by the options dialog, the file browser and the close handler. It is first set in
		/// the Load handler, so it is null before then.
		/// </summary>
		private FLideAppSettings AppSettings;
		private System.Windows.Forms.MainMenu menuMain;
		private System.Windows.Forms.TabControl tabBrowse;
		private System.Windows.Forms.TabControl tabMain;
		private FLTabPage tpFileBrowse;
		private FLTabPage tpObjectBrowse;
		private System.Windows.Forms.TreeView tvFileBrowser;
		private System.Windows.Forms.TreeView tvObjectBrowser;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuEdit;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem miFileSave;
		private System.Windows.Forms.MenuItem miFileSaveAll;
		private System.Windows.Forms.MenuItem miFileExit;
		private System.Windows.Forms.MenuItem miEditOptions;
		private System.Windows.Forms.MenuItem miHelpAbout;
		private System.Windows.Forms.MenuItem miFileSep2;
		private System.Windows.Forms.MenuItem miFileNew;
		private System.Windows.Forms.MenuItem miFileOpen;
		private System.Windows.Forms.MenuItem miFileClose;
		private System.Windows.Forms.MenuItem miFileSep1;
		private System.Windows.Forms.ToolBar toolbarMain;
		private System.Windows.Forms.StatusBar statusMain;
		private System.Windows.Forms.Splitter splitVertLeft;
		private System.Windows.Forms.MenuItem miFileCloseAll;

		private System.ComponentModel.Container components = null;
		public FLideMainFrm()
		{
			InitializeComponent();
		}

		#region Other stuff

		/// <summary>
		/// FLide.cfg is a relative path and resolves against the current working directory. A
		/// missing, unreadable or wrongly headed file gives fresh settings and opens the options
		/// dialog. If that dialog is cancelled, ProjectDirectory stays unset and the tree stays
		/// empty.
		/// </summary>
		protected void InitializeAppSettings()
		{
			AppSettings = FLideAppSettings.Load("FLide.cfg");
			if (AppSettings == null)
			{
				AppSettings = new FLideAppSettings();
				ShowOptions();
			}
		}

		/// <summary>
		/// The folder is stored first because BuildFileBrowser reads it back from AppSettings. It
		/// reaches FLide.cfg only when the window closes.
		/// </summary>
		protected void LoadProject(string sDir)
		{
			AppSettings["ProjectDirectory"] = sDir;
			BuildFileBrowser();
		}

		/// <summary>
		/// Lists subdirectories before *.ini files at each level. An unset or missing project
		/// folder leaves the tree as it is; any exception is shown in a message box, with what was
		/// listed before it.
		/// </summary>
		protected void BuildFileBrowser()
		{
			try
			{
				// Values loaded from FLide.cfg and values set by LoadProject are both strings, so
				// the cast holds for both.
				string sProjectDir = (string)AppSettings["ProjectDirectory"];
				if (sProjectDir == null || Directory.Exists(sProjectDir) == false)
					return;
				// BeginUpdate comes after the early return, so returning there leaves no update
				// pending. The catch below calls EndUpdate as well.
				tvFileBrowser.BeginUpdate();
				tvFileBrowser.Nodes.Clear();
				DirectoryInfo di = new DirectoryInfo(sProjectDir);
				DirectoryInfo[] aDirs = di.GetDirectories();
				foreach (DirectoryInfo diSub in aDirs)
					AddDirectoryToFileBrowser(diSub, null);
				FileInfo[] aFiles = di.GetFiles("*.ini");
				foreach (FileInfo fiSub in aFiles)
					AddFileToFileBrowser(fiSub, null);
				tvFileBrowser.EndUpdate();

			}
			catch (Exception E)
			{
				tvFileBrowser.EndUpdate();
				MessageBox.Show(E.Message);
			}
		}

		/// <summary>
		/// The directory node is added to its parent before recursing, so the tree mirrors the
		/// folder depth first, with subfolders ahead of files at each level. A null parent makes it
		/// a root node. An exception here, such as a folder that cannot be listed, is not caught
		/// and ends the whole build in BuildFileBrowser.
		/// </summary>
		protected void AddDirectoryToFileBrowser(DirectoryInfo dirItem, TreeNode tnParent)
		{
			TreeNode tnDir = new DirectoryNode(dirItem);
			if (tnParent != null)
				tnParent.Nodes.Add(tnDir);
			else
				tvFileBrowser.Nodes.Add(tnDir);

			DirectoryInfo[] aDirs = dirItem.GetDirectories();
			foreach (DirectoryInfo diSub in aDirs)
			{
				AddDirectoryToFileBrowser(diSub, tnDir);
			}

			FileInfo[] aFiles = dirItem.GetFiles("*.ini");
			foreach (FileInfo fiSub in aFiles)
			{
				AddFileToFileBrowser(fiSub, tnDir);
			}
		}

		/// <summary>
		/// The node shows only the file name but keeps the full path. A null parent puts it at the
		/// root.
		/// </summary>
		protected void AddFileToFileBrowser(FileInfo fileItem, TreeNode tnParent)
		{
			TreeNode tnFile = new FileNode(fileItem);
			if (tnParent != null)
			{
				tnParent.Nodes.Add(tnFile);
				return;
			}
			tvFileBrowser.Nodes.Add(tnFile);
		}

		#endregion

		#region Windows Generated Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			menuMain = new System.Windows.Forms.MainMenu();
			menuFile = new System.Windows.Forms.MenuItem();
			miFileNew = new System.Windows.Forms.MenuItem();
			miFileOpen = new System.Windows.Forms.MenuItem();
			miFileClose = new System.Windows.Forms.MenuItem();
			miFileCloseAll = new System.Windows.Forms.MenuItem();
			miFileSep1 = new System.Windows.Forms.MenuItem();
			miFileSave = new System.Windows.Forms.MenuItem();
			miFileSaveAll = new System.Windows.Forms.MenuItem();
			miFileSep2 = new System.Windows.Forms.MenuItem();
			miFileExit = new System.Windows.Forms.MenuItem();
			menuEdit = new System.Windows.Forms.MenuItem();
			miEditOptions = new System.Windows.Forms.MenuItem();
			menuHelp = new System.Windows.Forms.MenuItem();
			miHelpAbout = new System.Windows.Forms.MenuItem();
			tabBrowse = new System.Windows.Forms.TabControl();
			tpFileBrowse = new FLTabPage();
			tvFileBrowser = new System.Windows.Forms.TreeView();
			tpObjectBrowse = new FLTabPage();
			tvObjectBrowser = new System.Windows.Forms.TreeView();
			tabMain = new System.Windows.Forms.TabControl();
			toolbarMain = new System.Windows.Forms.ToolBar();
			statusMain = new System.Windows.Forms.StatusBar();
			splitVertLeft = new System.Windows.Forms.Splitter();
			tabBrowse.SuspendLayout();
			tpFileBrowse.SuspendLayout();
			tpObjectBrowse.SuspendLayout();
			SuspendLayout();
			// 
			// menuMain
			// 
			this.menuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFile,
																					 this.menuEdit,
																					 this.menuHelp});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.miFileNew,
																					 this.miFileOpen,
																					 this.miFileClose,
																					 this.miFileCloseAll,
																					 this.miFileSep1,
																					 this.miFileSave,
																					 this.miFileSaveAll,
																					 this.miFileSep2,
																					 this.miFileExit});
			this.menuFile.Text = "File";
			// 
			// miFileNew
			// 
			this.miFileNew.Enabled = false;
			this.miFileNew.Index = 0;
			this.miFileNew.Text = "New";
			// 
			// miFileOpen
			// 
			this.miFileOpen.Enabled = false;
			this.miFileOpen.Index = 1;
			this.miFileOpen.Text = "Open";
			// 
			// miFileClose
			// 
			this.miFileClose.Index = 2;
			this.miFileClose.Text = "Close Selected";
			this.miFileClose.Click += new System.EventHandler(this.miFileClose_Click);
			// 
			// miFileCloseAll
			// 
			this.miFileCloseAll.Index = 3;
			this.miFileCloseAll.Text = "Close All";
			this.miFileCloseAll.Click += new System.EventHandler(this.miFileCloseAll_Click);
			// 
			// miFileSep1
			// 
			this.miFileSep1.Index = 4;
			this.miFileSep1.Text = "-";
			// 
			// miFileSave
			// 
			this.miFileSave.Index = 5;
			this.miFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.miFileSave.Text = "Save Selected";
			this.miFileSave.Click += new System.EventHandler(this.miFileSave_Click);
			// 
			// miFileSaveAll
			// 
			this.miFileSaveAll.Index = 6;
			this.miFileSaveAll.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
			this.miFileSaveAll.Text = "Save All";
			this.miFileSaveAll.Click += new System.EventHandler(this.miFileSaveAll_Click);
			// 
			// miFileSep2
			// 
			this.miFileSep2.Index = 7;
			this.miFileSep2.Text = "-";
			// 
			// miFileExit
			// 
			this.miFileExit.Index = 8;
			this.miFileExit.Text = "Exit";
			this.miFileExit.Click += new System.EventHandler(this.miFileExit_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.Index = 1;
			this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.miEditOptions});
			this.menuEdit.Text = "Edit";
			// 
			// miEditOptions
			// 
			this.miEditOptions.Index = 0;
			this.miEditOptions.Text = "Options";
			this.miEditOptions.Click += new System.EventHandler(this.miEditOptions_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 2;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.miHelpAbout});
			this.menuHelp.Text = "Help";
			// 
			// miHelpAbout
			// 
			this.miHelpAbout.Index = 0;
			this.miHelpAbout.Text = "About";
			this.miHelpAbout.Click += new System.EventHandler(this.miHelpAbout_Click);
			// 
			// tabBrowse
			// 
			this.tabBrowse.Controls.Add(this.tpFileBrowse);
			this.tabBrowse.Controls.Add(this.tpObjectBrowse);
			this.tabBrowse.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabBrowse.HotTrack = true;
			this.tabBrowse.Location = new System.Drawing.Point(3, 39);
			this.tabBrowse.Name = "tabBrowse";
			this.tabBrowse.SelectedIndex = 0;
			this.tabBrowse.Size = new System.Drawing.Size(152, 444);
			this.tabBrowse.TabIndex = 3;
			// 
			// tpFileBrowse
			// 
			this.tpFileBrowse.Controls.Add(this.tvFileBrowser);
			this.tpFileBrowse.HasChanged = false;
			this.tpFileBrowse.Location = new System.Drawing.Point(4, 22);
			this.tpFileBrowse.Name = "tpFileBrowse";
			this.tpFileBrowse.Size = new System.Drawing.Size(144, 418);
			this.tpFileBrowse.TabIndex = 0;
			this.tpFileBrowse.Text = "Files";
			// 
			// tvFileBrowser
			// 
			this.tvFileBrowser.Cursor = System.Windows.Forms.Cursors.Default;
			this.tvFileBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvFileBrowser.ImageIndex = -1;
			this.tvFileBrowser.Name = "tvFileBrowser";
			this.tvFileBrowser.SelectedImageIndex = -1;
			this.tvFileBrowser.Size = new System.Drawing.Size(144, 418);
			this.tvFileBrowser.TabIndex = 0;
			this.tvFileBrowser.DoubleClick += new System.EventHandler(this.tvFileBrowser_DoubleClick);
			// 
			// tpObjectBrowse
			// 
			this.tpObjectBrowse.Controls.Add(this.tvObjectBrowser);
			this.tpObjectBrowse.HasChanged = false;
			this.tpObjectBrowse.Location = new System.Drawing.Point(4, 22);
			this.tpObjectBrowse.Name = "tpObjectBrowse";
			this.tpObjectBrowse.Size = new System.Drawing.Size(144, 418);
			this.tpObjectBrowse.TabIndex = 1;
			this.tpObjectBrowse.Text = "Objects";
			// 
			// tvObjectBrowser
			// 
			this.tvObjectBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvObjectBrowser.ImageIndex = -1;
			this.tvObjectBrowser.Name = "tvObjectBrowser";
			this.tvObjectBrowser.SelectedImageIndex = -1;
			this.tvObjectBrowser.Size = new System.Drawing.Size(144, 418);
			this.tvObjectBrowser.TabIndex = 0;
			// 
			// tabMain
			// 
			this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMain.HotTrack = true;
			this.tabMain.Location = new System.Drawing.Point(155, 39);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new System.Drawing.Size(549, 444);
			this.tabMain.TabIndex = 2;
			// 
			// toolbarMain
			// 
			this.toolbarMain.DropDownArrows = true;
			this.toolbarMain.Name = "toolbarMain";
			this.toolbarMain.ShowToolTips = true;
			this.toolbarMain.Size = new System.Drawing.Size(704, 39);
			this.toolbarMain.TabIndex = 4;
			// 
			// statusMain
			// 
			this.statusMain.Location = new System.Drawing.Point(0, 483);
			this.statusMain.Name = "statusMain";
			this.statusMain.SizingGrip = false;
			this.statusMain.Size = new System.Drawing.Size(704, 22);
			this.statusMain.TabIndex = 5;
			this.statusMain.Text = "Status";
			// 
			// splitVertLeft
			// 
			this.splitVertLeft.Location = new System.Drawing.Point(0, 39);
			this.splitVertLeft.Name = "splitVertLeft";
			this.splitVertLeft.Size = new System.Drawing.Size(3, 444);
			this.splitVertLeft.TabIndex = 4;
			this.splitVertLeft.TabStop = false;
			// 
			// FLideMainFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(704, 505);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tabMain,
																		  this.tabBrowse,
																		  this.splitVertLeft,
																		  this.statusMain,
																		  this.toolbarMain});
			this.Menu = this.menuMain;
			this.Name = "FLideMainFrm";
			this.Text = "Freelancer IDE";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FLideMainFrm_Closing);
			this.Load += new System.EventHandler(this.FLideMainFrm_Load);
			tabBrowse.ResumeLayout(false);
			tpFileBrowse.ResumeLayout(false);
			tpObjectBrowse.ResumeLayout(false);
			ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// STAThread is required for Windows Forms dialogs. Run returns when the main window
		/// closes.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new FLideMainFrm());
		}

		/// <summary>
		/// InitializeAppSettings may already have built the tree through the options dialog and
		/// LoadProject. This call covers a project folder read from FLide.cfg.
		/// </summary>
		private void FLideMainFrm_Load(object sender, System.EventArgs e)
		{
			InitializeAppSettings();
			BuildFileBrowser();
		}

		#region Open, Close, Save

		/// <summary>
		/// A tab already open for the same path (exact string match) is reused, so this never opens
		/// a file twice; either way that tab ends up selected. A file that does not load opens no tab.
		/// </summary>
		protected void OpenIniFile(string sFile)
		{
			IniPage ip = null;
			foreach(FLTabPage tp in tabMain.TabPages)
			{
				// Only tabs whose type is exactly IniPage are compared; other page kinds are
				// passed over.
				if (tp.GetType() != typeof(IniPage)) continue;
				IniPage ipExisting = (IniPage)tp;
				if (ipExisting.Filename == sFile)
				{
					ip = ipExisting; 
					break;
				}
			}
	
			if (ip == null)
			{
				try
				{
					ip = new IniPage(sFile);
				}
				catch (Exception E)
				{
					// The exception from the IniPage constructor is shown as its message text.
					MessageBox.Show(E.Message);
					return;
				}
				tabMain.TabPages.Add(ip);
			}

			tabMain.SelectedTab = ip;
		}

		/// <summary>
		/// Closes the selected tab. A changed tab asks first: Yes saves then closes, No discards,
		/// and any other result, or a save that fails, keeps the tab open. The focus leaves the editor
		/// before its tab goes: Mono fails to remove the selected tab while a control on it has the
		/// focus.
		/// </summary>
		protected void ClosePage()
		{
			// The cast assumes every tab in tabMain is an FLTabPage. SelectedTab is null when no
			// tab is open.
			FLTabPage tp = (FLTabPage)tabMain.SelectedTab;
			if (tp == null) return;

			if (tp.HasChanged)
			{
				FLSaveChangesFrm scFrm = new FLSaveChangesFrm(String.Format("{0} has changed.  Do you want to save changes?", tp.Name));
				DialogResult dr = scFrm.ShowDialog();
				switch(dr)
				{
					case DialogResult.Yes:
						SavePage(tp);
						if (tp.HasChanged) return;
						tabMain.Focus();
						tabMain.TabPages.Remove(tp);
						return;
					case DialogResult.No:
						tabMain.Focus();
						tabMain.TabPages.Remove(tp);
						return;
				}
				return;
			}
			tabMain.Focus();
			tabMain.TabPages.Remove(tp);
		}

		/// <summary>
		/// One prompt covers every tab and appears only if at least one has changes; Cancel, or a
		/// save that fails after Yes, leaves all tabs open. The focus leaves the editors first, as in
		/// ClosePage.
		/// </summary>
		protected void CloseAllPages()
		{
			bool bChanged = false;
			foreach(FLTabPage tp in tabMain.TabPages)
				if (tp != null && tp.HasChanged) bChanged = true;
			if (bChanged)
			{
				FLSaveChangesFrm scFrm = new FLSaveChangesFrm("You have made changes to the existing project.  Do you want to save all changes?");
				DialogResult dr = scFrm.ShowDialog();
				switch(dr)
				{
					case DialogResult.Yes:
						SaveAllPages();
						// Checked again after saving. A single tab that still reports changes
						// keeps every tab open, including those that did save.
						foreach(FLTabPage tp in tabMain.TabPages)
							if (tp != null && tp.HasChanged) return;
						tabMain.Focus();
						tabMain.TabPages.Clear();
						return;
					case DialogResult.No:
						tabMain.Focus();
						tabMain.TabPages.Clear();
						return;
				}
				return;
			}
			tabMain.Focus();
			tabMain.TabPages.Clear();
		}

		/// <summary>
		/// A null argument means the selected tab. Unchanged pages return early, so Save runs only
		/// on pages with changes.
		/// </summary>
		protected void SavePage(FLTabPage tp)
		{
			if (tp == null)
			{
				tp = (FLTabPage)tabMain.SelectedTab;
				if (tp == null) return;
			}
			if (tp.HasChanged == false) return;
			tp.Save();
		}

		protected void SavePage()
		{
			SavePage(null);
		}

		/// <summary>
		/// Saves each changed tab in turn. CloseAllPages then checks HasChanged to learn whether
		/// they all succeeded.
		/// </summary>
		protected void SaveAllPages()
		{
			foreach(FLTabPage tp in tabMain.TabPages)
				if (tp != null)SavePage(tp);
		}

		#endregion

		#region Dialogs etc.

		/// <summary>
		/// The dialog is pre-filled with the current project folder, and its text is loaded only on
		/// OK. OK with the same folder still rebuilds the tree. An empty or non-existent folder is
		/// stored but leaves the tree unchanged.
		/// </summary>
		protected void ShowOptions()
		{
			FLideOptionsFrm optFrm = new FLideOptionsFrm();
			optFrm.ProjectDirectory = (string)AppSettings["ProjectDirectory"];
			if (optFrm.ShowDialog() == DialogResult.OK)
				LoadProject(optFrm.ProjectDirectory);
		}

		#endregion

		#region File browser code

		/// <summary>
		/// Tree node for an .ini file: Text is the bare name, and Path is the full path used to
		/// open it.
		/// </summary>
		public class FileNode : TreeNode
		{
			public string Path;
			public FileNode(FileInfo fileInfo) : 
				base(fileInfo.Name)
			{
				Path = fileInfo.FullName;
			}
		}

		public class DirectoryNode : TreeNode
		{
			public string Path;
			public DirectoryNode(DirectoryInfo dirInfo) : 
				base(dirInfo.Name)
			{
				Path = dirInfo.FullName;
			}
		}


		#endregion

		#region Event Handlers
		/// <summary>
		/// Only nodes whose type is exactly FileNode open a tab. Double-clicking a folder node does
		/// nothing more than the TreeView's own expand or collapse.
		/// </summary>
		private void tvFileBrowser_DoubleClick(object sender, System.EventArgs e)
		{
			TreeNode tn = tvFileBrowser.SelectedNode;
			if (tn == null) return;
			if (tn.GetType() == typeof(FileNode))
				OpenIniFile(((FileNode)tn).Path);
		}

		private void miHelpAbout_Click(object sender, System.EventArgs e)
		{
			FLideAboutFrm frm = new FLideAboutFrm();
			frm.ShowDialog();
		}

		private void miEditOptions_Click(object sender, System.EventArgs e)
		{
			ShowOptions();
		}

		private void miFileClose_Click(object sender, System.EventArgs e)
		{
			ClosePage();
		}

		private void miFileExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void miFileSave_Click(object sender, System.EventArgs e)
		{
			SavePage();
		}

		/// <summary>
		/// Runs the close-all prompt; tabs it leaves open cancel the close. Otherwise writes the
		/// settings file.
		/// </summary>
		private void FLideMainFrm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			CloseAllPages();
			e.Cancel = tabMain.TabPages.Count > 0;
			if (e.Cancel) return;
			// Written to the working directory, the same path InitializeAppSettings reads. A
			// failed write is reported but does not stop the window from closing.
			if (AppSettings.Save("FLide.cfg") == false)
				MessageBox.Show("Error saving configuration");

		}

		private void miFileSaveAll_Click(object sender, System.EventArgs e)
		{
			SaveAllPages();
		}

		private void miFileCloseAll_Click(object sender, System.EventArgs e)
		{
			CloseAllPages();
		}
		#endregion
}
}
