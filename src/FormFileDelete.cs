/*
 * A confirmation and progress dialog that deletes a list of paths in order. The constructor builds
 * a label, a list of the entries' names, a progress bar and two buttons, taking their texts from
 * mLang. On its first activation the dialog may start the deletion by itself when the config
 * switches say the kinds of entries present need no confirmation. OK_Click works through Files one
 * by one and asks again for folders that have content. Each entry goes to the Recycle Bin through
 * SHFILE or is deleted directly, and the parent's file list and, for folders, its tree are then
 * updated. Cancel only sets SwStop, which the loop checks between entries after
 * Application.DoEvents has let the click through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Quavaza
{
    public class FormFileDelete : System.Windows.Forms.Form
    {
        private Filer mParent;
        private Config mConfig;
        private Lang mLang;
        private string[] Files;
        private int mPadding = 10;
        private int Result = 1;
        private string TYPE_FOLDER;

        private SHFILE sh = new SHFILE();
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.ListBox SrcList;
        private System.Windows.Forms.ProgressBar ProgressBar1;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;

        public FormFileDelete(Filer parent, string[] files)
        {
            mParent = parent;
            mConfig = mParent.mConfig;

            mLang = mParent.mLang;
            TYPE_FOLDER = mLang.GetValue("ConstFolder");
            this.Font = mParent.Font;
            this.KeyPreview = true;     // Y and N act also while a button has the focus

            Files = files;

            int w = 400;
            int h = this.Font.Height;   //フォントの高さ

            this.SuspendLayout();

            Label1 = new System.Windows.Forms.Label();
            Label1.Location = new System.Drawing.Point(mPadding, mPadding);
            Label1.AutoSize = true;
            Label1.Text = mLang.GetValue("QDelete");

            SrcList = new System.Windows.Forms.ListBox();
            SrcList.Location = new System.Drawing.Point(mPadding, Label1.Top + Label1.Height + mPadding);
            // The list shows between 1 and 10 rows plus one spare row of height: 25 files give
            // 11h, 4 files give 5h, and an empty array gives 4h.
            int i = Files.Length;
            if (i > 10)i = 10;
            if (i < 1)i = 3;
            SrcList.Height = h * (i + 1);
            foreach (string s in Files) SrcList.Items.Add(Path.GetFileName(s));


            ProgressBar1 = new System.Windows.Forms.ProgressBar();
            ProgressBar1.Location = new System.Drawing.Point(mPadding, SrcList.Top + SrcList.Height + h);
            ProgressBar1.Size = new System.Drawing.Size(w, mPadding);
            ProgressBar1.Minimum = 0;
            // The maximum equals the entry count, so the bar is full only when every entry has
            // been deleted.
            ProgressBar1.Maximum = Files.Length;
            ProgressBar1.Value = 0;


            ButtonCancel = new System.Windows.Forms.Button();
            ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // These positions are only a first layout; OnResize sets them again from the final
            // sizes whenever the form is resized.
            ButtonCancel.Location = new System.Drawing.Point(w - ButtonCancel.Width - mPadding, ProgressBar1.Top + h);
            ButtonCancel.Size = new System.Drawing.Size(h * 8, h * 2);
            ButtonCancel.Text = mLang.GetValue("ButtonStop");
            ButtonCancel.Click += new System.EventHandler(Cancel_Click);

            ButtonOK = new System.Windows.Forms.Button();
            ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            ButtonOK.Location = new System.Drawing.Point(ButtonCancel.Left - ButtonOK.Width - mPadding, ProgressBar1.Top + h);
            ButtonOK.Size = ButtonCancel.Size;
            ButtonOK.Text = mLang.GetValue("ButtonExecute");
            ButtonOK.Click += new System.EventHandler(OK_Click);

            this.AcceptButton = ButtonOK;
            this.CancelButton = ButtonCancel;

            // The client height ends one padding below the buttons.
            this.ClientSize = new System.Drawing.Size(w, ButtonOK.Top + ButtonOK.Height + mPadding);
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.Text = mLang.GetValue("TitleDelete");
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.SrcList);
            this.Controls.Add(this.ProgressBar1);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            ResumeLayout(false);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            SrcList.Width = ProgressBar1.Width = ClientSize.Width - mPadding * 2;
            ButtonCancel.Top = ButtonOK.Top = ClientSize.Height - ButtonOK.Height - mPadding;
            ButtonCancel.Left = ClientSize.Width - ButtonCancel.Width - mPadding;
            ButtonOK.Left = ButtonCancel.Left - ButtonOK.Width - mPadding;
        }

        /// <summary>
        /// Activated fires each time the form regains focus, for example after a MessageBox closes,
        /// so this flag lets the automatic start run at most once.
        /// </summary>
        private bool swActive = false;
        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);
            if (swActive) return;
            swActive = true;

            ButtonOK.Focus();

            // Entries that exist as directories count as folders (i) and all others count as files
            // (j). With both kinds present, the deletion starts by itself only when both switches
            // are off. With only folders, swConDirDelete alone decides, and with only files or
            // none, swConFileDelete decides. For example, 2 folders and 1 file with only
            // swConDirDelete off leaves the dialog waiting.
            if (!mConfig.swConDirDelete || !mConfig.swConFileDelete)
            {
                int i = 0;
                int j = 0;
                foreach (string s in Files)
                {
                    if (Directory.Exists(s))
                    {
                        i++;
                    }
                    else
                    {
                        j++;
                    }
                }
                if (i > 0)
                {
                    if (j > 0)
                    {
                        if (!mConfig.swConDirDelete && !mConfig.swConFileDelete)
                        {
                            // PerformClick runs the whole OK_Click loop synchronously, and Close
                            // then ends the dialog.
                            ButtonOK.PerformClick();
                            Close();
                        }
                    }
                    else
                    {
                        if (!mConfig.swConDirDelete)
                        {
                            ButtonOK.PerformClick();
                            Close();
                        }
                    }
                }
                else
                {
                    if (!mConfig.swConFileDelete)
                    {
                        ButtonOK.PerformClick();
                        Close();
                    }
                }
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // While a deletion runs, N reaches Cancel_Click and stops the loop before the next
            // entry.
            if (e.KeyCode == Keys.N) ButtonCancel.PerformClick();
            if (e.KeyCode == Keys.Y) ButtonOK.PerformClick();
        }

        /// <summary>
        /// This is read at the top of each loop pass, so the entry being deleted is always finished
        /// first.
        /// </summary>
        private bool SwStop = false;

        private void Cancel_Click(object sender, System.EventArgs e)
        {
            SwStop = true;
        }

        public void OK_Click(object sender, System.EventArgs e)
        {
            // Hiding OK stops a second run from starting, and Refresh paints the change before the
            // loop blocks the thread.
            ButtonOK.Visible = false;
            Refresh();
            Result = 1;
            // Every list update below uses the folder of the first entry, so all entries are
            // treated as being in that folder.
            string t_currentdir = Path.GetDirectoryName(Files[0]);
            string c_currentdir = Directory.GetCurrentDirectory();
            string t_msg = "";

            t_msg = mLang.GetValue("Deleting");
            foreach (string s in Files)
            {
                // The count shows entries already finished, so the third of five shows (2/5).
                Label1.Text = t_msg + string.Format("({0}/{1})", ProgressBar1.Value, Files.Length);
                Refresh();
                // DoEvents lets a pending Cancel click or N key run, and that sets SwStop before
                // the check below.
                Application.DoEvents();

                if (SwStop) return;
                // Finished entries are removed from the top of the list, so index 0 is always the
                // one being processed.
                SrcList.SelectedIndex = 0;
                bool b_dir = false;
                if (Directory.Exists(s)) b_dir = true;

                if (b_dir)
                {
                    // A folder equal by string to the process's current directory is refused, and
                    // the whole run stops with Result -1.
                    if (s == c_currentdir)
                    {
                        MessageBox.Show(mLang.GetValue("WOpenFolderDelete"), mLang.GetValue("TitleDelete"));
                        Result = -1;
                        break;
                    }

                    //ディレクトリのチェック
                    string[] dirs = Directory.GetDirectories(s);
                    // Only the folder's own level is checked, and answering No stops the whole run
                    // rather than skipping this entry.
                    if (dirs.Length != 0)
                    {
                        if (MessageBox.Show("サブフォルダーが含まれていますが削除しますか？", "Quavaza Directory Delete", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            Result = -1;
                            break;
                        }
                    }

                    //ファイルのチェック
                    string[] files = Directory.GetFiles(s);
                    if (files.Length != 0)
                    {
                        if (MessageBox.Show("ファイルが含まれていますが削除しますか？", "Quavaza Directory Delete", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            Result = -1;
                            break;
                        }
                    }
                }

                try
                {
                    // swGomibako chooses the shell deletion; otherwise folders are removed with
                    // all their contents and files directly. Any exception shows the error and
                    // ends the run.
                    if (mConfig.swGomibako)
                    {
                        sh.Delete(mParent.ParentForm, s);
                    }
                    else
                    {
                        if (b_dir)
                        {
                            Directory.Delete(s, true);
                        }
                        else
                        {
                            File.Delete(s);
                        }
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(mLang.GetValue("ErrFileDelete") + "\n" + exc.ToString(), "FormFileDelete.OK_Click");
                    Result = -1;
                    break;
                }

                // Removes the deleted entry from the cached list of its folder and from each
                // pane's list of it.
                mParent.mFileList.ListUpdate(t_currentdir, Path.GetFileName(s), null);
                // After a folder is deleted, the parent's tree is set back to the containing
                // folder.
                if (b_dir)
                {
                    mParent.mDirTree.SetCurrent(t_currentdir);
                }
                // Removing the top item moves the next entry to index 0, and the bar advances one
                // step.
                SrcList.Items.RemoveAt(0);
                ProgressBar1.Value += 1;
            }
        }
    }
}
