/*
 * Runs a modal dialog that moves (mode 1) or copies (mode 2) a set of files and folders into one
 * destination folder, showing progress per item and per 4 MiB block. The constructor lays out the
 * controls by hand. OK_Click then walks the item list from its head: it settles name clashes
 * through FormMoveMode, moves within a drive or copies and deletes across drives, and patches the
 * parent's cached folder lists via ListUpdate. The Result field records whether the run finished,
 * and refusals, aborts, stops and fatal errors clear it. DirCopy rebuilds a folder tree by
 * recursing over subfolders and opening a nested copy dialog for each folder's files; because that
 * dialog is given a destination, it runs itself on its first activation.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.IO;

using System.Windows.Forms;

namespace Quavaza
{
	public class FormMoveCopy : Form
	{
		/// <summary>
		/// Owning window; supplies the language table, the configuration and the file list whose
		/// cached folder views are patched after each item.
		/// </summary>
		private Filer mParent;
		private Lang mLang;
		private Config mConfig;
		/// <summary>
		/// 1 means move and 2 means copy; it picks labels and titles, and decides whether the
		/// source is removed afterwards.
		/// </summary>
		private int Mode;
		/// <summary>
		/// Full source paths in processing order. SrcFiles shows their names and loses its head
		/// entry as each item is finished or skipped, so index 0 is the current item while the loop
		/// runs.
		/// </summary>
		private List<string> mFiles;
		/// <summary>
		/// Destination given by the caller; when it is not empty, the dialog starts the transfer on
		/// its first activation.
		/// </summary>
		private string ParamDestDir;
		/// <summary>
		/// Folder of the first source path only; used for the same-folder checks and for removing
		/// moved entries from the source list.
		/// </summary>
		private string SrcDir;
		private Label Label1;
		private ListBox SrcFiles;
		private ProgressBar ProgressBar1;
		private ProgressBar ProgressBar2;
		private TextBox DestDir;
		private ListBox DestDirList;
		private Button ButtonBrouse;
		private Label Label2;
		private Button ButtonOK;
		private Button ButtonCancel;
		/// <summary>
		/// Localized type name stored on Cells created for folders.
		/// </summary>
		string TYPE_FOLDER;

		/// <summary>
		/// A parent DirCopy reads this from its nested dialog to learn whether that folder's files
		/// were copied.
		/// </summary>
		bool Result = true;
		int mPadding = 10;
		long mTotalSize = 0;
		int mFileCount = 0;
		/// <summary>
		/// Clash choice from FormMoveMode: 0 aborts, 1 skips, 2 overwrites, 3 overwrites only when
		/// the source is newer, 4 renames with a numeric suffix. It is kept across items, so the
		/// next prompt opens on the last choice.
		/// </summary>
		int moveMode = 0;
		/// <summary>
		/// Set when the user applies the choice to all clashes; later clashes then reuse moveMode
		/// without asking.
		/// </summary>
		bool swAll = false;
		private System.ComponentModel.Container components = null;

		public FormMoveCopy(Filer parent ,int mode,string[] files,string destDir)
		{ // 移動／コピー Form,複数の場合もあるのでファイルはstring[]
			mParent = parent;
			mLang = parent.mLang;
			mConfig = parent.mConfig;
			TYPE_FOLDER	= mLang.GetValue("ConstFolder");
			this.Font = parent.Font;
			Mode = mode;
			ParamDestDir = destDir;
			// files must hold at least one path, since files[0] is read here.
			SrcDir = Path.GetDirectoryName(files[0]);

			int Width = 400;
			int Height = this.Font.Height;
			SuspendLayout();

			Label1 = new Label();
			Label1.Location = new Point(mPadding,mPadding);
			Label1.AutoSize = true;
			if(Mode == 1)Label1.Text = mLang.GetValue("QMove");
			if(Mode == 2)Label1.Text = mLang.GetValue("QCopy");

			SrcFiles = new ListBox();
			SrcFiles.Location = new Point(mPadding,Label1.Top+Label1.Height+mPadding);
			SrcFiles.Height = Height * 11;
			mFiles = new List<string>();
			foreach(string f in files)
			{
				mFiles.Add(f);
				SrcFiles.Items.Add(Path.GetFileName(f));
			}
			
			ProgressBar1 = new ProgressBar();
			ProgressBar1.Location = new Point(mPadding,SrcFiles.Top+SrcFiles.Height+Height);
			ProgressBar1.Size = new Size(Width,mPadding);
			ProgressBar1.Minimum = 0;
			ProgressBar1.Maximum = mFiles.Count;
			ProgressBar1.Value = 0;

			ProgressBar2 = new ProgressBar();
			ProgressBar2.Location = new Point(mPadding,ProgressBar1.Top+ProgressBar1.Height+Height);
			ProgressBar2.Size = new Size(Width,mPadding);
			ProgressBar2.Minimum = 0;
			ProgressBar2.Maximum = 0;
			ProgressBar2.Value = 0;

			Label2 = new Label();
			Label2.Location = new Point(mPadding,ProgressBar2.Top+Height*2);
			Label2.AutoSize = true;
			if(Mode == 1)Label2.Text = mLang.GetValue("MoveDestFolder");
			if(Mode == 2)Label2.Text = mLang.GetValue("CopyDestFolder");

			ButtonBrouse = new Button();
			ButtonBrouse.Size = new Size(Height*4,Height*2);
			ButtonBrouse.Top = Label2.Top;
			ButtonBrouse.Text = mLang.GetValue("Reference");
			ButtonBrouse.Click += new EventHandler(Brouse_Click);
			
			DestDir = new TextBox();
			DestDir.Location = new Point(mPadding,Label2.Top+Label2.Height+mPadding);
			DestDir.Size = new Size(Width-mPadding*2,Height);
			DestDir.Text = destDir;
			// With no destination from the caller, the most recent history entry is proposed.
			if(destDir == "")
			{
				if(mConfig.DestDirList.Count>0) DestDir.Text = mConfig.DestDirList[0];
			}

			DestDirList = new ListBox();
			DestDirList.Location = new Point(mPadding,DestDir.Top+Height*2);
			DestDirList.Size = new Size(Width-mPadding*2,Height*10);
			for(int i=0;i<mConfig.DestDirList.Count;i++)DestDirList.Items.Add(mConfig.DestDirList[i]);
			DestDirList.SelectedIndexChanged += new EventHandler(DestDirList_SelectedIndexChanged);
			
			ButtonOK = new Button();
			ButtonCancel = new Button();
			ButtonCancel.DialogResult = DialogResult.Cancel;
			ButtonCancel.Location = new Point(Width- ButtonCancel.Width -mPadding,DestDirList.Top+DestDirList.Height+5);
			ButtonCancel.Size = new Size(Height*8,Height*2);
			ButtonCancel.Text = mLang.GetValue("ButtonStop");
			ButtonCancel.Click += new EventHandler(Cancel_Click);

			ButtonOK.DialogResult = DialogResult.OK;
			ButtonOK.Location = new Point(ButtonCancel.Left - ButtonOK.Width -mPadding,DestDirList.Top+DestDirList.Height+5);
			ButtonOK.Size = ButtonCancel.Size;
			ButtonOK.Text = mLang.GetValue("ButtonExecute");	
			ButtonOK.Click += new EventHandler(OK_Click);

			this.AcceptButton = ButtonOK;
			this.CancelButton = ButtonCancel;

			ClientSize = new Size(Width,ButtonOK.Top+ButtonOK.Height+mPadding);
			ControlBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			if(Mode == 1)Text = mLang.GetValue("TitleMove");
			if(Mode == 2)Text = mLang.GetValue("TitleCopy");

			this.Controls.Add(Label1);
			this.Controls.Add(SrcFiles);
			this.Controls.Add(ProgressBar1);
			this.Controls.Add(ProgressBar2);
			this.Controls.Add(Label2);
			this.Controls.Add(ButtonBrouse);
			this.Controls.Add(DestDir);
			this.Controls.Add(DestDirList);
			this.Controls.Add(ButtonOK);
			this.Controls.Add(ButtonCancel);
			ResumeLayout(false);
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
            base.Dispose( disposing );
		}
		/// <summary>
		/// Keeps the layout stretched to the client area: lists, text box and progress bars span
		/// the width, DestDirList takes the leftover height, and the buttons stay at the bottom
		/// right.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			DestDir.Width = SrcFiles.Width = DestDirList.Width = ClientSize.Width-mPadding*2;
			ProgressBar1.Width = ProgressBar2.Width = SrcFiles.Width;

			// ButtonBrouse gets its horizontal place only here; the constructor sets just its Top.
			ButtonBrouse.Left = ClientSize.Width - mPadding - ButtonBrouse.Width;

			DestDirList.Height = ClientSize.Height - DestDirList.Top - ButtonOK.Height - mPadding*2;
			ButtonCancel.Top = ButtonOK.Top = ClientSize.Height - ButtonOK.Height -mPadding;
			ButtonCancel.Left = ClientSize.Width - ButtonCancel.Width -mPadding;
			ButtonOK.Left = ButtonCancel.Left - ButtonOK.Width -mPadding;
		}
		/// <summary>
		/// Lets focus and auto-run happen on the first activation only. Otherwise a later
		/// reactivation, such as after a message box closes, would start the transfer again.
		/// </summary>
		bool swActive = false;
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if(swActive)return;
			swActive = true;
			ButtonOK.Focus();
			if(ParamDestDir != "")
			{
				// A nested dialog from DirCopy arrives with a destination, so it starts at once
				// and closes itself when done, which lets the caller's ShowDialog return.
				ButtonOK.PerformClick();
				Close();
			}
		}

		/// <summary>
		/// Set by the Cancel button and checked between items, between buffer blocks and between
		/// subfolders; the Application.DoEvents calls in those loops are what let the click be
		/// handled mid-run.
		/// </summary>
		bool SwStop = false;
		
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Y and N act as keyboard shortcuts for execute and stop.
			if(e.KeyCode == Keys.N) ButtonCancel.PerformClick();
			if(e.KeyCode == Keys.Y) ButtonOK.PerformClick();
		}
		private void DestDirList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(DestDirList.SelectedItem != null) DestDir.Text = DestDirList.SelectedItem.ToString();
		}
		private void Brouse_Click(object sender, EventArgs e)
		{
			FormBrouse fb = new FormBrouse();
			// The browser starts in the process's current folder, and whatever folder it holds
			// when closed becomes the destination.
			fb.mDir = Directory.GetCurrentDirectory();
			fb.ShowDialog();
			DestDir.Text = fb.mDir;
			fb.Dispose();
		}
		private void Cancel_Click(object sender, EventArgs e)
		{
			SwStop = true;
		}
		/// <summary>
		/// Runs the whole transfer on the UI thread. Because ButtonOK carries DialogResult.OK, a
		/// modal dialog ends once this handler returns, whether Result stayed true or not.
		/// </summary>
		public void OK_Click(object sender, EventArgs e)
		{
			// Hidden so the run can't be started a second time while DoEvents pumps messages.
			ButtonOK.Visible = false;
			Refresh();
			Result = true;
			if(Directory.Exists(DestDir.Text) != true)
			{
				String s = mLang.GetValue("QFolderCreate");
				String t = mLang.GetValue("TitleFolderCreate");
				MessageBoxButtons b = MessageBoxButtons.YesNo;
				DialogResult r = MessageBox.Show(this,s, t, b, MessageBoxIcon.Question);
				if(r == DialogResult.Yes)
				{
					try
					{
						Directory.CreateDirectory(DestDir.Text);
					}
					catch(Exception f)
					{
						MessageBox.Show(mLang.GetValue("ErrFolderCreate")+"\n"+f.ToString(),"Quavaza Error");
						Result = false;
						return;
					}
				}
				else
				{
					Result = false;
					return;
				}
			}

			DirectoryInfo di = new DirectoryInfo(DestDir.Text);
			// Normalized to a full path so a relative entry compares as a full path in the history
			// and in the same-folder checks.
			DestDir.Text = di.FullName;

			// Moves the destination to the front of the history, dropping an earlier equal entry
			// so it appears only once.
			for(int i=0;i<mConfig.DestDirList.Count;i++)
			{
				if(DestDir.Text == mConfig.DestDirList[i])
				{
					mConfig.DestDirList.RemoveAt(i);
					break;
				}
			}
			mConfig.DestDirList.Insert(0,DestDir.Text);

			string Cd = Directory.GetCurrentDirectory();

			if(Mode == 1)
			{
				// Moving into the source's own folder is refused; copying there instead adds a
				// Copy_ prefix below.
				if(DestDir.Text == SrcDir)
				{
					MessageBox.Show(mLang.GetValue("WMoveEqFolder"),mLang.GetValue("TitleMove"));
					Result = false;
					return;
				}
			}

			string Msg ="";
			if(Mode == 1)Msg = mLang.GetValue("Moving");
			if(Mode == 2)Msg = mLang.GetValue("Coping");

			foreach(string tf in mFiles)
			{
				// ProgressBar1.Value counts items already finished or skipped, so with three
				// sources the first item shows (0/3).
				Label1.Text = Msg + string.Format("({0}/{1})",ProgressBar1.Value,mFiles.Count);
				this.Refresh();
				Application.DoEvents();		
				if(SwStop)
				{
					Result = false;
					return;
				}
				SrcFiles.SelectedIndex = 0;
				string df = DestDir.Text+"\\";
				// Example: copying C:\a\x.txt into C:\a gives C:\a\Copy_x.txt.
				if(DestDir.Text == SrcDir) df = df + "Copy_" + Path.GetFileName(tf);
				else df += Path.GetFileName(tf);
				bool sw = false;
				if(Directory.Exists(tf))
				{ // フォルダーの場合
					sw = true;
					if(Directory.Exists(df))
					{
						MessageBox.Show(mLang.GetValue("フォルダーが既に存在しています。"),mLang.GetValue("TitleMove"));
						Result = false;
						return;
					}				
					// A destination whose path begins with the source path and a separator lies
					// inside the source folder.
					if(df.IndexOf(tf) == 0 && (df[tf.Length] == '\\' || df[tf.Length] == Path.DirectorySeparatorChar))
					{
						MessageBox.Show(mLang.GetValue("子フォルダーに移動／コピーは出来ません。"),mLang.GetValue("TitleMove"));
						Result = false;
						return;
					}
				}
				
				if(File.Exists(df))
				{ // 同じファイル名がある場合
					if(swAll != true)
					{
						FormMoveMode fm = new FormMoveMode(tf,df);
						fm.mMode = moveMode;
						fm.ShowDialog();
						moveMode = fm.mMode;
						swAll = fm.swAll;
						fm.Dispose();
					}
					// Choice 0 ends the whole run, not just this item.
					if(moveMode == 0)
					{
						Result = false;
						return;
					}
					if(moveMode == 1)
					{
						SrcFiles.Items.RemoveAt(0);
						ProgressBar1.Value = ProgressBar1.Value + 1;
						this.Refresh();
						continue;
					}
					if(moveMode == 2 || moveMode == 3)
					{ // 上書き／最新のみ
						if(moveMode == 3)
						{
							FileInfo f1 = new FileInfo(tf);
							FileInfo f2 = new FileInfo(df);
							// Mode 3 skips the item unless the source was written later; equal
							// times count as not newer.
							if(f1.LastWriteTime <= f2.LastWriteTime)
							{
								SrcFiles.Items.RemoveAt(0);
								ProgressBar1.Value = ProgressBar1.Value + 1;
								this.Refresh();
								continue;
							}
						}

						// The old file is deleted first so the copy or move below lands on a free
						// name. If the delete fails, only this item is skipped and the run goes
						// on.
						try
						{
							File.Delete(df);
						}
						catch(Exception exc)
						{
							MessageBox.Show(mLang.GetValue("ErrReplace")+"\n"+exc.ToString(),"Quavaza Error");
							SrcFiles.Items.RemoveAt(0);
							ProgressBar1.Value = ProgressBar1.Value + 1;
							this.Refresh();
							continue;		
						}
						// The stale entry for the replaced file is removed from the destination's
						// lists. A fresh one is added after the copy.
						mParent.mFileList.ListUpdate(DestDir.Text,Path.GetFileName(df),null);
					}
					if(moveMode == 4)
					{ // 自動（後に変更枝）
						// Tries name_1 to name_99 with the suffix inserted before the first dot,
						// so a.tar.gz becomes a_1.tar.gz, then a_2.tar.gz; a name with no dot gets
						// the suffix at its end.
						int ix = 1;
						for(ix=1;ix<100;ix++)
						{
							string fl = Path.GetFileName(tf);
							int dot = fl.IndexOf(".");
							if(dot < 0) dot = fl.Length;
							string f1 = fl.Substring(0,dot);
							string f2 = fl.Substring(dot);
							df = DestDir.Text+"\\"+f1 +"_"+ix.ToString()+f2;
							if(File.Exists(df) != true)
							{
								break;
							}
						}
						// ix reaches 100 only when all 99 candidate names were taken, and the item
						// is then skipped.
						if(ix == 100)
						{
							MessageBox.Show(mLang.GetValue("WRenaming"),mLang.GetValue("TitleAutoRename"));
							SrcFiles.Items.RemoveAt(0);
							ProgressBar1.Value = ProgressBar1.Value + 1;
							this.Refresh();
							continue;
						}
					}
				}

				if(Mode == 1)
				{ // 移動
					// Only the first character of each path is compared.
					if(tf[0] == df[0])
					{ // ドライブが変わらない場合 
						if(sw)
						{ // フォルダーを移動 
							try
							{
								Directory.Move(tf,df);
							}
							catch(Exception exc)
							{
								MessageBox.Show(mLang.GetValue("ErrMoveFolder")+"\n"+exc.ToString(),"Quavaza Error");
								Result = false;		
								return;
							}
						}
						else
						{ // ファイルを移動
							try
							{
								File.Move(tf,df);
							}
							catch(Exception exc)
							{
								MessageBox.Show(mLang.GetValue("ErrMoveFile")+"\n"+exc.ToString(),"Quavaza Error");
								Result = false;		
								return;
							}
						
						}
					}
					else
					{ // ドライブが変わる場合コピー＆削除
						if(sw)
						{ 
							// The source tree is deleted only if the whole copy reported success
							// through Result.
							DirCopy(tf,df);
							if(Result != true) return;

							try
							{
								Directory.Delete(tf,true);
							}
							catch(Exception exc)
							{
								MessageBox.Show(mLang.GetValue("ErrMoveFolderDelete")+"\n"+exc.ToString(),"Quavaza Error");
								Result = false;		
								return;
							}						
						}
						else
						{
							// The source file is deleted only after FileCopy left Result true.
							FileCopy(tf,df);
							if(Result != true) return;

							try
							{
								File.Delete(tf);
							}
							catch(Exception exc)
							{
								MessageBox.Show(mLang.GetValue("ErrMoveFileDelete")+"\n"+exc.ToString(),"Quavaza Error");
								Result = false;		
								return;
							}						
						}

					}
				}
				else
				{ // コピー
					if(sw)
					{
						DirCopy(tf,df);
						if(Result != true) return;
					}
					else
					{
						FileCopy(tf,df);
						if(Result != true)return;
					}
				}

				// The lists of the destination, if it is cached, get an entry for the new item, so
				// it can be shown without a rescan.
				List<Cell> list = mConfig.GetList(DestDir.Text);
				if(list != null)
				{
					if(sw)
					{
						DirectoryInfo di2 = new DirectoryInfo(df);
							
						Cell cel = new Cell(di2.Name);
						cel.FullName = di2.FullName;
						cel.Type = TYPE_FOLDER;
						mParent.mFileList.ListUpdate(DestDir.Text,null,cel);
					}
					else
					{
						FileInfo fi = new FileInfo(df);

						Cell cel = new Cell(fi.Name);
						cel.FullName = fi.FullName;
						if(fi.Extension == "")
						{
							cel.Type = "";
						} 
						else
						{
							// Extension includes the dot, so .txt becomes TXT.
							string s1 = fi.Extension.Substring(1);
							cel.Type = s1.ToUpper();
						}
						cel.Length = fi.Length;
						cel.LastWriteTime = fi.LastWriteTime;
						mParent.mFileList.ListUpdate(DestDir.Text,null,cel);
					}
				}	
				if(Mode == 1)
				{ // 移動
					// After a move, the item's entry leaves the source folder's list.
					mParent.mFileList.ListUpdate(SrcDir,Path.GetFileName(tf),null);
				}
				// Dropping the head puts the next item at SrcFiles index 0.
				SrcFiles.Items.RemoveAt(0);
				ProgressBar1.Value = ProgressBar1.Value + 1;
			}
		}
		/// <summary>
		/// Copy block size of 4 MiB; also the unit of one ProgressBar2 step.
		/// </summary>
		static int BuffSize = 1024*1024*4;
		/// <summary>
		/// Streams src into dest one block at a time, creating or truncating dest and pumping
		/// messages between blocks. Failure is reported only through Result, which every caller
		/// checks after the call.
		/// </summary>
		private void FileCopy(string src,string dest)
		{
			FileInfo f1;
			FileStream fr = null,fw;
			int r;
			byte[] buff;
			try
			{
				f1 = new FileInfo(src);

				fr = f1.OpenRead();
				fw = File.Open(dest,FileMode.Create);
			}
			catch(Exception exc)
			{
				if(fr != null) fr.Close();
				MessageBox.Show(exc.ToString(),"FileCopy");
				Result = false;
				return;
			}

			ProgressBar2.Minimum = 0;
			ProgressBar2.Value = 0;
			// One step per full block plus one for the last, short read: a 10 MiB file gives 10/4
			// = 2, plus 1, so 3 steps, read as 4, 4 and 2 MiB.
			ProgressBar2.Maximum = (int)(f1.Length / BuffSize) + 1;

			r = BuffSize;
			buff = new byte[BuffSize];

			// Ends on the first read shorter than a full block. A file that is an exact multiple
			// of the block ends with a read of 0 bytes, which still counts as a step.
			while(r == BuffSize)
			{
				// A stop closes both streams and deletes the partly written destination.
				if(SwStop)
				{
					fr.Close();
					fw.Close();
					File.Delete(dest);
					Result = false;
					break;
				}
				try
				{
					r = fr.Read(buff,0,BuffSize);
				}
				catch(Exception exc)
				{
					MessageBox.Show(mLang.GetValue("ErrFileRead")+"\n"+exc.ToString(),"Quavaza Error");
					Result = false;		
					break;
				}
				try
				{
					fw.Write(buff,0,r);
				}
				catch(Exception exc)
				{
					MessageBox.Show(mLang.GetValue("ErrFileWrite")+"\n"+exc.ToString(),"Quavaza Error");
					Result = false;		
					break;
				}
				
				ProgressBar2.Value += 1;
				Application.DoEvents();
			}
			fr.Close();
			fw.Close();
		}

		/// <summary>
		/// Recreates src under dest: the folder itself first, then each subfolder depth first, then
		/// this folder's files through a nested copy dialog.
		/// </summary>
		private void DirCopy(string src,string dest)
		{

			// まずフォルダーを
			try
			{				
				Directory.CreateDirectory(dest);
			}
			catch(Exception exc)
			{
				MessageBox.Show("フォルダーの作成に失敗しました。\n"+exc.ToString(),"Quavaza Error");
				Result = false;		
				return;
		
			}
			// ソース側のフォルダー
			string[] folders = Directory.GetDirectories(src);
			foreach(string s in folders)
			{
				// A stop is noticed between subfolders.
				if(SwStop)
				{
					Result = false;
					return;
				}
				string s2 = dest +"\\"+ Path.GetFileName(s);
				DirCopy(s,s2);
			}  

			string[] files = Directory.GetFiles(src);
			if(files.Length > 0)
			{
				// The nested run leaves the destination history as the user's own runs made it.
				List<string> history = new List<string>(mConfig.DestDirList);
				// Mode 2 with a given destination makes the nested dialog run on activation and
				// then close, so ShowDialog blocks until this folder's files are done.
				FormMoveCopy form2 = new FormMoveCopy(mParent,2,files,dest);
				form2.ShowDialog();
				// A failed nested run marks this run as failed too.
				if(form2.Result != true) Result = false;
				mConfig.DestDirList = history;
				form2.Dispose();
			}
		}
		/// <summary>
		/// Designer stub; the constructor builds the form itself and never calls this.
		/// </summary>
		void InitializeComponent()
		{
			this.SuspendLayout();
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "FormMoveCopy";
			this.ResumeLayout(false);
		}


	}
}
