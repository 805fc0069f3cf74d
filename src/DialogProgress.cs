/*
 * Shows a progress window with a two-line message, a bar and an optional cancel button. The layout
 * uses a fixed width of 400 and the font height, and stacks each control below the previous one
 * with mPadding gaps. The caller sets Maximum, then updates Value and Message as work proceeds and
 * polls swCancel. Only the button click sets swCancel, and nothing in this class clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quavaza
{
    /// <summary>
    /// 時間のかかる処理の間に出す進捗表示（モードレス）。呼び出し側は Application.DoEvents で
    /// 画面を更新し、swCancel を見て中止する。
    /// </summary>
    public class DialogProgress : Form
    {
        /// <summary>
        /// The caller's loop reads this public field; Cancel_Click sets it to true once.
        /// </summary>
        public bool swCancel = false;     // 中止ボタンが押された
        private int mPadding = 10;
        private Label Label1;
        private ProgressBar ProgressBar1;
        private Button ButtonCancel;

        public DialogProgress(string title, bool cancel)
        {
            int w = 400;
            // The font height sets the label's two-line height and the button size, so the dialog
            // scales with the font.
            int h = this.Font.Height;

            this.SuspendLayout();

            Label1 = new Label();
            Label1.Location = new Point(mPadding, mPadding);
            Label1.Size = new Size(w - mPadding * 2, h * 2);

            ProgressBar1 = new ProgressBar();
            ProgressBar1.Location = new Point(mPadding, Label1.Top + Label1.Height + mPadding);
            ProgressBar1.Size = new Size(w - mPadding * 2, mPadding * 2);
            ProgressBar1.Minimum = 0;

            ButtonCancel = new Button();
            ButtonCancel.Size = new Size(h * 8, h * 2);
            ButtonCancel.Location = new Point(w - ButtonCancel.Width - mPadding, ProgressBar1.Top + ProgressBar1.Height + mPadding);
            ButtonCancel.Text = "中止";
            ButtonCancel.Visible = cancel;
            ButtonCancel.Click += new EventHandler(Cancel_Click);

            // The client height ends one padding below the button even when the button is hidden,
            // so the window size does not depend on cancel.
            this.ClientSize = new Size(w, ButtonCancel.Top + ButtonCancel.Height + mPadding);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.Text = title;
            this.Controls.Add(Label1);
            this.Controls.Add(ProgressBar1);
            this.Controls.Add(ButtonCancel);
            this.ResumeLayout(false);
        }

        public string Message
        {
            set
            {
                Label1.Text = value;
                // Refresh repaints the label at once, so the new text appears even before the
                // caller's loop pumps messages.
                Label1.Refresh();
            }
        }

        public int Maximum
        {
            get { return ProgressBar1.Maximum; }
            set { ProgressBar1.Maximum = value; }
        }

        public int Value
        {
            // Capping matters because ProgressBar throws on a Value above Maximum; for example,
            // 105 with Maximum 100 shows a full bar instead.
            set
            {
                // 最大値を超える値は最大値に留める
                ProgressBar1.Value = Math.Min(value, ProgressBar1.Maximum);
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            swCancel = true;
        }
    }
}
