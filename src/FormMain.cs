/*
 * Builds the main window of a multi-pane file window. It reads command-line switches, loads
 * language and configuration, and fits the saved window geometry to the primary screen. Once the
 * form is first shown, PageLayout nests SplitContainers inside panel1 so that each Filer of page 0
 * sits where the page's layout string and splitter distances put it. Split and CloseFiler change
 * that control tree while the program runs, and before the config is saved MakePageLayout walks
 * the live tree back into the same string and distances. The list order of Pages[0].Filers is
 * shared state: it gives each filer its digit in the layout string and its "F" name.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Quavaza {
    public class FormMain: Form {
        // メインフォーム

        public Lang mLang;
        public Config mConfig;

        /// <summary>
        /// Default path beside the executable; the c= switch replaces it with another name in the
        /// same startup directory.
        /// </summary>
        public string mConfigFileName=	// configファイル名
                    Application.StartupPath+"\\Config.txt";

        public string mLangFileName=	// Langファイル名
                    Application.StartupPath+"\\Lang.txt";

        /// <summary>
        /// Filled only from the f0= and f1= switches; empty when those switches are absent.
        /// </summary>
        public string mFilerDir0="";	// 起動時filer0ディレクトリパス
        public string mFilerDir1="";	// 起動時filer1ディレクトリパス

        private ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem オプションToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ヘルプToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 終了ToolStripMenuItem;
        /// <summary>
        /// Hosts either one Filer or the root SplitContainer of the pane tree; MakePageLayout
        /// expects that root at Controls[0].
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator1;
        private System.ComponentModel.IContainer components=null;

        /// <summary>
        /// The "U" button that opens the user-button dialog; it stays the first control in
        /// flowLayoutPanel1, and user buttons copy its AutoSize settings.
        /// </summary>
        public Button button1;
        public FlowLayoutPanel flowLayoutPanel1;

        public FormMain() {
            InitializeComponent();
            this.SuspendLayout();

            // ===============  コマンドライン  ==================================

            string[] cmds=Environment.GetCommandLineArgs();
            // Each argument is split at its first '=', so "f0=C:\a=b" gives key "f0" and value
            // "C:\a=b"; arguments with no '=' or a leading '=' are skipped, and keys match only in
            // exact lower or upper case.
            foreach (string t in cmds) {				// c=Config l=Lang f0=filer0 f1=filer1
                int n=t.IndexOf("=");
                if (n<1) continue;
                string u=t.Substring(0, n);
                string v=t.Substring(n+1);
                if (u=="c" || u=="C") {
                    // The value is taken as a file name relative to the startup directory, so
                    // c=alt.txt becomes StartupPath\alt.txt.
                    mConfigFileName=
                        Application.StartupPath+"\\"+v;
                    continue;
                }
                if (u=="l" || u=="L") {
                    mLangFileName=
                        Application.StartupPath+"\\"+v;
                    continue;
                }
                if (u=="f0" || u=="F0") {
                    mFilerDir0=v;
                    continue;
                }
                if (u=="f1" || u=="F1") {
                    mFilerDir1=v;
                    continue;
                }
            }

            // Lang is created after the loop so that an l= switch has already replaced the file
            // name.
            mLang=new Lang(mLangFileName);
            mConfig=new Config(this);

            // Positions that are negative or past the working area are reset to 0, which keeps the
            // top-left corner on the primary screen.
            if (mConfig.WindowPosX<0) mConfig.WindowPosX=0;
            if (mConfig.WindowPosY<0) mConfig.WindowPosY=0;

            int wsw=Screen.PrimaryScreen.WorkingArea.Width;
            int wsh=Screen.PrimaryScreen.WorkingArea.Height;

            if (mConfig.WindowPosX>=wsw) mConfig.WindowPosX=0;
            if (mConfig.WindowPosY>=wsh) mConfig.WindowPosY=0;

            // The size is raised to at least 320x240; when the width changes and page 0's root
            // splitter is 'V', its first distance is reset to half the new width (160), so the
            // panes stay in proportion.
            int wWmin=320;
            if (mConfig.WindowW<wWmin) {
                mConfig.WindowW=wWmin;
                if (mConfig.Pages[0].PageLayoutFormat[0]=='V') {
                    mConfig.Pages[0].Distance[0]=wWmin/2;
                }
            }
            int wHmin=240;
            if (mConfig.WindowH<wHmin) {
                mConfig.WindowH=wHmin;
                if (mConfig.Pages[0].PageLayoutFormat[0]=='H') {
                    mConfig.Pages[0].Distance[0]=wHmin/2;
                }
            }
            // A window larger than the working area shrinks to it, and the root splitter moves to
            // the middle, e.g. a 1920-wide area gives a distance of 960.
            if (mConfig.WindowW>wsw) {
                mConfig.WindowW=wsw;
                if (mConfig.Pages[0].PageLayoutFormat[0]=='V') {
                    mConfig.Pages[0].Distance[0]=wsw/2;
                }
            }
            if (mConfig.WindowH>wsh) {
                mConfig.WindowH=wsh;
                if (mConfig.Pages[0].PageLayoutFormat[0]=='H') {
                    mConfig.Pages[0].Distance[0]=wsh/2;
                }
            }

            this.Location=new Point(mConfig.WindowPosX, mConfig.WindowPosY);
            this.Size=new Size(mConfig.WindowW, mConfig.WindowH);
            // Location and Size are still set first, so the saved bounds become the restore bounds
            // of the maximized window.
            if (mConfig.WindowS==1) this.WindowState=FormWindowState.Maximized;



            // =================  ユーザボタン  ===================================
            for (int i=0; i<mConfig.userBtns.Count; i++) {
                Button b=new Button();
                b.Name="UB"+(i+1).ToString();
                b.AutoSize=this.button1.AutoSize;
                b.AutoSizeMode=this.button1.AutoSizeMode;
                b.Text=mConfig.userBtns[i].Name;
                b.Click+=UB_Click;
                this.flowLayoutPanel1.Controls.Add(b);
            }
            this.ResumeLayout(false);
        }

        // =================  フィラーレイアウト作成  ========================
        private void FormMain_Shown(object sender, EventArgs e) {
            // The tree is built here, not in the constructor, so that panel1 already has its
            // displayed size when PageLayout checks the root distance against it.
            PageLayout();
        }

        /// <summary>
        /// The format holds one character per node in depth-first order, Panel1 before Panel2: 'H'
        /// or 'V' for a SplitContainer and a digit for an index into Filers, with one Distance
        /// entry per container. For example "V0H12" puts filer 0 on the left and a horizontal split
        /// of filers 1 and 2 on the right.
        /// </summary>
        private void PageLayout() {

            PageInfo pi=mConfig.Pages[0];

            if (pi.Filers.Count==1) {				// フィラーが１個の場合
                Filer f=pi.Filers[0];
                f.mFilerName="F0";
                this.panel1.Controls.Add(f);
                f.FilerLayout();
                f.Dock=DockStyle.Fill;
            } else {								// フィラーが２個以上の場合
                int c=0;
                List<int> ni=new List<int>();
                List<SplitContainer> sc=new List<SplitContainer>(); // SplitContaier
                sc.Add(new SplitContainer());
                int n=0;
                sc[n].Dock=DockStyle.Fill;
                // c walks Distance in the same order that containers appear in the format string.
                int d=pi.Distance[c++];
                this.panel1.Controls.Add(sc[n]);
                if (pi.PageLayoutFormat[0]=='H') {
                    sc[n].Orientation=Orientation.Horizontal;
                    // A saved distance larger than the panel falls back to half the panel; only
                    // the root container gets this check.
                    if (d>panel1.Height) d=panel1.Height/2;
                } else {
                    sc[n].Orientation=Orientation.Vertical;
                    if (d>panel1.Width) d=panel1.Width/2;
                }
                sc[n].SplitterDistance=d;
                // ni[l] counts the filled panels of the container at depth l. The leading 1 at
                // ni[0] stops the unwinding loop below once the root has been filled.
                ni.Add(1);
                ni.Add(0);
                int l=1;

                for (int i=1; i<pi.PageLayoutFormat.Length; i++) {
                    // Subtracting 48 ('0') turns a digit into a filer index; 'H' and 'V' land
                    // outside 0..9, so only single-digit indexes are possible.
                    int j=pi.PageLayoutFormat[i]-48;// check SplitContainer char[01 H V]
                    if (j>9 || j<0) {			// new SplitContainer
                        sc.Add(new SplitContainer());
                        n++;
                        sc[n].Dock=DockStyle.Fill;
                        if (pi.PageLayoutFormat[i]=='H') sc[n].Orientation=Orientation.Horizontal;
                        else sc[n].Orientation=Orientation.Vertical;
                        // The new container goes into the parent's Panel1 if that panel is still
                        // empty, otherwise into Panel2.
                        if (ni[l]==0) sc[n-1].Panel1.Controls.Add(sc[n]);
                        else sc[n-1].Panel2.Controls.Add(sc[n]);
                        sc[n].SplitterDistance=pi.Distance[c++];
                        ni[l]+=1;
                        ni.Add(0);
                        l++;
                    } else {					// set Filer
                        if (ni[l]==0) sc[n].Panel1.Controls.Add(pi.Filers[j]);
                        else sc[n].Panel2.Controls.Add(pi.Filers[j]);
                        ni[l]+=1;
                        // A second filled panel completes a container, so it and any parents that
                        // are now full are popped together. In "V0H12", placing '2' pops the H
                        // container and then the root, and ni[0]=1 ends the loop.
                        while (ni[l]>1) {
                            sc.RemoveAt(n--);
                            ni.RemoveAt(l--);
                        }
                    }
                }
                // Names and layout follow list order, so F0…Fn match the digits used in the format
                // string.
                for (int j2=0; j2<pi.Filers.Count; j2++) {
                    Filer f=pi.Filers[j2];
                    f.mFilerName="F"+j2.ToString();
                    f.FilerLayout();
                    f.Dock=DockStyle.Fill;
                }
            }
        }

        //	==================================  configファイルデータ定義の作成  ====================================

        private void MakePageLayout(int idx) {
            // Only the tree under panel1 is read, whatever idx is; Distance is cleared first so it
            // ends with exactly one entry per container visited.
            PageInfo pi=mConfig.Pages[idx];
            foreach (Filer f in pi.Filers) {
                f.MakeLayoutFormat();
                // ScaleMode values outside 1..5 are stored as 1.
                if (f.ScaleMode>5 || f.ScaleMode<1) f.ScaleMode=1;
            }
            pi.Distance.Clear();
            // ======  フィラー 1個
            if (pi.Filers.Count==1) {
                pi.PageLayoutFormat="0";
            } else {
                // This builds the same depth-first format that PageLayout reads. ni holds 0 when
                // Panel1 is next, 1 when Panel2 is next, and 2 when the container is done. Each
                // panel is expected to hold exactly one control at Controls[0].
                Stack<int> ni=new Stack<int>();
                Stack<SplitContainer> sc=new Stack<SplitContainer>(); // SplitContaier
                sc.Push((SplitContainer)this.panel1.Controls[0]);
                if (sc.Peek().Orientation==Orientation.Horizontal) pi.PageLayoutFormat="H";
                else pi.PageLayoutFormat="V";
                pi.Distance.Add(sc.Peek().SplitterDistance);
                ni.Push(0);

                // ====== フィラー 2個以上
                while (sc.Count>0) {
                    if (ni.Peek()==0) {
                        //ここからpanerl1の解析
                        bool found=false;
                        for (int i=0; i<pi.Filers.Count; i++) {
                            // Matching is by reference, so the digit written is the filer's
                            // current list position, which PageLayout will later use as its index.
                            if (sc.Peek().Panel1.Controls[0]==pi.Filers[i]) {
                                pi.PageLayoutFormat+=i.ToString();
                                // Panel1 now holds a filer, so the state becomes 1 and the Panel2
                                // check below runs in the same pass.
                                ni.Push(ni.Pop()+1);
                                found=true;
                                break;
                            }
                        }
                        if (found==false) {
                            sc.Push((SplitContainer)sc.Peek().Panel1.Controls[0]);
                            if (sc.Peek().Orientation==Orientation.Horizontal) pi.PageLayoutFormat+="H";
                            else pi.PageLayoutFormat+="V";
                            pi.Distance.Add(sc.Peek().SplitterDistance);
                            // The parent moves to state 1 before the child is pushed, so the
                            // parent resumes at Panel2 after the child is popped.
                            ni.Push(ni.Pop()+1);
                            ni.Push(0);
                        }
                    }
                    if (ni.Peek()==1) {
                        //ここからpanerl2の解析
                        bool found=false;
                        for (int i=0; i<pi.Filers.Count; i++) {
                            if (sc.Peek().Panel2.Controls[0]==pi.Filers[i]) {
                                pi.PageLayoutFormat+=i.ToString();
                                // A filer in Panel2 finishes this container; if it was the root,
                                // both stacks are now empty.
                                sc.Pop(); ni.Pop();
                                found=true;
                                break;
                            }
                        }
                        if (found==false) {
                            sc.Push((SplitContainer)sc.Peek().Panel2.Controls[0]);
                            if (sc.Peek().Orientation==Orientation.Horizontal) pi.PageLayoutFormat+="H";
                            else pi.PageLayoutFormat+="V";
                            pi.Distance.Add(sc.Peek().SplitterDistance);
                            // The parent becomes 2 here, which marks it done once the nested
                            // container below it has been popped.
                            ni.Push(ni.Pop()+1);
                            ni.Push(0);
                        }
                    }
                    // Ends the walk when the root's Panel2 held a filer, before Peek is called on
                    // an empty stack.
                    if (ni.Count==0) return;	//------------------------------------------
                    // After a nested container in Panel2 finishes, the parent left at 2 is popped,
                    // and the walk resumes at the level above.
                    if (ni.Peek()==2) {		//	上昇処理
                        sc.Pop();
                        ni.Pop();
                    }
                }
                //---------------------------------------------------------------  end if Filers.Count
            }

            //--------------------------------------------------------------  end MakeLayoutFormat
        }

        // =================  終了処理  ================================
        protected override void OnClosing(CancelEventArgs e) {

            // Closing is cancelled only while the border style is None; other cases continue to
            // OnClosed.
            if (FormBorderStyle==FormBorderStyle.None) {// フルスクリーン中ならば
                e.Cancel=true;
            }
        }
        protected override void OnClosed(EventArgs e) {
            // Each thumbnail thread is told to stop and then joined, which blocks the UI thread
            // until it has returned, before the config is saved and the form is disposed.
            mConfig.SwThreadEnd=true;

            foreach (Filer f in mConfig.Pages[0].Filers) {
                if (f.mFileList.ThreadThumMake!=null) {
                    f.mFileList.SwThreadEnd=true;
                    f.mFileList.ThreadThumMake.Join();	// 子スレッド終了待ち→joinを使ってThumblineの終了を待つ
                }
                if (f.mView.menuSlideShow.Checked) {// Viewerにスライドショー停止
                    f.mView.timer1.Stop();
                }
            }

            // ConfigRewrite 0 asks the user, 1 saves without asking, and any other value closes
            // without saving.
            if (mConfig.ConfigRewrite==0) {
                string title=mLang.GetValue("TitleConfig");
                string msg=mLang.GetValue("QConfigSave");   // Config Saveの確認
                DialogResult dr=
                    MessageBox.Show(this, msg, title,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1);
                if (dr==DialogResult.Yes) saveConfig();
            }
            if (mConfig.ConfigRewrite==1) {
                saveConfig();
            }
            this.Dispose();
        }
        private void saveConfig() {
            // When maximized, only WindowS is recorded, so the earlier normal bounds are kept
            // rather than being replaced by the maximized ones.
            if (WindowState==FormWindowState.Maximized) mConfig.WindowS=1;
            else {
                mConfig.WindowS=0;
                mConfig.WindowPosX=Left;
                mConfig.WindowPosY=Top;
                mConfig.WindowW=Width;
                mConfig.WindowH=Height;
            }
            // ファイラレイアウトフォーマットの作成
            for (int i=0; i<mConfig.Pages.Count; i++) {
                MakePageLayout(i);
            }
            mConfig.Save();
        }

        /// <summary>
        /// Runs the shutdown steps of OnClosed directly; OnClosing is not involved on this path.
        /// </summary>
        public void menuExit_Click(object sender, System.EventArgs e) {
            OnClosed(e);
        }

        public void menuOption_Click(object sender, System.EventArgs e) {
            // The dialog opens with SelectedIndex 0, the form is repainted only on OK, and the
            // dialog is disposed either way.
            FormOption froption=new FormOption(mLang, mConfig);
            froption.SelectedIndex=0;
            if (froption.ShowDialog()==DialogResult.OK) {
                this.Refresh();
            }
            froption.Dispose();
        }

        public void menuHelp_Click(object sender, System.EventArgs e) {
            // The help page is looked for in a doc folder next to the executable. With
            // UseShellExecute the shell opens it with the associated program, and the using block
            // releases only the Process object.
            string fn=Path.GetDirectoryName(Application.ExecutablePath)+"\\doc\\help.html";
            try {
                using (Process p=new Process()) {
                    p.StartInfo.UseShellExecute=true;
                    p.StartInfo.FileName=fn;
                    p.Start();
                }
            } catch(Exception ex) {
                MessageBox.Show(ex.Message, "Quavaza Warning");
            }
        }

        // ============   表示画面分割 　 フィラーを追加する　========================
        public void Split(Filer sender, bool sw) {	// sw true 横分割　false 縦分割

            PageInfo pi=mConfig.Pages[0];

            // Eight filers at most keeps every index a single digit, as the layout string needs.
            if (pi.Filers.Count>=8) {		// 現状８個まで
                MessageBox.Show("これ以上の画面分割はできません。", "Quavaza Warning");
                return;
            }

            // sw true gives a vertical splitter with the panes side by side; false stacks them.
            SplitContainer sc=new SplitContainer();
            if (sw) sc.Orientation=Orientation.Vertical;
            else sc.Orientation=Orientation.Horizontal;
            sc.Dock=DockStyle.Fill;

            // ======= 移動セットアップ Filer filer0 + new SplitContainer =========

            Control cnt=sender.Parent;
            // The sender's own panel is emptied and now holds only the new container, with sender
            // in Panel1 and the new filer in Panel2.
            cnt.Controls.Clear();

            cnt.Controls.Add(sc);
            // The distance is set after sc is added and docked, so half of its width or height is
            // half of the parent's area.
            if (sw) sc.SplitterDistance=sc.Width/2;
            else sc.SplitterDistance=sc.Height/2;

            sc.Panel1.Controls.Add(sender);
            //	-  Left, Top  ratio for Moving  -
            sender.MakeLayoutFormat();

            // ======= 新規Filer追加セットアップ  new SplitContainer + add Filer

            Filer f=new Filer(sender);

            // The name uses the count before Add; with three filers the new one becomes F3, its
            // list index.
            f.mFilerName="F"+pi.Filers.Count.ToString();
            pi.Filers.Add(f);

            sc.Panel2.Controls.Add(f);
            f.FilerLayout();
            f.Dock=DockStyle.Fill;
            return;
        }
        // ==============   表示画面分割を閉じる　フィラーを閉じる　　====================
        public void CloseFiler(Filer f) {	// 指定したフィラーを閉じる

            // The last remaining filer is never closed.
            if (mConfig.Pages[0].Filers.Count==1) return;	// フィラーが１個の場合は何もしない

            if (f.mFileList.ThreadThumMake!=null) {	// サムネイルスレッドの終了処理
                f.mFileList.SwThreadEnd=true;
                f.mFileList.ThreadThumMake.Join();	// 子スレッド終了待ち→joinを使ってThumblineの終了を待つ
            }
            if (f.mView.menuSlideShow.Checked) {// Viewerにスライドショー停止
                f.mView.timer1.Stop();
            }
            // A filer sits in a SplitterPanel, so Parent.Parent is the SplitContainer that holds
            // the filer and its sibling.
            SplitContainer sc=(SplitContainer)f.Parent.Parent;
            Control cnt;
            if (sc.Panel1.Controls[0]==f) {
                cnt=sc.Panel2.Controls[0];
            } else {
                cnt=sc.Panel1.Controls[0];
            }
            // Both panels are cleared so that the sibling can be moved up into the place the
            // container held.
            sc.Panel1.Controls.Clear();
            sc.Panel2.Controls.Clear();

            mConfig.Pages[0].Filers.Remove(f);	// パス一覧リストから指定フィラーを削除する
            f.Dispose();
            // Remaining filers are renamed by their new list order: closing B in [A,B,C] leaves A
            // as F0 and C as F1.
            for (int i=0; i<mConfig.Pages[0].Filers.Count; i++) {
                f=mConfig.Pages[0].Filers[i];
                f.mFilerName="F"+i.ToString();
                f.SetFilerHead(f.mFileList.mList);	// [n/m]になるようセット する
            }
            // The container's parent, panel1 or an outer SplitterPanel, now holds the surviving
            // sibling in its place.
            Control pcnt=sc.Parent;
            sc.Dispose();
            pcnt.Controls.Clear();
            pcnt.Controls.Add(cnt);
            // The first filer in the list becomes the current one, whichever filer was closed.
            mConfig.Pages[0].filer0=mConfig.Pages[0].Filers[0];	// 閉じたフィラーに代わり先頭をカレントにする
            mConfig.Pages[0].filer0.setCurrent();

        }

        // =================  ユーザボタン作成  ==================================
        private void UBAdd_Click(object sender, EventArgs e) {
            FormDefUB fUB=new FormDefUB(mConfig);
            if (fUB.ShowDialog()==DialogResult.OK) UB_Make();
            fUB.Dispose();
        }
        public void UB_Make() {
            while (this.flowLayoutPanel1.Controls.Count>1) this.flowLayoutPanel1.Controls[1].Dispose();
            this.flowLayoutPanel1.Controls.Clear();
            this.flowLayoutPanel1.Controls.Add(this.button1);
            for (int i=0; i<mConfig.userBtns.Count; i++) {
                Button b=new Button();
                b.AutoSize=this.button1.AutoSize;
                b.AutoSizeMode=this.button1.AutoSizeMode;
                b.Text=mConfig.userBtns[i].Name;
                b.Click+=UB_Click;
                this.flowLayoutPanel1.Controls.Add(b);
            }
        }
        private void UB_Click(object sender, EventArgs e) {
            Button b=(Button)sender;
            int n=0;
            // Lookup is by button text, so when names repeat every such button runs the first
            // matching command, and no match does nothing.
            for (; n<mConfig.userBtns.Count; n++) { // ユーザボタンのテキストからsenderを求める。
                if (b.Text==mConfig.userBtns[n].Name) {
                    break;
                }
            }
            if (n>=mConfig.userBtns.Count) {
            } else {
                if (!ExecCmdLine(mConfig.userBtns[n].Command, e)) {
                    MessageBox.Show("ユーザボタン実行エラー");
                }
            }
        }

        /// <summary>
        /// The command is upper-cased and split at single spaces, and its first word chooses the
        /// action; the result is true when the command was handled.
        /// </summary>
        public bool ExecCmdLine(string cmd, EventArgs e) {	// 予約語か否か return false
            if (cmd==null) return false;
            if (cmd=="") return false;

            // =========================================
            // コマンド解析
            // =========================================

            string[] cmdms=cmd.ToUpper().Split(' ');
            if (cmdms.Length==0) return false;
            // EXIT, OPTION and HELP work without any filer and return before the filers are read.
            if (cmdms[0]=="EXIT") {					// アプリケーション終了
                OnClosed(e);
                return true;
            }
            if (cmdms[0]=="OPTION") {				// Option表示
                menuOption_Click(null, e);
                return true;
            }
            if (cmdms[0]=="HELP") {					// Help表示
                menuHelp_Click(null, e);
                return true;
            }

            PageInfo pi=mConfig.Pages[0];
            Filer filer0=pi.Filers[0];

            // The active filer is pi.filer0, falling back to the first filer in the list when that
            // field is null.
            Filer filer=pi.filer0;					// アクティブフィラー
            if (filer==null) filer=filer0;

            Filer filer1=null;						// ディスティネーションフィラー

            int mode=1;								// 1 move 2 copy 3 delete

            if (cmdms[0]=="SELECTALL") {			// SELECTALL
                filer.mFileList.menuSelectAll_Click(null, null);
                return true;
            }
            // These act on the active filer's selection with an empty destination; mode is 1 for a
            // move, 2 for a copy and 3 for a delete.
            if (cmdms[0]=="MOVETO"||cmdms[0]=="COPYTO"||cmdms[0]=="DELETE") {
                string[] fns;						// 選択ファイル or フォルダ名のリスト

                fns=filer.mFileList.MakeSelectFiles();
                if (fns==null) return false;
                if (fns.Length<1) return false;		// ファイル or フォルダ名リストが0件の場合
                if (cmdms[0]=="COPYTO") mode=2;
                if (cmdms[0]=="DELETE") mode=3;

                return filer.mFileList.ListMove(mode, fns, "");
            }
            // These always use the list's first filer as the source and its second as the
            // destination, whichever filer is active.
            if (cmdms[0]=="MOVETOF1"||cmdms[0]=="COPYTOF1") {
                if (pi.Filers.Count>1) filer1=pi.Filers[1];
                else return false;					//---------- フィラーが１個しかないので実行できない
                string[] fns;						// 選択ファイル or フォルダ名のリスト
                fns=filer0.mFileList.MakeSelectFiles();
                if (fns==null) return false;
                if (fns.Length<1) return false;		// ファイル or フォルダ名リストが0件の場合
                string mvdir=filer1.mDirName;		// dist path
                if (cmdms[0]=="COPYTOF1") mode=2;
                return filer0.mFileList.ListMove(mode, fns, mvdir);
            }
            if (cmdms[0]=="BAT") {
                if (cmdms.Length<2) return false;
                // The program name comes from the original string, so its case is kept; the other
                // words are compared only in upper case.
                string prog=cmd.Split(' ')[1];	// プログラム名は大文字にしない
                string prm="";
                if (cmdms.Length>2) {
                    // Because the command is upper-cased, %f works as well; "bat notepad.exe %f"
                    // starts notepad.exe with the first selected item's full path.
                    if (cmdms[2]=="%F") {
                        FileList fl=filer.mFileList;
                        if (fl.mSelectedList.Count>0&&fl.mList.Count>0) {
                            prm=fl.mList[fl.mSelectedList[0]].FullName;
                        } else {
                            // No selection shows a message but still returns true, so the caller
                            // shows no second error.
                            System.Windows.Forms.MessageBox.Show("ファイルが選択されていません！"); return true;
                        }
                        try {
                            ProcessStartInfo psi=new ProcessStartInfo(prog);
                            // The first selected file is passed as one quoted argument, so
                            // spaces in its path are kept together.
                            psi.Arguments="\""+prm+"\"";
                            using (System.Diagnostics.Process.Start(psi)) { }
                        }
                        catch(Exception ex) {
                            System.Windows.Forms.MessageBox.Show(ex.ToString(), "ExecCmdLine Error!");
                            return false;
                        }
                        return true;
                    }
                }
                try {
                    // Without %F the program starts with no arguments, and any later words are
                    // ignored.
                    using (System.Diagnostics.Process.Start(prog)) { }
                }
                catch(Exception ex) {
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "ExecCmdLine Error!");
                    return false;
                }
                return true;
            }

            // --------  other nomatch return false
            System.Windows.Forms.MessageBox.Show("予約コマンドではありません！");
            return false;
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e) {

        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components=new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.contextMenuStrip1=new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1=new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1=new System.Windows.Forms.ToolStripSeparator();
            this.オプションToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            this.終了ToolStripMenuItem=new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1=new System.Windows.Forms.FlowLayoutPanel();
            this.button1=new System.Windows.Forms.Button();
            this.panel1=new System.Windows.Forms.Panel();
            this.contextMenuStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
            this.toolStripMenuItem1,
            this.toolStripSeparator1,
            this.オプションToolStripMenuItem,
            this.ヘルプToolStripMenuItem,
            this.終了ToolStripMenuItem});
            this.contextMenuStrip1.Name="contextMenuStrip1";
            this.contextMenuStrip1.Size=new System.Drawing.Size(155, 98);
            this.contextMenuStrip1.Opening+=new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name="toolStripMenuItem1";
            this.toolStripMenuItem1.Size=new System.Drawing.Size(154, 22);
            this.toolStripMenuItem1.Text="ユーザボタン定義";
            this.toolStripMenuItem1.Click+=new System.EventHandler(this.UBAdd_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name="toolStripSeparator1";
            this.toolStripSeparator1.Size=new System.Drawing.Size(151, 6);
            // 
            // オプションToolStripMenuItem
            // 
            this.オプションToolStripMenuItem.Name="オプションToolStripMenuItem";
            this.オプションToolStripMenuItem.Size=new System.Drawing.Size(154, 22);
            this.オプションToolStripMenuItem.Text="オプション";
            this.オプションToolStripMenuItem.Click+=new System.EventHandler(this.menuOption_Click);
            // 
            // ヘルプToolStripMenuItem
            // 
            this.ヘルプToolStripMenuItem.Name="ヘルプToolStripMenuItem";
            this.ヘルプToolStripMenuItem.Size=new System.Drawing.Size(154, 22);
            this.ヘルプToolStripMenuItem.Text="ヘルプ";
            this.ヘルプToolStripMenuItem.Click+=new System.EventHandler(this.menuHelp_Click);
            // 
            // 終了ToolStripMenuItem
            // 
            this.終了ToolStripMenuItem.Name="終了ToolStripMenuItem";
            this.終了ToolStripMenuItem.Size=new System.Drawing.Size(154, 22);
            this.終了ToolStripMenuItem.Text="終了";
            this.終了ToolStripMenuItem.Click+=new System.EventHandler(this.menuExit_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll=true;
            this.flowLayoutPanel1.AutoSize=true;
            this.flowLayoutPanel1.AutoSizeMode=System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.BackColor=System.Drawing.SystemColors.ActiveBorder;
            this.flowLayoutPanel1.BorderStyle=System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel1.ContextMenuStrip=this.contextMenuStrip1;
            this.flowLayoutPanel1.Controls.Add(this.button1);
            this.flowLayoutPanel1.Dock=System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location=new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin=new System.Windows.Forms.Padding(4);
            this.flowLayoutPanel1.Name="flowLayoutPanel1";
            this.flowLayoutPanel1.Size=new System.Drawing.Size(737, 35);
            this.flowLayoutPanel1.TabIndex=1;
            // 
            // button1
            // 
            this.button1.AutoSize=true;
            this.button1.AutoSizeMode=System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button1.BackColor=System.Drawing.Color.LightGray;
            this.button1.Location=new System.Drawing.Point(4, 4);
            this.button1.Margin=new System.Windows.Forms.Padding(4);
            this.button1.Name="button1";
            this.button1.Size=new System.Drawing.Size(25, 25);
            this.button1.TabIndex=0;
            this.button1.Text="U";
            this.button1.UseVisualStyleBackColor=false;
            this.button1.Click+=new System.EventHandler(this.UBAdd_Click);
            // 
            // panel1
            // 
            this.panel1.Dock=System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location=new System.Drawing.Point(0, 35);
            this.panel1.Margin=new System.Windows.Forms.Padding(4);
            this.panel1.Name="panel1";
            this.panel1.Size=new System.Drawing.Size(737, 523);
            this.panel1.TabIndex=2;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions=new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize=new System.Drawing.Size(737, 558);
            this.ContextMenuStrip=this.contextMenuStrip1;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.HelpButton=true;
            this.Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin=new System.Windows.Forms.Padding(4);
            this.Name="FormMain";
            this.StartPosition=System.Windows.Forms.FormStartPosition.Manual;
            this.Text="Quavaza Ver0.9.0";
            this.Shown+=new System.EventHandler(this.FormMain_Shown);
            this.contextMenuStrip1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
