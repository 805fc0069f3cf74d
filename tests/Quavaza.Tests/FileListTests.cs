/*
 * Tests that drive the file-list pane of a running FormMain. Each test makes its own folders under
 * the temporary folder, starts the program with App.Start (a pane shows the folder given as f0=,
 * or f1= for the second pane), and acts through context menus, dialog methods, or handlers called
 * by reflection. It then checks the pane's rows (mList), the selection (mSelectedList), the pane
 * heads, or the files on disk. Modal dialogs are answered by App.Answer or App.Reply timers, and
 * each `using` block disposes its timer so later dialogs are left alone. Each test exits through
 * App.Exit.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Quavaza.Tests
{
    /// <summary>
    /// What the file list does. Where an action ends in a modal dialog, the test calls that dialog's own
    /// methods: OK_Click, its buttons, or OnActivated (which a dialog runs once shown under a
    /// window manager) through App.Activate.
    /// </summary>
    public class FileListTests
    {
        /// <summary>
        /// First throws when no button matches, so a missing button fails the test at this point
        /// instead of clicking nothing.
        /// </summary>
        static void Click(Control form, Func<Button, bool> which)
        {
            form.Controls.OfType<Button>().First(which).PerformClick();
        }

        // Answers the save-file dialog with the given file name.
        static IDisposable SaveAs(string file)
        {
            // The timer looks at every visible form, so the title check lets message boxes and
            // other dialogs pass untouched. The file name goes into the one combo box the user can
            // type in; Single fails if there is not exactly one.
            return App.Answer<Form>(m =>
            {
                if (m.Text != "Save As") return;
                m.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                ((Button)m.AcceptButton).PerformClick();
            });
        }

        // A new folder holding the given files ("name" or "name=text"; a name ending in / is a folder).
        static string Folder(params string[] files)
        {
            // Entries are made in the given order, and WriteAllText does not create folders. So
            // "sub/x.txt=x" needs "sub/" listed before it. Splitting on '=' keeps only the text
            // between the first and second '='. A folder entry ignores any text.
            string d = App.NewDir();
            foreach (string s in files)
            {
                string[] p = s.Split('=');
                if (p[0].EndsWith("/")) Directory.CreateDirectory(Path.Combine(d, p[0]));
                else File.WriteAllText(Path.Combine(d, p[0]), p.Length > 1 ? p[1] : "");
            }
            return d;
        }

        /// <summary>
        /// Rendering into a bitmap runs the list's own painting. Tests that only need painting not
        /// to throw dispose the result at once; the caller owns the bitmap.
        /// </summary>
        static Bitmap Paint(FileList fl)
        {
            Bitmap b = new Bitmap(fl.Width, fl.Height);
            fl.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
            return b;
        }

        /// <summary>
        /// mList's first row is left out, so positions here are one lower than mList indices. In
        /// SelectAll, "sub" is at mList index 1 but position 0 here.
        /// </summary>
        static string[] Names(FileList fl)
        {
            return fl.mList.Skip(1).Select(c => c.Name).ToArray();
        }

        /// <summary>
        /// The selection holds mList indices. A name not in the list gives -1 from FindIndex and is
        /// added as such. At least one name is needed, because the current row is taken from the
        /// first selected index.
        /// </summary>
        static void Select(FileList fl, params string[] names)
        {
            fl.mSelectedList.Clear();
            foreach (string n in names) fl.mSelectedList.Add(fl.mList.FindIndex(c => c.Name == n));
            fl.mCurrentIndex = fl.mSelectedList[0];
        }

        /// <summary>
        /// "Top" in place of a folder shows the drive list; the row for the root "/" must carry
        /// both lengths and a thumbnail.
        /// </summary>
        [Fact]
        public void DriveList()
        {
            FormMain f = App.Start(null, "f0=Top");
            f.Width = 1200;
            FileList fl = App.Filer(f).mFileList;
            Cell root = fl.mList.Single(c => c.FullName == "/");
            Assert.True(root.Length > 0 && root.Length2 > 0 && root.Thum != null);

            // The date column shows the free space: white text on the selected row's blue.
            Filer F = App.Filer(f);
            // Rows are the font height plus 6 pixels tall, and the first list row lies one row
            // below the top. x skips a strip one row wide, then the name, type and size columns,
            // then 6 pixels, and so lands on the date column. For font height 13: h = 19, and the
            // sampled y is 28.
            int h = fl.Font.Height + 6, x = h + F.NameW + F.TypeW + F.SizeW + 6;
            // A brightness above 0.9 is near white; the check passes if any pixel along the date
            // column qualifies.
            using (Bitmap b = Paint(fl))
                Assert.Contains(Enumerable.Range(x, F.DateW), i => b.GetPixel(i, h + h / 2).GetBrightness() > 0.9);

            // Entering the root row opens "/", so the pane's folder becomes "/" and lists the
            // root's entries.
            fl.mCurrentIndex = fl.mList.IndexOf(root);
            fl.ListEnter(true);
            Assert.Equal("/", F.mDirName);
            Assert.Contains(fl.mList, c => c.Name == "tmp");
            App.Exit(f);
        }

        [Fact]
        public void Sort()
        {
            // Sizes are b 3 bytes, a.dat 1 byte and c.txt 2 bytes. The size order gives a.dat,
            // c.txt, b, and 昇順 turns it to b, c.txt, a.dat. 種類 puts b, which has no extension,
            // before .dat and .txt, and leaves SortReverse off. The folder heads every order.
            string d = Folder("b=123", "a.dat=1", "c.txt=12", "sub/");
            FormMain f = App.Start(null, "f0=" + d);
            FileList fl = App.Filer(f).mFileList;
            Paint(fl).Dispose();    // "b" has no extension: its icon lookup once threw on Mono
            App.Menu(fl, "並べ替え", "サイズ");
            Assert.Equal(new[] { "sub", "a.dat", "c.txt", "b" }, Names(fl));
            App.Menu(fl, "並べ替え", "昇順");
            Assert.Equal(new[] { "sub", "b", "c.txt", "a.dat" }, Names(fl));
            App.Menu(fl, "並べ替え", "種類");
            Assert.Equal(new[] { "sub", "b", "a.dat", "c.txt" }, Names(fl));
            Assert.False(App.Filer(f).SortReverse);

            // A type whose open command has no value is painted with the plain file icon.
            var root = Microsoft.Win32.Registry.ClassesRoot;
            // The open command key is created with no default value. Both keys are removed in the
            // finally block even when painting throws, so the next test starts without them.
            using (var k = root.CreateSubKey(".qvz")) k.SetValue("", "qvzfile");
            root.CreateSubKey(@"qvzfile\shell\open\command").Close();
            File.WriteAllText(Path.Combine(d, "d.qvz"), "");
            // The refresh brings d.qvz into the list before it is painted.
            App.Menu(fl, "最新状態に更新");
            try { Paint(fl).Dispose(); }
            finally { root.DeleteSubKey(".qvz"); root.DeleteSubKeyTree("qvzfile"); }
            App.Exit(f);
        }

        [Fact]
        public void Columns()
        {
            // X1, X2 and X3 are found by name among the list's child controls; w is the gap
            // between X2 and X3 while all columns show.
            FormMain f = App.Start(null, "f0=" + Folder("a.txt"));
            FileList fl = App.Filer(f).mFileList;
            Control x1 = fl.Controls["X1"], x2 = fl.Controls["X2"], x3 = fl.Controls["X3"];
            int w = x3.Left - x2.Left;
            // The same item toggles the type column: the first click hides it, X2 moves onto X1,
            // and X3 keeps its distance w from X2. The second click shows it again, with X2 placed
            // the type width plus 2 pixels right of X1.
            App.Menu(fl, "表示項目", "種類");
            Assert.False(App.Filer(f).ColumType);
            Assert.False(x2.Visible);
            Assert.Equal(x1.Left, x2.Left);
            Assert.Equal(x2.Left + w, x3.Left);
            App.Menu(fl, "表示項目", "種類");
            Assert.True(x2.Visible);
            Assert.Equal(x1.Left + App.Filer(f).TypeW + 2, x2.Left);
            App.Exit(f);
        }

        [Fact]
        public void Thumbnails()
        {
            // The pictures sort by name, so s.webp comes first. The test expects the 40-pixel-wide
            // picture to keep width 40 and the 300-pixel-wide one to come out 128 wide.
            string d = App.NewDir();
            App.Picture(d, "s.webp", 40, 30, Color.Green);
            App.Picture(d, "w.png", 300, 150, Color.Red);
            FormMain f = App.Start(null, "f0=" + d);
            Filer F = App.Filer(f);
            App.Menu(F.mFileList, "表示形式", "縮小表示");
            // Join waits for the thumbnail thread to finish. DoEvents then runs the UI work it
            // queued before the widths are read.
            F.mFileList.ThreadThumMake.Join();
            Application.DoEvents();
            Assert.Equal(new[] { 40, 128 }, F.mFileList.mList.Skip(1).Select(c => c.Thum.Width));

            // The thumbnail size is set in the options' thumbnail tab.
            FormOption o = new FormOption(f.mLang, f.mConfig);
            // Find with searchAll true also looks inside nested containers, such as the option
            // pages.
            o.Controls.Find("ThumW", true).OfType<NumericUpDown>().Single().Value = 100;
            o.Show();
            Click(o, b => b.DialogResult == DialogResult.OK);
            Assert.Equal(100, F.ThumW);
            o.Dispose();
            // Disp rebuilds the list and starts the thumbnail thread again, so it is joined a
            // second time. mList[2] is w.png, which is now 100 wide.
            F.mFileList.Disp();
            F.mFileList.ThreadThumMake.Join();
            Application.DoEvents();
            Assert.Equal(100, F.mFileList.mList[2].Thum.Width);
            App.Exit(f);
        }

        [Fact]
        public void SelectAll()
        {
            string d = Folder("sub/", "a.txt", "b.txt");
            FormMain f = App.Start(null, "f0=" + d);
            FileList fl = App.Filer(f).mFileList;
            App.Menu(fl, "全て選択");
            // With the folder at mList index 1, 全て選択 picks only the two files, at indices 2 and 3.
            Assert.Equal(new[] { 2, 3 }, fl.mSelectedList);
            // After a folder is moved out, still every file and no folder.
            new FormMoveCopy(App.Filer(f), 1, new[] { Path.Combine(d, "sub") }, App.NewDir()).OK_Click(null, null);
            App.Menu(fl, "全て選択");
            Assert.Equal(new[] { 1, 2 }, fl.mSelectedList);
            App.Exit(f);
        }

        [Fact]
        public void CutCopyPaste()
        {
            string d = Folder("a.txt=a", "b.txt=bb", "sub/", "sub/x.txt=x");
            string sub = Path.Combine(d, "sub");
            // The Config.txt text sets up one tab page with two Filer panes. The f0 and f1
            // arguments put the first pane on d and the second on sub.
            FormMain f = App.Start("<TabPage>\nPageLayoutFormat:H01\nDistance:150\n<Filer>\nDirName:Top\n<Filer>\nDirName:Top\n", "f0=" + d, "f1=" + sub);
            Filer F = App.Filer(f), G = App.Filer(f, 1);
            // Gives the target pane a current row before pasting.
            Select(G.mFileList, "x.txt");
            foreach (string name in new[] { "a.txt", "b.txt" })
            {
                Select(F.mFileList, name);
                App.Menu(F.mFileList, name == "a.txt" ? "コピー" : "切り取り");
                // 貼り付け in the other pane; FormMoveCopy, given its folder, is answered with 実行.
                using (App.Answer<FormMoveCopy>(m => ((Button)m.AcceptButton).PerformClick()))
                    App.Menu(G.mFileList, "貼り付け");
            }
            // a.txt was copied and so stays in d; b.txt was cut and so has left it.
            Assert.True(File.Exists(Path.Combine(sub, "a.txt")) && File.Exists(Path.Combine(sub, "b.txt")));
            Assert.True(File.Exists(Path.Combine(d, "a.txt")));
            Assert.False(File.Exists(Path.Combine(d, "b.txt")));
            // Both panes' heads count their new lists.
            Assert.EndsWith(d + "　1 ファイル　1 バイト", App.Head(F));
            Assert.EndsWith(sub + "　3 ファイル　4 バイト", App.Head(G));
            App.Exit(f);
        }

        [Fact]
        public void DeleteFiles()
        {
            string trash = App.NewDir();
            // Pointing XDG_DATA_HOME at a new folder puts the desktop trash under it, in
            // Trash/files, so trashed files can be found there.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", trash);
            string d = Folder("a.txt", "b.txt", "c.txt", "e/");
            FormMain f = App.Start(null, "f0=" + d);
            Filer F = App.Filer(f);
            Func<string, string> p = n => Path.Combine(d, n);

            new FormFileDelete(F, new[] { p("a.txt") }).OK_Click(null, null);
            Assert.True(File.Exists(Path.Combine(trash, "Trash", "files", "a.txt")));
            // With swGomibako off, a deletion skips the trash: b.txt is in neither place
            // afterwards.
            f.mConfig.swGomibako = false;
            new FormFileDelete(F, new[] { p("b.txt") }).OK_Click(null, null);
            Assert.False(File.Exists(p("b.txt")) || File.Exists(Path.Combine(trash, "Trash", "files", "b.txt")));
            Assert.Equal(new[] { "e", "c.txt" }, Names(F.mFileList));

            // With a confirmation setting on, the dialog waits; with it off, it deletes at once.
            // A folder with a file goes at once only when both settings are off.
            f.mConfig.swConFileDelete = false;
            // The list holds the folder e while swConDirDelete is still on, so nothing is removed.
            // Disposing the dialog closes it without deleting.
            FormFileDelete waits = App.Activate(new FormFileDelete(F, new[] { p("e"), p("c.txt") }));
            Assert.True(Directory.Exists(p("e")) && File.Exists(p("c.txt")));
            waits.Dispose();
            App.Activate(new FormFileDelete(F, new[] { p("c.txt") }));
            Assert.False(File.Exists(p("c.txt")));
            f.mConfig.swConDirDelete = false;
            App.Activate(new FormFileDelete(F, new[] { p("e") }));
            Assert.False(Directory.Exists(p("e")));
            // After the list is emptied, sorting must still work.
            App.Menu(F.mFileList, "並べ替え", "ファイル名");   // threw when the folder count was stale
            Assert.Empty(Names(F.mFileList));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            App.Exit(f);
        }

        [Fact]
        public void MoveCopyTo()
        {
            string d = Folder("a.txt=a", "sub/", "sub/in.txt=i");
            string dest = Folder("e/");
            FormMain f = App.Start("<TabPage>\nPageLayoutFormat:H01\nDistance:150\n<Filer>\nDirName:Top\n<Filer>\nDirName:Top\n", "f0=" + d, "f1=" + d);
            Filer F = App.Filer(f), G = App.Filer(f, 1);

            // The folder browser gives the destination; it then heads the history, which the
            // next dialog offers.
            FormBrouse b = new FormBrouse();
            b.mDir = dest;
            App.Activate(b);
            Click(b, x => x.DialogResult == DialogResult.OK);
            Assert.Equal(dest, new DirectoryInfo(b.mDir).FullName);
            f.mConfig.DestDirList.Add(b.mDir);
            b.Dispose();
            // An empty destination copies (mode 2) a.txt into dest, which heads DestDirList.
            new FormMoveCopy(F, 2, new[] { Path.Combine(d, "a.txt") }, "").OK_Click(null, null);
            Assert.Equal(dest, f.mConfig.DestDirList[0]);

            // A folder moves with its contents, out of both panes on its folder; one copied in
            // comes before the files.
            new FormMoveCopy(G, 1, new[] { Path.Combine(d, "sub") }, "").OK_Click(null, null);
            Assert.True(File.Exists(Path.Combine(dest, "a.txt")) && File.Exists(Path.Combine(d, "a.txt")));
            Assert.True(File.Exists(Path.Combine(dest, "sub", "in.txt")));
            Assert.Equal(new[] { "a.txt" }, Names(F.mFileList));
            // Copying dest/e back into d adds it to both panes; folders are listed before files.
            new FormMoveCopy(G, 2, new[] { Path.Combine(dest, "e") }, d).OK_Click(null, null);
            Assert.Equal(new[] { "e", "a.txt" }, Names(F.mFileList));
            Assert.Equal(new[] { "e", "a.txt" }, Names(G.mFileList));

            // A folder goes into a sibling whose name begins with its own.
            string sub2 = Directory.CreateDirectory(Path.Combine(dest, "sub2")).FullName;
            // Reply answers with OK a message box that opens during the move.
            using (App.Reply("OK"))
                new FormMoveCopy(F, 1, new[] { Path.Combine(dest, "sub") }, sub2).OK_Click(null, null);
            Assert.True(File.Exists(Path.Combine(sub2, "sub", "in.txt")));

            // A stop in the copy of a subfolder's files stops the whole run.
            string s = Folder("s/", "s/sub/", "s/sub/x.txt", "s/y.txt", "z.txt"), to = App.NewDir();
            int n = 0;
            // The first FormMoveCopy that opens gets its cancel button and then its accept button;
            // any later one gets only accept. n counts the dialogs answered.
            using (App.Answer<FormMoveCopy>(m => { if (n++ == 0) m.CancelButton.PerformClick(); ((Button)m.AcceptButton).PerformClick(); }))
                new FormMoveCopy(F, 2, new[] { Path.Combine(s, "s"), Path.Combine(s, "z.txt") }, to).OK_Click(null, null);
            // Exactly two dialogs opened, and z.txt, the last source, was never copied.
            Assert.Equal(2, n);
            Assert.False(File.Exists(Path.Combine(to, "z.txt")));
            App.Exit(f);
        }

        [Fact]
        public void MoveModeChoices()
        {
            // On a name clash FormMoveCopy asks FormMoveMode (modal) and applies the button
            // pressed: 1 skip, 2 replace, 3 replace if newer, 4 rename.
            string src = Folder("new.txt=new", "old.txt=old");
            string d = Folder("new.txt=x", "old.txt=x");
            // src/old.txt is a day old and src/new.txt is current, while both targets are an hour
            // old. So with mode 3, old.txt keeps "x" and new.txt becomes "new".
            File.SetLastWriteTime(Path.Combine(src, "old.txt"), DateTime.Now.AddDays(-1));
            foreach (string n in new[] { "new.txt", "old.txt" })
                File.SetLastWriteTime(Path.Combine(d, n), DateTime.Now.AddHours(-1));
            FormMain f = App.Start(null, "f0=" + src);
            Func<string, string> text = n => File.ReadAllText(Path.Combine(d, n));
            Action<int, string> copy = (mode, name) =>
            {
                // The button for a mode is the one whose TabIndex equals that number.
                using (App.Answer<FormMoveMode>(m => Click(m, b => b.TabIndex == mode)))
                    new FormMoveCopy(App.Filer(f), 2, new[] { Path.Combine(src, name) }, d).OK_Click(null, null);
            };
            copy(1, "new.txt");
            Assert.Equal("x", text("new.txt"));
            copy(3, "old.txt");
            Assert.Equal("x", text("old.txt"));
            copy(3, "new.txt");
            Assert.Equal("new", text("new.txt"));
            copy(2, "old.txt");
            Assert.Equal("old", text("old.txt"));
            // old.txt clashes again, since mode 2 already wrote it; rename puts the copy beside it
            // as old_1.txt.
            copy(4, "old.txt");
            Assert.Equal("old", text("old_1.txt"));
            App.Exit(f);
        }

        [Fact]
        public void DragDrop()
        {
            string d = Folder("a.txt", "b.txt", "to/");
            FormMain f = App.Start(null, "f0=" + d);
            // 横分割 gives the page a second pane; the drops go to that pane's list, which shows the
            // same folder d.
            App.Menu(App.Filer(f).mFileList, "レイアウト", "横分割");
            FileList fl = App.Filer(f, 1).mFileList;
            string to = Path.Combine(d, "to");

            // Files dropped on a folder's row go into it: a plain drop moves, and with
            // swDropFun it copies. FormMoveCopy, given the folder, is answered with 実行.
            Action<string> drop = name =>
            {
                // The row is mList's index of "to". Its middle lies one header row of height h
                // down, plus row × h, plus h/2. The point is converted to screen coordinates
                // because DragEventArgs carries screen positions.
                int row = fl.mList.FindIndex(c => c.Name == "to"), h = fl.Font.Height + 6;
                Point p = fl.PointToScreen(new Point(10, h + row * h + h / 2));
                var data = new DataObject(DataFormats.FileDrop, new[] { Path.Combine(d, name) });
                // Move and Copy are both allowed and Move is the effect offered, so the pane's
                // setting alone chooses move or copy.
                var e = new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.Move | DragDropEffects.Copy, DragDropEffects.Move);
                // OnDragDrop is protected, so it is called by reflection, as a real drop would
                // call it.
                using (App.Answer<FormMoveCopy>(m => ((Button)m.AcceptButton).PerformClick()))
                    typeof(Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(fl, new object[] { e });
            };
            drop("a.txt");
            Assert.True(File.Exists(Path.Combine(to, "a.txt")) && !File.Exists(Path.Combine(d, "a.txt")));
            f.mConfig.swDropFun = true;
            drop("b.txt");
            Assert.True(File.Exists(Path.Combine(to, "b.txt")) && File.Exists(Path.Combine(d, "b.txt")));
            App.Exit(f);
        }

        [Fact]
        public void Rename()
        {
            string d = Folder("a.txt", "b.txt", "c.txt");
            FormMain f = App.Start(null, "f0=" + d);
            FileList fl = App.Filer(f).mFileList;

            // F2 puts a text box over the name; a folder change or refresh commits it.
            Select(fl, "a.txt");
            // ListReName opens the edit box on the current row, which Select set to a.txt.
            fl.ListReName();
            fl.Controls.OfType<TextBox>().Single().Text = "x.txt";
            App.Menu(fl, "最新状態に更新");
            Assert.Equal(new[] { "b.txt", "c.txt", "x.txt" }, Names(fl));

            // Several files: FormReName numbers them, then replaces text in the new names.
            Select(fl, "b.txt", "c.txt");
            // With b.txt and c.txt selected, the dialog renames both. The test sets the fixed
            // name, numbers the files, replaces text in the new names, and then confirms.
            FormReName r = new FormReName(fl);
            r.Show();
            // Controls[name] searches direct children only and gives null when the name is
            // missing, so these lines fail on a missing control.
            r.Controls["textKoteimei"].Text = "p";
            ((Button)r.Controls["Renban1"]).PerformClick();
            r.Controls["textBoxTikanMoto"].Text = "p0";
            r.Controls["textBoxTikanAto"].Text = "q";
            ((Button)r.Controls["Tikan"]).PerformClick();
            ((Button)r.Controls["buttonOK"]).PerformClick();
            r.Dispose();
            Assert.Equal(new[] { "q01.txt", "q02.txt", "x.txt" }, Directory.GetFiles(d).Select(Path.GetFileName).OrderBy(s => s));
            App.Exit(f);
        }

        [Fact]
        public void NewFolder()
        {
            string d = Folder("a.txt");
            FormMain f = App.Start(null, "f0=" + d);
            FileList fl = App.Filer(f).mFileList;
            // The new folder is created at once under a "New Folder" name, with the edit box open
            // for a name.
            App.Menu(fl, "新規フォルダー作成");
            Assert.StartsWith("New Folder", Path.GetFileName(Directory.GetDirectories(d).Single()));
            // Typing a name and refreshing renames the folder on disk; in the list it comes before
            // a.txt.
            fl.Controls.OfType<TextBox>().Single().Text = "made";
            App.Menu(fl, "最新状態に更新");
            Assert.Equal(new[] { Path.Combine(d, "made") }, Directory.GetDirectories(d));
            Assert.Equal(new[] { "made", "a.txt" }, Names(fl));
            App.Exit(f);
        }

        [Fact]
        public void ImageConvert()
        {
            string d = App.NewDir();
            string[] s = { App.Picture(d, "a.png", 30, 20, Color.Red), App.Picture(d, "b.jpg", 20, 30, Color.Blue),
                App.Picture(d, "c.webp", 25, 25, Color.Green) };
            FormMain f = App.Start(null, "f0=" + d);
            // Round one converts all three pictures to JPEG. Round two converts b.jpg and c.webp
            // to PNG, and round three converts a.png and b.jpg to WebP.
            foreach (var t in new[] { Tuple.Create("JPEG", s), Tuple.Create("PNG", s.Skip(1).ToArray()), Tuple.Create("WebP", s.Take(2).ToArray()) })
            {
                FormSaveImage c = App.Activate(new FormSaveImage(t.Item2));
                ListBox encoders = c.Controls.OfType<ListBox>().Last();
                // The encoder is the item of the form's last list box whose text contains the
                // format name; FindIndex gives -1 when none does.
                encoders.SelectedIndex = encoders.Items.Cast<string>().ToList().FindIndex(e => e.Contains(t.Item1));
                Click(c, b => b.Text == "OK");
                // Each output keeps its source's name with the lower-cased format as its
                // extension, so b.jpg converted to JPEG is expected as b.jpg.
                Assert.Equal(t.Item2.Select(n => Path.ChangeExtension(n, t.Item1.ToLower())), c.mFileNamesout);
                // Loading each output with ImageSharp shows that it is a readable picture.
                foreach (string o in c.mFileNamesout) SixLabors.ImageSharp.Image.Load(o).Dispose();
                c.Dispose();
            }
            App.Exit(f);
        }

        [Fact]
        public void RefreshFontAndColours()
        {
            string d = Folder("a.txt");
            FormMain f = App.Start(null, "f0=" + d);
            FileList fl = App.Filer(f).mFileList;
            // The folder is changed behind the program's back; only the refresh shows b.txt in
            // place of a.txt.
            File.WriteAllText(Path.Combine(d, "b.txt"), "");
            File.Delete(Path.Combine(d, "a.txt"));
            App.Menu(fl, "最新状態に更新");
            Assert.Equal(new[] { "b.txt" }, Names(fl));

            Filer F = App.Filer(f);
            F.FileListFont = new Font(FontFamily.GenericSerif, 14, FontStyle.Italic);
            F.FileListFColor = Color.FromArgb(255, 0, 90, 0);
            F.FileListBColor = Color.FromArgb(255, 250, 240, 200);
            Func<int[]> widths = () => new[] { F.NameW, F.SizeW, F.DateW };    // type: at least 3 font heights
            int[] saved = widths();
            // ConfigRewrite 1 makes the exit write Config.txt, which the next start reads back in
            // full.
            App.Exit(f, 1);
            // The second start has no f0 argument, so the panes come only from the saved
            // Config.txt.
            F = App.Filer(App.Start(File.ReadAllText(App.ConfigFile)));
            fl = F.mFileList;
            Assert.Equal(new object[] { 14f, FontStyle.Italic, Color.FromArgb(255, 0, 90, 0), Color.FromArgb(255, 250, 240, 200) },
                new object[] { fl.Font.Size, fl.Font.Style, fl.ForeColor, fl.BackColor });
            // The columns keep the widths saved with the other font.
            Paint(fl).Dispose();
            Assert.Equal(saved, widths());
            // f still refers to the first, closed form, so the new form is reached through the
            // list.
            App.Exit((FormMain)fl.ParentForm);
        }

        [Fact]
        public void DuplicateCheck()
        {
            // Files of equal size and bytes: the older copies are listed, and the offer to delete
            // them all is answered with Yes, the delete dialog with 実行. The last size group
            // begins with a file that differs from the pair after it.
            string d = Folder("a.txt=same", "b.txt=same", "c.txt=other", "d.txt=diff", "p.txt=p-------", "q.txt=q-------", "r.txt=q-------");
            foreach (string n in new[] { "a.txt", "r.txt" })
                File.SetLastWriteTime(Path.Combine(d, n), DateTime.Now.AddDays(-1));
            FormMain f = App.Start(null, "f0=" + d);
            f.mConfig.swGomibako = false;
            // Reply answers the offer to delete, and Answer confirms the delete dialog. With
            // swGomibako off, the files are deleted without going to the trash.
            using (App.Reply("Yes"))
            using (App.Answer<FormFileDelete>(x => ((Button)x.AcceptButton).PerformClick()))
                App.Menu(App.Filer(f).mFileList, "重複ファイルチェック");
            Assert.Equal(new[] { "b.txt", "c.txt", "d.txt", "p.txt", "q.txt" }, Directory.GetFiles(d).Select(Path.GetFileName).OrderBy(n => n));

            // A listed file that is gone ends the check with its error.
            File.Delete(Path.Combine(d, "q.txt"));
            // OK closes the message box that ends the second check; p.txt is still there
            // afterwards.
            using (App.Reply("OK"))
                App.Menu(App.Filer(f).mFileList, "重複ファイルチェック");
            Assert.True(File.Exists(Path.Combine(d, "p.txt")));
            App.Exit(f);
        }

        [Fact]
        public void ListOutput()
        {
            string d = App.NewDir();
            App.Picture(d, "p.png", 20, 20, Color.Red);
            // Each output goes in its own new folder, so the thumbnail folder beside the second
            // page cannot mix with the first.
            string out1 = Path.Combine(App.NewDir(), "list.html"), out2 = Path.Combine(App.NewDir(), "thum.html");
            FormMain f = App.Start(null, "f0=" + d);
            FileList fl = App.Filer(f).mFileList;
            // SaveAs fills in the save dialog, and Reply closes the message box that follows the
            // output.
            using (SaveAs(out1))
            using (App.Reply("OK"))
                App.Menu(fl, "リスト出力");
            Assert.Contains("<TD>p.png</TD><TD align=center>PNG</TD>", File.ReadAllText(out1));

            // In thumbnail view the page shows the thumbnails, saved in a folder beside it.
            App.Menu(fl, "表示形式", "縮小表示");
            // The thumbnails must be ready before the output, since the page refers to copies of
            // them.
            fl.ThreadThumMake.Join();
            using (SaveAs(out2))
            using (App.Reply("OK"))
                App.Menu(fl, "リスト出力");
            Assert.Contains("<IMAGE SRC=\"QuavazaFileListThum/p.jpg\">", File.ReadAllText(out2));
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(out2), "QuavazaFileListThum", "p.jpg")));
            App.Exit(f);
        }
    }
}
