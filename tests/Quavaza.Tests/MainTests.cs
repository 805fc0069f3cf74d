/*
 * Tests start-up, the command line, saving on exit, the options dialog and the help page. Each
 * test starts the program through App.Start with a given Config.txt text and arguments, then reads
 * back the panes, the button bar, the language strings or the written Config.txt. Persistence is
 * checked by exiting with ConfigRewrite 1 and passing the saved text to a new start; ConfigRewrite
 * 2 is checked by comparing the file before and after.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Quavaza.Tests
{
    /// <summary>Start, command line, exit, options and help.</summary>
    public class MainTests
    {
        [Fact]
        public void StartWithoutConfigShowsTheBarAndOnePaneWithTheDriveList()
        {
            FormMain f = App.Start(null);
            // With no config and no folder argument, the one pane shows the drive list, Top.
            Filer filer = Assert.Single(f.mConfig.Pages[0].Filers);
            Assert.Equal("Top", filer.mDirName);
            Assert.NotEmpty(filer.mFileList.mList);
            Assert.All(filer.mFileList.mList, c => Assert.Equal(Lang.TYPE_DRIVE, c.Type));
            // button1 stays first on the bar.
            Assert.Same(f.button1, f.flowLayoutPanel1.Controls[0]);
            App.Exit(f);

            // a missing language file and a config that fails after its first page are reported;
            // the tree keeps its icons and the one default pane is laid out
            using (App.Reply("OK"))
                f = App.Start("<TabPage>\nPageLayoutFormat:H01\nDistance:150\n<Filer>\nDistance1:x\n<Filer>\n", "l=none.txt");
            Assert.NotNull(App.Filer(f).mDirTree.ImageList);
            Assert.Single(Assert.Single(f.mConfig.Pages).Filers);
            App.Exit(f);
        }

        [Fact]
        public void CommandLineNamesTheConfigTheLanguageAndTheStartFolders()
        {
            string a = App.NewDir();
            string b = Path.Combine(App.NewDir(), "Mixed Case");
            Directory.CreateDirectory(b);
            // c= and l= give bare names, found in the program's folder where they are written
            // here; f0 and F1 then override each pane's DirName:Top.
            File.WriteAllText(Path.Combine(App.Dir, "other.txt"),
                "UserButton:all=SELECTALL\n<TabPage>\nPageLayoutFormat:H01\nDistance:150\n<Filer>\nDirName:Top\n<Filer>\nDirName:Top\n");
            File.WriteAllText(Path.Combine(App.Dir, "other-lang.txt"), "ConstHeadName:Name\n");

            // F1= in capitals works like f1=, and b, with its space and capitals, is kept exactly.
            FormMain f = App.Start(null, "c=other.txt", "l=other-lang.txt", "f0=" + a, "F1=" + b);
            Assert.Equal(a, App.Filer(f, 0).mDirName);
            Assert.Equal(b, App.Filer(f, 1).mDirName);
            // H01 stacks the two panes in a Horizontal container.
            Assert.Equal(Orientation.Horizontal, ((SplitContainer)App.Filer(f).Parent.Parent).Orientation);
            // Controls[1] is the first user button, after button1.
            Assert.Equal("all", f.flowLayoutPanel1.Controls[1].Text);
            Assert.Equal("Name", f.mLang.GetValue("ConstHeadName"));
            App.Exit(f);
        }

        [Fact]
        public void ExitSavesPerConfigRewriteAndTheNextStartBringsItBack()
        {
            string d = App.NewDir();
            File.WriteAllText(Path.Combine(d, "big.txt"), "12345");
            File.WriteAllText(Path.Combine(d, "small.txt"), "1");
            FormMain f = App.Start(null, "f0=" + d);
            f.Size = new Size(600, 420);
            App.Menu(App.Filer(f).mFileList, "レイアウト", "縦分割");
            // Splitting, then closing the new pane's list, gives page layout H01 and pane layout
            // V02, both checked after the restart.
            App.Menu(App.Filer(f, 1).mFileList, "レイアウト", "閉じる");
            // Sort by size: SortType 3, with small.txt (1 byte) before big.txt (5 bytes).
            App.Menu(App.Filer(f).mFileList, "並べ替え", "サイズ");
            f.mConfig.userBtns.Add(new UserBtn { Name = "all", Command = "SELECTALL" });
            f.mConfig.userMenus.Add(new UserMenu { Name = "cat", Command = "/bin/cat" });
            App.Filer(f).ViewFont = new Font(App.Filer(f).ViewFont.FontFamily, 9.75f, FontStyle.Bold);
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The exit and the next start both run under de-DE, which is restored only after
            // App.Start returns, so the 9.75 font size is written and read back in a culture with
            // a decimal comma.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // a decimal comma
            App.Exit(f, 1);

            FormMain g = App.Start(File.ReadAllText(App.ConfigFile));
            CultureInfo.CurrentCulture = culture;
            Assert.Equal(9.75f, App.Filer(g).ViewFont.Size);
            Assert.Equal(FontStyle.Bold, App.Filer(g).ViewFont.Style);
            Assert.Equal(new Size(600, 420), g.Size);
            Assert.Equal(2, g.mConfig.Pages[0].Filers.Count);
            Assert.Equal("H01", g.mConfig.Pages[0].PageLayoutFormat);
            Assert.Equal("V02", App.Filer(g, 1).LayoutFormat);
            // The list closed before exit is still not placed after the restart.
            Assert.Null(App.Filer(g, 1).mFileList.Parent);
            Assert.Equal(3, App.Filer(g).SortType);
            Assert.Equal("small.txt", App.Filer(g).mFileList.mList[1].Name);
            Assert.Equal("all", g.flowLayoutPanel1.Controls[1].Text);
            Assert.Equal("/bin/cat", g.mConfig.userMenus.Single().Command);

            // ConfigRewrite 2 leaves Config.txt as it was
            string saved = File.ReadAllText(App.ConfigFile);
            // A change made after loading must not reach the file when exiting with 2.
            App.Menu(App.Filer(g).mFileList, "並べ替え", "ファイル名");
            App.Exit(g, 2);
            Assert.Equal(saved, File.ReadAllText(App.ConfigFile));
        }

        [Fact]
        public void OptionsOfEachTabAreSaved()
        {
            FormMain f = App.Start(null, "f0=" + App.NewDir());
            FormOption o = new FormOption(f.mLang, f.mConfig);
            o.Show();
            // Find searches nested tab pages by control name; Single expects exactly one match.
            Func<string, Control> find = name => o.Controls.Find(name, true).Single();
            ((CheckBox)find("CheckGomibako")).Checked = false;
            ((NumericUpDown)find("SlideShowInterval")).Value = 7;
            ((NumericUpDown)find("ThumW")).Value = 200;
            ((Button)find("ButtonOK")).PerformClick();
            o.Dispose();

            Assert.False(f.mConfig.swGomibako);
            Assert.Equal(7, f.mConfig.SlideShowInterval);
            Assert.Equal(200, App.Filer(f).ThumW);
            // Read before App.Exit, whose default ConfigRewrite 2 writes nothing, so these lines
            // were written by the OK button itself.
            string saved = File.ReadAllText(App.ConfigFile);
            Assert.Contains("Gomibako:False", saved);
            Assert.Contains("SlideShowInterval:7", saved);
            Assert.Contains("ThumW:200", saved);
            App.Exit(f);
        }

        [Fact]
        public void HelpPageIsWhereTheHelpMenuOpensIt()
        {
            FormMain f = App.Start(null);
            // the same name menuHelp_Click hands to the system
            string html = File.ReadAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\doc\\help.html");
            // Every command-line option and bar command must be named in the page.
            foreach (string word in new[] { "c=", "l=", "f0=", "f1=", "SELECTALL", "MOVETO", "COPYTO", "DELETE",
                "MOVETOF1", "COPYTOF1", "BAT", "OPTION", "HELP", "EXIT" })
                Assert.Contains(word, html);
            App.Exit(f);
        }
    }
}
