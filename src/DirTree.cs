/*
 * Shows a folder tree whose root is a fixed "Top" node, with the logical drives as its children
 * and subfolders loaded lazily each time a node is about to expand. Every node's Name holds its
 * full path. LoadNodes uses that path to list directories, and SetCurrent compares normalized keys
 * of those paths to walk down to a given folder. Selections made by mouse or keyboard are pushed
 * to the owning Filer's file list, while selections made in code are not, so the tree and the list
 * do not feed each other in a loop. With a null filer the colours, font and context menu are
 * skipped.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Quavaza
{
    /// <summary>
    /// フォルダーツリー：Top の下にドライブ、その下にフォルダーを展開したときに読み込む。
    /// ノードの Name がフルパス（Top は "Top"）。filer が null（FormBrouse）のときは
    /// アイコン、メニュー、ファイルリストとの連動なし。
    /// </summary>
    public class DirTree : TreeView
    {
        Filer mFiler;
        /// <summary>
        /// This flag is true only while base.OnKeyDown runs, so OnAfterSelect can treat an Unknown
        /// selection raised in that window as a keyboard choice.
        /// </summary>
        bool mByKey = false;    // キー操作の処理中

        public DirTree(Filer filer, Lang lang)
        {
            mFiler = filer;
            HideSelection = false;  // ファイルリストにフォーカスがあっても現在のフォルダーを示す
            if (lang != null) ImageList = lang.mImageList;
            if (filer != null)
            {
                Font = filer.DirTreeFont;
                ForeColor = filer.DirTreeFColor;
                BackColor = filer.DirTreeBColor;
                MakeMenu();
            }

            TreeNode top = new TreeNode("Top");
            top.Name = "Top";
            top.ImageIndex = top.SelectedImageIndex = ImageNo.MYCOM;
            Nodes.Add(top);
            // The drives are loaded before Top is expanded, so it opens with real children.
            LoadNodes(top);
            top.Expand();
        }

        //----------------------------------------------
        // 選択中のノードのフルパス（FormBrouse が読む）
        public override string Text
        {
            get { return SelectedNode == null ? "" : SelectedNode.Name; }
            set { base.Text = value; }
        }

        //----------------------------------------------
        // path（ファイルリストの mDirName、"Top" も）まで展開して選択する。ファイルリストには送り返さない。
        // 途中のノードと path のノードの子を読み直すので、名前を変えたり削除したフォルダーは消える。
        public void SetCurrent(string path)
        {
            // The path is normalized once, and each child's key is compared against it. Example:
            // for "C:\\Users\\a" the key is "C:/Users/a". The drive node "C:\\" has key "C:",
            // which matches because the key starts with "C:/". Next "C:\\Users" matches, and the
            // walk continues until a child key equals the target.
            string key = Key(path);
            TreeNode node = Nodes[0];
            LoadNodes(node);
            while (path != "Top")
            {
                // 子の中から path を含むいちばん長いパスのものへ進む（ドライブ "/" は全てを含む）
                TreeNode next = null;
                foreach (TreeNode n in node.Nodes)
                {
                    string k = Key(n.Name);
                    // Adding "/" to k stops a partial name such as "C:/Use" from matching
                    // "C:/Users". The length test keeps the deepest matching child.
                    if ((k == key || k == "" || key.StartsWith(k + "/"))
                        && (next == null || k.Length > Key(next.Name).Length))
                        next = n;
                }
                // If no child matches, for example because the folder was deleted, the loop stops
                // and the deepest node reached so far is selected.
                if (next == null) break;
                // Expanding each ancestor leaves the selected node inside an open branch.
                node.Expand();
                node = next;
                LoadNodes(node);
                if (Key(node.Name) == key) break;
            }
            SelectedNode = node;
            node.EnsureVisible();
        }

        // パスの比較用："\\"、"/" の違い、前後と重なった区切りを除いて "/" でつなぐ
        // （"\\"、"/proc\\"、"\\/etc" なども同じパスとして見つける）
        static string Key(string path)
        {
            // Example: "\\/etc" splits into just "etc", and "C:\\" becomes "C:".
            return String.Join("/", path.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries));
        }

        //----------------------------------------------
        // 子ノードを読み直す：無くなったフォルダーを消し、新しいフォルダーを足す
        // （残ったノードは展開状態ごとそのまま）
        void LoadNodes(TreeNode node)
        {
            string[] dirs;
            try
            {
                // Only the root has no parent, so only Top lists drives.
                if (node.Parent == null) dirs = Directory.GetLogicalDrives();
                else dirs = Directory.GetDirectories(node.Name);
            }
            catch  // アクセス許可がない、準備のできていないドライブなど
            {
                dirs = new string[0];
            }
            // Sorting gives the order that the insert loop relies on when it walks dirs and the
            // kept nodes side by side by index.
            Array.Sort(dirs);

            BeginUpdate();
            // Removal runs backwards so that RemoveAt does not shift nodes still to be checked.
            // The empty-named placeholder is never in dirs, so it is removed here too.
            for (int i = node.Nodes.Count - 1; i >= 0; i--)
            {
                if (Array.IndexOf(dirs, node.Nodes[i].Name) < 0) node.Nodes.RemoveAt(i);
            }
            for (int i = 0; i < dirs.Length; i++)
            {
                // A node already at index i with the same path is kept, together with its children
                // and expanded state. Otherwise a new node is inserted at i. Example: with nodes
                // [A, C] and dirs [A, B, C], A is kept, B is inserted before C, and C is then
                // found in place.
                if (i < node.Nodes.Count && node.Nodes[i].Name == dirs[i]) continue;
                // Drives show their full name, and folders show only their last segment.
                TreeNode n = new TreeNode(node.Parent == null ? dirs[i] : Path.GetFileName(dirs[i]));
                n.Name = dirs[i];
                // Mono はツリーの SelectedImageIndex では選択中の絵を描かないので、ノードごとに決める
                n.ImageIndex = ImageNo.FOLDER;
                n.SelectedImageIndex = ImageNo.FOLDEROPEN;
                if (node.Parent == null) n.ImageIndex = n.SelectedImageIndex = DriveImage(dirs[i]);
                n.Nodes.Add("");    // 展開ボタンを出すための仮のノード（展開時に読み直して消える）
                node.Nodes.Insert(i, n);
            }
            EndUpdate();
        }

        static int DriveImage(string drive)
        {
            // Drive types other than CD and removable, such as network drives, get the hard-disk
            // icon.
            DriveType t = new DriveInfo(drive).DriveType;
            if (t == DriveType.CDRom) return ImageNo.CD;
            if (t == DriveType.Removable) return ImageNo.FD;
            return ImageNo.HDD;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            // Reloading before the base raises BeforeExpand means each expansion refreshes the
            // children from disk.
            LoadNodes(e.Node);
            base.OnBeforeExpand(e);
        }

        // Mono はキーでの選択を OnKeyDown の中で TreeViewAction.Unknown として知らせる
        protected override void OnKeyDown(KeyEventArgs e)
        {
            mByKey = true;
            base.OnKeyDown(e);
            mByKey = false;
        }

        // 利用者（マウス、キー）が選んだフォルダーをファイルリストに表示する
        // （SetCurrent や Mono がハンドル作成時などに選び直したときは Unknown なので送らない）
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            Invalidate();   // Mono は選択が変わっても文字の所しか描き直さず、フォルダーの絵が元のまま残る
            if (mFiler == null) return;
            if (e.Action != TreeViewAction.ByMouse && e.Action != TreeViewAction.ByKeyboard && !mByKey) return;
            mFiler.mFileList.SetCurrent(e.Node.Name, false);
            Focus();    // ファイルリストに移ったフォーカスを戻し、続けてキーで選べるようにする
        }

        //----------------------------------------------
        // コンテキストメニュー
        void MakeMenu()
        {
            ToolStripMenuItem layout = new ToolStripMenuItem("レイアウト");
            layout.DropDownItems.Add("閉じる", null, new EventHandler(menuClose_Click));
            layout.DropDownItems.Add("ファイルリスト", null, new EventHandler(menuOpenFileList_Click));
            layout.DropDownItems.Add("ビュー", null, new EventHandler(menuOpenView_Click));
            ToolStripMenuItem font = new ToolStripMenuItem("フォント／色");
            font.DropDownItems.Add("フォント", null, new EventHandler(menuFont_Click));
            font.DropDownItems.Add("文字色", null, new EventHandler(menuForeColor_Click));
            font.DropDownItems.Add("背景色", null, new EventHandler(menuBackColor_Click));
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.Add(layout);
            ContextMenuStrip.Items.Add(font);
        }

        void menuClose_Click(object sender, EventArgs e)
        {
            // Asks the Filer to remove this part's split; the Filer does nothing if the tree is
            // the only part shown.
            mFiler.PainClose(this);
        }

        void menuOpenFileList_Click(object sender, EventArgs e)
        {
            // Opens the file list beside the tree; PainOpen returns at once if the list is already
            // shown.
            mFiler.PainOpen(this, mFiler.mFileList);
        }

        void menuOpenView_Click(object sender, EventArgs e)
        {
            mFiler.PainOpen(this, mFiler.mView);
        }

        // フォント
        void menuFont_Click(object sender, EventArgs e)
        {
            FontDialog f = new FontDialog();
            f.Font = Font;
            if (f.ShowDialog() == DialogResult.OK) Font = f.Font;
            // The font is written back whether or not the dialog was confirmed, so the Filer
            // always holds the tree's current font for saving.
            mFiler.DirTreeFont = Font;
            f.Dispose();
        }

        // 文字色
        void menuForeColor_Click(object sender, EventArgs e)
        {
            ColorDialog a = new ColorDialog();
            a.Color = ForeColor;
            if (a.ShowDialog() == DialogResult.OK) ForeColor = a.Color;
            // The colour is stored back on the Filer even on cancel, which keeps the saved value
            // equal to what is shown.
            mFiler.DirTreeFColor = ForeColor;
            a.Dispose();
        }

        // 背景色
        void menuBackColor_Click(object sender, EventArgs e)
        {
            ColorDialog a = new ColorDialog();
            a.Color = BackColor;
            if (a.ShowDialog() == DialogResult.OK) BackColor = a.Color;
            // Like the foreground colour, the background colour is written back either way.
            mFiler.DirTreeBColor = BackColor;
            a.Dispose();
        }
    }
}
