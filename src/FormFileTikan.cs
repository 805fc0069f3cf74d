/*
 * Replaces text inside a set of files chosen elsewhere. The dialog lists the file names and takes
 * a search string and a replacement. On confirmation it rewrites each existing file that contains
 * the search text, keeping the detected encoding and writing a byte order mark only if the file
 * already had one. A failure on one file is shown in a message and the loop goes on with the next.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Quavaza
{
    /// <summary>
    /// ファイル置換：選択されたファイルの内容の文字列を置き換える。
    /// </summary>
    public class FormFileTikan : Form
    {
        private string[] mFiles;
        private ListBox SrcFiles;
        private Label labelTikanMoto;
        private Label labelTikanAto;
        public TextBox textBoxTikanMoto;
        public TextBox textBoxTikanAto;
        private Button ButtonOK;
        private Button ButtonCancel;
        int mPadding = 10;

        public FormFileTikan(string[] files)
        {
            // Full paths are kept for rewriting, while the list shows only file names.
            mFiles = files;
            int Width = 400;
            int Height = this.Font.Height;
            SuspendLayout();

            SrcFiles = new ListBox();
            SrcFiles.Location = new Point(mPadding, mPadding);
            SrcFiles.Size = new Size(Width - mPadding * 2, Height * 10);
            // The list is for display only, so Tab skips it.
            SrcFiles.TabStop = false;
            foreach (string f in files) SrcFiles.Items.Add(Path.GetFileName(f));

            labelTikanMoto = new Label();
            labelTikanMoto.AutoSize = true;
            // The extra 3 pixels line the label text up with the text box beside it.
            labelTikanMoto.Location = new Point(mPadding, SrcFiles.Bottom + mPadding + 3);
            labelTikanMoto.Text = "置換元";
            textBoxTikanMoto = new TextBox();
            // The text boxes start five font-heights from the left edge, leaving room for the
            // labels.
            textBoxTikanMoto.Location = new Point(mPadding + Height * 5, SrcFiles.Bottom + mPadding);
            textBoxTikanMoto.Width = SrcFiles.Right - textBoxTikanMoto.Left;

            labelTikanAto = new Label();
            labelTikanAto.AutoSize = true;
            labelTikanAto.Location = new Point(mPadding, textBoxTikanMoto.Bottom + mPadding + 3);
            labelTikanAto.Text = "置換後";
            textBoxTikanAto = new TextBox();
            textBoxTikanAto.Location = new Point(textBoxTikanMoto.Left, textBoxTikanMoto.Bottom + mPadding);
            textBoxTikanAto.Width = textBoxTikanMoto.Width;

            ButtonCancel = new Button();
            ButtonCancel.DialogResult = DialogResult.Cancel;
            ButtonCancel.Size = new Size(Height * 6, Height * 2);
            ButtonCancel.Location = new Point(SrcFiles.Right - ButtonCancel.Width, textBoxTikanAto.Bottom + mPadding);
            ButtonCancel.Text = "取り消し";

            ButtonOK = new Button();
            ButtonOK.Size = ButtonCancel.Size;
            ButtonOK.Location = new Point(ButtonCancel.Left - ButtonOK.Width - mPadding, ButtonCancel.Top);
            ButtonOK.Text = "置換";
            ButtonOK.Click += new EventHandler(OK_Click);

            this.AcceptButton = ButtonOK;
            this.CancelButton = ButtonCancel;
            ClientSize = new Size(Width, ButtonOK.Bottom + mPadding);
            ControlBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = "ファイル置換";
            this.Controls.Add(SrcFiles);
            this.Controls.Add(labelTikanMoto);
            this.Controls.Add(textBoxTikanMoto);
            this.Controls.Add(labelTikanAto);
            this.Controls.Add(textBoxTikanAto);
            this.Controls.Add(ButtonOK);
            this.Controls.Add(ButtonCancel);
            ResumeLayout(false);
        }

        /// <summary>
        /// 各ファイルの内容の置換元をすべて置換後にする（FormReName の置換と同じく大文字小文字を
        /// 区別する）。BOM があればその文字コード、なければ Encoding.Default で読み、同じ文字コードで
        /// 書き戻す。フォルダーと置換元を含まないファイルはそのまま。
        /// </summary>
        public void OK_Click(object sender, EventArgs e)
        {
            string moto = textBoxTikanMoto.Text;
            // string.Replace は空の置換元で例外になるので受け付けない
            if (moto == "")
            {
                MessageBox.Show("置換元が指定されていません！", "Quavaza Warning", MessageBoxButtons.OK);
                textBoxTikanMoto.Focus();
                return;
            }
            foreach (string fn in mFiles)
            {
                // Folders and missing paths fail this test and are skipped.
                if (!File.Exists(fn)) continue;
                try
                {
                    // The file is read as bytes first so the same bytes can be decoded and later
                    // checked for a BOM.
                    byte[] b = File.ReadAllBytes(fn);
                    string s;
                    Encoding enc;
                    // With BOM detection on, a BOM switches the reader to the matching Unicode
                    // encoding; otherwise Encoding.Default is used. CurrentEncoding is read after
                    // ReadToEnd so it reflects that detection.
                    using (StreamReader sr = new StreamReader(new MemoryStream(b), Encoding.Default, true))
                    {
                        s = sr.ReadToEnd();
                        enc = sr.CurrentEncoding;
                    }
                    // Files without the search text are not rewritten.
                    if (!s.Contains(moto)) continue;
                    // BOM は読んだファイルにあったときだけ書く（Mono の Encoding.Default は BOM 付き UTF-8）
                    byte[] bom = enc.GetPreamble();
                    // Example: if enc is UTF-8, whose preamble is EF BB BF, but the file's first
                    // three bytes differ, the preamble is dropped and only the encoded text is
                    // written.
                    if (b.Length < bom.Length || !bom.SequenceEqual(b.Take(bom.Length))) bom = new byte[0];
                    // Replace is case-sensitive and changes every occurrence in the file.
                    File.WriteAllBytes(fn, bom.Concat(enc.GetBytes(s.Replace(moto, textBoxTikanAto.Text))).ToArray());
                }
                catch (Exception err)
                {
                    MessageBox.Show("ファイル置換エラー\n" + err.Message, "Quavaza Error");
                }
            }
            // OK is set after the loop even when some files failed, which closes the dialog.
            DialogResult = DialogResult.OK;
        }
    }
}
