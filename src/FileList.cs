/*
 * A Windows Forms control that shows one folder, or the list of drives, either as a detail list
 * with resizable columns or as a grid of thumbnails, and runs the keyboard, mouse, drag-and-drop
 * and context-menu commands on its entries. SetCurrent builds mList and stores it in
 * mConfig.Lists; Sort, Reverse, Filter and the duplicate check then reorder or replace it, while
 * mSelectedList and mCurrentIndex track the selection and the cursor. Disp calls Refresh, which
 * runs OnPaint and ListPaint. ListPaint sets the layout fields that every mouse hit test divides
 * by, so those tests only work after a first paint. In thumbnail mode each paint starts a ThumMake
 * worker; SwThreadEnd stops it, and Disp and SetCurrent join it before mList changes.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

using Microsoft.Win32;
using System.Threading;

namespace Quavaza
{
    public class FileList : System.Windows.Forms.UserControl
    {

        public Filer mFiler = null;
        public Lang mLang = null;
        public Config mConfig = null;
        /// <summary>
        /// Entries in display order. In a folder, entry 0 is the parent-folder entry, entries 1 to
        /// mDirMax-1 are subfolders and the rest are files. In the drive list every entry is a
        /// drive and mDirMax equals the count. After a load this is the same object as the list
        /// cached in mConfig.Lists, so edits made here also change the cache; Filter and the
        /// duplicate check replace it with a list of their own.
        /// </summary>
        public System.Collections.Generic.List<Cell> mList = null; // ファイルリスト

        /// <summary>
        /// Holds indexes into mList, not cells, so any reorder or replacement of mList must clear
        /// or rebuild it. Each index is kept once through the Remove-then-Add pattern used below.
        /// The list order is the order of selection: Shift-click takes the last element as its
        /// anchor, and the HTML export writes entries in this order.
        /// </summary>
        public List<int> mSelectedList = new List<int>();	    		 // 選択リスト
        /// <summary>
        /// Index of the first file, and so the boundary between the folder part and the file part
        /// that Sort, Reverse, Filter and select-all use. The parent entry at index 0 is counted,
        /// so a folder with three subfolders has mDirMax 4.
        /// </summary>
        public int mDirMax = 0;			       // フォルダー数
        public int mCurrentIndex = -1;       // 選択位置（-1は未選択）
        public int mStartRow = 0;            // 表示位置
        /// <summary>
        /// Cursor position recorded by the last paint. When mCurrentIndex differs from it,
        /// ListPaint scrolls to bring the cursor into view; setting it to -1 or -2 forces that
        /// check. Up and Down store the old cursor here before moving, and SetSelect uses that
        /// value as the first Shift anchor. MouseUpFunc treats a click whose index equals this
        /// value as a second click on the same cell.
        /// </summary>
        public int mSaveCurrentIndex = -1;   // 表示時の選択位置（-1は未表示）
        /// <summary>
        /// OnPaint records the painted start row here, and each change of list, sort or filter
        /// resets it to -1.
        /// </summary>
        public int mSaveStartRow = -1;       // 表示時の表示位置（-1は未表示）

        /// <summary>
        /// Splitter drag state. mSwSplit is true from a press on a splitter until its release.
        /// mSaveSplit is the X of the press in control coordinates, and mOrgSplitX1 to mOrgSplitX4
        /// are the four splitter positions at the press, so the release moves all dependent
        /// splitters by one common amount.
        /// </summary>
        bool mSwSplit = false;
        int mSaveSplit = 0;
        int mOrgSplit = 0;
        int mOrgSplitX1 = 0;
        int mOrgSplitX2 = 0;
        int mOrgSplitX3 = 0;
        int mOrgSplitX4 = 0;

        //表示のためのパラメーター
        int mRowMax = 0;       // 最大表示行
        /// <summary>
        /// Entry drawn highlighted while files are dragged over it, the same way as a selected
        /// entry; -1 means no target. DragEnterOver sets it, and the drop, the drag leaving and
        /// ListMove clear it.
        /// </summary>
        public int mTargetIndex = -1; // ドロップ移動先表示用
        private Point mMouseDownPoint = new Point(0, 0); //マウスダウン位置
        /// <summary>
        /// Anchor of a Shift range made with the keyboard. -1 means unset: SetSelect fixes it on
        /// the first Shift move and clears it on a move without modifiers.
        /// </summary>
        private int mSelectBaseIndex = -1;	// Shift選択の際の支点
        /// <summary>
        /// Number of entries on one screen, mColMax * mRowMax, less one row when the horizontal bar
        /// is shown; Page Down moves the cursor by this amount.
        /// </summary>
        private int mDispMax = 0;	    // 最大表示数
        /// <summary>
        /// One in list mode, where a cell is a whole row; in thumbnail mode it is the number of
        /// thumbnail cells that fit across the control.
        /// </summary>
        private int mColMax = 1;      // 横に何セル表示するか
        private int mCellW = 0;       // セル幅
        private int mCellH = 0;       // セル高さ
        private int mHeadH = 0;       // 見出し高さ
        /// <summary>
        /// Y where the first row of entries starts: the header height in list mode, zero in
        /// thumbnail mode. Every hit test subtracts it before dividing by mCellH.
        /// </summary>
        private int mTop = 0;         // 一覧表示上余白
        /// <summary>
        /// Horizontal scroll offset, zero or negative because it is minus the horizontal bar's
        /// value. Drawing adds it to X, and ListPaint moves the splitters by each change of it.
        /// </summary>
        private int mStartX = 0;      // 表示開始横位置
        /// <summary>
        /// Offset already applied to the splitters, so ListPaint moves them only by the difference
        /// to mStartX.
        /// </summary>
        private int mSaveStartX = 0;  // 保存横位置

        /// <summary>
        /// Header texts, including the " +" or " -" sort mark, refreshed by each HeadPaint; the
        /// splitter handlers measure them to get each column's minimum width.
        /// </summary>
        private string headName = "";
        private string headType = "";
        private string headSize = "";
        private string headDate = "";
        /// <summary>
        /// Column start X positions within a row, without the scroll offset. ListPaint derives them
        /// from the splitters; mNameX is the icon square's width in list mode and zero in thumbnail
        /// mode.
        /// </summary>
        private int mNameX = 0;
        private int mTypeX = 0;
        private int mSizeX = 0;
        private int mDateX = 0;

        /// <summary>
        /// Modifier state of the last key press, set in ProcessDialogKey and cleared on any key
        /// release. Mouse handlers and SetSelect read it to choose between toggling, extending and
        /// replacing the selection.
        /// </summary>
        public bool mAlt = false;
        public bool mShift = false;
        public bool mControl = false;

        /// <summary>
        /// mList index of the entry whose inline rename box is open; RenameEnd renames this cell.
        /// </summary>
        int mRenameIndex = -1;

        /// <summary>
        /// Full path of the entry under the cursor, refreshed by each Disp, or empty when the
        /// cursor is outside the list.
        /// </summary>
        public string mCurrentFileName = "";
        /// <summary>
        /// Background thumbnail worker and its stop flag. The worker checks the flag before each
        /// entry. Code that changes or repaints the list sets the flag to true and joins the
        /// worker, and ListPaint clears it before starting a new one.
        /// </summary>
        public Thread ThreadThumMake = null;
        public bool SwThreadEnd = true;
        private VScrollBar vScrollBar;  // 縦スクロールバー
        private HScrollBar hScrollBar;  // 横スクロールバー

        // スプリッター
        private PictureBox spliterX1;
        private PictureBox spliterX2;
        private PictureBox spliterX3;
        private PictureBox spliterX4;

        /// <summary>
        /// Column visibility as of the last ListPaint. A difference from the Filer's current flags
        /// means a column was just toggled, which makes ListPaint shift the splitters exactly once.
        /// </summary>
        bool mSaveColumType = true;
        bool mSaveColumSize = true;
        bool mSaveColumDate = true;

        /// <summary>
        /// Not null only while an inline rename is open. Mouse down, the wheel and SetCurrent call
        /// RenameEnd first, so the typed name is applied before the list changes under it.
        /// </summary>
        private TextBox textBoxName = null;

		/// <summary>
		/// HeadClick reads the X of this press and MouseUpFunc reads its button, so both act on the
		/// press rather than on the release.
		/// </summary>
		private MouseEventArgs mMouseDown = null; 				// マウスダウン情報。MouseUpでClickの代わり。

        private int mMouseDownIndex = -1;	// 左ボタンでマウスダウンしたインデックス。ドラッグ用
        private bool swDragDrop = false;	// 外部プログラム向けドラッグドロップが実行されると、外部からのMouseUpイベント発生する。true：フラグ有り false：フラグ無
        private int mMouseMoveIndex = -1;	// マウスカーソルを合わせているセル
        /// <summary>
        /// Tick count of the last click; MouseUpFunc compares against it to tell a quick second
        /// click (open) from a slow one (rename).
        /// </summary>
        private int mSaveTime = System.Environment.TickCount;	// 前回マウスアップした時刻
        private int mPad = 8;
 
        /// <summary>
        /// The Filer's fields must be copied before InitializeComponent2 runs, because it reads the
        /// Filer's font, colors, column widths and display mode, and it reads mConfig through
        /// UM_Make.
        /// </summary>
        public FileList(Filer f)
        {
            mFiler = f;
            mLang = f.mLang;
            mConfig = f.mConfig;

            InitializeComponent();

            InitializeComponent2();

        }

        //----------------------------------------------
        // コントロール初期化
        //----------------------------------------------
        private void InitializeComponent2()
        {

            // The font comes first: with AutoScaleMode.Font a font change scales the child
            // controls (at the next ResumeLayout while layout is suspended), which would move the
            // splitters placed below for this font.
            Font = mFiler.FileListFont;

            // Layout stays suspended while the children are created and positioned;
            // ResumeLayout(false) below then resumes it without forcing a layout pass.
            this.SuspendLayout();

            // その他パラメータ設定
            menuType.Checked = mFiler.ColumType;
            // The column menu checks start from the Filer's flags; the toggle handlers keep both
            // in step after that.
            menuSize.Checked = mFiler.ColumSize;
            menuDate.Checked = mFiler.ColumDate;

            // 縦スクロールコントロール生成
            vScrollBar = new VScrollBar();
            // The vertical bar starts hidden. ListPaint shows it and sets its range and position
            // only when more entries exist than fit on one screen. Forwarding KeyDown keeps the
            // list keys working if the bar ever takes focus.
            vScrollBar.TabStop = false;
            vScrollBar.Visible = false;
            vScrollBar.Scroll += new ScrollEventHandler(vScrollBar_Scroll);
            vScrollBar.KeyDown += new KeyEventHandler(FileList_KeyDown);

            // 横スクロールコントロール生成
            hScrollBar = new HScrollBar();
            // Docked at the bottom, so it needs no manual placement; ListPaint shows it only in
            // list mode when a row is wider than the control.
            hScrollBar.Dock = DockStyle.Bottom;
            hScrollBar.TabStop = false;
            hScrollBar.Visible = false;
            hScrollBar.Scroll += new ScrollEventHandler(hScrollBar_Scroll);
            hScrollBar.KeyDown += new KeyEventHandler(FileList_KeyDown);

            // スプリッター生成
            spliterX1 = new PictureBox();
            // The handlers shared by all four splitters tell them apart by this Name.
            spliterX1.Name = "X1";
            // Splitters are laid out left to right as name | type | size | date. Each one sits at
            // the previous one's right edge plus the stored column width. Example: NameW 200,
            // Font.Height 15 and TypeW 60 give X1 at 200 + 21 = 221 and X2 at 221 + 2 + 60 = 283.
            // The name column starts after the icon square, Font.Height + 6 wide as in ListPaint,
            // so Font is already FileListFont here.
            spliterX1.Left = mFiler.NameW + Font.Height + 6;
            spliterX1.TabStop = false;
            // Each splitter is a two-pixel bar. Its height starts at ThumH, and OnResize stretches
            // it to the control's full height.
            spliterX1.Width = 2;
            spliterX1.Height = mFiler.ThumH;
            spliterX1.BackColor = System.Drawing.Color.DarkGray;
            // Every splitter forwards keys to the list and uses the same mouse handlers, which
            // read the sender's Name.
            spliterX1.KeyDown += new KeyEventHandler(FileList_KeyDown);
            spliterX1.MouseUp += new MouseEventHandler(Spliter_MouseUp);
            spliterX1.MouseDown += new MouseEventHandler(Spliter_MouseDown);
            spliterX1.MouseMove += new MouseEventHandler(Spliter_MouseMove);
            spliterX1.MouseEnter += new EventHandler(Spliter_MouseEnter);
            spliterX1.MouseLeave += new EventHandler(Spliter_MouseLeave);
            spliterX1.DoubleClick += new EventHandler(Spliter_DoubleClick);

            spliterX2 = new PictureBox();
            spliterX2.Name = "X2";
            // Each later splitter sits at the previous one's right edge plus that column's stored
            // width, and copies the first splitter's style.
            spliterX2.Left = spliterX1.Left + spliterX1.Width + mFiler.TypeW;
            spliterX2.TabStop = spliterX1.TabStop;
            spliterX2.Top = spliterX1.Top;
            spliterX2.Width = spliterX1.Width;
            spliterX2.Height = spliterX1.Height;
            spliterX2.BackColor = spliterX1.BackColor;
            spliterX2.KeyDown += new KeyEventHandler(FileList_KeyDown);
            spliterX2.MouseUp += new MouseEventHandler(Spliter_MouseUp);
            spliterX2.MouseDown += new MouseEventHandler(Spliter_MouseDown);
            spliterX2.MouseMove += new MouseEventHandler(Spliter_MouseMove);
            spliterX2.MouseEnter += new EventHandler(Spliter_MouseEnter);
            spliterX2.MouseLeave += new EventHandler(Spliter_MouseLeave);
            spliterX2.DoubleClick += new EventHandler(Spliter_DoubleClick);

            spliterX3 = new PictureBox();
            spliterX3.Name = "X3";
            spliterX3.Left = spliterX2.Left + spliterX2.Width + mFiler.SizeW;
            spliterX3.TabStop = spliterX1.TabStop;
            spliterX3.Top = spliterX1.Top;
            spliterX3.Width = spliterX1.Width;
            spliterX3.Height = spliterX1.Height;
            spliterX3.BackColor = spliterX1.BackColor;
            spliterX3.KeyDown += new KeyEventHandler(FileList_KeyDown);
            spliterX3.MouseUp += new MouseEventHandler(Spliter_MouseUp);
            spliterX3.MouseDown += new MouseEventHandler(Spliter_MouseDown);
            spliterX3.MouseMove += new MouseEventHandler(Spliter_MouseMove);
            spliterX3.MouseEnter += new EventHandler(Spliter_MouseEnter);
            spliterX3.MouseLeave += new EventHandler(Spliter_MouseLeave);
            spliterX3.DoubleClick += new EventHandler(Spliter_DoubleClick);

            spliterX4 = new PictureBox();
            spliterX4.Name = "X4";
            spliterX4.Left = spliterX3.Left + spliterX3.Width + mFiler.DateW;
            spliterX4.TabStop = spliterX1.TabStop;
            spliterX4.Top = spliterX1.Top;
            spliterX4.Width = spliterX1.Width;
            spliterX4.Height = spliterX1.Height;
            spliterX4.BackColor = spliterX1.BackColor;
            spliterX4.KeyDown += new KeyEventHandler(FileList_KeyDown);
            spliterX4.MouseUp += new MouseEventHandler(Spliter_MouseUp);
            spliterX4.MouseDown += new MouseEventHandler(Spliter_MouseDown);
            spliterX4.MouseMove += new MouseEventHandler(Spliter_MouseMove);
            spliterX4.MouseEnter += new EventHandler(Spliter_MouseEnter);
            spliterX4.MouseLeave += new EventHandler(Spliter_MouseLeave);
            spliterX4.DoubleClick += new EventHandler(Spliter_DoubleClick);

            // The colors come from the Filer; the color menu items change them and write them
            // back.
            ForeColor = mFiler.FileListFColor;
            BackColor = mFiler.FileListBColor;
            AllowDrop = true;

            // UserPaint makes OnPaint draw everything, and double buffering with
            // AllPaintingInWmPaint avoids flicker when ListPaint clears and redraws the whole
            // list.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // このコントロールにコントロールを追加
            this.Controls.Add(vScrollBar);
            // The splitters are child controls, so they lie over the header that ListPaint draws.
            this.Controls.Add(hScrollBar);
            this.Controls.Add(spliterX1);
            this.Controls.Add(spliterX2);
            this.Controls.Add(spliterX3);
            this.Controls.Add(spliterX4);

            // DispMode 0 is the detail list; any other value is thumbnail mode, the same split
            // that ListPaint makes.
            if (mFiler.DispMode == 0)
            {
                menuModeList.Checked = true;
                menuModeThum.Checked = false;
            }
            else
            {
                menuModeList.Checked = false;
                menuModeThum.Checked = true;
            }

            // UM_Make fills the user submenu from mConfig.userMenus, so mConfig must already be
            // set.
            UM_Make();	// ユーザメニューを作成

            this.ResumeLayout(false);

        }

        //----------------------------------------------
        // ウインドウサイズ変更
        //----------------------------------------------
        protected override void OnResize(EventArgs e)
        {
            // InitializeComponent sets Size before InitializeComponent2 creates the splitters, so
            // a resize can arrive while they are still null. Disp also returns early in that case,
            // because mList is still null.
            if (spliterX4 != null)
            {
                spliterX1.Height = Height;
                spliterX2.Height = Height;
                spliterX3.Height = Height;
                spliterX4.Height = Height;
            }

            // Forces the next paint to check that the cursor still fits in the new number of
            // visible rows.
            mSaveCurrentIndex = -1;
            Disp();
        }

        //----------------------------------------------
        // 全域キー処理：ここでオーバーライトしないと矢印キーを使用した移動時にフォーカスが移動してしまう。
        //----------------------------------------------
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // ProcessDialogKey runs before the form's focus handling, which is why arrow keys are
            // caught here. The flags are rebuilt from the modifier bits of every key.
            mAlt = false;
            mShift = false;
            mControl = false;
            if ((keyData & Keys.Alt) == Keys.Alt) mAlt = true;		// キーコードAltはここで検知する必要があるので使い方注意！
            if ((keyData & Keys.Shift) == Keys.Shift) mShift = true;
            if ((keyData & Keys.Control) == Keys.Control) mControl = true;

            // Up and Down move by a whole row (mColMax entries), and Left and Right move by one
            // entry. The Shift cases below call the same methods: the Shift flag set above makes
            // SetSelect extend the selection. Any other combination goes to the base class.
            if (keyData == Keys.Up)
            {
                ListUp();
                return true;
            }
            else if (keyData == Keys.Down)
            {
                ListDown();
                return true;
            }
            else if (keyData == Keys.Left)
            {
                ListBack();
                return true;
            }
            else if (keyData == Keys.Right)
            {
                ListNext();
                return true;
            }
            else if ((int)keyData == ((int)(Keys.Shift | Keys.Up)))
            {
                ListUp();
                return true;
            }
            else if ((int)keyData == ((int)(Keys.Shift | Keys.Down)))
            {
                ListDown();
                return true;
            }
            else if ((int)keyData == ((int)(Keys.Shift | Keys.Left)))
            {
                ListBack();
                return true;
            }
            else if ((int)keyData == ((int)(Keys.Shift | Keys.Right)))
            {
                ListNext();
                return true;
            }

            // Keys not handled above keep the normal dialog-key handling.
            return base.ProcessDialogKey(keyData);
        }

        //----------------------------------------------
        // キーダウン
        //----------------------------------------------
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Keys that don't change focus arrive here, both directly and forwarded from the
            // splitters and scroll bars through FileList_KeyDown.
            if (e.KeyCode == Keys.PageUp)
            {
                ListPageUp();
            }
            else if (e.KeyCode == Keys.PageDown)
            {
                ListPageDown();
            }
            else if (e.KeyCode == Keys.Home)
            {
                ListHome();
            }
            else if (e.KeyCode == Keys.End)
            {
                ListEnd();
            }
            else if (e.KeyCode == Keys.Back)    // BackSpace
            {
                ListBackSpace();
            }
            else if (e.KeyCode == Keys.Return)
            {
                // Return opens the cursor entry: a folder or drive is entered, and a file is
                // passed to the view with the open flag set.
                ListEnter(true);
            }
            else if (e.KeyCode == Keys.F2)
            {
                ListReName();
            }
            else if (e.KeyCode == Keys.M)
            {
                // The modes are those of ListMove: 1 move, 2 copy, 3 delete. ListMoveTo passes an
                // empty target folder to the dialog.
                ListMoveTo(1);
            }
            else if (e.KeyCode == Keys.C)
            {
                ListMoveTo(2);
            }
            else if (e.KeyCode == Keys.Delete)	// ファイルの削除
            {
                ListMoveTo(3);
            }
        }

        //----------------------------------------------
        // キーアップ
        //----------------------------------------------
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // Any key release clears all three flags; the next key press sets them again from its
            // own modifier bits.
            mAlt = false;
            mShift = false;
            mControl = false;
        }

        //----------------------------------------------
        // マウスダウン
        //----------------------------------------------
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press makes this pane's Filer current, so commands from the rest of the program
            // act on it.
            mFiler.setCurrent();
            mConfig.Pages[0].filer0 = mFiler; // 次回起動時に正しいカレントで開くための設定。
            swDragDrop = false;
            base.OnMouseDown(e);	// MouseEventHandlerをコールバック（登録されているイベントすべてを呼び出す）。

            // Stored before the button test, so a right-button press also counts for the following
            // release.
            mMouseDown = e;
            Focus(); // テキストボックスからカーソルが残ったままにならないように。

            // Only the left button changes the selection. A right press keeps the current
            // selection, so the context menu acts on it.
            if (e.Button != MouseButtons.Left) return;

            // The rename is applied before the click can change the selection or the cursor.
            if (textBoxName != null)	// テキストボックスが存在している場合
                RenameEnd();			// ファイル名を変更する

            // 見出し部
            if (e.Y < mTop)
            {
                // A press in the header records index -1. OnMouseUp treats a matching release with
                // index -1 as a header click.
                mMouseDownIndex = -1;
                return;
            }

            int x, idx2;
            // Hit test. Example in list mode with Font.Height 15: mTop and mCellH are both 21. Y
            // 70 gives row (70-21)/21 = 2, and with mStartRow 10 and mColMax 1 that is entry 12.
            // In thumbnail mode X / mCellW picks the column within the row.
            int y = (e.Y - mTop) / mCellH;
            int col = (e.X) / mCellW;
            int idx = (mStartRow + y) * mColMax + col;
            mMouseDownIndex = idx;	// マウスダウンしたインデックスを記録（ドラッグドロップ用）

            // Entry 0 and positions past the last entry take no part in Ctrl or Shift selection
            // and start no drag. Without Shift, the selection becomes just entry 0, or empty.
            if (idx <= 0 || idx >= mList.Count) // 範囲外のセルを選択した場合
            {
                // 全部解除
                if (!mShift)
                {
                    mSelectedList.Clear();
                    if (idx == 0) mSelectedList.Add(0);
                }
                Disp();
                return;
            }

            // Ctrl toggles only the clicked entry and keeps the rest of the selection.
            if (mControl)
            {
                if (mSelectedList.IndexOf(idx) < 0)
                    mSelectedList.Add(idx);
                else
                    mSelectedList.Remove(idx);
            }
            else if (mShift)
            {
                // Shift extends from the last selected entry, which falls back to 1 when nothing
                // is selected or the last entry is out of range. The anchor itself isn't added
                // again. Example: last selected 3, click 7 adds 4 to 7; click 1 instead adds 1 and
                // 2.
                idx2 = 1;
                if (mSelectedList.Count > 0) idx2 = mSelectedList[mSelectedList.Count - 1];
                if (idx2 <= 0 || idx2 >= mList.Count) idx2 = 1;
                if (idx < idx2)
                {
                    for (x = idx; x < idx2; x++)
                    {
                        mSelectedList.Remove(x);	// 同じインデックスは一つだけ持つ
                        mSelectedList.Add(x);
                    }
                }
                else
                {
                    for (x = idx2 + 1; x <= idx; x++)
                    {
                        mSelectedList.Remove(x);	// 同じインデックスは一つだけ持つ
                        mSelectedList.Add(x);
                    }
                }
            }
            else
            {
                // A plain click on an entry that is already selected keeps the whole selection, so
                // several entries can be dragged together. Only an unselected entry replaces the
                // selection.
                if (mSelectedList.IndexOf(idx) < 0)
                {
                    mSelectedList.Clear();
                    mSelectedList.Add(idx);
                }
            }
            // The new selection is painted before DoDragDrop blocks.
            Disp();

            // リスト表示の場合はアイコンを掴んだときだけドラッグする
            if (mFiler.DispMode == 0 && e.X >= spliterX1.Left) return;
            // A Ctrl-click that has just removed the entry from the selection starts no drag.
            if (mSelectedList.IndexOf(idx) < 0) return;

            // 複数ファイルがある場合
            string[] ss = new string[mSelectedList.Count];
            int i = 0;
            foreach (int p in mSelectedList)
                ss[i++] = mList[p].FullName;

            // ドラッグ＆ドロップ！始まる前にマウスボタンを離すと発動しない。
            DataObject obj = new DataObject();

            obj.SetData(DataFormats.FileDrop, ss);

            // Every press on a selected cell starts a drag. DoDragDrop returns only after the drop
            // or cancel, so a plain click ends as a drop onto this control, and FileList_DragDrop
            // turns a drop on the pressed cell into the click. Mono drops nothing when the button
            // is let go unmoved, so the click is done here. swDragDrop stays true until the
            // next release, so OnMouseMove does no rubber-band selection meanwhile.
            if (DoDragDrop(obj, DragDropEffects.Move | DragDropEffects.Copy) == DragDropEffects.None)
                MouseUpFunc(idx, e.X);
            swDragDrop = true;

        }

        //----------------------------------------------
        // マウス移動（再描画処理を追加）
        //----------------------------------------------
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // mCellH is zero until the first paint, and the divisions below would fail without
            // this check.
            if (mCellH == 0) return;

            // Integer division truncates toward zero, so in list mode the header and the first
            // visible row both give y 0 and are ignored. Example with mTop 21 and mCellH 21: Y 10
            // gives -11/21 = 0, and Y 30 gives 9/21 = 0.
            int y = (e.Y - mTop) / mCellH;
            int x = (e.X) / mCellW;
            if (mFiler.DispMode == 0 && y <= 0) return;
            int idx = (mStartRow + y) * mColMax + x;
            // A position past either end is clamped to the first or the last entry, so hovering
            // below the list tracks the last entry.
            if (idx < 0) idx = 0;
            if (idx >= mList.Count) idx = mList.Count - 1;
            if (idx == mMouseMoveIndex) return; // インデックス変わらなければ再描画しない

            // マウスの左ボタンが押されていたら、選択リストを作る。
            if (e.Button == MouseButtons.Left)
            {
                if (swDragDrop) return;	// ドラッグ＆ドロップ中は無視する

                // Rubber-band selection starts only from a press on entry 1 or later; a press in
                // the header, on entry 0, or on nothing leaves the selection alone.
                if (mMouseDownIndex < 1) return;

                int idx2 = mMouseDownIndex;
                if (idx2 >= mList.Count) idx2 = mList.Count - 1;

                if (idx == idx2) return;	// マウスダウンしたと同じセルは処理しない

                // The band replaces the selection with the inclusive range between the pressed and
                // the hovered entry. Example: press on 3 and move to 6 selects 3, 4, 5 and 6, in
                // either direction.
                mSelectedList.Clear();
                int i1, i2;
                if (idx < idx2)
                {
                    i1 = idx;
                    i2 = idx2;
                }
                else
                {
                    i1 = idx2;
                    i2 = idx;
                }
                for (int xx = i1; xx <= i2; xx++)
                {
                    mSelectedList.Add(xx);
                }
            }

            // Only the two affected cells are redrawn. CellPaint draws the hovered thumbnail
            // enlarged, so the previous hover cell must go back to normal.
            DispCell(mMouseMoveIndex); // 前回カーソルを合わせていたセル
            mMouseMoveIndex = idx; // 次に再描画するセルのインデックス
            DispCell(idx); // 今回カーソルを合わせているセル
           
        }

        //----------------------------------------------
        // マウスボタン離した
        //----------------------------------------------
        protected override void OnMouseUp(MouseEventArgs e)	// mColMax、mStartRowの値で選択したインデックスを計算しているので、ダウン時のコントロールと同じ物を使用しないと正しい処理ができない。
        {
            // A release always ends the drag state, including a release after a drag to another
            // program.
            swDragDrop = false;

            if (mMouseDown == null) return; // マウスダウンしないとマウスアップできてはいけない。

            int idx;
            // Same hit test as OnMouseDown. A release in the header gives -1, which matches the -1
            // stored by a press in the header.
            if (e.Y < mTop)
            {
                idx = -1;
            }
            else
            {
                int y = (e.Y - mTop) / mCellH;
                int x = (e.X) / mCellW;
                idx = (mStartRow + y) * mColMax + x;
            }

			if (mFiler == null) return;
			
            // 複数選択の場合は選択ファイルのリストを生成
            if (mSelectedList.Count > 1)
            {
                List<Cell> filelist = new List<Cell>();
                for (int i = 0; i < mSelectedList.Count; i++)
                {
                    filelist.Add(mList[mSelectedList[i]]);
                }
                mFiler.SetFilerHead(filelist);
            }
            else
            {
                mFiler.SetFilerHead(mList);
            }

            // マウスダウンした位置とマウスアップした位置が違った場合何もしない
            if (mMouseDownIndex != idx) return;

            if (idx < 0)
            {
                // 見出し領域クリック
                if (e.Button == MouseButtons.Left)
                    HeadClick();

                return;
            }

            // MouseUpFunc is also reached from OnMouseDown and from a drop on the pressed cell, so
            // a click is handled the same way on every path.
            MouseUpFunc(idx, e.X);
        }

        //------------------------
        // マウスアップ時
        void MouseUpFunc(int idx, int x)
        {
            // The index is clamped into the list before it becomes the cursor; an empty list gives
            // -1 then 0.
            if (idx >= mList.Count) idx = mList.Count - 1;
            if (idx < 0) idx = 0;
            mCurrentIndex = idx;

            // 同じセルを続けてクリックした場合
            if (mCurrentIndex == mSaveCurrentIndex &&
                mMouseDown.Button == MouseButtons.Left)
            {
                // Second left click on the cursor cell as of the last paint. Within 1000 ms of the
                // previous click it opens the entry. Otherwise, without modifiers, in list mode
                // and with the click on the icon square (x below mNameX), it starts an inline
                // rename. Entry 0 is never renamed.
                if (System.Environment.TickCount - mSaveTime < 1000)
                {
                    ListEnter(true);
                }
                else
                {
                    if (!mAlt && !mShift && !mControl &&
                        idx > 0 && idx < mList.Count)
                    {
                        if (mFiler.DispMode == 0)
                        {
                            if (x < mNameX)
                                ListReName();
                        }
                    }
                }
                // The time is stored on every click, so three quick clicks on one entry open it
                // twice.
                mSaveTime = System.Environment.TickCount;
            }
            else
            {
                // A first click on a new cell only shows the entry in the view, without opening
                // folders.
                mSaveTime = System.Environment.TickCount;
                ListEnter(false);
            }

        }

        //------------------------
        // 見出しクリック（ソートの昇降）
        void HeadClick()
        {
            // The press X is compared with the column starts shifted by the scroll offset.
            // Example: mTypeX 230 and mStartX -50 put the boundary at 180, so a press at 170 hits
            // the name column. Clicking the column already sorted reverses it; another column
            // sorts ascending by that column.
            if (mMouseDown.X < mStartX + mTypeX)                 // 名前
            {
                if (mFiler.SortType == 1)
                    Reverse();
                else
                    Sort(1);
            }
            else if (mMouseDown.X < mStartX + mSizeX)              // 種類
            {
                if (mFiler.SortType == 2)
                    Reverse();
                else
                    Sort(2);
            }
            else if (mMouseDown.X < mStartX + mDateX)              // サイズ
            {
                if (mFiler.SortType == 3)
                    Reverse();
                else
                    Sort(3);
            }
            else if (mMouseDown.X < mStartX + mDateX + mFiler.DateW) // 更新日
            {
                if (mFiler.SortType == 4)
                    Reverse();
                else
                    Sort(4);
            }
            else
            { // 見出し右領域
                return;
            }
            // -1 makes the repaint bring the cursor, which Sort and Reverse place on the same
            // entry as before, back into view.
            mSaveCurrentIndex = -1;
            Disp();
        }

        //----------------------------------------------
        // ホイールマウスが動かされた
        //----------------------------------------------
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (textBoxName != null)	// テキストボックスが存在している場合
                RenameEnd();			// ファイル名を変更する

            if (e.Delta == 0) return;

            // A negative delta scrolls down by mConfig.scrollNum rows. The last start row is the
            // number of rows, rounded up, minus the visible rows: 103 entries in 4 columns make 26
            // rows, and with 10 visible the start row stops at 16. A negative bound, when every
            // row fits, is reset by ListPaint, which then sets the start row to 0.
            if (e.Delta < 0)
            {	// -120
                mStartRow = mStartRow + mConfig.scrollNum;
                int max = (mList.Count / mColMax) - mRowMax;
                if ((mList.Count % mColMax) > 0)
                    max++;
                if (mStartRow > max) mStartRow = max;
            }
            else
            {	// +120
                mStartRow = mStartRow - mConfig.scrollNum;
                if (mStartRow < 0) mStartRow = 0;
            }

            Disp();
        }

        //----------------------------------------------
        // ドロップ処理：外部から受けるときに呼ばれるイベント
        //----------------------------------------------
        void FileList_DragDrop(object sender, DragEventArgs e)
        {
            // The drop-target highlight is cleared first, so a drop of data that isn't files still
            // removes it.
            mTargetIndex = -1;

            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }

            // Drag events give screen coordinates, so the same hit test as for clicks runs after
            // conversion to client coordinates.
            Point point = PointToClient(new Point(e.X, e.Y));
            int yy = (point.Y - mTop) / mCellH;
            int xx = point.X / mCellW;
            int idx = (mStartRow + yy) * mColMax + xx;
            if (idx < 0) return;

            // マウスアップ
            if (idx == mMouseDownIndex)
            {
                MouseUpFunc(idx, point.X);
                return;
            }

            // ドラッグ＆ドロップ
            string[] selectFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

            // With neither Ctrl nor swDropFun a drop moves. Either one alone copies, and both
            // together move again.
            int mode = 1;	// 移動
            // Bit 8 of KeyState is the Ctrl key. Mono leaves KeyState 0, so the keyboard is asked
            // too.
            if ((e.KeyState & 8) == 8 || (ModifierKeys & Keys.Control) == Keys.Control)	// Ctrlキー
                mode = 2;	// コピー

            if (mConfig.swDropFun)
            {	// ドラッグドロップ移動とコピーの切り替え
                if (mode == 1)
                    mode = 2;
                else
                    mode = 1;
            }

            // The target is the folder this pane shows, unless the drop lands on a folder, the
            // parent entry or a drive, which then becomes the target.
            string moveDir = mFiler.mDirName;		// 移動先フォルダー。移動先がフォルダーの場合は実行するたびに代入される。
            if (idx >= 0 && idx < mList.Count)
            {
                Cell c = mList[idx];
                if (c.Type == Lang.TYPE_PFOLDER ||
                    c.Type == Lang.TYPE_FOLDER ||
                    c.Type == Lang.TYPE_DRIVE) moveDir = c.FullName;
            }

            ListMove(mode, selectFiles, moveDir);
            // The modifier flags are cleared because the keys may have been released outside this
            // control while the drag ran.
            mControl = mShift = false;
            this.Refresh();
        }

        //----------------------------------------------
        // ドラッグエンター
        //----------------------------------------------
        void FileList_DragEnter(object sender, DragEventArgs e)
        {
            DragEnterOver(e);
        }

        //----------------------------------------------
        // ドラッグリーブ
        //----------------------------------------------
        void FileList_DragLeave(object sender, EventArgs e)
        {
            // Clears the drop highlight when the drag leaves the control.
            mTargetIndex = -1;
            Disp();
        }

        //----------------------------------------------
        // ドラッグドロップで示す視覚デザインの変更
        //----------------------------------------------
        void FileList_DragOver(object sender, DragEventArgs e)
        {
            DragEnterOver(e);
        }

        void DragEnterOver(DragEventArgs e)
        {
            // The effect starts at None, so anything other than files is refused while it is over
            // this control.
            e.Effect = DragDropEffects.None;	// DragDropの中から一つ

            // ファイルのドラッグドロップでなければ何もしない
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return;

            Point point = PointToClient(new Point(e.X, e.Y));	// 移動先のXY
            int y = (point.Y - mTop) / mCellH;
            int x = (point.X) / mCellW;
            int idx = (mStartRow + y) * mColMax + x;
            if (idx < 0) return;

            // The cursor feedback looks only at Ctrl; the swDropFun swap applied in
            // FileList_DragDrop doesn't change it here.
            if ((e.KeyState & 8) == 8)	// Ctrlキー
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.Move;

            // The list repaints only when the target entry changes, not on every mouse move.
            if (idx >= 0 && idx < mList.Count)
            {
                if (mTargetIndex != idx)
                {
                    mTargetIndex = idx;
                    Disp();
                }
            }
        }

        //----------------------------------------------
        // 切り取り
        //----------------------------------------------
        public void menuCut_Click(System.Object sender, System.EventArgs e)
        {
            // Cut places the selected paths on the clipboard and marks the operation as a move in
            // mConfig. If any selected entry is the parent entry or a drive, it shows a warning
            // and leaves the clipboard unchanged.
            if (mSelectedList.Count < 1)
            {
                MessageBox.Show(
                    mLang.GetValue("WNoSelect"),
                    mLang.GetValue("Quavaza Warning"));
                return;
            }

            string[] ss = new string[mSelectedList.Count];
            int i = 0;
            foreach (int p in mSelectedList)
            {
                if (p == 0)
                {
                    MessageBox.Show(
                        mLang.GetValue("WNotSelectParentFolder"),
                        mLang.GetValue("Quavaza Warning"));
                    return;
                }

                Cell s = mList[p];
                if (s.Type == Lang.TYPE_DRIVE)
                {
                    MessageBox.Show(
                        mLang.GetValue("WNotSelectDrive"),
                        mLang.GetValue("Quavaza Warning"));
                    return;
                }

                ss[i++] = s.FullName;
            }
            DataObject o = new DataObject();
            o.SetData(DataFormats.FileDrop, ss);
            // Only the path list goes on the clipboard; whether paste moves or copies comes from
            // mConfig.mMoveCopyMode, which all panes share through mConfig.
            System.Windows.Forms.Clipboard.SetDataObject(o);

            mConfig.mMoveCopyMode = 1;	// 移動
        }

        //----------------------------------------------
        // コピー
        //----------------------------------------------
        public void menuCopy_Click(System.Object sender, System.EventArgs e)
        {
            // Copy runs the same checks and clipboard step as cut, then replaces the mode with 2.
            menuCut_Click(sender, e);
            mConfig.mMoveCopyMode = 2;	// コピー
        }

        //----------------------------------------------
        // 貼り付け
        //----------------------------------------------
        public void menuPaste_Click(System.Object sender, System.EventArgs e)
        {
            // Mode 0 means no cut or copy has been made since the last paste, so the clipboard is
            // ignored.
            if (mConfig.mMoveCopyMode == 0)
                return;
            IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();

            // Without a file list on the clipboard the pending mode is dropped as well.
            if (!data.GetDataPresent(DataFormats.FileDrop)) // ファイルのドラッグドロップでなければ何もしない
            {
                mConfig.mMoveCopyMode = 0;
                return;
            }

            string[] files = (string[])data.GetData(DataFormats.FileDrop);
            // The target is chosen as for a drop, but from the cursor entry rather than the mouse
            // position.
            string moveDir = mFiler.mDirName;		// 移動先フォルダー。移動先がフォルダーの場合は実行するたびに代入される。
            if (mCurrentIndex >= 0 && mCurrentIndex < mList.Count)
            {
                Cell c = mList[mCurrentIndex];
                if (c.Type == Lang.TYPE_PFOLDER ||
                    c.Type == Lang.TYPE_FOLDER ||
                    c.Type == Lang.TYPE_DRIVE) moveDir = c.FullName;
            }

            ListMove(mConfig.mMoveCopyMode, files, moveDir);
            // Resetting the mode makes each cut or copy good for a single paste.
            mConfig.mMoveCopyMode = 0;
        }

        //----------------------------------------------
        // 名前変更
        //----------------------------------------------
        public void menuReName_Click(System.Object sender, System.EventArgs e)
        {
            ListReName();
        }

        //----------------------------------------------
        // 移動
        //----------------------------------------------
        public void menuMoveTo_Click(System.Object sender, System.EventArgs e)
        {
            ListMoveTo(1);
        }

        //----------------------------------------------
        // コピー
        //----------------------------------------------
        public void menuCopyTo_Click(System.Object sender, System.EventArgs e)
        {
            ListMoveTo(2);
        }

        //----------------------------------------------
        // 削除
        //----------------------------------------------
        public void menuDelete_Click(System.Object sender, System.EventArgs e)
        {
            ListMoveTo(3);
        }

        //----------------------------------------------
        // 全選択
        //----------------------------------------------
        public void menuSelectAll_Click(System.Object sender, System.EventArgs e)
        {
            mSelectedList.Clear();
            // Select-all takes files only, starting at mDirMax, so folders, the parent entry and
            // drives are never included.
            for (int i = mDirMax; i < mList.Count; i++)
                mSelectedList.Add(i);
            Disp();
        }

        //----------------------------------------------
        // 新規フォルダー作成
        //----------------------------------------------
        public void menuNewFolder_Click(System.Object sender, System.EventArgs e)
        {
            // The new folder's name is "New Folder" followed by the year, month, day, hour, minute
            // and second, each appended without padding.
            String filename = mFiler.mDirName + "\\New Folder"
                + DateTime.Now.Year.ToString()   // 日付
                + DateTime.Now.Month.ToString()
                + DateTime.Now.Day.ToString()
                + DateTime.Now.Hour.ToString()  // 時刻
                + DateTime.Now.Minute.ToString()
                + DateTime.Now.Second.ToString();
            if (System.IO.Directory.Exists(filename))
            {
                MessageBox.Show("同じ名前のフォルダーが既に在ります！\nFileList.menuNewFolder_Click");
                return;
            }

            try
            {
                DirectoryInfo d = System.IO.Directory.CreateDirectory(filename);
                Cell c = new Cell(d.Name);
                c.FullName = d.FullName;
                c.Type = Lang.TYPE_FOLDER;
                // The new folder goes right after the last folder without re-sorting. mDirMax
                // grows by one, and the new entry becomes the cursor and the only selection.
                mList.Insert(mDirMax, c);
                mDirMax++;
                mCurrentIndex = mDirMax - 1;
                mSelectedList.Clear();
                mSelectedList.Add(mCurrentIndex);
                // Cleared before Disp; ListPaint then scrolls to the new entry, because the cursor
                // differs from the last painted one.
                mSaveStartRow = -1;
                Disp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    mLang.GetValue("ErrFolderCreate") + "\n" + ex,
                    "FileList.menuNewdFolder_Click");
                return;
            }

            // Rename starts on the new entry only after the folder was created; on failure the
            // method has already returned.
            ListReName();
        }

        //----------------------------------------------
        // 表示形式
        //----------------------------------------------
        void menuModeList_Click(object sender, EventArgs e)
        {
            // -2 differs from any cursor value, so ListPaint brings the cursor into view in the
            // new layout. The modifier flags are cleared so that ListEnter and later moves start
            // from a plain state.
            mFiler.DispMode = 0;
            mSaveCurrentIndex = -2;
            menuModeList.Checked = true;
            menuModeThum.Checked = false;
            mShift = false;
            mControl = false;

            Disp();
            ListEnter(false);
        }

        void menuModeThum_Click(object sender, EventArgs e)
        {
            // The same steps as for list mode, with DispMode 1 for thumbnails.
            mFiler.DispMode = 1;
            mSaveCurrentIndex = -2;
            menuModeList.Checked = false;
            menuModeThum.Checked = true;
            mShift = false;
            mControl = false;

            Disp();
            ListEnter(false);
        }

        //----------------------------------------------
        // 選択ファイルをユーザボタンへ登録
        //----------------------------------------------
        public void menuMakeUserButton_Click(System.Object sender, System.EventArgs e)
        {
            // Exactly one entry must be selected, and it must be a file: drives, folders and the
            // parent entry are refused.
            if (mSelectedList.Count != 1)
            {
                MessageBox.Show("ひとつだけファイルを選択してください", mLang.GetValue("Quavaza Warning"));
                return;
            }

            Cell c = mList[mSelectedList[0]];
            if (c.Type == Lang.TYPE_DRIVE || c.Type == Lang.TYPE_FOLDER || c.Type == Lang.TYPE_PFOLDER)
            {
                MessageBox.Show("ファイルを選択してください", mLang.GetValue("Quavaza Warning"));
                return;
            }

            UserBtn z = new UserBtn();
            z.Name = c.Name;
            // The button command is "BAT " followed by the file's full path. UB_Make rebuilds the
            // buttons from mConfig.userBtns, so the new button appears without a restart.
            z.Command = "BAT " + c.FullName;
            mConfig.userBtns.Add(z);

            mFiler.mParent.UB_Make();	// ユーザボタンを再作成

        }

        //----------------------------------------------
        // スクロールバー移動
        //----------------------------------------------
        void vScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // The bar's value is the first visible row.
            mStartRow = e.NewValue;
            if (mStartRow < 0) mStartRow = 0;
            Disp();
        }

        //----------------------------------------------
        // スクロールバー移動
        //----------------------------------------------
        void hScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // The bar counts right from zero, so the offset is its negative; ListPaint moves the
            // splitters by the change.
            mStartX = (-e.NewValue);
            Disp();
        }

        private void FileList_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys from the child scroll bars and splitters are handled as if pressed on the list
            // itself.
            this.OnKeyDown(e);
        }

        //----------------------------------------------
        // スプリッターマウスボタン離した
        //----------------------------------------------
        void Spliter_MouseUp(object sender, MouseEventArgs e)
        {
            if (!mSwSplit) return;
            mSwSplit = false;

            System.Drawing.Graphics g = CreateGraphics();
            PictureBox p = (PictureBox)sender;
            // n is how far the splitter moved to the left, as the X of the press minus the X of
            // the release, both in control coordinates (the splitter's Left plus the mouse X
            // within it).
            int n = mSaveSplit - (p.Left + e.X);
            int minW;
            if (p.Name == "X1")
            {
                // The name column must keep room for its header plus two font heights, counted
                // from the scrolled row start. Example: original X1 300, press at 301, mStartX 0
                // and minW 90. A release at 251 gives n 50 and X1 250. A release at 60 gives n
                // 241, which would leave 59 pixels, so n becomes 210 and X1 stops at 90. All four
                // splitters move by n.
                minW = (int)g.MeasureString(headName, this.Font).Width + (this.Font.Height * 2);
                if (mOrgSplitX1 - n - mStartX < minW) n = (mOrgSplitX1 - minW - mStartX);
                spliterX1.Left = mOrgSplitX1 - n;
                spliterX2.Left = mOrgSplitX2 - n;
                spliterX3.Left = mOrgSplitX3 - n;
                spliterX4.Left = mOrgSplitX4 - n;
            }
            if (p.Name == "X2")
            {
                // The other columns measure their minimum from the previous splitter's original
                // position and move only their own splitter and the ones to its right.
                minW = (int)g.MeasureString(headType, this.Font).Width + this.Font.Height;
                if (mOrgSplitX2 - n - mOrgSplitX1 < minW) n = (mOrgSplitX2 - minW - mOrgSplitX1);
                spliterX2.Left = mOrgSplitX2 - n;
                spliterX3.Left = mOrgSplitX3 - n;
                spliterX4.Left = mOrgSplitX4 - n;
            }
            if (p.Name == "X3")
            {
                minW = (int)g.MeasureString(headSize, this.Font).Width + this.Font.Height;
                if (mOrgSplitX3 - n - mOrgSplitX2 < minW) n = (mOrgSplitX3 - minW - mOrgSplitX2);
                spliterX3.Left = mOrgSplitX3 - n;
                spliterX4.Left = mOrgSplitX4 - n;
            }
            if (p.Name == "X4")
            {
                minW = (int)g.MeasureString(headDate, this.Font).Width + this.Font.Height;
                if (mOrgSplitX4 - n - mOrgSplitX3 < minW) n = (mOrgSplitX4 - minW - mOrgSplitX3);
                spliterX4.Left = mOrgSplitX4 - n;
            }
            g.Dispose();
            // The repaint recomputes the column starts and writes the new widths back into the
            // Filer.
            Disp();
        }

        //----------------------------------------------
        // スプリッターマウスボタン押した
        //----------------------------------------------
        void Spliter_MouseDown(object sender, MouseEventArgs e)
        {
            // A second press during a drag is ignored, so the original positions stay those of the
            // first press.
            if (mSwSplit) return;

            mSwSplit = true;
            PictureBox p = (PictureBox)sender;
            mOrgSplit = p.Left;
            // The press X in control coordinates; Spliter_MouseUp compares the release X with it.
            mSaveSplit = p.Left + e.X;
            mOrgSplitX1 = spliterX1.Left;
            mOrgSplitX2 = spliterX2.Left;
            mOrgSplitX3 = spliterX3.Left;
            mOrgSplitX4 = spliterX4.Left;
        }

        //----------------------------------------------
        // スプリッターマウス移動
        //----------------------------------------------
        void Spliter_MouseMove(object sender, MouseEventArgs e)
        {
            if (!mSwSplit) return;

            PictureBox p = (PictureBox)sender;
            // The mouse X is relative to the splitter, so adding it puts the bar under the cursor.
            // Only the dragged bar follows live; the others move on release.
            p.Left = p.Left + e.X;
        }

        //----------------------------------------------
        // スプリッターマウス侵入
        //----------------------------------------------
        void Spliter_MouseEnter(object sender, EventArgs e)
        {
            // The resize cursor stays while dragging, because Spliter_MouseLeave skips the reset
            // during a drag.
            Cursor = System.Windows.Forms.Cursors.SizeWE;
        }

        //----------------------------------------------
        // スプリッターマウス退出
        //----------------------------------------------
        void Spliter_MouseLeave(object sender, EventArgs e)
        {
            if (mSwSplit) return;	// 移動中にマウスカーソルが戻ってしまうのを回避
            Cursor = Cursors.Default;
        }

        //----------------------------------------------
        // スプリッターダブルクリック
        //----------------------------------------------
        void Spliter_DoubleClick(object sender, EventArgs e)
        {
            int minW = 0, move, x;
            int w = 0;
            string wk;
            Cell v;
            PictureBox p = (PictureBox)sender;
            Graphics g = CreateGraphics();
            // Only the visible rows from mStartRow to one screen further are measured, so
            // off-screen names don't widen the column.
            int ss = mStartRow * mColMax;
            int dd = mColMax * (mStartRow + mRowMax);
            if (dd > mList.Count) dd = mList.Count;

            if (p.Name == "X1")
            {
                // Double-click fits the name column to the widest of the header and the visible
                // names, plus two font heights. Example: a widest name of 170 pixels with
                // Font.Height 15 gives 200, and with mStartX 0 X1 goes to 200; the other splitters
                // move by the same amount as X1.
                minW = (int)g.MeasureString(headName, this.Font).Width + (this.Font.Height * 2);
                for (; ss < dd; ss++)
                {
                    v = mList[ss];
                    w = (int)g.MeasureString(v.Name, this.Font).Width + (this.Font.Height * 2);
                    if (w > minW) minW = w;
                }
                x = minW + mStartX;
                move = x - spliterX1.Left;
                spliterX1.Left = x;
                spliterX2.Left = spliterX2.Left + move;
                spliterX3.Left = spliterX3.Left + move;
                spliterX4.Left = spliterX4.Left + move;
            }
            else if (p.Name == "X2")
            {
                // The type column is fitted from its own start (mTypeX) to the widest visible type
                // text plus one font height, and the splitters to its right follow.
                minW = (int)g.MeasureString(headType, this.Font).Width + (this.Font.Height);
                for (; ss < dd; ss++)
                {
                    v = mList[ss];
                    w = (int)g.MeasureString(v.Type, this.Font).Width + this.Font.Height;
                    if (w > minW) minW = w;
                }
                x = minW + mTypeX + mStartX;
                move = x - spliterX2.Left;
                spliterX2.Left = x;
                spliterX3.Left = spliterX3.Left + move;
                spliterX4.Left = spliterX4.Left + move;
            }
            else if (p.Name == "X3")
            {
                minW = (int)g.MeasureString(headSize, this.Font).Width + (this.Font.Height);
                for (; ss < dd; ss++)
                {
                    v = mList[ss];
                    // Sizes are measured in the same format that CellPaint draws them in, so the
                    // fitted width matches the painted text.
                    wk = String.Format("{0:###,###,###,###}", v.Length);
                    w = (int)g.MeasureString(wk, this.Font).Width + this.Font.Height;
                    if (w > minW) minW = w;
                }
                x = minW + mSizeX + mStartX;
                move = x - spliterX3.Left;
                spliterX3.Left = x;
                spliterX4.Left = spliterX4.Left + move;
            }
            else if (p.Name == "X4")
            {
                minW = (int)g.MeasureString(headDate, this.Font).Width + this.Font.Height;
                for (; ss < dd; ss++)
                {
                    v = mList[ss];
                    // The date format here must match the one in CellPaint for the fit to be
                    // exact.
                    wk = String.Format("{0:yyyy/MM/dd HH:mm:ss}", v.LastWriteTime);
                    w = (int)g.MeasureString(wk, this.Font).Width + this.Font.Height;
                    if (w > minW) minW = w;
                }
                x = minW + mDateX + mStartX;
                move = x - spliterX4.Left;
                spliterX4.Left = x;
            }
            else return;
            g.Dispose();
            Disp();
        }

        //----------------------------------------------
        //カーソルを上へ
        public void ListUp()
        {
            // Up moves by a whole row, which is one entry in list mode.
            Up(mColMax);
        }

        //----------------------------------------------
        //カーソルを前へ
        public void ListBack()
        {
            Up(1);
        }

        //----------------------------------------------
        //カーソル前頁
        public void ListPageUp()
        {
            // まずは端どまりの行数
            int row = mCurrentIndex / mColMax;
            // Page Up first goes to the top visible row in the same column, and only from there a
            // whole screen up. Example: 4 columns, cursor 45 (row 11) and mStartRow 8 give Up(12),
            // which lands on 33 in row 8; the next Page Up moves by mDispMax.
            int x = row - mStartRow;
            if (x > 0)
                Up(x * mColMax);
            else
                Up(mDispMax);
        }

        //----------------------------------------------
        void Up(int n)
        {
            // Nothing happens at the first entry or without a cursor; the selection and the view
            // stay as they are.
            if (mCurrentIndex <= 0) return;

            // The old cursor is saved first: SetSelect uses it as the first Shift anchor, and
            // ListPaint, seeing a change, scrolls the cursor into view.
            mSaveCurrentIndex = mCurrentIndex;
            mCurrentIndex = mCurrentIndex - n;

            // Moving past the top stops at entry 0.
            if (mCurrentIndex < 0) mCurrentIndex = 0;

            SetSelect();
        }

        //----------------------------------------------
        //カーソルを下へ
        public void ListDown()
        {
            Down(mColMax);
        }

        //----------------------------------------------
        //カーソルを次へ
        public int ListNext()
        {
            // Returns the new cursor index, or -1 when the cursor already is on the last entry.
            return Down(1);
        }

        //----------------------------------------------
        //カーソル次頁
        public void ListPageDown()
        {
            // Page Down moves one screen of entries, stopping at the last entry.
            Down(mDispMax);
        }

        //----------------------------------------------
        // 戻り値 選択ファイルのインデックス
        int Down(int n)
        {
            int count = mList.Count - 1;
            // At the last entry nothing changes and -1 tells the caller the end was reached.
            if (mCurrentIndex == count)
                return -1;
            mSaveCurrentIndex = mCurrentIndex;
            mCurrentIndex = mCurrentIndex + n;

            // Moving past the end stops at the last entry, so the return value is always a valid
            // index after a move.
            if (mCurrentIndex > count)
                mCurrentIndex = count;

            SetSelect();

            return mCurrentIndex;

        }

        //----------------------------------------------
        //カーソル先頭
        public void ListHome()
        {
            // Home and End move straight to the first or last entry and, like the arrows, go
            // through SetSelect.
            mSaveCurrentIndex = mCurrentIndex;
            mCurrentIndex = 0;
            SetSelect();
        }

        //----------------------------------------------
        //カーソル終端
        public void ListEnd()
        {
            mSaveCurrentIndex = mCurrentIndex;
            mCurrentIndex = mList.Count - 1;
            SetSelect();
        }

        //----------------------------------------------
	    // 指定されたファイルを探す
	    public void ListFind(string fname)
	    {
		    int i;
		    // Only files are searched, by full path; folders and the parent entry are never found.
		    for (i = mDirMax; i < mList.Count; i++)
		    {
			    if (mList[i].FullName == fname)
			    {
				    break;
			    }
		    }
		
			// A path that isn't in the list leaves the cursor, the selection and the scroll
			// position unchanged.
			if (i == mList.Count) return;

		    mCurrentIndex = i;
		    int m;
		    // The list scrolls so the found row shows, but one row above the bottom. Example:
		    // mRowMax 10, mStartRow 0 and the file in row 12: 12 is at least 9, so mStartRow
		    // becomes 4 and row 12 is the ninth visible row.
		    m = mCurrentIndex / mColMax;
		    if (m < mStartRow)
			    mStartRow = m;
		    if (m >= (mStartRow + mRowMax - 1))
			    mStartRow = m - mRowMax + 2;
			
		    if (mStartRow < 0)
			    mStartRow = 0;

		    // The found file becomes the only selection. The view isn't updated here, and Disp
		    // paints without the cursor check because mSaveCurrentIndex is unchanged.
		    mSelectedList.Clear();
		    mSelectedList.Add(mCurrentIndex);
		    Disp();
	    }

        //----------------------------------------------
        public void SetSelect()
        {
            // The Shift anchor persists over consecutive Shift moves. The first move takes the
            // previous cursor position (mSaveCurrentIndex), or else the current one. The range is
            // inclusive and added to the existing selection, each index once: anchor 5 with the
            // cursor moved to 8 adds 5..8. A plain move resets the anchor and selects only the
            // cursor; Ctrl toggles it.
            if (mShift)
            {
                int i1, i2;
                int bb = mSelectBaseIndex;
                if (bb < 0) bb = mSaveCurrentIndex;
                if (bb < 0) bb = mCurrentIndex;
                mSelectBaseIndex = bb;
                if (mCurrentIndex < bb)
                {
                    i1 = mCurrentIndex;
                    i2 = bb;
                }
                else
                {
                    i1 = bb;
                    i2 = mCurrentIndex;
                }
                for (; i1 <= i2; i1++)
                {
                    mSelectedList.Remove(i1);	// 同じインデックスは一つだけ持つ
                    mSelectedList.Add(i1);
                }
            }
            else if (mControl)
            {
                if (mSelectedList.IndexOf(mCurrentIndex) < 0)
                    mSelectedList.Add(mCurrentIndex);
                else
                    mSelectedList.Remove(mCurrentIndex);
            }
            else
            {
                mSelectedList.Clear();
                // A cursor of -1 leaves the selection empty.
                if (mCurrentIndex >= 0)
                {
                    mSelectedList.Add(mCurrentIndex);
                }
                mSelectBaseIndex = -1;
            }

            // Each cursor move repaints, then shows the cursor entry in the view without opening
            // folders.
            Disp();
            ListEnter(false);
        }

        //----------------------------------------------
	    // バックスペース処理
	    public void ListBackSpace()
	    {
		    // TYPE_PFOLDER is passed as the folder name; SetCurrent recognizes that value and goes
		    // to the parent of the folder shown, or to the drive list from a root.
		    SetCurrent(Lang.TYPE_PFOLDER, false);
	    }

        //----------------------------------------------
	    // カーソル選択・エンター
	    //----------------------------------------------
	    public void ListEnter(bool sw)
	    {
		    if (mFiler == null) return;

            // Without a cursor the view is cleared.
            if (mCurrentIndex < 0)
            {
			    if (mFiler.mView != null)
                    mFiler.mView.LoadFile("", false);
            }
            else
            {
                Cell c = mList[mCurrentIndex];

                // Folders and drives clear the view. Only with sw set are they entered. The parent
                // entry is a folder by Type, with the parent path or "Top" as FullName, so opening
                // it goes up one level.
                if (c.Type == Lang.TYPE_DRIVE || c.Type == Lang.TYPE_FOLDER)
                {
				    if (mFiler.mView != null)
                        mFiler.mView.LoadFile("", false);

                    if (sw)
                    {
                        SetCurrent(c.FullName, false);
                    }
                }
                else
                {
				    // A file is handed to the view, with sw passed on.
				    if (mFiler.mView != null)
                        mFiler.mView.LoadFile(c.FullName, sw);
                }
            }
        }

        //----------------------------------------------
        // ファイル名変更
        //----------------------------------------------
        public void ListReName()
        {
            if (mSelectedList.Count < 1) // ファイルが選択されてない
            {
                MessageBox.Show(mLang.GetValue("変更対象を選択してください。"),
						mLang.GetValue("TitleRename"));
                return;
            }

            // 複数ファイル変更
            if (mSelectedList.Count > 1)
            {
                FormReName fn = new FormReName(this);
                if (fn.ShowDialog() == DialogResult.OK)
                {
                    SetCurrent(mFiler.mDirName, true);
                }
                fn.Dispose();
                return;
            }

            // １ファイル変更
            mRenameIndex = mSelectedList[0];
            Cell c = mList[mRenameIndex];

            if (c.Type == Lang.TYPE_DRIVE)	// ドライブ
            {
                MessageBox.Show(mLang.GetValue("WRenameDrive"),
						mLang.GetValue("TitleRename"));
                return;
            }

            if (mRenameIndex == 0) // （親フォルダー）
            {
                MessageBox.Show(mLang.GetValue("WRenameParentFolder"),
						mLang.GetValue("TitleRename"));
                return;
            }

            textBoxName = new TextBox();
            if (mFiler.DispMode == 0)
            {
                // In list mode the box covers the name column of the cursor row, starting after
                // the icon square. Example: cursor 12, mStartRow 10, mCellH 21 and mTop 21 give
                // Top 62.
                textBoxName.Top = ((mCurrentIndex / mColMax) - mStartRow) * mCellH + mTop - 1;
                textBoxName.Left = mCellH;
                textBoxName.Width = this.ClientSize.Width - mCellH;
                textBoxName.Height = mCellH - 6;
            }
            else
            {
                // In thumbnail mode the box covers the name line at the bottom of the cursor's
                // cell, one cell wide.
                textBoxName.Top = ((mCurrentIndex / mColMax) - mStartRow + 1) * mCellH - Font.Height;
                textBoxName.Left = (mCurrentIndex % mColMax) * mCellW;
                textBoxName.Width = mFiler.ThumW + (mFiler.ThumPad * 2);
                textBoxName.Height = Font.Height - 4;
            }
            textBoxName.BorderStyle = BorderStyle.FixedSingle;
            textBoxName.Text = c.Name;
            textBoxName.Visible = true;
            // The whole name starts selected, so typing replaces it.
            textBoxName.SelectAll();

            // Escape cancels and Return commits. The other ways out are mouse down, the wheel and
            // SetCurrent, which all commit through RenameEnd.
            textBoxName.KeyDown += new KeyEventHandler(TextBoxName_KeyDown);
            this.Controls.Add(textBoxName);
            textBoxName.BringToFront();
            textBoxName.Focus();
        }

        //------------------------
        void TextBoxName_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape drops the box without renaming.
            if (e.KeyCode == Keys.Escape)
            {
                this.Controls.Remove(textBoxName);
                textBoxName.Dispose();
                textBoxName = null;
            }
            else if (e.KeyCode == Keys.Return)
            {
                RenameEnd();
            }
        }

        //------------------------
        void RenameEnd()
        {
            Cell c = mList[mRenameIndex];
            string s; // 新フルネーム
            // The new path is the typed text inside the folder shown, so text containing a
            // separator names a path below or beside it.
            s = mFiler.mDirName + "\\" + textBoxName.Text;

            // 変化なしの場合
            if (c.FullName == s)
            {
                this.Controls.Remove(textBoxName);
                textBoxName.Dispose();
                textBoxName = null;
                Focus();
                return;
            }

            // 移動先に同じ名前の物が在るかどうか確認
            if (c.Type == Lang.TYPE_FOLDER)
            {
                if (Directory.Exists(s))
                {
                    MessageBox.Show(mLang.GetValue("WFolderExists"), "Quavaza Warning");
                    this.Controls.Remove(textBoxName);
                    textBoxName.Dispose();
                    textBoxName = null;
                    Focus();
                    return;
                }
            }
            else
            {
                if (File.Exists(s))
                {
                    MessageBox.Show(mLang.GetValue("WFileExists"), "Quavaza Warning");
                    this.Controls.Remove(textBoxName);
                    textBoxName.Dispose();
                    textBoxName = null;
                    Focus();
                    return;
                }
            }

            // Folders are renamed with Directory.Move and files with File.Move; a failure shows
            // the error and closes the box with the cell unchanged.
            try
            {
                if (c.Type == Lang.TYPE_FOLDER)
                    Directory.Move(c.FullName, s);
                else
                    System.IO.File.Move(c.FullName, s);
            }
            catch (Exception e)	// Access Denied
            {
                if (c.Type == Lang.TYPE_FOLDER)
                    MessageBox.Show(mLang.GetValue("ErrRenameFolder") + "\n" + e.ToString(), "Quavaza Error");
                else
                    MessageBox.Show(mLang.GetValue("ErrRenameFile") + "\n" + e.ToString(), "Quavaza Error");
                this.Controls.Remove(textBoxName);
                textBoxName.Dispose();
                textBoxName = null;
                Focus();
                return;
            }

            // The cell is updated in place, so the cached list for this folder shows the new name
            // without a reload.
            c.Name = textBoxName.Text;
            c.FullName = s;

            if (c.Type != Lang.TYPE_FOLDER)
            { // 拡張子を取り出す
                // A file's type is taken again from the new extension, in upper case without the
                // dot: "photo.Jpeg" gives "JPEG", and a name without an extension gives an empty
                // type.
                string fileExt = Path.GetExtension(c.Name);
                if (fileExt == "")
                    c.Type = "";
                else
                    c.Type = fileExt.Substring(1).ToUpper();
            }

            this.Controls.Remove(textBoxName);
            textBoxName.Dispose();
            textBoxName = null;
            Disp();

            // A renamed folder also changes the folder tree, so the tree is reloaded at the
            // current folder.
            if (c.Type == Lang.TYPE_FOLDER)
                mFiler.mDirTree.SetCurrent(mFiler.mDirName);

            Focus();
            return;
        }

        //----------------------------------------------
	    // ファイルを移動する
	    public bool ListMove(int mode, string[] files, string newDir) // mode 1 移動  2 コピー  3 削除
	    {
		    // The thumbnail worker is told to stop, since the dialog changes files it may be
		    // reading; it isn't joined here.
		    SwThreadEnd = true;
		    mTargetIndex = -1;
            string oldDir;

		    // Mode 3 opens the delete dialog; modes 1 and 2 open the move/copy dialog with the
		    // mode and the target, which may be empty.
		    if (mode == 3)
		    {
			    FormFileDelete a = new FormFileDelete(mFiler, files);
			    if (a.ShowDialog() == DialogResult.OK)
			    {
				    mFiler.SetFilerHead(mList);
			    }
			    a.Dispose();
		    }
		    else
		    {
			    FormMoveCopy a = new FormMoveCopy(mFiler, mode, files, newDir);
			    if (a.ShowDialog() == DialogResult.OK)
			    {
				    mFiler.SetFilerHead(mList);
			    }
			    a.Dispose();
		    }

            // The source folder is taken from the first path only.
            oldDir = Path.GetDirectoryName(files[0]);

            // 移動先パスを持ったファイラー
            foreach (var v in mConfig.Pages)
            {
                // 移動先と移動元を持ったファイラーをリフレッシュ
                foreach (Filer f in v.Filers)
                {
                    // Every pane on every page that shows the source or target folder is
                    // repainted, and its head and tree are brought up to date. Its cursor goes to
                    // its smallest selected index, or to the last entry when nothing is selected.
                    // Index 0, or no entry, clears the view instead of loading a file.
                    if (f.mDirName != newDir && f.mDirName != oldDir)
                        continue;
                    
                    FileList c = f.mFileList;

                    // リスト上の最大インデックス数を取得
                    int idx = c.mList.Count - 1;

                    // 選択されているインデックスの最小値を検出
                    foreach (int i in c.mSelectedList)
                    {
                        if (i < idx) idx = i;
                    }

                    c.mCurrentIndex = idx;

                    // 検出したインデックスを選択
                    c.mSelectedList.Clear();
                    c.mSelectedList.Add(idx);
                    
                    c.mSaveCurrentIndex = -1;

                    // リストを再表示
                    c.Disp();
                    f.SetFilerHead(c.mList);
                    // 移動・削除したフォルダーがツリーから消えるよう読み直す
                    if (f.mDirTree != null)
                        f.mDirTree.SetCurrent(f.mDirName);

                    // ビューで表示
                    if (c.mCurrentIndex > 0)
                        f.mView.LoadFile(c.mList[idx].FullName, false);
                    else
                        f.mView.LoadFile("", false);
                }

            }


            // The result is true on every path, whatever the dialog returned.
            return true;
	    }

        //------------------------
        // ファイルを移動する
        public bool ListMoveTo(int mode)
        {
            // null means the selection was refused with a warning already shown; an empty array
            // means nothing was selected.
            string[] files;
            files = MakeSelectFiles();
            if (files == null)	// 選択エラーの場合
                return false;

            if (files.Length < 1)	// 選択なしの場合
                return false;

            return ListMove(mode, files, "");
        }

        //----------------------------------------------
        // mSelectedListからファイル配列を生成
        public string[] MakeSelectFiles()
        {
            // Builds the path list for move, copy and delete, in selection order. A drive or the
            // parent entry anywhere in the selection refuses the whole list, with a warning.
            if (mSelectedList.Count < 1)
            {
                MessageBox.Show(mLang.GetValue("WNoSelect"),
                    mLang.GetValue("TitleMoveCopy"));
                return null;
            }

            string[] ss = new string[mSelectedList.Count];
            int i = 0;
            foreach (int p in mSelectedList)
            {
                Cell c = mList[p];

                // These checks use TypeCode, because the parent entry's Type is the folder type
                // and only its TypeCode marks it.
                if (c.TypeCode == Cell.TYPE.DRIVE)	// ドライブ
                {
                    MessageBox.Show(mLang.GetValue("WNotSelectDrive"),
                        mLang.GetValue("TitleMoveCopy"));
                    return null;
                }

                if (c.TypeCode == Cell.TYPE.PFOLDER)	// （親フォルダー）
                {
                    MessageBox.Show(mLang.GetValue("WNotSelectParentFolder"),
                        mLang.GetValue("TitleMoveCopy"));
                    return null;
                }

                ss[i++] = c.FullName;
            }

            return ss;
        }

        //----------------------------------------------
	    // カレントディレクトリセット
	    public void SetCurrent(string dirName, bool swRefresh)
	    {	// swRefresh 再表示用
		    // Loading makes this pane's Filer the current one in mConfig.
		    mConfig.mCurrentFiler = mFiler;
		
            if (textBoxName != null)	// テキストボックスが存在している場合
                RenameEnd();			// ファイル名を変更する

		    mTargetIndex = -1;
		    // The view is cleared before the same-folder check, so even a call that changes
		    // nothing else empties the view.
		    mFiler.mView.LoadFile("", false);

			// カレントディレクトリ名が同じなら再読み込みしない
		    if (swRefresh == false)
		    {   // 再表示でなければ
			    // Without swRefresh, asking for the folder already shown does nothing more;
			    // swRefresh forces a reload of the same folder.
			    if (dirName == mFiler.mDirName)
				    return;
		    }

		    // Disp sets the cursor back to the default, so every path below that repaints ends the
		    // wait cursor.
		    Cursor = Cursors.WaitCursor;

            // 親フォルダーへ移動
            if (dirName == Lang.TYPE_PFOLDER)
            {
                try
                {
                    // The parent of a root has no DirectoryInfo, so going up from a root, or any
                    // failure, leads to "Top", the drive list.
                    DirectoryInfo parent = Directory.GetParent(mFiler.mDirName);
                    if (parent != null)
                        dirName = parent.FullName;
                    else
                        dirName = "Top";
                }
                catch
                {
                    dirName = "Top";
                }
            }

		    // The thumbnail thread reads mList, so it ends before the list is swapped; the
		    // repaint below starts a new one.
		    SwThreadEnd = true;
		    if (ThreadThumMake != null) ThreadThumMake.Join();

		    int i;
		    // The state is reset before either branch. An error return in the folder branch keeps
		    // the old mList, but with the cursor at 0 and nothing selected.
		    mStartRow = mDirMax = 0;		// mDirMax はフォルダーの数
		    mCurrentIndex = 0;
		    mSaveCurrentIndex = mSaveStartRow = -1;
		    mSelectedList.Clear();

		    // A folder that no longer exists also leads to the drive list.
		    if (Directory.Exists(dirName) == false)
				dirName = "Top";
            if (dirName == "Top")
            {
                // ルートディレクトリの場合の処理
                mList = new List<Cell>();

                // WMIからドライブ一覧を取得
                ManagementObject item;
                ManagementObjectSearcher objs;
                ManagementObjectCollection ms;
                string wk;
                Cell a;
                // The drive list comes from the WMI Win32_LogicalDisk class.
                SelectQuery selectQuery = new SelectQuery("select * from Win32_LogicalDisk");
                objs = new ManagementObjectSearcher(selectQuery);
                ms = objs.Get();

                int DriveType;
                int MediaType;
                foreach (ManagementObject mo in ms) {
                    item = mo;
                    item.Get();
                    // The display name joins the drive name, the volume name and the description
                    // with spaces; a missing property gives an empty part.
                    wk = item["Name"]?.ToString() + " " +
                        item["VolumeName"]?.ToString() + " " +
                        item["Description"]?.ToString();
                    a = new Cell(wk);
                    // The drive name plus the separator gives the root path, such as "C:\" on
                    // Windows, which matches the paths GetParent returns for roots.
                    a.FullName = item["Name"]?.ToString() + Path.DirectorySeparatorChar;
                    a.Type = Lang.TYPE_DRIVE;
                    a.TypeCode = Cell.TYPE.DRIVE;

                    DriveType = Convert.ToInt32(item["DriveType"]);	// ドライブの種類
                    MediaType = Convert.ToInt32(item["MediaType"]);	// メディアの種類（0は不明）

                    // アイコン指定
                    a.Thum = mLang.IconFD.ToBitmap();		// フロッピーディスクアイコン
                    // The floppy icon is the default, and a display name starting with 'A' keeps
                    // it. For MediaType 0, 11 and 12, DriveType 5 gets the CD icon, DriveType 2
                    // with MediaType 0 keeps the floppy icon, and the other listed values get the
                    // hard disk icon. Other MediaType values keep the floppy icon.
                    if (wk[0] != 'A') // Aドライブはフロッピードライブアイコン
                    {
                        if (MediaType == 0)
                        {
                            if (DriveType == 0)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 1)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 2)	// リムーバブル
                                a.Thum = mLang.IconFD.ToBitmap();
                            if (DriveType == 3)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 4)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 5)	// CD-ROMドライブ
                                a.Thum = mLang.IconCD.ToBitmap();
                            if (DriveType == 6)
                                a.Thum = mLang.IconHDD.ToBitmap();
                        }
                        if (MediaType == 11)
                        {	// リムーバブルメディア
                            if (DriveType == 0)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 1)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 2)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 3)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 4)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 5)	// CD-ROMドライブ
                                a.Thum = mLang.IconCD.ToBitmap();
                            if (DriveType == 6)
                                a.Thum = mLang.IconHDD.ToBitmap();
                        }
                        if (MediaType == 12)
                        {	// 固定ディスク
                            if (DriveType == 0)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 1)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 2)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 3)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 4)
                                a.Thum = mLang.IconHDD.ToBitmap();
                            if (DriveType == 5)	// CD-ROMドライブ
                                a.Thum = mLang.IconCD.ToBitmap();
                            if (DriveType == 6)
                                a.Thum = mLang.IconHDD.ToBitmap();
                        }
                    }

                    // サイズ情報
                    if (MediaType != 0)
                    {
                        a.Length = Convert.ToInt64(item["Size"]);
                        a.Length2 = Convert.ToInt64(item["FreeSpace"]);

                    }

                    mList.Add(a);
                }
                // Every drive counts as a folder, so Sort orders them all by name from entry 1,
                // and the file part of the list is empty.
                mDirMax = mList.Count;	// フォルダー数

                Sort(mFiler.SortType);

                // 現在のフォルダー位置を選択
                for (i = 0; i < mDirMax; i++)
                {
                    a = mList[i];
                    if (a.FullName != mFiler.mDirName) continue;
                    mCurrentIndex = i;
                    break;
                }

                mSelectedList.Clear();
                if (mCurrentIndex >= 0) mSelectedList.Add(mCurrentIndex);

                // The Filer's folder and the tree change only when the folder changed, or on a
                // forced refresh.
                if (mFiler.mDirName != dirName || swRefresh == true)
                {
                    mFiler.mDirName = dirName;
                    if (mFiler.mDirTree != null)
                        mFiler.mDirTree.SetCurrent(dirName);
                }

                // 見出しは mDirName で決まるので、それを替えてから描く
                Disp();
                ListEnter(false);

                Focus(); // ドラッグドロップ動作タイミングの都合上Filerでもフォーカスしているがこの位置にも必要

                if (mFiler != null)
                    mFiler.SetFilerHead(mList);
                // 複数ファイル選択の場合は選択ファイルのリストを生成
                if (mSelectedList.Count > 1)
                {
                    List<Cell> filelist = new List<Cell>();
                    for (i = 0; i < mSelectedList.Count; i++)
                    {
                        filelist.Add(mList[mSelectedList[i]]);
                    }
                    mFiler.SetFilerHead(filelist);
                }
                else
                {
                    mFiler.SetFilerHead(mList);
                }

            }
            else
            {
                // セキュリティで保護されてるフォルダーではカレントディレクトリ変更時にエラーとなる
                try
                {
                    // Setting the process working directory also tests access: a protected folder
                    // fails here, and the old list stays.
                    Directory.SetCurrentDirectory(dirName);
                }
                catch (System.Security.SecurityException)	// セキュリティ エラーが発生した場合
                {
                    MessageBox.Show(mLang.GetValue("SecurityException"), "FileList.SetCurrent");
                    Disp();
                    return;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "FileList.SetCurrent");
                    Disp();
                    return;
                }

                // セル情報が既に保存してあるか確認する。
                List<Cell> z = mConfig.GetList(dirName);

                // 新規にセル情報を作る
                List<Cell> v;
                v = new List<Cell>();
                Cell r;

				DirectoryInfo info;
                // The parent entry is named by TYPE_PFOLDER, holds the folder shown in Desc (used
                // as the title of exports) and points to the parent path or "Top". Its Type is the
                // folder type, so Enter opens it, and its TypeCode is PFOLDER, so move, copy and
                // delete refuse it.
                r = new Cell(Lang.TYPE_PFOLDER);
				r.Desc = dirName;
				try
				{
					info = Directory.GetParent(dirName);
					if (info == null)
						r.FullName = "Top";
					else
						r.FullName = info.FullName;
				}
				catch // ルートフォルダーなど
				{
					r.FullName = "Top";
				}
                r.Type = Lang.TYPE_FOLDER;
                r.TypeCode = Cell.TYPE.PFOLDER;
                v.Add(r);

                // The progress dialog can be canceled. DoEvents lets it paint and take the cancel
                // click while the folder is read on this thread.
                DialogProgress progress = new DialogProgress("ファイルリスト作成", true);
                progress.Show();

                progress.Message = "フォルダー情報読み込み中";
                Application.DoEvents();

                // フォルダーを処理
                string[] sr;
                try
                {
                    // Any failure to list subfolders or files shows the error and keeps the old
                    // list.
                    sr = Directory.GetDirectories(dirName);
                }
                catch (System.UnauthorizedAccessException e)
                {
                    MessageBox.Show("必要なアクセス許可がありません。\n" + e.ToString(), "FileList.SetCurrent");
                    progress.Dispose();
                    Disp();
                    return;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "FileList.SetCurrent");
                    progress.Dispose();
                    Disp();
                    return;
                }

                // ファイルを処理
                progress.Message = mLang.GetValue("FileInfoReading");
                Application.DoEvents();

                string[] ss;
                try
                {
                    ss = Directory.GetFiles(dirName);
                }
                catch (System.UnauthorizedAccessException e)
                {
                    MessageBox.Show("必要なアクセス許可がありません。\n" + e.ToString(), "FileList.SetCurrent");
                    progress.Dispose();
                    Disp();
                    return;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString(), "FileList.SetCurrent");
                    progress.Dispose();
                    Disp();
                    return;
                }

                // A cancel pressed while the directories were listed is honored before any entry
                // is built.
                if (progress.swCancel)
                {
                    progress.Dispose();
                    Disp();
                    return;
                }

                progress.Maximum = sr.Length + ss.Length;

                string s = mLang.GetValue("MakeFileList");

                FileInfo f;
                int cnt = 0;
                // Folders get only their name, full path and folder type; no size or date is read
                // for them.
                foreach (string wk in sr)
                {
                    f = new FileInfo(wk);
                    r = new Cell(f.Name);
                    r.FullName = f.FullName;
                    r.Type = Lang.TYPE_FOLDER;
                    r.TypeCode = Cell.TYPE.FOLDER;

                    v.Add(r);

                    // Every 101 entries, counted over folders and files together, the cancel flag
                    // is checked and the progress updated, but only when the control sits in a
                    // form. Messages are pumped either way.
                    if (++cnt > 100)
                    {
                        if (this.ParentForm != null)
                        {
                            if (progress.swCancel)
                            {
                                progress.Dispose();
                                Disp();
                                return;
                            }
                            progress.Value = v.Count;
                            progress.Message = s + "(" + v.Count + "/" + progress.Maximum + ")";
                        }
                        cnt = 0;
                        Application.DoEvents();
                    }

                }



                foreach (string wk in ss)
                {
                    FileInfo fi = new FileInfo(wk);
                    r = new Cell(fi.Name);
                    r.FullName = fi.FullName;
                    // A file's type is its extension in upper case without the dot, so "a.txt"
                    // gives "TXT"; its size and write time are read here and not again.
                    if (fi.Extension == "")
                        r.Type = "";
                    else
                    {
                        string fileExt = fi.Extension.Substring(1);
                        r.Type = fileExt.ToUpper();
                    }
                    r.TypeCode = Cell.TYPE.FILE;
                    r.Length = fi.Length;
                    r.LastWriteTime = fi.LastWriteTime;

                    v.Add(r);

                    if (++cnt > 100)
                    {
                        if (this.ParentForm != null)
                        {
                            if (progress.swCancel)
                            {
                                progress.Dispose();
                                Disp();
                                return;
                            }
                            progress.Value = v.Count;
                            progress.Message = s + "(" + v.Count + "/" + progress.Maximum + ")";
                        }
                        cnt = 0;
                        Application.DoEvents();
                    }

                }

                progress.Dispose();

                // Any earlier list for this folder is removed before the new one is stored under
                // the same key.
                if (z != null)
                {
                    mConfig.Lists.Remove(dirName);
                }

                mConfig.Lists.Add(dirName, v);

                z = v;	// 一覧

                // The pane now holds the cached object itself, so later in-place edits of mList
                // also change the cache.
                mList = z; // キャッシュ上のリストをカレント

                // The folder count is found by scanning from entry 1 until the first entry that
                // isn't a folder. Example: the parent, three folders and five files stop the scan
                // at 4, so mDirMax is 4.
                for (i = 1; i < mList.Count; i++)
                {
                    if (mList[i].Type != Lang.TYPE_FOLDER)
                    {
                        break;
                    }
                }
                mDirMax = i; // フォルダー数
                // Sort always clears SortReverse, so the saved flag is applied again afterwards
                // with Reverse.
                bool sw = mFiler.SortReverse;
                Sort(mFiler.SortType);
                if (sw) Reverse();

                // After going up, the cursor lands on the subfolder just left: going from C:\a\b
                // to C:\a puts it on the entry for C:\a\b, because mDirName still holds the old
                // folder at this point.
                for (i = 1; i < mDirMax; i++)
                {
                    if (mList[i].FullName != mFiler.mDirName) continue;
                    mCurrentIndex = i;
                    break;
                }

                mSelectedList.Clear();
                if (mCurrentIndex >= 0) mSelectedList.Add(mCurrentIndex);

                if (mFiler.mDirName != dirName || swRefresh == true)
                {
                    mFiler.mDirName = dirName;

                    if (mFiler.mDirTree != null)
                        mFiler.mDirTree.SetCurrent(dirName);
                }

                // Disp draws with the new mDirName, ListEnter updates the view, and focus returns
                // to the list for the keyboard.
                Disp();
                ListEnter(false);

                mFiler.SetFilerHead(mList);
                Focus();
            }
        }


        //========================================================================
        // 画面表示サブルーチン
        //========================================================================

        //------------------------
        // 描画
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Nothing is drawn before the first folder is loaded.
            if (mList == null)
                return;

            ListPaint(e.Graphics);
            // These values record what was painted, so the next ListPaint scrolls only when the
            // cursor has moved since.
            mSaveStartRow = mStartRow;
            mSaveCurrentIndex = mCurrentIndex;
            // The bar is set after ListPaint has clamped mStartRow.
            vScrollBar.Value = mStartRow;
        }

        //----------------------------------------------
	    // 画面を再描画する
	    public void Disp()
	    {
		    // Every repaint request ends the wait cursor set by SetCurrent.
		    Cursor = Cursors.Default;
		    if (mList == null) return;
		    if (mList.Count <= 0)	return;
		
		    // サムネイルプロセスの終了を待つ
		    if (ThreadThumMake != null)
		    {
			    SwThreadEnd = true;
			    ThreadThumMake.Join();
		    }

            // ビューのタイトルバー用
            mCurrentFileName = "";
		    if (mCurrentIndex >= 0 && mCurrentIndex < mList.Count)
                mCurrentFileName = mList[mCurrentIndex].FullName;

		    // Refresh paints at once, so the layout fields are up to date when Disp returns. A
		    // hidden control isn't painted and keeps its old layout.
		    if (this.Visible == true)
			    this.Refresh();
	    }

        //----------------------------------------------
        // 指定セルだけを再描画する
	    public void DispCell(int idx)
	    {
            // The -1 that marks no hovered cell is ignored.
            if (idx < 0) return;
            // One cell is drawn straight onto the control outside OnPaint; the hover code calls
            // this directly, and the thumbnail worker calls it through BeginInvoke. When the list
            // is empty or hidden, the worker is told to stop instead.
            if (mList.Count > 0 && this.Visible == true)
            {
				Graphics g = CreateGraphics();
			    CellPaint(g, idx);
			    g.Dispose();
            }
            else
                SwThreadEnd = true;

	    }

        //----------------------------------------------
	    void ListPaint(Graphics g)
	    {
		    int i,j,col,idx;
		
		    if (mFiler.DispMode == 0)
		    {
			// In list mode the header, every row and the icon square share one height: the font
			// height plus 6, such as 21 for Font.Height 15.
			mHeadH = Font.Height + 6;
			mTop = mHeadH;
			mCellH = mHeadH;

			int minW;

			    // Turning the type column off moves X3 and X4 left by its width and pins X2 onto
			    // X1; turning it on moves X2 to X4 right by TypeW plus the splitter width.
			    // Example: X1 221 and X2 283 give a width of 62 both ways. The size and date
			    // columns work the same way for the splitters to their right.
			    if (mFiler.ColumType == false)	// 種類
			    {
				    if (mFiler.ColumType != mSaveColumType)
				    {
					    int w = spliterX2.Left - spliterX1.Left;
					    spliterX3.Left = spliterX3.Left - w;
					    spliterX4.Left = spliterX4.Left - w;
				    }
				    spliterX2.Left = spliterX1.Left;
			    }
			    else
			    {
				    if (mFiler.ColumType != mSaveColumType)
				    {
					    int w = mFiler.TypeW + spliterX1.Width;
					    spliterX2.Left = spliterX2.Left + w;
					    spliterX3.Left = spliterX3.Left + w;
					    spliterX4.Left = spliterX4.Left + w;
				    }
			    }
			    if (mFiler.ColumSize == false)	// サイズ
			    {
				    if (mFiler.ColumSize != mSaveColumSize)
				    {
					    int w = spliterX3.Left - spliterX2.Left;
					    spliterX4.Left = spliterX4.Left - w;
				    }
				    spliterX3.Left = spliterX2.Left;
			    }
			    else
			    {
				    if (mFiler.ColumSize != mSaveColumSize)
				    {
					    int w = mFiler.SizeW + spliterX1.Width;
					    spliterX3.Left = spliterX3.Left + w;
					    spliterX4.Left = spliterX4.Left + w;
				    }
			    }
			    // The date column is last, so turning it off only pins X4 onto X3.
			    if (mFiler.ColumDate == false)	// 更新日
			    {
				    spliterX4.Left = spliterX3.Left;
			    }
			    else
			    {
				    if (mFiler.ColumDate != mSaveColumDate)
				    {
					    int w = mFiler.DateW + spliterX1.Width;
					    spliterX4.Left = spliterX4.Left + w;
				    }
			    }
			    // The flags are saved so each toggle shifts the splitters only once.
			    mSaveColumType = mFiler.ColumType;
			    mSaveColumSize = mFiler.ColumSize;
			    mSaveColumDate = mFiler.ColumDate;

			    // A horizontal scroll moves all splitters by the change in offset; an offset going
			    // from 0 to -40 moves each one 40 pixels left.
			    if (mStartX != mSaveStartX)
			    {
				    int move = mStartX - mSaveStartX;
				    spliterX1.Left = spliterX1.Left + move;
				    spliterX2.Left = spliterX2.Left + move;
				    spliterX3.Left = spliterX3.Left + move;
				    spliterX4.Left = spliterX4.Left + move;
				    mSaveStartX = mStartX;
			    }

			    // The column starts are the splitters' right edges without the scroll offset, so
			    // drawing can add mStartX again.
			    mNameX = mHeadH;
			    mTypeX = spliterX1.Left + spliterX1.Width - mStartX;
			    mSizeX = spliterX2.Left + spliterX2.Width - mStartX;
			    mDateX = spliterX3.Left + spliterX3.Width - mStartX;

			    // The widths are written back into the Filer, where the constructor reads them for
			    // the next control. NameW reverses the constructor's formula: X1 221, mStartX 0
			    // and mHeadH 21 give 200. Stored widths of shown columns are raised to at least
			    // three font heights, such as 45 for Font.Height 15.
			    mFiler.NameW = spliterX1.Left - mStartX - mHeadH;
			    minW = Font.Height * 3;
			    if (mFiler.ColumType)
			    {
				    mFiler.TypeW = spliterX2.Left - spliterX1.Left - spliterX1.Width;
				    if (mFiler.TypeW < minW) mFiler.TypeW = minW;
			    }
			    if (mFiler.ColumSize)
			    {
				    mFiler.SizeW = spliterX3.Left - spliterX2.Left - spliterX2.Width;
				    if (mFiler.SizeW < minW) mFiler.SizeW = minW;
			    }
			    if (mFiler.ColumDate)
			    {
				    mFiler.DateW = spliterX4.Left - spliterX3.Left - spliterX3.Width;
				    if (mFiler.DateW < minW) mFiler.DateW = minW;
			    }

			    // A row is the icon square, the name and the shown columns, plus four splitter
			    // widths. Example: 21 + 200 + 8 + 60 + 80 + 140 = 509.
			    mCellW = mHeadH + mFiler.NameW + (spliterX1.Width * 4);
			    if (mFiler.ColumType) mCellW += mFiler.TypeW;
			    if (mFiler.ColumSize) mCellW += mFiler.SizeW;
			    if (mFiler.ColumDate) mCellW += mFiler.DateW;

			    spliterX1.Visible = true;
			    if (mFiler.ColumType) spliterX2.Visible = true; else spliterX2.Visible = false;
			    if (mFiler.ColumSize) spliterX3.Visible = true; else spliterX3.Visible = false;
			    if (mFiler.ColumDate) spliterX4.Visible = true; else spliterX4.Visible = false;

			    // In list mode a cell is a whole row.
			    mColMax = 1;
		    }
		    else
		    {
			    spliterX1.Visible = false;
			    spliterX2.Visible = false;
			    spliterX3.Visible = false;
			    spliterX4.Visible = false;

			    mHeadH = 0;
			    mTop = 0;

			    // A thumbnail cell is the thumbnail plus padding on both sides, plus one text line
			    // for the name under it. ThumW and ThumH 100, ThumPad 8 and Font.Height 15 give
			    // 116 by 131.
			    mCellW = mFiler.ThumW + (mFiler.ThumPad * 2);
			    mCellH = mFiler.ThumH + (mFiler.ThumPad * 2) + Font.Height;

			    mNameX = 0;
			    // As many cells as fit across, at least one. A width of 500 holds 4 cells of 116.
			    mColMax = this.ClientSize.Width / mCellW;
			    if (mColMax < 1) mColMax = 1;
		    }

			// 縦に何行表示できるか計算
			mRowMax = (ClientSize.Height - mTop) / mCellH;
			if (mRowMax < 1) mRowMax = 1;
		    mDispMax = mColMax * mRowMax;
		
		    // 横スクロールバー
		    // Visible is set once, after the rows are counted: Mono repaints this control at once
		    // on every change of Visible, so hiding and showing the bar on each paint never ends.
		    bool swHBar = false;
		    // A list row wider than the control shows the horizontal bar, which takes one row. The
		    // row of 509 pixels in a control 400 wide leaves 17 rows.
		    if (mFiler.DispMode == 0)
		    {
			    if (mCellW > this.ClientSize.Width)
			    {
				    hScrollBar.Minimum = 0;
				    hScrollBar.Maximum = mCellW;
				    hScrollBar.LargeChange = this.ClientSize.Width;
				    hScrollBar.SmallChange = 10;
				    swHBar = true;
				    mRowMax--;
				    mDispMax = mDispMax - mColMax;
			    }
		    }
		    hScrollBar.Visible = swHBar;

		    // Without the bar nothing can be scrolled sideways, so the offset returns to zero.
		    if (hScrollBar.Visible == false)
			    mStartX = 0;

		    // 一覧の行数
		    int row = mList.Count / mColMax;

		    // 縦スクロールバーの準備
		    if (mDispMax >= mList.Count)
		    { // 一覧の表示行数以下なら
			    mStartRow = 0;
			    vScrollBar.Visible = false;
		    }
		    else
		    {
			    // 選択位置が変わっていたらページに収まっているか確認
			    if (mSaveCurrentIndex != mCurrentIndex && mCurrentIndex >= 0)
			    {
				    int n = mCurrentIndex / mColMax;
				    if (n < mStartRow) mStartRow = n;
				    if (n >= (mStartRow + mRowMax)) mStartRow = n - mRowMax + 1;
				    if (mStartRow > (row - mRowMax)) mStartRow = row - mRowMax + 1;
			    }

			    if (mStartRow < 0) mStartRow = 0;

			    vScrollBar.Minimum = 0;
			    // A scroll bar's highest reachable value is Maximum - LargeChange + 1, here row -
			    // mRowMax + 1, the same bound used for mStartRow above.
			    vScrollBar.Maximum = row;
			    vScrollBar.LargeChange = mRowMax;
			    vScrollBar.SmallChange = 1;
			    vScrollBar.Value = mStartRow;

			    // The vertical bar isn't docked; it is placed under the header and above the
			    // horizontal bar when that is shown.
			    vScrollBar.Top = mTop;
			    vScrollBar.Left = this.Width - vScrollBar.Width;
			    if (hScrollBar.Visible)
				    vScrollBar.Height = this.Height - mTop - hScrollBar.Height;
			    else
				    vScrollBar.Height = this.Height - mTop;
			    vScrollBar.Visible = true;
		    }

		    // 背景クリア
		    g.Clear(this.BackColor);

		    // 見出し
		    if (mFiler.DispMode == 0)
		    {
			    for (col = 0; col < mColMax; col++)
				    HeadPaint(g, col);
		    }

		    // 一覧
		    idx = mStartRow * mColMax;
		    // One row more than mRowMax is painted, so a partly visible bottom row is drawn, and
		    // cells past the end are blanked.
		    for (i = 0; i <= mRowMax; i++)
		    {
			    for (j = 0; j < mColMax; j++, idx++)
			    {
				    CellPaint(g, idx);
			    }
		    }
		
		    // サムネイル処理
		    if (mFiler.DispMode > 0)
		    {
				// In thumbnail mode each paint replaces the worker: the old one is stopped and
				// joined, and a new one starts at below-normal priority around the rows now shown.
				if (ThreadThumMake != null)
				{
					SwThreadEnd = true;
					ThreadThumMake.Join();
				}
			    SwThreadEnd = false;
			    ThreadThumMake = new Thread(new ThreadStart(ThumMake));
			    ThreadThumMake.Priority = ThreadPriority.BelowNormal;
			    ThreadThumMake.Start();
		    }

	    }

	    void HeadPaint(Graphics g, int idx)
	    {
		    SolidBrush brushBack = new SolidBrush(Color.LightGray);
		    SolidBrush brushFore = new SolidBrush(Color.Black);
		    Pen penFore = new Pen(Color.Black, 1);

		    // The header belongs to column idx, shifted by the scroll offset.
		    int hx = idx % mColMax * mCellW + mStartX;

		    // The drive list has its own header texts. The sorted column gets " +" or " -" by
		    // SortReverse, and the texts are kept for the splitter width checks.
		    if (mFiler.mDirName == "Top")
		    {
			    headName = mLang.GetValue("ConstHeadNameD");
			    headType = mLang.GetValue("ConstHeadTypeD");
			    headSize = mLang.GetValue("ConstHeadSizeD");
			    headDate = mLang.GetValue("ConstHeadDateD");
		    }
		    else
		    {
			    headName = mLang.GetValue("ConstHeadName");
			    headType = mLang.GetValue("ConstHeadType");
			    headSize = mLang.GetValue("ConstHeadSize");
			    headDate = mLang.GetValue("ConstHeadDate");
		    }
		    string st;
		    if (mFiler.SortReverse) st = " -"; else st = " +";
		    if (mFiler.SortType == 1) headName += st;
		    if (mFiler.SortType == 2) headType += st;
		    if (mFiler.SortType == 3) headSize += st;
		    if (mFiler.SortType == 4) headDate += st;

		    // The header background spans the full width, whatever the column widths are.
		    g.FillRectangle(brushBack, 0, 0, this.ClientSize.Width, mTop);

		    int y = 2;
		    int h = mCellH;
		    int x = hx + mNameX;
		    g.DrawString(headName, this.Font, brushFore,
			    new RectangleF(x, y, mFiler.NameW, h));

		    if (mFiler.ColumType)
		    {
			    // The texts of the type, size and date columns start half a header height after
			    // their column starts.
			    x = hx + mTypeX + (mHeadH / 2);
			    g.DrawString(headType, this.Font, brushFore,
				    new RectangleF(x, y, mFiler.TypeW, h));
		    }
		    if (mFiler.ColumSize)
		    {
			    x = hx + mSizeX + (mHeadH / 2);
			    g.DrawString(headSize, this.Font, brushFore,
				    new Rectangle(x, y, mFiler.SizeW, h));
		    }
		    if (mFiler.ColumDate)
		    {
			    x = hx + mDateX + (mHeadH / 2);
			    g.DrawString(headDate, this.Font, brushFore,
				    new Rectangle(x, y, mFiler.DateW, h));
		    }

		    g.DrawLine(penFore, 0, mTop - 1, this.ClientSize.Width, mTop - 1);
	    }

	    void CellPaint(Graphics g, int idx)
	    {
		    string s;
		    SolidBrush brushBack = new SolidBrush(this.BackColor);
		    SolidBrush brushFore = new SolidBrush(this.ForeColor);
		    Pen penFore = new Pen(this.ForeColor, 1);
		    // Cell position from its index. Example in thumbnail mode: 4 columns of 116 by 131 and
		    // mStartRow 1 put entry 9 in column 1 of the second visible row, at X 116 plus the
		    // offset and Y 131.
		    int hx = idx % mColMax * mCellW + mStartX;
		    int hy = (idx / mColMax - mStartRow) * mCellH + mTop;
		    int kyy = hy + mCellH - 1;

		    // Past the end, the rest of the row is blanked; list mode also draws its row line.
		    if (idx >= mList.Count)
		    {
		        g.FillRectangle(brushBack, hx, hy, this.ClientSize.Width - hx, mCellH);
				
			    if (mFiler.DispMode == 0)				
					g.DrawLine(penFore, hx, kyy, this.ClientSize.Width, kyy);
		    }
		    else
		    {
			    // Selected entries and the drop target share the same blue highlight with white
			    // text.
			    if (mSelectedList.IndexOf(idx) >= 0)
			    {
				    brushBack = new SolidBrush(Color.Blue);
				    brushFore = new SolidBrush(Color.White);
			    }
			    else
			    {
				    if (idx == mTargetIndex)
				    {
					    brushBack = new SolidBrush(Color.Blue);
					    brushFore = new SolidBrush(Color.White);
				    }
			    }

			    // In list mode the whole row width is filled; in thumbnail mode only the cell.
			    if (mFiler.DispMode == 0)
				    g.FillRectangle(brushBack, 0, hy, this.Width, mCellH);
			    else
			        g.FillRectangle(brushBack, hx, hy, mCellW, mCellH);


			    Image img = null;
			    Cell t = mList[idx];
				// The cell is locked while its Thum and fields are read and drawn. Both exits
				// release it: the thumbnail branch just before its return, and the list branch
				// before the row line. Any new return in between needs its own Monitor.Exit.
				Monitor.Enter(t);
			    // The icon depends on the category of the entry's type. Drives use the icon set in
			    // SetCurrent. Images use the application icon, or their thumbnail in thumbnail
			    // mode once made. Programs use their own icon, and other files the icon of the
			    // program registered to open them. Anything without an icon gets the file icon.
			    s = Lang.GetFileType(t.Type);

			    if (s == Lang.TYPE_DRIVE)
				    img = t.Thum;
			    else if (s == Lang.TYPE_FOLDER)
				    img = mLang.IconFolder.ToBitmap();
			    else if (s == Lang.C_IMAGE)
			    {
				    img = mLang.IconApp.ToBitmap();
				    if (mFiler.DispMode > 0)
				    {
					    if (t.Thum != null)
						    img = t.Thum;
				    }
			    }
			    else
			    {
				    string fileExe = "";
				    if (s == Lang.C_PROG)
				    {	// 実行ファイルの場合
					    fileExe = t.FullName;
				    }
				    else
				    {
					    // The registry is read for each file cell each time it is painted.
					    fileExe = FindAssociatedExecutableFile(t.FullName, "open");
				    }
				    if (fileExe != "")
				    {
					    try
					    {
						    Icon ic = Icon.ExtractAssociatedIcon(fileExe);
						    if (ic != null)
							    img = ic.ToBitmap();
					    }
					    catch
					    { // アイコンが取得できない場合は既定のアイコン
					    }
				    }
			    }
			    if (img == null) img = mLang.IconFile.ToBitmap();

			    if (mFiler.DispMode == 0)
			    {
				    // In list mode the icon is scaled to the icon square.
				    g.DrawImage(img, hx, hy, mHeadH, mHeadH);
			    }
			    else
			    {
				    // The hovered cell draws its image ThumPad pixels larger and starting ThumPad
				    // pixels further up and left than the normal draw below, which shows it
				    // enlarged.
				    if (idx == mMouseMoveIndex)
				    {
					    g.DrawImage(img,
						    hx + ((mFiler.ThumW - img.Width) / 2),
						    hy + ((mFiler.ThumH - img.Height) / 2),
						    img.Width + mFiler.ThumPad,
						    img.Height + mFiler.ThumPad);
				    }
				    else
				    {
					    g.DrawImage(img,
						    hx + mFiler.ThumPad + ((mFiler.ThumW - img.Width) / 2),
						    hy + mFiler.ThumPad + ((mFiler.ThumH - img.Height) / 2));
				    }
			    }

			    if (mFiler.DispMode == 0)
			    {

				    int hx2 = hx + mNameX;
					
                    // The name column's background is filled again before the name is drawn.
                    g.FillRectangle(brushBack, hx2, hy, mFiler.NameW, mCellH);
				    g.DrawString(t.Name, this.Font, brushFore, hx2, hy + 2);
			    }
			    else
			    { // 縮小表示の場合
				    // In thumbnail mode the name is centered in the strip under the image and cut
				    // off by character when it is too long.
				    StringFormat sf = new StringFormat();
				    sf.Alignment = StringAlignment.Center;
				    sf.Trimming = StringTrimming.Character;
				    g.DrawString(t.Name, this.Font, brushFore,
					    new Rectangle(hx, hy + mCellH - this.Font.Height, mCellW, this.Font.Height), sf);
				    g.DrawRectangle(penFore, hx, hy, mCellW - 1, mCellH - 1);
					Monitor.Exit(t);
				    return;
			    }

			    if (mFiler.ColumType)
			    {
				    int hxType = hx + mTypeX;

				    // Each column's fill runs one pixel past both of its edges, which covers the
				    // gaps at the splitters.
				    g.FillRectangle(brushBack, hxType - 1, hy, mFiler.TypeW + 2, mCellH);
				    g.DrawString(t.Type, this.Font, brushFore, hxType, hy + 2);
			    }

			    if (mFiler.ColumSize)
			    {
				    int hxSize = hx + mSizeX;

				    g.FillRectangle(brushBack, hxSize - 1, hy, mFiler.SizeW + 2, mCellH);
				    // The size is right-aligned with group separators, so 1234567 shows as
				    // 1,234,567; a size of zero shows nothing.
				    if (t.Length > 0)
				    {
					    s = String.Format("{0:###,###,###,###}", t.Length);
					    hxSize = hx + mSizeX;
					    StringFormat sf = new StringFormat();
					    sf.Alignment = StringAlignment.Far;
					    sf.Trimming = StringTrimming.Character;
					    g.DrawString(s, this.Font, brushFore,
						    new Rectangle(hxSize, hy + 2, mFiler.SizeW, mCellH), sf);
				    }
			    }

			    if (mFiler.ColumDate)
			    {
				    int hxDate = hx + mDateX;
				    g.FillRectangle(brushBack, hxDate - 1, hy, mFiler.DateW + 2, mCellH);
				    // For drives the date column shows the free space, formatted like a size.
				    if (t.Type == Lang.TYPE_DRIVE)
				    {
					    if (t.Length2 > 0)
					    {
						    s = String.Format("{0:###,###,###,###}", t.Length2);
						    StringFormat sf = new StringFormat();
						    sf.Alignment = StringAlignment.Far;
						    sf.Trimming = StringTrimming.Character;
						    g.DrawString(s, Font, brushFore,
							    new Rectangle(hxDate, hy + 2, mFiler.DateW, mCellH), sf);
					    }
				    }
				    else
				    {
					    // A write time left at the zero DateTime shows nothing.
					    if (t.LastWriteTime > new DateTime(0))
					    {
						    s = String.Format("{0:yyyy/MM/dd HH:mm:ss}", t.LastWriteTime);
						    StringFormat sf = new StringFormat();
						    sf.Alignment = StringAlignment.Center;
						    sf.Trimming = StringTrimming.Character;
						    g.DrawString(s, Font, brushFore,
							    new Rectangle(hxDate, hy + 2, mFiler.DateW, mCellH), sf);
					    }
				    }
			    }

			    // 右端の余計な表示消し
			    g.FillRectangle(brushBack, hx + mDateX + mFiler.DateW, hy, this.Width, mCellH);
				// The row line doesn't read the cell, so the lock is released before it.
				Monitor.Exit(t);
			    g.DrawLine(penFore, hx, kyy, this.ClientSize.Width, kyy);

		    }
	    }
        
        //----------------------------------------------
        // 拡張子に関連付けられた実行ファイルを調べる
        public static string FindAssociatedExecutableFile(string fileName, string extra)
        {// extra  "open"
            // 拡張子からレジストリの「HKEY_CLASSES_ROOT」内から、対応キーを見つける
            string extName = System.IO.Path.GetExtension(fileName);
            // The extension key under HKEY_CLASSES_ROOT names a file type. Its
            // shell\<verb>\command default value is upper-cased and stripped of leading quotes,
            // then cut after the first ".EXE". Example: "\"C:\Prog\app.exe\" \"%1\"" gives
            // "C:\PROG\APP.EXE". Any missing key or value gives an empty string.
            Microsoft.Win32.RegistryKey findExtKey = Registry.ClassesRoot.OpenSubKey(extName);
            if (findExtKey == null)
                return ("");

            // 拡張子に対応するレジストリキーを取得する
            string shellKeyName = (string)findExtKey.GetValue("");
            findExtKey.Close();
            // 種類名が無いと "\shell\..." になり、Mono の OpenSubKey は null を返さず例外になる
            if (shellKeyName == null)
                return ("");

            // 拡張子に対応するレジストリキーが見つかったら、その下のshell\\openコマンドを探す
            Microsoft.Win32.RegistryKey findShellKey = Registry.ClassesRoot.OpenSubKey(string.Format("{0}\\shell\\{1}\\command", shellKeyName, extra));
            if (findShellKey == null)
                return ("");

            // コマンドラインを読み込む
            string shellValue = (string)findShellKey.GetValue("");
            findShellKey.Close();
            if (shellValue == null)
                return ("");

            // 実行ファイル名を取得する
            char[] delimiters = { '"' };
            shellValue = shellValue.ToUpper();
            shellValue = shellValue.TrimStart(delimiters);
            string exeName = shellValue.Substring(0, shellValue.IndexOf(".EXE") + 4);

            return (exeName);
        }

        //----------------------------------------------
        // サムネイル作成（スレッド）
        public void ThumMake()
        {
            int i;
            Cell c;

            // 重くなったので画面付近のみとした
            int n = mRowMax * mColMax * 4;		// スクロールした場合を想定し予め余分に作成する
            if (n > mList.Count) n = mList.Count;
            int hh = mStartRow * mColMax;
            int id = hh;

            int kk = 1;
            // The walk goes forward from the first visible entry for n entries or to the list end,
            // then backward from just before it down to 0. Example: 3 rows of 4 give n 48; from
            // entry 40 in 100 entries it makes 40 to 87, then 39 down to 0.
            for (i = 0; i < (n * 2); i++)
            {
                // Both stop flags are checked before every entry, so a stop request takes effect
                // within one thumbnail.
                if (SwThreadEnd)	// 主に、リストを変更する場合はスレッドを停止させる
                    break;

                if (mConfig.SwThreadEnd) // 主に、フォームを閉じる場合はスレッドを停止させる
                    break;

                if (id >= mList.Count || i == n)
                { // 表示位置より前に戻る
                    id = hh - 1;
                    kk = -1;
                }
                if (id < 0)
                    break;

                c = mList[id];
                // Only images without a thumbnail are loaded.
                if (Lang.GetFileType(c.Type) == Lang.C_IMAGE)
                {
                    if (c.Thum == null) // サムネイル未作成
                    {
                        ThumMake0(c);
                        // On Mono a second thread drawing on the window garbles it, so the UI
                        // thread paints the cell.
                        BeginInvoke(new Action<int>(DispCell), id);
                    }
                }
                id = id + kk;
            }
        }

        //----------------------------------------------
        // サムネイル作成
        public Image ThumMake0(Cell c)
        {
            // The type is the text after the last dot, in upper case.
            string ext = c.FullName.Substring(c.FullName.LastIndexOf(".") + 1).ToUpper();
            try
            {
                Image im;
                if (ext == "WEBP")
                {
                    // WebP files are decoded with ImageSharp and turned into a Bitmap through an
                    // in-memory BMP.
                    using (var tempImg = SixLabors.ImageSharp.Image.Load(c.FullName))
                    {
                        MemoryStream mr1 = new MemoryStream();
                        SixLabors.ImageSharp.ImageExtensions.SaveAsBmp(tempImg, mr1);
                        im = new Bitmap(mr1);
                    }
                }
                else
                {
                    System.IO.FileInfo file = new System.IO.FileInfo(c.FullName);
                    // Other files are read fully into memory and the file is closed, so the Bitmap
                    // built from the memory stream doesn't hold the file open.
                    System.IO.FileStream stream = file.OpenRead();
                    byte[] data;
                    using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
                        data = reader.ReadBytes((int)file.Length);
                    MemoryStream mr1 = new MemoryStream(data);
                    im = new Bitmap(mr1);
                }

                // The smaller of the two ratios fits the image inside ThumW by ThumH while keeping
                // its shape. Example: 400 by 300 in 100 by 100 gives 0.25, so 100 by 75. Images
                // that already fit are kept at full size.
                double scl = 1;
                double scl1 = (double)mFiler.ThumW / (double)im.Width;
                double scl2 = (double)mFiler.ThumH / (double)im.Height;
                if (scl1 < scl2)
                    scl = scl1;
                else
                    scl = scl2;

                if (scl >= 1)
                    c.Thum = im;
                else
                {
                    int h = (int)((double)im.Width * scl);
                    int v = (int)((double)im.Height * scl);
                    c.Thum = new Bitmap(im, h, v);
                    im.Dispose();
                }

            }
            catch
            {
                // Any failure leaves Thum null, so the next thumbnail pass tries the file again.
                c.Thum = null;
            }

            return c.Thum;
        }

        //------------------------
        // ソート
        public void Sort(int type)
        {
            // 現在のファイル名を記憶する
            string cname = "";
            // The cursor entry's name is kept so the cursor can find it again after sorting.
            if (mCurrentIndex >= 0 && mCurrentIndex < mList.Count)
            {
                cname = (mList[mCurrentIndex]).Name;
            }

            // Folders are always sorted by name from entry 1, leaving the parent entry in place;
            // files are sorted by the chosen key: 1 name, 2 type, 3 size, 4 date.
            mList.Sort(1, mDirMax - 1, new NameKey());	// フォルダーをソート
            if (type == 1) mList.Sort(mDirMax, mList.Count - mDirMax, new NameKey());
            if (type == 2) mList.Sort(mDirMax, mList.Count - mDirMax, new TypeKey());
            if (type == 3) mList.Sort(mDirMax, mList.Count - mDirMax, new SizeKey());
            if (type == 4) mList.Sort(mDirMax, mList.Count - mDirMax, new DateKey());

            mFiler.SortType = type;

            mSaveCurrentIndex = -1;
            mSelectedList.Clear();

            // The cursor goes to the first entry from 1 on with the remembered name; without a
            // match it keeps its index.
            if (mCurrentIndex >= 0)
            {	// ソート結果で現在のファイル位置を見つける
                for (int i = 1; i < mList.Count; i++)
                {
                    if (mList[i].Name != cname) continue;
                    mCurrentIndex = i;
                    break;
                }
                mSelectedList.Add(mCurrentIndex);
            }

            // A new sort is always ascending, so SortReverse is cleared and SetSelect reselects
            // the cursor, repaints and updates the view.
            mFiler.SortReverse = false;
            mSaveStartRow = -1;
            SetSelect();
        }

        //------------------------
        // リバース
        public void Reverse()
        {
            // 現在のファイル名を記憶する
            string cname = "";
            if (mCurrentIndex >= 0 && mCurrentIndex < mList.Count)
            {
                cname = (mList[mCurrentIndex]).Name;
            }

            // Reverse only flips the current order: folders from entry 1, and files when there are
            // at least two, then finds the cursor entry by name as Sort does.
            mFiler.SortReverse = !mFiler.SortReverse;

            mList.Reverse(1, mDirMax - 1);	// ディレクトリ反転
            if (mList.Count > mDirMax + 1)
                mList.Reverse(mDirMax, mList.Count - mDirMax);

            mSaveCurrentIndex = -1;
            mSelectedList.Clear();

            if (mCurrentIndex >= 0)
            {
                // ソート結果で現在のファイル位置を見つける
                for (int i = 1; i < mList.Count; i++)
                {
                    if (mList[i].Name != cname) continue;
                    mCurrentIndex = i;
                    break;
                }
                mSelectedList.Add(mCurrentIndex);
            }
            mSaveStartRow = -1;
            SetSelect();
        }

        //----------------------------------------------
        // ファイルを抽出する
        private void menuFind_Click(object sender, EventArgs e)
        {
            // The list is filtered only when the dialog is confirmed.
            FormFilter d = new FormFilter(mFiler);
            if (d.ShowDialog() == DialogResult.OK)
            {
                Filter(d);
                Refresh();
            }
            d.Dispose();
        }

        // ファイルを抽出する
        public void Filter(FormFilter f)
        {
            // Builds a new list with every folder, the parent entry included, and only the files
            // that pass every filled-in field. The cache isn't changed, so a reload restores all
            // files.
            System.Collections.Generic.List<Cell> z;
            z = new	System.Collections.Generic.List<Cell>();
            int i;

            // ディレクトリを転送
            Cell c;
            for (i = 0; i < mDirMax; i++)
            {
                c = mList[i];
                z.Add(c);
            }

            for (i = mDirMax; i < mList.Count; i++)
            {
                c = mList[i];

                if (f.FileName.Text != "")
                {	// ファイルネームチェック
                    try
                    {
                        // The pattern must match at the start of the name: "abc" keeps "abc.txt"
                        // but not "xabc.txt". A matching error stops the filter with the list
                        // unchanged.
                        System.Text.RegularExpressions.Match v = f.RegexName.Match(c.Name);
                        if (v.Success == false) continue;
                        if (v.Index != 0) continue;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Regex Match Error!" + e.ToString(), "Filter");
                        return;
                    }
                }
                // 最小ファイルサイズチェック
                if (f.FileSizeMini.Text != "")
                {
                    if (c.Length < f.SizeMini)
                        continue;
                }
                // 最大ファイルサイズチェック
                if (f.FileSizeMax.Text != "")
                {
                    if (c.Length > f.SizeMax)
                        continue;
                }
                // 最小日付チェック
                if (f.FileDateMini.Text != "")
                {
                    if (c.LastWriteTime < f.DateMini)
                        continue;
                }
                // 最大日付チェック
                if (f.FileDateMax.Text != "")
                {
                    if (c.LastWriteTime > f.DateMax)
                        continue;
                }
                z.Add(c);
            }

            // The filtered list replaces mList only when at least one file passed; otherwise a
            // not-found message is shown and the list stays.
            if (z.Count > mDirMax)
            {
                mList = z;

                mCurrentIndex = 0;
                mSaveCurrentIndex = -1;
                mSaveStartRow = -1;
                mSelectedList.Clear();
                Disp();
                mFiler.SetFilerHead(mList);
            }
            else
            {
                MessageBox.Show(mLang.GetValue("NotFind"),
                    mLang.GetValue("TitleFilter"));
            }
        }

        //----------------------------------------------
        // 重複ファイルのチェック
        private void menuDoubleCheck_Click(object sender, EventArgs e)
        {
            // A list without files has nothing to compare.
            if (mDirMax == mList.Count)
                return;

            // The worker is told to stop but isn't joined.
            if (ThreadThumMake != null)
                SwThreadEnd = true;

            DialogProgress progress = new DialogProgress("重複ファイルチェック", true);
            progress.Show();
            progress.Maximum = mList.Count;

            // Sort(3) is relied on to put files of equal size next to each other, so only
            // neighbours are compared.
            Sort(3);	// サイズ順でソートする

            // 重複ファイルのリスト
            List<Cell> dupList = new List<Cell>();

            // 親フォルダーだけ先頭に登録しておく
            Cell c;
            // The parent entry stays first, so the result shows like a folder list and its count
            // minus one is the number of duplicates.
            dupList.Add(mList[0]);

            // １番最初のレコードを準備
            progress.Value = mDirMax;
            c = mList[mDirMax];
            byte[] buf1 = null;
            byte[] buf2 = null;

            // c is the reference file and buf1 holds its bytes, read once per reference. next
            // keeps the first file in the size group that differed from the reference. When the
            // size changes or the list ends, the scan restarts after that file with it as the new
            // reference.
            // Example: A, B, C, D of one size followed by a larger E, where A equals C and B
            // equals D. The first pass marks C and remembers B; reaching E restarts at B, which
            // then marks D. Desc "X" marks files already matched, so restarts skip them.
            int next = 0;
            string msg = "実行中";
            int x, i;
            // The loop goes on past the end while a remembered file is waiting to become the next
            // reference.
            for (x = mDirMax + 1; x < mList.Count || next > 0; x++)
            {
                Application.DoEvents();
                if (progress.swCancel)
                {
                    progress.Dispose();
                    return;
                }
                // リストの終わり（null）はサイズが変わった時と同じく扱う
                Cell r = x < mList.Count ? mList[x] : null;

                // 重複ファイルとして登録済みのものはスキップ
                if (r != null && r.Desc == "X")
                {
                    continue;
                }

                // A size change, or the end of the list, closes the group: the scan restarts at
                // the remembered file, or else takes the new size's first file as the reference.
                if (r == null || r.Length != c.Length)
                {
                    if (next > 0)
                    {
                        x = next;
                        c = mList[x];
                        next = 0;
                    }
                    else
                    {
                        c = r;
                    }
                    // The new reference's bytes are read only when it is first compared.
                    buf1 = null;
                    continue;
                }

                progress.Value = x;
                progress.Message = msg + "(" + x + "/" + progress.Maximum + ")　重複ファイル：" + (dupList.Count - 1);

                // An unreadable file ends the check with its error, and closes the progress.
                try
                {
                    if (buf1 == null)
                    {
                        // 比較元ファイルを読み込む
                        System.IO.FileInfo file1 = new System.IO.FileInfo(c.FullName);
                        System.IO.FileStream stream1 = file1.OpenRead();
                        using (System.IO.BinaryReader reader1 = new System.IO.BinaryReader(stream1))
                            buf1 = reader1.ReadBytes((int)c.Length);
                    }

                    // 比較する方ファイルを読み込む
                    System.IO.FileInfo file2 = new System.IO.FileInfo(r.FullName);
                    System.IO.FileStream stream2 = file2.OpenRead();
                    using (System.IO.BinaryReader reader2 = new System.IO.BinaryReader(stream2))
                        buf2 = reader2.ReadBytes((int)r.Length);
                }
                catch (Exception exc)
                {
                    progress.Dispose();
                    MessageBox.Show(mLang.GetValue("ErrFileRead") + "\n" + exc.ToString(), "Quavaza Error");
                    return;
                }

                // バッファの中身を比較
                for (i = 0; i < r.Length; i++)
                {
                    if (buf2[i] != buf1[i])
                        break;
                }
                if (i < r.Length)
                {	// バイナリが異なる場合
                    if (next == 0)
                        next = x;
                    continue;
                }

                // 新しいファイルを比較元に残し、古いほうを重複ファイルとする
                if (c.LastWriteTime >= r.LastWriteTime)
                {
                    dupList.Add(r);
                }
                else
                {
                    dupList.Add(c);
                    c = r;
                    buf1 = buf2;
                }
                r.Desc = "X";	// 処理済みのマークを付ける
            }

            progress.Dispose();

            // Only the parent entry in the list means no duplicates were found.
            if (dupList.Count == 1)
            {
                MessageBox.Show("重複ファイルは有りませんでした。", "重複ファイルチェック");
                return;
            }

            // 重複ファイルリストを表示
            mList = dupList;
            mCurrentIndex = 0;
            mSaveCurrentIndex = -1;
            mSaveStartRow = -1;
            mSelectedList.Clear();
            Disp();
            mFiler.SetFilerHead(mList);

            if (MessageBox.Show((mList.Count - 1).ToString() + "件の重複ファイルが有りました。一括削除しますか？",
                "重複ファイルチェック",
                MessageBoxButtons.YesNo) == DialogResult.No) return;

            // Every entry but the parent entry is passed to the delete dialog; a confirmed delete
            // reloads the folder.
            string[] files = new string[mList.Count - 1];
            for (i = 1; i < mList.Count; i++)
                files[i - 1] = mList[i].FullName;

            FormFileDelete a = new FormFileDelete(mFiler, files);
            if (a.ShowDialog() == DialogResult.OK)
            {
                SetCurrent(mFiler.mDirName, true);
            }
            a.Dispose();
        }

        //----------------------------------------------
        // Takes the entry named name out of every list of folder dir, or puts add into them when
        // it is given: the list of each pane that shows dir, and the cached list when no pane
        // holds it. Each load makes a new list, so no two panes share one.
        public void ListUpdate(string dir, string name, Cell add)
        {
            List<Cell> z = mConfig.GetList(dir);
            foreach (PageInfo p in mConfig.Pages)
                foreach (Filer f in p.Filers)
                {
                    FileList c = f.mFileList;
                    if (f.mDirName != dir || c == null || c.mList == null) continue;
                    // A pane whose list is the cached list itself updates the cache with it, so
                    // the cache isn't updated a second time below.
                    if (c.mList == z) z = null;
                    // Each pane's folder count is refreshed from the updated list.
                    c.mDirMax = ListUpdate(c.mList, name, add);
                }
            if (z != null) ListUpdate(z, name, add);
        }

        // A folder goes in after the last folder, a file at the end. Returns the new folder
        // count (mDirMax), the parent entry included.
        int ListUpdate(List<Cell> l, string name, Cell add)
        {
            // Removal looks up the first entry with that Name; an unknown name leaves the list
            // unchanged.
            if (add == null) l.Remove(GetCell(l, name));
            int i = 1;
            while (i < l.Count && l[i].Type == Lang.TYPE_FOLDER) i++;
            if (add != null) l.Insert(add.Type == Lang.TYPE_FOLDER ? i++ : l.Count, add);
            return i;
        }

        //----------------------------------------------
        // ファイルリスト中にファイル名が在るかどうか調べて結果を返す
        public Cell GetCell(List<Cell> list, String name)
        {
            // Returns the first entry with exactly this name, or null.
            for (int i = 0; i < list.Count; i++)
            {
                Cell c = list[i];
                if (c.Name == name)
                    return c;
            }

            return null;
        }

        //----------------------------------------------
        // フォームを閉じる
        void menuClose_Click(System.Object sender, System.EventArgs e)
        {
            // Closing and opening panes is left to the Filer.
            mFiler.PainClose(this);
        }

        //----------------------------------------------
        // ディレクトリツリーを開く
        void menuOpenDirTree_Click(System.Object sender, System.EventArgs e)
        {
            mFiler.PainOpen(this, mFiler.mDirTree);
        }

        //----------------------------------------------
        // ビューを開く
        void menuOpenView_Click(System.Object sender, System.EventArgs e)
        {
            mFiler.PainOpen(this, mFiler.mView);
        }

        //----------------------------------------------
        // フォント
        void menuFont_Click(System.Object sender, EventArgs e)
        {
            FontDialog f = new FontDialog();
            f.Font = this.Font;
            if (f.ShowDialog() == DialogResult.OK)
            {
                // With AutoScaleMode.Font a font change rescales the child controls, so the
                // splitters move with the new font.
                this.Font = f.Font;
                Refresh();
            }
            // The Filer keeps the font even when the dialog is canceled, when it is the same font
            // as before.
            mFiler.FileListFont = this.Font;
            f.Dispose();
        }

        //----------------------------------------------
        // 文字色
        void menuForeColor_Click(System.Object sender, EventArgs e)
        {
            ColorDialog a = new ColorDialog();
            a.Color = ForeColor;
            if (a.ShowDialog() == DialogResult.OK)
            {
                ForeColor = a.Color;
                Refresh();
            }
            // The color is stored in the Filer whatever the dialog returned.
            mFiler.FileListFColor = ForeColor;
            a.Dispose();
        }

        //----------------------------------------------
        // 背景色
        void menuBackColor_Click(System.Object sender, EventArgs e)
        {
            ColorDialog a = new ColorDialog();
            a.Color = BackColor;
            if (a.ShowDialog() == DialogResult.OK)
            {
                BackColor = a.Color;
                Refresh();
            }
            mFiler.FileListBColor = BackColor;
            a.Dispose();
        }

        //----------------------------------------------
        // 分割X
        void menuSplitX_Click(System.Object sender, EventArgs e)
        {
            mFiler.mParent.Split(mFiler, true);
        }

        //----------------------------------------------
        // 分割Y
        void menuSplitY_Click(System.Object sender, EventArgs e)
        {
            mFiler.mParent.Split(mFiler, false);
        }

        //----------------------------------------------
        // ペインを閉じる
        void menuColseFiler_Click(System.Object sender, EventArgs e)
        {
            mFiler.mParent.CloseFiler(mFiler);
        }

        //----------------------------------------------
        // 更新
        void menuRefresh_Click(System.Object sender, EventArgs e)
        {
            // A forced refresh reloads the folder shown even though its name hasn't changed.
            SetCurrent(mFiler.mDirName, true);
        }

        //----------------------------------------------
        // ファイルリストを出力
        void menuSave_Click(System.Object sender, EventArgs e)
        {
            SaveFileList();
        }

        //------------------------
        // ファイルリストを出力
        void SaveCSV()
        {
            SaveFileDialog d = new SaveFileDialog();
            d.Filter = "CSV files (*.csv)|*.csv";
            d.FilterIndex = 1;
            // The dialog opens in the folder stored in the parent entry's Desc.
            d.InitialDirectory = mList[0].Desc;
            d.FileName = "FileList.csv";
            d.RestoreDirectory = true;

            if (d.ShowDialog() != DialogResult.OK) return;

            string fname = d.FileName;
            d.Dispose();
            if (fname == "")
            {
                MessageBox.Show(mLang.GetValue("WMSG012"), "Quavaza Warning");
                return;
            }

			// The first line is that folder path. Folders and the parent entry are written as name
			// and type; files as name, then size and write time when those columns are shown.
			using(StreamWriter sw = new StreamWriter(fname,
					false, Encoding.Default))
            {
                try
                {
					sw.WriteLine(mList[0].Desc);

                    Cell c; string o;
                    for (int i = 0; i < mList.Count; i++)
                    {
                        c = mList[i];
                        if (c.TypeCode == Cell.TYPE.FOLDER ||
                            c.TypeCode == Cell.TYPE.PFOLDER)
                        {	// 見出し
							sw.WriteLine(c.Name + "," + c.Type);	// フォルダー名，タイプ
                        }
                        else
                        {
                            o = c.Name;
                            if (mFiler.ColumSize)
								o = o + "," + c.Length.ToString();

                            if (mFiler.ColumDate)
                                o = o + "," + c.LastWriteTime.ToString();
                            sw.WriteLine(o);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(
                        fname + mLang.GetValue("ErrWriteText") + "\n" + ex.ToString(),
                        "Quavaza Error");
					// A write failure shows the error and skips the saved message.
					return;
                }
            }
            MessageBox.Show(fname + " File Saved", "Quavaza Guid");
        }

        void SaveFileList()
        {
            SaveFileDialog d = new SaveFileDialog();
            // Thumbnail mode exports the thumbnails; list mode writes an HTML table.
            d.Filter = "html files (*.html)|*.html";
            d.FilterIndex = 1;
            d.RestoreDirectory = true;
            if (d.ShowDialog() != DialogResult.OK)
                return;

            string fname = d.FileName;
            d.Dispose();

            if (fname == "")
            {
                MessageBox.Show(mLang.GetValue("WMSG012"), "Quavaza Warning");
                return;
            }
            else if (mFiler.DispMode != 0)
            {
                SaveThumnail(fname);
            }
            else
            {
				using(StreamWriter sw = new StreamWriter(fname,
						false, Encoding.Default))
				{
					try
					{
						sw.WriteLine("<HTML>");
						sw.WriteLine("<TITLE>File List</TITLE>");
						sw.WriteLine("<BODY>");
						sw.WriteLine("<H1>" + ParentForm.Text + "</H1><HR>");
						sw.WriteLine("<H2>" + mList[0].Desc	+ "</H2><HR>");
						sw.WriteLine("<TABLE BORDER>");

						// ファイルリストを出力
						int max = mList.Count;
						// With more than one entry selected, only the selection is exported, in
						// selection order; otherwise the whole list.
						if (mSelectedList.Count > 1)
							max = mSelectedList.Count;	// カーソル選択数

						Cell c = null;	// 単選択でも複数選択でもソートはしない
						string[] str = new string[mColMax];

						for (int i = 0; i < max; i++)
						{
							if (mSelectedList.Count > 1)
								c = mList[mSelectedList[i]];
							else
								c = mList[i];

							// Folders and the parent entry get two cells, name and type; files
							// also get size and write time.
							if (c.TypeCode == Cell.TYPE.FOLDER ||
								c.TypeCode == Cell.TYPE.PFOLDER)
							{
								sw.WriteLine("<TR><TD>" + c.Name +
											"</TD><TD align=center>" + c.Type + "</TD></TR>");
							}
							else
							{
								sw.WriteLine("<TR><TD>" + c.Name +
											"</TD><TD align=center>" + c.Type +
											"</TD><TD align=right>" + c.Length.ToString() +
											"</TD><TD>" + c.LastWriteTime.ToString() + "</TD></TR>");
							}
						}
						sw.WriteLine("</TABLE></BODY></HTML>");
					}
					catch (Exception ex)
					{
						MessageBox.Show(fname + "\n" + ex.ToString(), "Quavaza Error");
						return;
					}
				}
				MessageBox.Show("リスト情報を出力しました", "Quavaza");
            }
        }

        // サムネイルを出力する
        void SaveThumnail(string htmlname)
        {
            // The worker is stopped and joined first, so no thumbnail changes while the images are
            // saved.
            SwThreadEnd = true;
            ThreadThumMake.Join();

            // The image folder sits beside the page. The working directory is switched to it, so
            // images are saved under plain file names; the page refers to them inside it.
            string pname = Path.GetDirectoryName(htmlname) + "\\QuavazaFileListThum";
            System.IO.Directory.CreateDirectory(pname);
            System.IO.Directory.SetCurrentDirectory(pname);

            // The page is written at the chosen path; image files are saved into the working
            // directory set above.
            StreamWriter sw = new StreamWriter(htmlname, false, Encoding.Default);
            try
            {
                sw.WriteLine("<HTML>");

                sw.WriteLine("<TITLE>Thumnail List</TITLE>");
                sw.WriteLine("<BODY>");
                sw.WriteLine("<H1>" + mList[0].Desc + "</H1><HR>");

                sw.WriteLine("<TABLE BORDER>");

                int col = 0;
                sw.WriteLine("<TR align=center valign=center>");

                // ファイルリストを出力
                int max = mList.Count;
                if (mSelectedList.Count > 1)
                    max = mSelectedList.Count;

                Cell c = null;	// 単選択でも複数選択でもソートはしない
                string[] str = new string[mColMax];
                // Rows of mColMax images alternate with rows of their names. Example: 3 columns
                // and 7 entries write images 0 to 2 and their names, images 3 to 5 and their
                // names, then image 6 and a last row with one name.
                for (int i = 0; i < max; i++, col++)
                {
                    if (col >= mColMax)
                    { // 一行の個数が規定の数に達したら名前の行を出力
                        col = 0;
                        sw.WriteLine("</TR><TR align=center valign=center>");

                        for (int cc = 0; cc < mColMax; cc++)
                        {
                            sw.WriteLine("<TD>" + str[cc] + "</TD>");
                        }
                        sw.WriteLine("</TR><TR align=center valign=center>");
                    }

                    if (mSelectedList.Count > 1)
                        c = mList[mSelectedList[i]];
                    else
                        c = mList[i];

                    string jpgfile = "";
                    // Folders and the parent entry share one folder icon, saved as PNG the first
                    // time it is needed.
                    string nullfile = "IconFolder.png";
                    if (c.TypeCode == Cell.TYPE.FOLDER ||
                        c.TypeCode == Cell.TYPE.PFOLDER)
                    {
                        if (!System.IO.File.Exists(nullfile))
                        {
                            Image im = mLang.IconFolder.ToBitmap();
                            im.Save(nullfile, ImageFormat.Png);
                        }
                        jpgfile = nullfile;
                    }
                    else
                    {
                        if (c.Thum != null)
                        {
                            // Thumbnails of entries whose Extension is EXE or DLL are saved as
                            // PNG, others as JPEG, named after the entry without its extension.
                            if (c.Extension == "EXE" || c.Extension == "DLL")
                            {
                                jpgfile = System.IO.Path.GetFileNameWithoutExtension(c.Name) + ".png";
                                c.Thum.Save(jpgfile, ImageFormat.Png);
                            }
                            else
                            {
                                jpgfile = System.IO.Path.GetFileNameWithoutExtension(c.Name) + ".jpg";
                                c.Thum.Save(jpgfile, ImageFormat.Jpeg);
                            }
                        }
                    }

                    // An entry without a thumbnail gets an empty cell.
                    if (c.Thum == null)
                        sw.WriteLine("<TD></TD>");
                    else
                    {
                        sw.WriteLine("<TD>");
                    if (c.Thum != null)
                        sw.WriteLine("<IMAGE SRC=\"QuavazaFileListThum/" + jpgfile + "\">");
                        sw.WriteLine("</TD>");
                    }

                    str[col] = c.Name;

                }

                if (col <= mColMax)
                {
                    sw.WriteLine("</TR><TR align=center valign=center>");
                    for (int cc = 0; cc < col; cc++)
                    {
                        sw.WriteLine("<TD>" + str[cc] + "</TD>");
                    }

                }

                sw.WriteLine("</TR></TABLE></BODY></HTML>");
                sw.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(
                    pname + mLang.GetValue("ErrSaveThumnail") + "\n" + e.ToString(),
                    "Quavaza Error");
                sw.Close();
                return;
            }
            // An entry for the new image folder is appended to the end of mList.
            Cell thumDir = new Cell(Path.GetFileName(pname));
            thumDir.FullName = pname;
            thumDir.TypeCode = Cell.TYPE.FOLDER;
            mList.Add(thumDir);

            MessageBox.Show(pname + " Thumnail Saved", "Quavaza");

        }

        //----------------------------------------------
        // 種類表示ＯＮ／ＯＦＦ
        void menuType_Click(System.Object sender, System.EventArgs e)
        {
            // The menu check and the Filer flag always change together; ListPaint then moves the
            // splitters.
            if (mFiler.ColumType)
                menuType.Checked = mFiler.ColumType = false;
            else
                menuType.Checked = mFiler.ColumType = true;

            Disp();
        }

        //----------------------------------------------
        // サイズ表示ＯＮ／ＯＦＦ
        void menuSize_Click(System.Object sender, System.EventArgs e)
        {
            if (mFiler.ColumSize)
                menuSize.Checked = mFiler.ColumSize = false;
            else
                menuSize.Checked = mFiler.ColumSize = true;
            Disp();
        }

        //----------------------------------------------
        // 更新日表示ＯＮ／ＯＦＦ
        void menuDateTime_Click(System.Object sender, System.EventArgs e)
        {
            if (mFiler.ColumDate)
                menuDate.Checked = mFiler.ColumDate = false;
            else
                menuDate.Checked = mFiler.ColumDate = true;
            Disp();
        }

        //------------------------
        // ファイル置換
        void menuFileTikan_Click(System.Object sender, System.EventArgs e)
        {
            // The selected entries' full paths, in selection order, go to the replace dialog; a
            // confirmed dialog reloads the folder.
            int n = mSelectedList.Count;
            string[] names = new string[n];
            for (int i = 0; i < n; i++)
            {
                names[i] = mList[mSelectedList[i]].FullName;
            }

            FormFileTikan d = new FormFileTikan(names);
            if (d.ShowDialog() == DialogResult.OK)
            {
                SetCurrent(mFiler.mDirName, true);
            }
            d.Dispose();
        }

        //------------------------
        // ファイル結合
        void menuFileKetugou_Click(System.Object sender, System.EventArgs e)
        {
        }
        
        //------------------------
        // 画像のファイル形式変換
        void menuImageConvert_Click(System.Object sender, System.EventArgs e)
        {
            int n = mSelectedList.Count;
            string[] nn = new string[n];
            for (int i = 0; i < n; i++)
            {
                nn[i] = mList[mSelectedList[i]].FullName;
            }

            ImageConvert(nn);
        }

        public void ImageConvert(string[] fnames)
        {
			FormSaveImage x = new FormSaveImage(fnames);
			
            // After a confirmed conversion with output, the folder is reloaded and the cursor put
            // on the first output file. -1 makes the repaint scroll to it, and SetSelect selects
            // it and shows it in the view. If the file isn't in the list, the cursor stays where
            // the reload put it.
            if (x.ShowDialog() == DialogResult.OK)
            {
                if (x.mFileNamesout.Count > 0)
                {
                    SetCurrent(mFiler.mDirName, true);
                    for (int i = 0; i < mList.Count; i++)
                    {
                        if (mList[i].FullName == x.mFileNamesout[0])
                        {
                            mCurrentIndex = i;
                            break;
                        }
                    }
                    mSaveCurrentIndex = -1;
                    SetSelect();
                }
            }

            x.Dispose();
        }

        //----------------------------------------------
        // ユーザメニュー
        void menuUM_Click(System.Object sender, EventArgs e)
        {
            FormDefUM f = new FormDefUM(mConfig);
            // The user menu is rebuilt only when its definitions were confirmed.
            if (f.ShowDialog() == DialogResult.OK)
                UM_Make();
            f.Dispose();
        }
        //------------------------
        // ユーザメニュー作成
        public void UM_Make()
        {
            // Every rebuild starts empty, adds one item per definition wired to UM_Click, and puts
            // the definition item back last.
            toolStripMenuItemUM.DropDownItems.Clear();

            for (int i = 0; i < mConfig.userMenus.Count; i++)
            {
                ToolStripMenuItem x = new ToolStripMenuItem();
                x.Text = mConfig.userMenus[i].Name;
                x.Click += new EventHandler(UM_Click);
                toolStripMenuItemUM.DropDownItems.Add(x);
            }
            toolStripMenuItemUM.DropDownItems.Add(MenuUM);
        }

        //------------------------
        // ユーザメニュー選択時
        void UM_Click(System.Object sender, EventArgs e)
        {
            ToolStripMenuItem x = (ToolStripMenuItem)sender;
            int i = 0;
            // The definition is found by the item's text, so of two menus with the same name the
            // first one runs.
            for (; i < mConfig.userMenus.Count; i++)
            {
                if (x.Text == mConfig.userMenus[i].Name)
                    break;
            }
            if (i >= mConfig.userMenus.Count)
            {
                return;
            }

            // 登録されたプログラムに選択ファイルを渡して起動する
            string command = mConfig.userMenus[i].Command;
            if (command == null) return;
            if (command == "") return;

            if (mSelectedList.Count < 1)
            {
                MessageBox.Show("ファイルが選択されていません！");
                return;
            }
            // Only the first selected entry is passed, as a quoted argument; a start failure shows
            // the error.
            string sname = mList[mSelectedList[0]].FullName;

            try
            {
                Process.Start(command, "\"" + sname + "\"");
            }
            catch (Exception exX)
            {
                MessageBox.Show(exX.ToString(), "ファイルを開くメニュー実行エラー！");
            }

        }

        //----------------------------------------------
        // 縮小リスト設定
        //
        private void menuThumSetting_Click(object sender, System.EventArgs e)
        {
            FormOption d = new FormOption(mLang, mConfig);
            // The options dialog opens on page index 2; a confirmed dialog repaints with the new
            // settings.
            d.SelectedIndex = 2;
            if (d.ShowDialog() == DialogResult.OK)
            {
				Refresh();
            }
            d.Dispose();

        }

        //------------------------
        // ソート名前
        //
        private void ファイル名ソートToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Sort(1);
            ファイル名ソートToolStripMenuItem.Checked = true;
            種類ソートToolStripMenuItem.Checked = false;
            サイズソートToolStripMenuItem.Checked = false;
            更新日ソートToolStripMenuItem.Checked = false;
            // Sort clears SortReverse, so the direction item goes back to ascending.
            昇順降順ToolStripMenuItem.Text = "昇順";
        }

        //------------------------
        // ソート種類
        //
        private void 種類ソートToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Sort(2);
            ファイル名ソートToolStripMenuItem.Checked = false;
            種類ソートToolStripMenuItem.Checked = true;
            サイズソートToolStripMenuItem.Checked = false;
            更新日ソートToolStripMenuItem.Checked = false;
            昇順降順ToolStripMenuItem.Text = "昇順";
       }

        //------------------------
        // ソートサイズ
        //
        private void サイズソートToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Sort(3);
            ファイル名ソートToolStripMenuItem.Checked = false;
            種類ソートToolStripMenuItem.Checked = false;
            サイズソートToolStripMenuItem.Checked = true;
            更新日ソートToolStripMenuItem.Checked = false;
            昇順降順ToolStripMenuItem.Text = "昇順";
       }

        //------------------------
        // ソート日付
        //
        private void 更新日ソートToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Sort(4);
            ファイル名ソートToolStripMenuItem.Checked = false;
            種類ソートToolStripMenuItem.Checked = false;
            サイズソートToolStripMenuItem.Checked = false;
            更新日ソートToolStripMenuItem.Checked = true;
            昇順降順ToolStripMenuItem.Text = "昇順";
        }

        //------------------------
        // ソート昇順降順
        //
        private void 昇順降順ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The direction item's text follows the flag after each reversal.
            Reverse();
            if (mFiler.SortReverse)
                昇順降順ToolStripMenuItem.Text = "降順";
            else
                昇順降順ToolStripMenuItem.Text = "昇順";
        }

        //========================================================================
        // コンポーネント
        //========================================================================

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code: it builds the context menu, wires each item to the handlers above and
        /// hooks the drag events. Setting Size here already raises OnResize, before
        /// InitializeComponent2 runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSplitX = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSplitY = new System.Windows.Forms.ToolStripMenuItem();
            this.menuColseFiler = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBackColor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuDispMode = new System.Windows.Forms.ToolStripMenuItem();
            this.menuModeList = new System.Windows.Forms.ToolStripMenuItem();
            this.menuModeThum = new System.Windows.Forms.ToolStripMenuItem();
            this.menuThumSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.menuType = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSize = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.ファイル名ソートToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.種類ソートToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.サイズソートToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.更新日ソートToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.昇順降順ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem26 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemUM = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuUM = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem27 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileTikan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem28 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem23,
            this.toolStripSeparator1,
            this.toolStripMenuDispMode,
            this.menuDisplay,
            this.toolStripMenuItem14,
            this.toolStripSeparator3,
            this.toolStripMenuItem3,
            this.toolStripSeparator2,
            this.toolStripMenuItem8,
            this.toolStripMenuItem19,
            this.toolStripMenuItem20,
            this.toolStripSeparator4,
            this.toolStripMenuItem22,
            this.toolStripSeparator5,
            this.toolStripMenuItem25,
            this.toolStripMenuItem26,
            this.toolStripSeparator6,
            this.toolStripMenuItemUM,
            this.toolStripSeparator9,
            this.toolStripMenuItem27,
            this.menuFileTikan,
            this.toolStripSeparator8,
            this.toolStripMenuItem28,
            this.toolStripMenuItem2,
            this.toolStripMenuItem10,
            this.toolStripMenuItem1,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.toolStripMenuItem24,
            this.toolStripMenuItem21,
            this.toolStripSeparator7});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(181, 526);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.menuSplitX,
            this.menuSplitY,
            this.menuColseFiler});
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem4.Text = "レイアウト";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(142, 22);
            this.toolStripMenuItem5.Text = "閉じる";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.menuClose_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(142, 22);
            this.toolStripMenuItem6.Text = "フォルダーツリー";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.menuOpenDirTree_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(142, 22);
            this.toolStripMenuItem7.Text = "ビュー";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.menuOpenView_Click);
            // 
            // menuSplitX
            // 
            this.menuSplitX.Name = "menuSplitX";
            this.menuSplitX.Size = new System.Drawing.Size(142, 22);
            this.menuSplitX.Text = "横分割";
            this.menuSplitX.Click += new System.EventHandler(this.menuSplitX_Click);
            // 
            // menuSplitY
            // 
            this.menuSplitY.Name = "menuSplitY";
            this.menuSplitY.Size = new System.Drawing.Size(142, 22);
            this.menuSplitY.Text = "縦分割";
            this.menuSplitY.Click += new System.EventHandler(this.menuSplitY_Click);
            // 
            // menuColseFiler
            // 
            this.menuColseFiler.Name = "menuColseFiler";
            this.menuColseFiler.Size = new System.Drawing.Size(142, 22);
            this.menuColseFiler.Text = "ペインを閉じる";
            this.menuColseFiler.Click += new System.EventHandler(this.menuColseFiler_Click);
            // 
            // toolStripMenuItem23
            // 
            this.toolStripMenuItem23.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem9,
            this.toolStripMenuItem13,
            this.menuBackColor});
            this.toolStripMenuItem23.Name = "toolStripMenuItem23";
            this.toolStripMenuItem23.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem23.Text = "フォント／色";
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(110, 22);
            this.toolStripMenuItem9.Text = "フォント";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.menuFont_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(110, 22);
            this.toolStripMenuItem13.Text = "文字色";
            this.toolStripMenuItem13.Click += new System.EventHandler(this.menuForeColor_Click);
            // 
            // menuBackColor
            // 
            this.menuBackColor.Name = "menuBackColor";
            this.menuBackColor.Size = new System.Drawing.Size(110, 22);
            this.menuBackColor.Text = "背景色";
            this.menuBackColor.Click += new System.EventHandler(this.menuBackColor_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuDispMode
            // 
            this.toolStripMenuDispMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuModeList,
            this.menuModeThum,
            this.menuThumSetting});
            this.toolStripMenuDispMode.Name = "toolStripMenuDispMode";
            this.toolStripMenuDispMode.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuDispMode.Text = "表示形式";
            // 
            // menuModeList
            // 
            this.menuModeList.Name = "menuModeList";
            this.menuModeList.Size = new System.Drawing.Size(146, 22);
            this.menuModeList.Text = "リスト表示";
            this.menuModeList.Click += new System.EventHandler(this.menuModeList_Click);
            // 
            // menuModeThum
            // 
            this.menuModeThum.Name = "menuModeThum";
            this.menuModeThum.Size = new System.Drawing.Size(146, 22);
            this.menuModeThum.Text = "縮小表示";
            this.menuModeThum.Click += new System.EventHandler(this.menuModeThum_Click);
            // 
            // menuThumSetting
            // 
            this.menuThumSetting.Name = "menuThumSetting";
            this.menuThumSetting.Size = new System.Drawing.Size(146, 22);
            this.menuThumSetting.Text = "縮小表示設定";
            this.menuThumSetting.Click += new System.EventHandler(this.menuThumSetting_Click);
            // 
            // menuDisplay
            // 
            this.menuDisplay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuType,
            this.menuSize,
            this.menuDate});
            this.menuDisplay.Name = "menuDisplay";
            this.menuDisplay.Size = new System.Drawing.Size(180, 22);
            this.menuDisplay.Text = "表示項目";
            // 
            // menuType
            // 
            this.menuType.Name = "menuType";
            this.menuType.Size = new System.Drawing.Size(110, 22);
            this.menuType.Text = "種類";
            this.menuType.Click += new System.EventHandler(this.menuType_Click);
            // 
            // menuSize
            // 
            this.menuSize.Name = "menuSize";
            this.menuSize.Size = new System.Drawing.Size(110, 22);
            this.menuSize.Text = "サイズ";
            this.menuSize.Click += new System.EventHandler(this.menuSize_Click);
            // 
            // menuDate
            // 
            this.menuDate.Name = "menuDate";
            this.menuDate.Size = new System.Drawing.Size(110, 22);
            this.menuDate.Text = "更新日";
            this.menuDate.Click += new System.EventHandler(this.menuDateTime_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイル名ソートToolStripMenuItem,
            this.種類ソートToolStripMenuItem,
            this.サイズソートToolStripMenuItem,
            this.更新日ソートToolStripMenuItem,
            this.昇順降順ToolStripMenuItem});
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem14.Text = "並べ替え";
            // 
            // ファイル名ソートToolStripMenuItem
            // 
            this.ファイル名ソートToolStripMenuItem.Name = "ファイル名ソートToolStripMenuItem";
            this.ファイル名ソートToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.ファイル名ソートToolStripMenuItem.Text = "ファイル名";
            this.ファイル名ソートToolStripMenuItem.Click += new System.EventHandler(this.ファイル名ソートToolStripMenuItem_Click);
            // 
            // 種類ソートToolStripMenuItem
            // 
            this.種類ソートToolStripMenuItem.Name = "種類ソートToolStripMenuItem";
            this.種類ソートToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.種類ソートToolStripMenuItem.Text = "種類";
            this.種類ソートToolStripMenuItem.Click += new System.EventHandler(this.種類ソートToolStripMenuItem_Click);
            // 
            // サイズソートToolStripMenuItem
            // 
            this.サイズソートToolStripMenuItem.Name = "サイズソートToolStripMenuItem";
            this.サイズソートToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.サイズソートToolStripMenuItem.Text = "サイズ";
            this.サイズソートToolStripMenuItem.Click += new System.EventHandler(this.サイズソートToolStripMenuItem_Click);
            // 
            // 更新日ソートToolStripMenuItem
            // 
            this.更新日ソートToolStripMenuItem.Name = "更新日ソートToolStripMenuItem";
            this.更新日ソートToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.更新日ソートToolStripMenuItem.Text = "更新日";
            this.更新日ソートToolStripMenuItem.Click += new System.EventHandler(this.更新日ソートToolStripMenuItem_Click);
            // 
            // 昇順降順ToolStripMenuItem
            // 
            this.昇順降順ToolStripMenuItem.Name = "昇順降順ToolStripMenuItem";
            this.昇順降順ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.昇順降順ToolStripMenuItem.Text = "昇順";
            this.昇順降順ToolStripMenuItem.Click += new System.EventHandler(this.昇順降順ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem3.Text = "全て選択";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.menuSelectAll_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem8.Text = "切り取り";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.menuCut_Click);
            // 
            // toolStripMenuItem19
            // 
            this.toolStripMenuItem19.Name = "toolStripMenuItem19";
            this.toolStripMenuItem19.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem19.Text = "コピー";
            this.toolStripMenuItem19.Click += new System.EventHandler(this.menuCopy_Click);
            // 
            // toolStripMenuItem20
            // 
            this.toolStripMenuItem20.Name = "toolStripMenuItem20";
            this.toolStripMenuItem20.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem20.Text = "貼り付け";
            this.toolStripMenuItem20.Click += new System.EventHandler(this.menuPaste_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItem22
            // 
            this.toolStripMenuItem22.Name = "toolStripMenuItem22";
            this.toolStripMenuItem22.ShortcutKeyDisplayString = "DEL";
            this.toolStripMenuItem22.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem22.Text = "削除";
            this.toolStripMenuItem22.Click += new System.EventHandler(this.menuDelete_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItem25
            // 
            this.toolStripMenuItem25.Name = "toolStripMenuItem25";
            this.toolStripMenuItem25.ShortcutKeyDisplayString = "M";
            this.toolStripMenuItem25.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem25.Text = "フォルダーへ移動";
            this.toolStripMenuItem25.Click += new System.EventHandler(this.menuMoveTo_Click);
            // 
            // toolStripMenuItem26
            // 
            this.toolStripMenuItem26.Name = "toolStripMenuItem26";
            this.toolStripMenuItem26.ShortcutKeyDisplayString = "C";
            this.toolStripMenuItem26.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem26.Text = "フォルダーへコピー";
            this.toolStripMenuItem26.Click += new System.EventHandler(this.menuCopyTo_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItemUM
            // 
            this.toolStripMenuItemUM.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuUM});
            this.toolStripMenuItemUM.Name = "toolStripMenuItemUM";
            this.toolStripMenuItemUM.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemUM.Text = "プログラムから開く";
            // 
            // MenuUM
            // 
            this.MenuUM.Name = "MenuUM";
            this.MenuUM.Size = new System.Drawing.Size(149, 22);
            this.MenuUM.Text = "サブメニュー定義";
            this.MenuUM.Click += new System.EventHandler(this.menuUM_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItem27
            // 
            this.toolStripMenuItem27.Name = "toolStripMenuItem27";
            this.toolStripMenuItem27.ShortcutKeyDisplayString = "F2";
            this.toolStripMenuItem27.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem27.Text = "ファイル名変更";
            this.toolStripMenuItem27.Click += new System.EventHandler(this.menuReName_Click);
            // 
            // menuFileTikan
            // 
            this.menuFileTikan.Name = "menuFileTikan";
            this.menuFileTikan.Size = new System.Drawing.Size(180, 22);
            this.menuFileTikan.Text = "ファイル置換";
            this.menuFileTikan.Click += new System.EventHandler(this.menuFileTikan_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItem28
            // 
            this.toolStripMenuItem28.Name = "toolStripMenuItem28";
            this.toolStripMenuItem28.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem28.Text = "新規フォルダー作成";
            this.toolStripMenuItem28.Click += new System.EventHandler(this.menuNewFolder_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem10.Text = "ファイル抽出";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.menuFind_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem1.Text = "重複ファイルチェック";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.menuDoubleCheck_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem11.Text = "画像ファイル形式変換";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.menuImageConvert_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem12.Text = "リスト出力";
            this.toolStripMenuItem12.Click += new System.EventHandler(this.menuSave_Click);
            // 
            // toolStripMenuItem24
            // 
            this.toolStripMenuItem24.Name = "toolStripMenuItem24";
            this.toolStripMenuItem24.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem24.Text = "ユーザボタンに追加";
            this.toolStripMenuItem24.Click += new System.EventHandler(this.menuMakeUserButton_Click);
            // 
            // toolStripMenuItem21
            // 
            this.toolStripMenuItem21.Name = "toolStripMenuItem21";
            this.toolStripMenuItem21.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem21.Text = "最新状態に更新";
            this.toolStripMenuItem21.Click += new System.EventHandler(this.menuRefresh_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(177, 6);
            // 
            // FileList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FileList";
            this.Size = new System.Drawing.Size(674, 750);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileList_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileList_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.FileList_DragOver);
            this.DragLeave += new System.EventHandler(this.FileList_DragLeave);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem menuSplitX;
        private System.Windows.Forms.ToolStripMenuItem menuSplitY;
        private System.Windows.Forms.ToolStripMenuItem menuColseFiler;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuDispMode;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem23;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem menuBackColor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuDisplay;
        private System.Windows.Forms.ToolStripMenuItem menuType;
        private System.Windows.Forms.ToolStripMenuItem menuSize;
        private System.Windows.Forms.ToolStripMenuItem menuDate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem22;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem25;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem26;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem27;
        private System.Windows.Forms.ToolStripMenuItem menuFileTikan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem28;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUM;
        private System.Windows.Forms.ToolStripMenuItem MenuUM;
        private System.Windows.Forms.ToolStripMenuItem menuModeList;
        private System.Windows.Forms.ToolStripMenuItem menuModeThum;
        private System.Windows.Forms.ToolStripMenuItem menuThumSetting;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem24;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem ファイル名ソートToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 種類ソートToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem サイズソートToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 更新日ソートToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 昇順降順ToolStripMenuItem;
    }
}
