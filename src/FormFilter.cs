/*
 * Collects optional file filter conditions in five labelled text boxes: a name regular expression,
 * a size range and a date range. Parse converts the non-empty boxes into the public RegexName,
 * SizeMini, SizeMax, DateMini and DateMax fields and reports the first entry it cannot read. The
 * OK handler closes the dialog only when Parse succeeds, after which the caller reads the fields
 * together with the box texts.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Quavaza
{
    /// <summary>
    /// ファイル抽出の条件を入力する。空の欄は条件にしない（FileList.Filter が Text で見分ける）。
    /// </summary>
    public class FormFilter : Form
    {
        /// <summary>
        /// The boxes are public so the caller can tell an empty box, meaning no condition, from a
        /// parsed value.
        /// </summary>
        public TextBox FileName = new TextBox(), FileSizeMini = new TextBox(), FileSizeMax = new TextBox(), FileDateMini = new TextBox(), FileDateMax = new TextBox();
        public Regex RegexName;
        public long SizeMini, SizeMax;
        public DateTime DateMini, DateMax;
        private Button ButtonOK;
        private Button ButtonCancel;
        int mPadding = 10;

        public FormFilter(Filer f)
        {
            // The pane's font is used, so the layout sized by font height scales with it.
            this.Font = f.Font;
            int Height = this.Font.Height;
            SuspendLayout();

            string[] titles = { "ファイル名（正規表現）", "最小サイズ（バイト）", "最大サイズ（バイト）", "開始日付（2024/01/31 など）", "終了日付" };
            TextBox[] boxes = { FileName, FileSizeMini, FileSizeMax, FileDateMini, FileDateMax };
            // Rows are two font-heights apart, with the boxes 14 font-heights in from the labels.
            for (int i = 0; i < boxes.Length; i++)
            {
                Label l = new Label();
                l.AutoSize = true;
                l.Location = new Point(mPadding, mPadding + Height * 2 * i + 3);
                l.Text = titles[i];
                boxes[i].Location = new Point(mPadding + Height * 14, mPadding + Height * 2 * i);
                boxes[i].Width = Height * 16;
                this.Controls.Add(l);
                this.Controls.Add(boxes[i]);
            }

            ButtonCancel = new Button();
            ButtonCancel.DialogResult = DialogResult.Cancel;
            ButtonCancel.Size = new Size(Height * 6, Height * 2);
            ButtonCancel.Location = new Point(FileName.Right - ButtonCancel.Width, FileDateMax.Bottom + mPadding);
            ButtonCancel.Text = "取り消し";

            ButtonOK = new Button();
            ButtonOK.Size = ButtonCancel.Size;
            ButtonOK.Location = new Point(ButtonCancel.Left - ButtonOK.Width - mPadding, ButtonCancel.Top);
            ButtonOK.Text = "OK";
            ButtonOK.Click += new EventHandler(OK_Click);

            this.AcceptButton = ButtonOK;
            this.CancelButton = ButtonCancel;
            ClientSize = new Size(FileName.Right + mPadding, ButtonOK.Bottom + mPadding);
            ControlBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = "ファイル抽出";
            this.Controls.Add(ButtonOK);
            this.Controls.Add(ButtonCancel);
            ResumeLayout(false);
        }

        /// <summary>
        /// 入力された欄を RegexName, SizeMini, SizeMax, DateMini, DateMax にする。
        /// 解析できない欄があればそのメッセージを、なければ null を返す。
        /// </summary>
        public string Parse()
        {
            try
            {
                // The pattern is built with default options, so matching is case-sensitive; an
                // invalid pattern throws ArgumentException.
                if (FileName.Text != "") RegexName = new Regex(FileName.Text);
            }
            catch (ArgumentException e)
            {
                return "ファイル名の正規表現が正しくありません！\n" + e.Message;
            }
            // Checks run in box order and stop at the first bad field.
            if (FileSizeMini.Text != "" && !long.TryParse(FileSizeMini.Text, out SizeMini))
                return "最小サイズが数値ではありません！";
            if (FileSizeMax.Text != "" && !long.TryParse(FileSizeMax.Text, out SizeMax))
                return "最大サイズが数値ではありません！";
            if (FileDateMini.Text != "" && !DateTime.TryParse(FileDateMini.Text, out DateMini))
                return "開始日付が日付ではありません！";
            // A date-only end parses to midnight and is then moved to the last tick of that day.
            // Example: 2024/01/31 becomes 2024/01/31 23:59:59.9999999, so files changed on that
            // day still pass.
            if (FileDateMax.Text != "" && !DateTime.TryParse(FileDateMax.Text, out DateMax))
                return "終了日付が日付ではありません！";
            // 時刻のない終了日付はその日の終わりまでとする
            if (DateMax.TimeOfDay == TimeSpan.Zero) DateMax = DateMax.AddDays(1).AddTicks(-1);
            return null;
        }

        // 解析できない欄があれば知らせて閉じない
        private void OK_Click(object sender, EventArgs e)
        {
            string err = Parse();
            // On an error the message is shown and the dialog stays open with the entries intact.
            if (err == null)
                DialogResult = DialogResult.OK;
            else
                MessageBox.Show(err, "Quavaza Warning");
        }
    }
}
