/*
 * Tests splitting and closing panes, and closing and reopening a pane's parts, each step done
 * through context-menu items clicked by their text with App.Menu. Pane layout is read from the
 * SplitContainer two levels above each Filer and from the "[n/N] folder" head line. A pane's parts
 * are read from its LayoutFormat string.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Quavaza.Tests
{
    /// <summary>Panes and their parts.</summary>
    public class FilerTests
    {
        [Fact]
        public void PanesSplitSideBySideAndAboveAndClose()
        {
            string d = App.NewDir();
            FormMain f = App.Start(null, "f0=" + d);
            // 横分割 on pane 0 adds pane 1 beside it; 縦分割 on pane 1 adds pane 2 above or below it,
            // and pane 2 becomes current.
            App.Menu(App.Filer(f).mFileList, "レイアウト", "横分割");
            App.Menu(App.Filer(f, 1).mFileList, "レイアウト", "縦分割");
            Assert.Equal(3, f.mConfig.Pages[0].Filers.Count);
            // A Filer sits in a SplitterPanel whose parent is the SplitContainer.
            Assert.Equal(Orientation.Vertical, ((SplitContainer)App.Filer(f, 0).Parent.Parent).Orientation);
            Assert.Equal(Orientation.Horizontal, ((SplitContainer)App.Filer(f, 2).Parent.Parent).Orientation);
            Assert.StartsWith("[3/3] " + d, App.Head(App.Filer(f, 2)));
            Assert.Same(App.Filer(f, 2), f.mConfig.mCurrentFiler);

            // Closing pane 2 moves pane 1 back into pane 0's Panel2, makes filer0 current and
            // renumbers the heads.
            App.Menu(App.Filer(f, 2).mFileList, "レイアウト", "ペインを閉じる");
            Assert.Equal(2, f.mConfig.Pages[0].Filers.Count);
            Assert.Contains(f.mConfig.mCurrentFiler, f.mConfig.Pages[0].Filers);
            Assert.Same(f.mConfig.mCurrentFiler, f.mConfig.Pages[0].filer0);
            Assert.StartsWith("[2/2] " + d, App.Head(App.Filer(f, 1)));
            Assert.Same(App.Filer(f, 1), ((SplitContainer)App.Filer(f, 0).Parent.Parent).Panel2.Controls[0]);
            App.Exit(f);
        }

        [Fact]
        public void BrowseOpensAFolderGoesUpAndShowsTheHead()
        {
            string d = App.NewDir();
            string sub = Path.Combine(d, "sub");
            Directory.CreateDirectory(sub);
            File.WriteAllText(Path.Combine(d, "a.txt"), "123");
            File.WriteAllText(Path.Combine(d, "b.txt"), "12345");
            FormMain f = App.Start(null, "f0=" + d);
            Filer filer = App.Filer(f);
            FileList list = filer.mFileList;
            // Entry 0 precedes the folders, and folders come before files; the head counts files
            // only: 2 files of 3 + 5 = 8 bytes.
            Assert.Equal(new[] { "sub", "a.txt", "b.txt" }, list.mList.GetRange(1, 3).ConvertAll(c => c.Name));
            Assert.Equal("[1/1] " + d + "　2 ファイル　8 バイト", App.Head(filer));

            list.ListDown();
            list.ListEnter(true);
            Assert.Equal(sub, filer.mDirName);
            Assert.StartsWith("[1/1] " + sub + "　0 ファイル", App.Head(filer));
            // Going up puts the cursor on the folder just left, sub.
            list.ListBackSpace();
            Assert.Equal(d, filer.mDirName);
            Assert.Equal("sub", list.mList[list.mCurrentIndex].Name);

            // Shift + Down twice selects sub, a.txt and b.txt, each once.
            for (int i = 0; i < 2; i++)
                typeof(FileList).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { Keys.Shift | Keys.Down });
            // Ordered, so only membership is compared.
            Assert.Equal(new[] { 1, 2, 3 }, list.mSelectedList.OrderBy(i => i));
            App.Exit(f);
        }

        [Fact]
        public void PartsCloseAndOpenFromTheLayoutMenus()
        {
            FormMain f = App.Start(null, "f0=" + App.NewDir());
            Filer filer = App.Filer(f);
            App.Menu(filer.mFileList, "レイアウト", "閉じる");
            // Closing the file list leaves "V02"; digit 1 stands for the list, as "1" alone shows
            // below.
            Assert.Equal("V02", filer.LayoutFormat);
            App.Menu(filer.mView, "レイアウト", "ファイルリスト");
            // Reopened from the view's menu, the list comes back as 1 in a nested H pair with 2.
            Assert.Equal("V0H12", filer.LayoutFormat);

            App.Menu(filer.mDirTree, "レイアウト", "閉じる");
            App.Menu(filer.mView, "レイアウト", "閉じる");
            Assert.Equal("1", filer.LayoutFormat);
            App.Menu(filer.mFileList, "レイアウト", "閉じる");   // the last part stays
            Assert.Equal("1", filer.LayoutFormat);
            App.Menu(filer.mFileList, "レイアウト", "ビュー");
            App.Menu(filer.mFileList, "レイアウト", "フォルダーツリー");
            Assert.Equal("HV012", filer.LayoutFormat);
            App.Exit(f);
        }
    }
}
