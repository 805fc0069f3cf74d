/*
 * A folder-picker dialog: a DirTree fills the client area above a Yes/No button pair. The caller
 * sets mDir before showing it, and OnActivated turns that value into a full path and passes it to
 * the tree, or clears it when the folder is missing or the path is invalid. Clicking Yes copies
 * the tree's Text into mDir, which the caller reads after the dialog closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Quavaza
{
    public class FormBrouse : System.Windows.Forms.Form
    {
        public string mDir;
        private int mPadding = 10;
        private DirTree mDirTree;
        private Button ButtonOK;
        private Button ButtonCancel;

        public FormBrouse()
        {
            int w = 300;
            // h is about 1.1 times the font height and sizes both buttons at 8h by 2h; for a
            // 12-pixel font, h = 132 / 10 = 13, so each button is 104 by 26.
            int h = this.Font.Height * 11 / 10;

            this.SuspendLayout();

            mDirTree = new DirTree(null, null);
            mDirTree.Location = new Point(0, 0);

            ButtonCancel = new System.Windows.Forms.Button();
            ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            ButtonCancel.Size = new System.Drawing.Size(h * 8, h * 2);
            ButtonCancel.Text = "いいえ(&N)";

            ButtonOK = new System.Windows.Forms.Button();
            ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            ButtonOK.Size = new System.Drawing.Size(h * 8, h * 2);
            ButtonOK.Text = "はい(&Y)";
            ButtonOK.Click += new System.EventHandler(OK_Click);

            this.AcceptButton = ButtonOK;
            this.CancelButton = ButtonCancel;
            this.KeyPreview = true;
            // The client area is 300 by 450; OnResize lays out the controls from these values.
            this.ClientSize = new System.Drawing.Size(w, w * 3 / 2);
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "";
            this.ShowInTaskbar = false;
            this.Text = "フォルダー参照";
            this.Controls.Add(mDirTree);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            ResumeLayout(false);
        }
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            mDirTree.Width = ClientSize.Width;
            // The tree keeps the space above the buttons minus two paddings; for a height of 450
            // and 26-pixel buttons that is 450 - 26 - 20 = 404.
            mDirTree.Height = ClientSize.Height - ButtonOK.Height - mPadding * 2;

            ButtonCancel.Top = ButtonOK.Top = ClientSize.Height - ButtonOK.Height - mPadding;
            ButtonCancel.Left = ClientSize.Width - ButtonCancel.Width - mPadding;
            ButtonOK.Left = ButtonCancel.Left - ButtonOK.Width - mPadding;
        }
        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);
            // An empty mDir means no folder is preselected, so the tree is left as it is.
            if (mDir == "")return;
            try
            {
                if (!Directory.Exists(mDir))
                {
                    mDir = "";
                    return;
                }
                DirectoryInfo d = new DirectoryInfo(mDir);
                mDir = d.FullName;
                mDirTree.SetCurrent(mDir);
            }
            catch
            {
                // Any exception while resolving the path clears mDir, so the caller sees no
                // folder.
                mDir = "";
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // N and Y become Escape and Enter, which the form routes to CancelButton and
            // AcceptButton.
            if (e.KeyCode == Keys.N)
            {
                SendKeys.Send("{ESC}");
            }
            else if (e.KeyCode == Keys.Y)
            {
                SendKeys.Send("{ENTER}");
            }
        }
        private void OK_Click(object sender, EventArgs e)
        {
            // This runs before the OK DialogResult closes the dialog, so mDir holds the choice
            // once ShowDialog returns.
            mDir = mDirTree.Text;
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormBrouse
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBrouse";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
