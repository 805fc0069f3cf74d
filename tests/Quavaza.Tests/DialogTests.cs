/*
 * Drives the filter, user-button, user-menu and text-replacement dialogs from code, setting their
 * fields and calling Parse or the OK handler instead of showing them modally. The button and menu
 * tests run a script made by Script, which the program starts as its own process, so WaitFor polls
 * for the file that script writes. Both tests then exit with ConfigRewrite 1 and restart from the
 * saved Config.txt.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Quavaza.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Fills a filter dialog for the first pane without showing it; Parse returns null when
        /// every field is accepted.
        /// </summary>
        static FormFilter Filter(FormMain f, string name, string mini, string max, string dmini, string dmax)
        {
            FormFilter d = new FormFilter(App.Filer(f));
            d.FileName.Text = name; d.FileSizeMini.Text = mini; d.FileSizeMax.Text = max;
            d.FileDateMini.Text = dmini; d.FileDateMax.Text = dmax;
            return d;
        }

        [Fact]
        public void FilterKeepsMatchingFiles()
        {
            string d = App.NewDir();
            // Each file is (name, bytes, day of January at 15:00), and only a1.txt passes a\d, at
            // most 100 bytes and 1 to 10 January: a2 is too big, a3 too late and b1 fails the
            // name. x_a4.txt is dropped although it contains a4, so a match inside the name is not
            // enough.
            foreach (var (n, size, day) in new[] { ("a1.txt", 10, 10), ("a2.txt", 500, 10), ("a3.txt", 10, 20), ("b1.txt", 10, 10), ("x_a4.txt", 10, 10) })
            {
                string p = Path.Combine(d, n);
                File.WriteAllBytes(p, new byte[size]);
                File.SetLastWriteTime(p, new DateTime(2024, 1, day, 15, 0, 0));
            }
            FormMain f = App.Start(null, "f0=" + d);
            FileList fl = App.Filer(f).mFileList;
            FormFilter ff = Filter(f, @"a\d", "", "100", "2024/01/01", "2024/01/10");
            Assert.Null(ff.Parse());
            fl.Filter(ff);
            // mDirMax folder entries come before the files; skipping them leaves the file names.
            Assert.Equal(new[] { "a1.txt" }, fl.mList.Skip(fl.mDirMax).Select(c => c.Name));

            // text that does not parse is reported, one field at a time
            Assert.NotNull(Filter(f, "a(", "", "", "", "").Parse());
            Assert.NotNull(Filter(f, "", "1k", "", "", "").Parse());
            Assert.NotNull(Filter(f, "", "", "", "", "31/31/2024").Parse());
            App.Exit(f);
        }

        static string Script(string outFile)
        {
            // The script writes "run" and its first argument to outFile; chmod lets the program
            // start it directly, and its own folder keeps it out of the listed one.
            string sh = Path.Combine(App.NewDir(), "w.sh");
            File.WriteAllText(sh, "#!/bin/sh\necho \"run $1\" > " + outFile + "\n");
            Process.Start("chmod", "+x " + sh).WaitForExit();
            return sh;
        }

        static string WaitFor(string file)
        {
            // Polls up to 100 × 50 ms = 5 s; the extra 100 ms covers the shell creating the file
            // before echo has written into it. Null means it never appeared.
            for (int i = 0; i < 100 && !File.Exists(file); i++) Thread.Sleep(50);
            Thread.Sleep(100);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
        }

        [Fact]
        public void UserButtonsDefinedAndRun()
        {
            string d = App.NewDir();
            File.WriteAllText(Path.Combine(d, "a.txt"), "a");
            // Beside the test folder, not in it, so the output never becomes an entry of the list.
            string outFile = Path.Combine(d, "..", Path.GetFileName(d) + ".out");
            string sh = Script(outFile);
            FormMain f = App.Start(null, "f0=" + d);
            FileList fl = App.Filer(f).mFileList;

            FormDefUB u = new FormDefUB(f.mConfig);
            // Trace: 全選択, 仮 and 消す are appended, SetEntry(1, ...) replaces 仮 with 書く, and deleting
            // the selected row 2 drops 消す, leaving 全選択 and 書く.
            u.SetEntry(-1, "全選択", "selectall");
            u.SetEntry(-1, "仮", "EXIT");
            u.SetEntry(-1, "消す", "EXIT");
            u.SetEntry(1, "書く", "BAT " + sh + " %F");
            u.Show();
            u.listView1.Items[2].Selected = true;
            u.Delete_Click(null, null);
            u.OK_Click(null, null);
            Assert.Equal(DialogResult.OK, u.DialogResult);
            u.Dispose();
            f.UB_Make();
            Button[] bs = f.flowLayoutPanel1.Controls.OfType<Button>().ToArray();
            Assert.Equal(new[] { "U", "全選択", "書く" }, bs.Select(b => b.Text));

            bs[1].PerformClick();
            // Lower-case selectall still selects the one file, a.txt, at index 1.
            Assert.Equal(new[] { 1 }, fl.mSelectedList);
            bs[2].PerformClick();
            Assert.Equal("run " + fl.mList[1].FullName, WaitFor(outFile));
            File.Delete(outFile);
            Assert.True(f.ExecCmdLine("BAT " + sh, EventArgs.Empty));
            // With no %F the script gets no argument and writes "run ", which WaitFor trims to
            // "run".
            Assert.Equal("run", WaitFor(outFile));
            // The unknown command's message box is answered OK so the call can return false.
            using (App.Reply("OK"))
                Assert.False(f.ExecCmdLine("NOSUCH", EventArgs.Empty));   // an unknown command says so

            // they come back after 終了 (saved) and a new start
            App.Exit(f, 1);
            f = App.Start(File.ReadAllText(App.ConfigFile), "f0=" + d);
            Assert.Equal(new[] { "U", "全選択", "書く" }, f.flowLayoutPanel1.Controls.OfType<Button>().Select(b => b.Text));
            App.Exit(f);
        }
    
        [Fact]
        public void UserMenuOpensSelectedFile()
        {
            string d = App.NewDir();
            File.WriteAllText(Path.Combine(d, "a.txt"), "a");
            string outFile = Path.Combine(d, "..", Path.GetFileName(d) + ".out");
            string sh = Script(outFile);
            FormMain f = App.Start(null, "f0=" + d);
            FormDefUM u = new FormDefUM(f.mConfig);
            // OK_Click stores the entry without the dialog being shown; its command is the script
            // itself.
            u.SetEntry(-1, "書く", sh);
            u.OK_Click(null, null);
            Assert.IsType<UserMenu>(f.mConfig.userMenus.Single());

            // the entry comes back after 終了 (saved) and a new start, and opens the selected file
            App.Exit(f, 1);
            f = App.Start(File.ReadAllText(App.ConfigFile), "f0=" + d);
            FileList fl = App.Filer(f).mFileList;
            fl.menuSelectAll_Click(null, null);
            var menu = (ToolStripMenuItem)fl.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "プログラムから開く");
            Assert.Equal(new[] { "書く", "サブメニュー定義" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            menu.DropDownItems[0].PerformClick();
            Assert.Equal("run " + fl.mList[1].FullName, WaitFor(outFile));
            App.Exit(f);
        }

        [Fact]
        public void FileTikanReplacesContents()
        {
            string d = App.NewDir();
            File.WriteAllText(Path.Combine(d, "a.txt"), "ab ab Ab");
            File.WriteAllText(Path.Combine(d, "b.txt"), "abc", new UTF8Encoding(true));
            File.WriteAllText(Path.Combine(d, "c.txt"), "xyz");
            FormMain f = App.Start(null, "f0=" + d);
            FileList fl = App.Filer(f).mFileList;
            fl.menuSelectAll_Click(null, null);
            FormFileTikan t = new FormFileTikan(fl.mSelectedList.Select(i => fl.mList[i].FullName).ToArray());
            // Replacement is case-sensitive: "Ab" stays, and c.txt, which has no "ab", is
            // untouched.
            t.textBoxTikanMoto.Text = "ab";
            t.textBoxTikanAto.Text = "あい";
            t.OK_Click(null, null);
            Assert.Equal(DialogResult.OK, t.DialogResult);
            // Reloads the folder so the lengths below are read after the rewrite.
            fl.SetCurrent(App.Filer(f).mDirName, true);

            Assert.Equal("あい あい Ab", File.ReadAllText(Path.Combine(d, "a.txt")));
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF, 0xE3, 0x81, 0x82, 0xE3, 0x81, 0x84, 0x63 }, File.ReadAllBytes(Path.Combine(d, "b.txt")));
            Assert.Equal("xyz", File.ReadAllText(Path.Combine(d, "c.txt")));
            // UTF-8 lengths: a.txt is 6 + 1 + 6 + 1 + 2 = 16, each あい taking 6 bytes; b.txt keeps
            // the 3-byte mark written by UTF8Encoding(true), so it is 3 + 6 + 1 = 10.
            Assert.Equal(new long[] { 16, 10, 3 }, fl.mList.Skip(fl.mDirMax).Select(c => c.Length));
            App.Exit(f);
        }
    }
}
