/*
 * Hosts one file-browsing pane: a caption label on top and a body where a folder tree, a file list
 * and a viewer are nested in SplitContainers as LayoutFormat describes. FilerLayout creates the
 * three parts and parses the format recursively. PainClose and PainOpen rearrange the containers
 * at run time and then rebuild LayoutFormat, Distance1 and Distance2 from the live controls, so
 * the saved settings follow what is shown. When a pane is split, its settings are copied field by
 * field, and the caption shows the pane's place among mConfig.Pages[0].Filers and whether it is
 * current.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quavaza
{
    /// <summary>
    /// フィラー：見出しの下にフォルダーツリー、ファイルリスト、ビューの３つの部品を
    /// LayoutFormat に従って SplitContainer で並べる。
    /// </summary>
    public class Filer : System.Windows.Forms.UserControl
    {
        public FormMain mParent;
        public Lang mLang;
        public Config mConfig;
        public string mFilerName = "";

        /// <summary>
        /// The trailing numbers are the digits LayoutFormat uses for each part, as Part and PartNo
        /// map them.
        /// </summary>
        public DirTree mDirTree = null;     // 0
        public FileList mFileList = null;   // 1
        public View mView = null;           // 2

        //---------- Config に保存する設定
        public string mDirName = "Top";     // 表示中のフォルダー（Top はドライブ一覧）
        /// <summary>
        /// PageLayoutFormat と同じ深さ優先の書式。数字が部品（0 DirTree 1 FileList 2 View）、
        /// H/V が SplitContainer（Horizontal/Vertical）で、その後に２つの子が続く。
        /// 最初の SplitContainer の位置が Distance1、２つ目が Distance2。
        /// </summary>
        public string LayoutFormat = "V0H12";
        /// <summary>
        /// Example: "V0H12" gives a vertical split at Distance1 with the tree on the left. On the
        /// right is a horizontal split at Distance2, holding the file list above the view.
        /// </summary>
        public int Distance1 = 200;
        public int Distance2 = 300;
        public Font DirTreeFont = Control.DefaultFont;
        public Font FileListFont = Control.DefaultFont;
        public Font ViewFont = Control.DefaultFont;
        public Color DirTreeFColor = SystemColors.WindowText;
        public Color FileListFColor = SystemColors.WindowText;
        public Color ViewFColor = SystemColors.WindowText;
        public Color DirTreeBColor = SystemColors.Window;
        public Color FileListBColor = SystemColors.Window;
        public Color ViewBColor = SystemColors.Window;
        public int mImageLabelAncher = 0;       // 0 左上 1 右上 2 左下 3 右下
        public int mImageLabelDispMode = 1;     // 0 非表示 1 ファイル名 2 詳細
        public int mImageLabelPosX = 0;
        public int mImageLabelPosY = 0;
        public int DispMode = 0;                // 0 リスト表示 1 縮小表示
        public int ThumW = 128;
        public int ThumH = 128;
        public int ThumPad = 8;
        public int NameW = 200;
        public int TypeW = 60;
        public int SizeW = 100;
        public int DateW = 150;
        public bool ColumType = true;
        public bool ColumSize = true;
        public bool ColumDate = true;
        public int SortType = 1;                // 1 名前 2 種類 3 サイズ 4 更新日
        public bool SortReverse = false;
        public int ScaleMode = 1;               // 1～5

        private Label mHead;    // 見出し
        private Panel mBody;    // 部品を置く領域

        /// <summary>
        /// This only links the pane to the main form's language and config; the parts are not
        /// created until FilerLayout.
        /// </summary>
        public Filer(FormMain parent)
        {
            mParent = parent;
            mLang = parent.mLang;
            mConfig = parent.mConfig;
        }

        //---------- 画面分割：元のフィラーの設定を引き継ぐ
        public Filer(Filer src) : this(src.mParent)
        {
            mDirName = src.mDirName;
            LayoutFormat = src.LayoutFormat;
            Distance1 = src.Distance1;
            Distance2 = src.Distance2;
            DirTreeFont = src.DirTreeFont;
            FileListFont = src.FileListFont;
            ViewFont = src.ViewFont;
            DirTreeFColor = src.DirTreeFColor;
            FileListFColor = src.FileListFColor;
            ViewFColor = src.ViewFColor;
            DirTreeBColor = src.DirTreeBColor;
            FileListBColor = src.FileListBColor;
            ViewBColor = src.ViewBColor;
            mImageLabelAncher = src.mImageLabelAncher;
            mImageLabelDispMode = src.mImageLabelDispMode;
            mImageLabelPosX = src.mImageLabelPosX;
            mImageLabelPosY = src.mImageLabelPosY;
            DispMode = src.DispMode;
            ThumW = src.ThumW;
            ThumH = src.ThumH;
            ThumPad = src.ThumPad;
            NameW = src.NameW;
            TypeW = src.TypeW;
            SizeW = src.SizeW;
            DateW = src.DateW;
            ColumType = src.ColumType;
            ColumSize = src.ColumSize;
            ColumDate = src.ColumDate;
            SortType = src.SortType;
            SortReverse = src.SortReverse;
            ScaleMode = src.ScaleMode;
        }

        //----------------------------------------------
        // 部品を作成して配置する（パネルに置かれ、設定を読み込んだ後に呼ばれる）
        public void FilerLayout()
        {
            // 分割位置を実際の大きさで決めるため、先に親に合わせる
            this.Dock = DockStyle.Fill;

            mHead = new Label();
            mHead.Dock = DockStyle.Top;
            // The caption is one text line high plus 4 pixels.
            mHead.Height = Font.Height + 4;
            mHead.TextAlign = ContentAlignment.MiddleLeft;

            mBody = new Panel();
            mBody.Dock = DockStyle.Fill;

            // mBody is added before mHead because the control added last is docked first, so the
            // top label takes its strip and the Fill panel gets the rest.
            this.Controls.Add(mBody);
            this.Controls.Add(mHead);

            mDirTree = new DirTree(this, mLang);
            mFileList = new FileList(this);
            mView = new View(this);
            mDirTree.Dock = mFileList.Dock = mView.Dock = DockStyle.Fill;

            // pos is the read index into LayoutFormat. cnt counts the splits met so far, so the
            // first split gets Distance1 and later ones get Distance2.
            int pos = 0, cnt = 0;
            MakeLayout(mBody, ref pos, ref cnt);

            mFileList.SetCurrent(mDirName, true);

            // 他のフィラーの [n/m] を付け直す
            foreach (Filer f in mConfig.Pages[0].Filers)
            {
                // A new pane changes the m in every other caption's [n/m], so each pane with a
                // loaded list rebuilds its caption. Panes not yet laid out are skipped.
                if (f != this && f.mFileList != null && f.mFileList.mList != null)
                    f.SetFilerHead(f.mFileList.mList);
            }
            // Last, this pane becomes current and all captions are recoloured.
            setCurrent();
        }

        // LayoutFormat の pos 文字目から一つの部品または SplitContainer を parent に置く
        void MakeLayout(Control parent, ref int pos, ref int cnt)
        {
            // Each call reads one character and advances past it. A split's two recursive calls
            // each consume one whole subtree, so the children are read in order. Any digit other
            // than 0 or 1 gives the view.
            char c = LayoutFormat[pos++];
            if (c == 'H' || c == 'V')
            {
                SplitContainer sc = new SplitContainer();
                sc.Dock = DockStyle.Fill;
                if (c == 'H') sc.Orientation = Orientation.Horizontal;
                else sc.Orientation = Orientation.Vertical;
                parent.Controls.Add(sc);
                // The distance is set after the container is added and docked, so SetDistance
                // measures against its real size.
                if (cnt++ == 0) SetDistance(sc, Distance1);
                else SetDistance(sc, Distance2);
                MakeLayout(sc.Panel1, ref pos, ref cnt);
                MakeLayout(sc.Panel2, ref pos, ref cnt);
            }
            else
            {
                parent.Controls.Add(Part(c - '0'));
            }
        }

        // 親の大きさを超える位置は半分にする
        static void SetDistance(SplitContainer sc, int d)
        {
            // Horizontal orientation stacks the panels, so the limit is the height. Example: 300
            // in a 200-high container becomes 100, and -1 always gives half.
            int max = sc.Orientation == Orientation.Horizontal ? sc.Height : sc.Width;
            if (d >= max || d < 0) d = max / 2;
            sc.SplitterDistance = d;
        }

        Control Part(int no)
        {
            if (no == 0) return mDirTree;
            if (no == 1) return mFileList;
            return mView;
        }

        /// <summary>
        /// Anything other than the tree or the list maps to 2, mirroring Part.
        /// </summary>
        int PartNo(Control part)
        {
            if (part == mDirTree) return 0;
            if (part == mFileList) return 1;
            return 2;
        }

        //----------------------------------------------
        // 現在の配置を LayoutFormat、Distance1、Distance2 に書き戻す
        public void MakeLayoutFormat()
        {
            LayoutFormat = "";
            int cnt = 0;
            // The walk starts from the body's single top control, which is either a lone part or
            // the outermost split.
            MakeFormat(mBody.Controls[0], ref cnt);
        }

        void MakeFormat(Control c, ref int cnt)
        {
            SplitContainer sc = c as SplitContainer;
            if (sc == null)
            {
                LayoutFormat += PartNo(c).ToString();
                return;
            }
            if (sc.Orientation == Orientation.Horizontal) LayoutFormat += "H";
            else LayoutFormat += "V";
            // This counts splits in the same depth-first order that MakeLayout reads them, so the
            // distances round-trip.
            if (cnt++ == 0) Distance1 = sc.SplitterDistance;
            else Distance2 = sc.SplitterDistance;
            MakeFormat(sc.Panel1.Controls[0], ref cnt);
            MakeFormat(sc.Panel2.Controls[0], ref cnt);
        }

        //----------------------------------------------
        // 部品を閉じる：隣の部品が SplitContainer の場所を引き継ぐ（最後の部品は閉じない）
        public void PainClose(Control part)
        {
            // A part with no parent is already closed, and a part sitting directly in mBody is the
            // only one shown; both cases return without change.
            if (part.Parent == null || part.Parent == mBody) return;

            // A part sits in a SplitterPanel, whose parent is the SplitContainer.
            SplitContainer sc = (SplitContainer)part.Parent.Parent;
            Control cnt;
            if (sc.Panel1.Controls[0] == part) cnt = sc.Panel2.Controls[0];
            else cnt = sc.Panel1.Controls[0];
            // Both panels are emptied before the container is disposed, because disposing a
            // control disposes its children. This keeps the sibling and the closed part alive so
            // PainOpen can reuse the part later.
            sc.Panel1.Controls.Clear();
            sc.Panel2.Controls.Clear();

            Control pcnt = sc.Parent;
            pcnt.Controls.Remove(sc);
            sc.Dispose();
            // The sibling takes the container's place. Example: closing the view in "V0H12" leaves
            // "V01" once MakeLayoutFormat runs.
            pcnt.Controls.Add(cnt);

            MakeLayoutFormat();
        }

        //----------------------------------------------
        // 閉じている部品を開く：sender の場所を二つに分けて隣に置く
        // フォルダーツリーは左右、それ以外は上下に分け、番号の小さい部品を左（上）にする
        public void PainOpen(Control sender, Control part)
        {
            // A part that already has a parent is on screen, so it is not opened again.
            if (part.Parent != null) return;

            SplitContainer sc = new SplitContainer();
            sc.Dock = DockStyle.Fill;
            if (sender == mDirTree || part == mDirTree) sc.Orientation = Orientation.Vertical;
            else sc.Orientation = Orientation.Horizontal;

            // Clearing sender's panel, or mBody, detaches sender so it can be re-added inside the
            // new container.
            Control cnt = sender.Parent;
            cnt.Controls.Clear();
            cnt.Controls.Add(sc);
            // -1 is below zero, so SetDistance puts the splitter at half the area.
            SetDistance(sc, -1);

            // Example: opening the tree (0) from the list (1) puts the tree on the left, and
            // opening the view (2) from the list puts the list on top.
            if (PartNo(part) < PartNo(sender))
            {
                sc.Panel1.Controls.Add(part);
                sc.Panel2.Controls.Add(sender);
            }
            else
            {
                sc.Panel1.Controls.Add(sender);
                sc.Panel2.Controls.Add(part);
            }

            MakeLayoutFormat();
        }

        //----------------------------------------------
        // 見出し：[n/m] フォルダー名　ファイル数　合計サイズ
        public void SetFilerHead(List<Cell> list)
        {
            List<Filer> filers = mConfig.Pages[0].Filers;
            int cnt = 0;
            long size = 0;
            foreach (Cell c in list)
            {
                // Folders and drives are left out of both the count and the total size.
                if (c.Type == Lang.TYPE_FOLDER || c.Type == Lang.TYPE_DRIVE) continue;
                cnt++;
                size += c.Length;
            }
            // Example: the second of three panes holding 12 files totalling 1234567 bytes shows
            // "[2/3] ", the folder, "12 ファイル" and "1,234,567 バイト".
            mHead.Text = "[" + (filers.IndexOf(this) + 1) + "/" + filers.Count + "] " + mDirName
                + "　" + cnt + " ファイル　" + String.Format("{0:#,0}", size) + " バイト";
        }

        //----------------------------------------------
        // カレントフィラーにする
        public void setCurrent()
        {
            // The config records this pane as current. Captions of panes not yet laid out (mHead
            // null) are skipped.
            mConfig.mCurrentFiler = this;
            foreach (Filer f in mConfig.Pages[0].Filers)
            {
                if (f.mHead == null) continue;
                if (f == this)
                {
                    f.mHead.BackColor = SystemColors.ActiveCaption;
                    f.mHead.ForeColor = SystemColors.ActiveCaptionText;
                }
                else
                {
                    f.mHead.BackColor = SystemColors.InactiveCaption;
                    f.mHead.ForeColor = SystemColors.InactiveCaptionText;
                }
            }
        }
    }
}
