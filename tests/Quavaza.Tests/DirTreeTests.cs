/*
 * Tests a pane's folder tree and the one in FormBrouse. The tree follows the folder the file list
 * shows, clicks and keys on the tree move the list, folders renamed or deleted on disk drop out on
 * refresh, and its font and colours survive a saved exit. Input goes through the tree's protected
 * mouse and key handlers, invoked by reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Quavaza.Tests
{
    public class DirTreeTests
    {
        // The tree's own mouse and key handling, as a click or a key press reaches it.
        static void Raise(Control c, string name, EventArgs e)
        {
            // DoEvents lets work queued by the handler finish before the caller asserts.
            c.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
            Application.DoEvents();
        }

        static void Click(DirTree t, TreeNode n)
        {
            // A point 3 pixels inside the node's bounds, sent as down then up, so the tree's hit
            // test lands on that node.
            var e = new MouseEventArgs(MouseButtons.Left, 1, n.Bounds.X + 3, n.Bounds.Y + 3, 0);
            Raise(t, "OnMouseDown", e);
            Raise(t, "OnMouseUp", e);
        }

        static string[] Children(DirTree t, string path)
        {
            // Node keys are full paths, so Find locates the folder's node anywhere in the tree;
            // [0] throws if there is none.
            return t.Nodes.Find(path, true)[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        static string Sub(string d, params string[] names)
        {
            string p = Path.Combine(new[] { d }.Concat(names).ToArray());
            Directory.CreateDirectory(p);
            return p;
        }

        [Fact]
        public void FollowsListAndDrivesIt()
        {
            string d = App.NewDir(), a = Sub(d, "a"), b = Sub(d, "b");
            FormMain f = App.Start(null, "f0=" + d);
            Filer filer = App.Filer(f);
            DirTree t = filer.mDirTree;
            // The tree's Text is the path of the folder shown.
            Assert.Equal(d, t.Text);
            TreeNode top = t.Nodes[0];
            Assert.Equal("Top", top.Text);
            Assert.Equal(ImageNo.MYCOM, top.ImageIndex);
            // The Top node lists each logical drive, its Name being the drive string.
            Assert.Equal(Directory.GetLogicalDrives(), top.Nodes.Cast<TreeNode>().Select(n => n.Name).ToArray());
            Assert.Equal(ImageNo.HDD, top.Nodes[0].ImageIndex);

            filer.mFileList.SetCurrent(a, false);
            Assert.Equal(a, t.Text);
            // b is the node after a among d's children.
            Click(t, t.SelectedNode.NextNode);
            Assert.Equal(b, filer.mDirName);
            // Up moves back to a, and the file list follows.
            Raise(t, "OnKeyDown", new KeyEventArgs(Keys.Up));
            Assert.Equal(a, filer.mDirName);
            Assert.Equal(a, t.Text);

            // The drive list, and a root as the drive list names it ("/" is Name "" + "\\").
            filer.mFileList.SetCurrent("Top", false);
            Assert.Same(top, t.SelectedNode);
            // Setting the tree alone selects the root, shown as "/", while the list stays on Top.
            t.SetCurrent("\\");
            Assert.Equal("/", t.Text);
            Assert.Equal("Top", filer.mDirName);
            App.Exit(f);
        }

        [Fact]
        public void RenamedOrDeletedFoldersDropOut()
        {
            string d = App.NewDir(), a = Sub(d, "a", "x"), b = Sub(d, "b");
            // Starting in a/x loads the tree along that path, so d's node already lists a and b.
            FormMain f = App.Start(null, "f0=" + a);
            Filer filer = App.Filer(f);
            Assert.Equal(new[] { "a", "b" }, Children(filer.mDirTree, d));

            // The shown folder's parent renamed, a sibling deleted: the list refreshes its parent.
            Directory.Move(Path.Combine(d, "a"), Path.Combine(d, "c"));
            Directory.Delete(b);
            // Refreshing d rebuilds its children from disk: c replaces a, and b is gone.
            filer.mFileList.SetCurrent(d, true);
            Assert.Equal(new[] { "c" }, Children(filer.mDirTree, d));
            Assert.Equal(d, filer.mDirTree.Text);
            Assert.Equal(d, filer.mDirName);
            App.Exit(f);
        }

        [Fact]
        public void FormBrouseOpensAtItsFolderAndHandsBackThePickedOne()
        {
            string d = App.NewDir(), a = Sub(d, "a"), b = Sub(d, "b");
            FormBrouse fb = new FormBrouse();
            // mDir is set before activation, when the form opens its tree there; the accept button
            // writes the picked folder back into mDir.
            fb.mDir = a;
            App.Activate(fb);
            DirTree t = fb.Controls.OfType<DirTree>().Single();
            Assert.Equal(a, t.Text);
            Click(t, t.SelectedNode.NextNode);
            fb.AcceptButton.PerformClick();
            Assert.Equal(b, fb.mDir);
            fb.Dispose();
        }

        [Fact]
        public void FontAndColoursComeBackAfterExit()
        {
            string d = App.NewDir();
            FormMain f = App.Start(null, "f0=" + d);
            Filer filer = App.Filer(f);
            filer.DirTreeFont = new Font(FontFamily.GenericSansSerif, 15, FontStyle.Bold);
            filer.DirTreeFColor = Color.FromArgb(255, 200, 0, 0);
            filer.DirTreeBColor = Color.FromArgb(255, 0, 0, 90);
            App.Exit(f, 1);

            f = App.Start(File.ReadAllText(App.ConfigFile), "f0=" + d);
            DirTree t = App.Filer(f).mDirTree;
            // One comparison, so a failure shows all four values.
            Assert.Equal(new object[] { 15f, FontStyle.Bold, Color.FromArgb(255, 200, 0, 0), Color.FromArgb(255, 0, 0, 90) },
                new object[] { t.Font.Size, t.Font.Style, t.ForeColor, t.BackColor });
            App.Exit(f);
        }
    }
}
