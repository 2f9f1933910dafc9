/*
 * Tests drive the editor's main window through a subclass that makes its protected jobs public,
 * and test IniFile directly. xUnit builds a new class instance per test, so each test gets its own
 * random temp folder, made current and holding a config naming it as the project directory, plus a
 * fresh window with settings initialized. Dispose frees the window, then deletes the folder. Modal
 * prompts are answered by a timer that must be started before the call that opens them.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FLlib;
using Xunit;

namespace FLide.Tests
{
	/// <summary>
	/// Reaches the main window's protected jobs the way its menu handlers do.
	/// </summary>
	public class TestMainFrm : FLideMainFrm
	{
		/// <summary>
		/// Each `new` member hides the protected base method and only forwards to it.
		/// </summary>
		public new void InitializeAppSettings() { base.InitializeAppSettings(); }
		public new void LoadProject(string sDir) { base.LoadProject(sDir); }
		public new void OpenIniFile(string sFile) { base.OpenIniFile(sFile); }
		public new void SavePage() { base.SavePage(); }
		public new void ClosePage() { base.ClosePage(); }
		public new void CloseAllPages() { base.CloseAllPages(); }
		public TabControl Tabs { get { return (TabControl)Controls["tabMain"]; } }
		/// <summary>
		/// Controls.Find searches nested controls; an empty result makes the [0] index throw.
		/// </summary>
		public TreeView Tree { get { return (TreeView)Controls.Find("tvFileBrowser", true)[0]; } }
	}

	public class FLideTests : IDisposable
	{
		private string sDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private TestMainFrm frm;

		public FLideTests()
		{
			Directory.CreateDirectory(sDir);
			File.WriteAllText(Path.Combine(sDir, "FLide.cfg"), "[FLideAppSettings]\nProjectDirectory=" + sDir + "\n");
			// The current directory changes before the window is built, so anything it reads by
			// relative path resolves inside the temp folder.
			Directory.SetCurrentDirectory(sDir);
			frm = new TestMainFrm();
			frm.InitializeAppSettings();
		}

		public void Dispose()
		{
			frm.Dispose();
			Directory.Delete(sDir, true);
		}

		private string WriteIni(string sName, string sText)
		{
			string sFile = Path.Combine(sDir, sName);
			File.WriteAllText(sFile, sText);
			return sFile;
		}

		private static RichTextBox Editor(TabPage tp)
		{
			return (RichTextBox)tp.Controls["rtEdit"];
		}

		/// <summary>
		/// Answers the next modal prompt (save changes, message box) as a user would.
		/// </summary>
		private static void Answer(DialogResult dr)
		{
			// A WinForms timer ticks on the UI thread, so ticks only run while a message loop
			// pumps, such as the one a modal prompt runs; it polls every 100 ms, answers the first
			// modal form and disposes itself so it answers once.
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f.Modal)
					{
						t.Dispose();
						f.DialogResult = dr;
						return;
					}
			};
			t.Start();
		}

		[Fact]
		public void SettingsRoundTripAndHeaderlessFileIsNull()
		{
			FLideAppSettings settings = new FLideAppSettings();
			// A value holding '=' checks that saving and loading keep it whole.
			settings["ProjectDirectory"] = "/a=b";
			string sFile = Path.Combine(sDir, "s.cfg");
			Assert.True(settings.Save(sFile));
			Assert.Equal("/a=b", FLideAppSettings.Load(sFile)["ProjectDirectory"]);

			File.WriteAllText(sFile, "ProjectDirectory=/x\n");
			Assert.Null(FLideAppSettings.Load(sFile));
		}

		[Fact]
		public void TreeListsNestedFoldersBeforeIniFiles()
		{
			Directory.CreateDirectory(Path.Combine(sDir, "sub", "deep"));
			WriteIni(Path.Combine("sub", "deep", "d.ini"), "[A]\n");
			WriteIni("goods.ini", "[Good]\n");
			WriteIni("readme.txt", "x");
			frm.LoadProject(sDir);

			TreeNodeCollection nodes = frm.Tree.Nodes;
			// Folders are expected before INI files, and readme.txt is left out, giving two root
			// nodes.
			Assert.Equal(new[] { "sub", "goods.ini" }, new[] { nodes[0].Text, nodes[1].Text });
			Assert.Equal(2, nodes.Count);
			Assert.Equal("deep", nodes[0].Nodes[0].Text);
			Assert.Equal("d.ini", nodes[0].Nodes[0].Nodes[0].Text);
		}

		[Fact]
		public void OpenTwiceReusesOneUnmarkedTab()
		{
			string sFile = WriteIni("goods.ini", "[Good]\nnickname=gold\n");
			frm.OpenIniFile(sFile);
			frm.OpenIniFile(sFile);

			// Opening the same file twice must keep one tab, and its title carries no " *" mark.
			Assert.Single(frm.Tabs.TabPages);
			TabPage tp = frm.Tabs.TabPages[0];
			Assert.Equal("goods.ini", tp.Text);
			Assert.Contains("[Good]", Editor(tp).Text);
			Assert.Contains("nickname = gold", Editor(tp).Text);

			Answer(DialogResult.OK);
			// bad.ini has an entry before any header, so its prompt is answered and no tab is
			// added.
			frm.OpenIniFile(WriteIni("bad.ini", "nickname = x\n"));
			Assert.Single(frm.Tabs.TabPages);
		}

		[Fact]
		public void SaveWritesParsedTextOrKeepsFileAndMark()
		{
			string sFile = WriteIni("goods.ini", "[Good]\nnickname = gold\n");
			frm.OpenIniFile(sFile);
			TabPage tp = frm.Tabs.TabPages[0];

			Editor(tp).Text = "[Good]\nnickname=silver";
			frm.SavePage();
			// The saved text is reformatted: "nickname=silver" comes back as "nickname = silver".
			Assert.Contains("nickname = silver", File.ReadAllText(sFile));
			Assert.Equal("goods.ini", tp.Text);

			// Headerless text fails to save, so the file keeps "silver" and the title gains " *".
			Editor(tp).Text = "nickname = lead";
			frm.SavePage();
			Assert.Contains("nickname = silver", File.ReadAllText(sFile));
			Assert.Equal("goods.ini *", tp.Text);
		}

		[Fact]
		public void CloseSelectedAndCloseAllRemoveFocusedTabs()
		{
			frm.OpenIniFile(WriteIni("a.ini", "[A]\n"));
			frm.OpenIniFile(WriteIni("b.ini", "[B]\n"));
			frm.OpenIniFile(WriteIni("c.ini", "[C]\n"));
			// Focus only takes effect on visible controls, so the window is shown first.
			frm.Show();
			Editor(frm.Tabs.TabPages[2]).Focus();
			frm.ClosePage();
			Assert.Equal(2, frm.Tabs.TabPages.Count);

			Editor(frm.Tabs.TabPages[1]).Focus();
			frm.CloseAllPages();
			Assert.Empty(frm.Tabs.TabPages);
		}

		[Fact]
		public void CloseKeepsChangedTabsOnCancelOrFailedSave()
		{
			frm.OpenIniFile(WriteIni("a.ini", "[A]\n"));
			frm.Show();
			Editor(frm.Tabs.TabPages[0]).Text = "no header = x";
			// Saving "no header = x" fails, so neither close removes the tab.
			Answer(DialogResult.Yes);
			frm.ClosePage();
			Answer(DialogResult.Yes);
			frm.CloseAllPages();
			Assert.Single(frm.Tabs.TabPages);

			Answer(DialogResult.Cancel);
			// Cancelling the save prompt must stop the window closing.
			frm.Close();
			Assert.False(frm.IsDisposed);
			Assert.Single(frm.Tabs.TabPages);
		}

		[Fact]
		public void IniKeepsRepeatsAndCommentsInOrder()
		{
			string sText = "; top\n[Good]\nnickname = a\nnickname = b\n\n[Good]\nnickname = c\n";
			IniFile ini = new IniFile();
			Assert.True(ini.Load(WriteIni("g.ini", sText)));
			// ToString writes each line with WriteLine, so the expected text swaps "\n" for the
			// platform newline.
			Assert.Equal(sText.Replace("\n", Environment.NewLine), ini.ToString());
		}

		/// <summary>
		/// Each case hits one null return in Parse: entry before a header, missing ']', no '=', and
		/// an empty key (iSep is 0).
		/// </summary>
		[Theory]
		[InlineData("key = value\n[A]\n")]
		[InlineData("[A\nkey = value\n")]
		[InlineData("[A]\nno separator\n")]
		[InlineData("[A]\n= value\n")]
		public void IniUpdateRejectsBadTextAndKeepsContents(string sBad)
		{
			IniFile ini = new IniFile();
			Assert.True(ini.Load(WriteIni("g.ini", "[A]\nk = v\n")));
			string sBefore = ini.ToString();
			Assert.False(ini.Update(new MemoryStream(Encoding.UTF8.GetBytes(sBad))));
			Assert.Equal(sBefore, ini.ToString());
		}
	}
}
