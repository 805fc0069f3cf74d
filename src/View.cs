/*
 * Shows the image picked in the file list inside a user control, with one context menu for
 * scaling, the info label, slide show, full screen, printing, saving, filters, layout and colors.
 * LoadFile reads the file into memory and copies it into a fresh Bitmap. During a slide show it
 * can play a transition drawn straight onto the picture box, then it sets the image and refreshes
 * the label. Most menu handlers write the chosen menu index back into the Filer given to the
 * constructor and re-apply it through SetScaleMode or DispLabel, so check marks, stored settings
 * and display stay in step. A view made with the parameterless constructor has null mFiler and
 * mConfig; DispLabel and the middle-button handler test for that before using them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Quavaza
{
    /// <summary>
    /// ビュー：ファイルリストで選んだ画像を表示する。画像以外のファイルは何も表示しない。
    /// View() は設定もメニューも持たない表示だけのもの（FormMoveMode、FormSaveImage）。
    /// </summary>
    public class View : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Path last passed to LoadFile, even when it is not an image or is empty; the label shows
        /// its file name and the middle-button action uses it.
        /// </summary>
        public string mFileName = "";
        Filer mFiler = null;
        Config mConfig = null;
        string mInfo = "";          // 詳細ラベル用：バイト数と更新日時
        int mEffect = 0;            // 次の LoadFile で使う切り替え効果（スライドショー）
        static Random mRandom = new Random();
        /// <summary>
        /// Window state of the parent form just before full screen, restored when full screen is
        /// left.
        /// </summary>
        FormWindowState mSaveWindowState = FormWindowState.Normal;

        // 表示モード（ScaleMode 1～5）
        static PictureBoxSizeMode[] mSizeModes = { PictureBoxSizeMode.Zoom, PictureBoxSizeMode.CenterImage,
            PictureBoxSizeMode.StretchImage, PictureBoxSizeMode.Normal, PictureBoxSizeMode.AutoSize };

        // 画像処理：ImageConvert の公開メソッドごとに、メニュー名と数値パラメーターの問いと初期値
        static string[][] mFilters = {
            new string[] { "グレースケール" },
            new string[] { "YUV 変換", "種類（0 Y 1 U 2 V 3 YUV）", "1" },
            new string[] { "２値化", "しきい値（0～255）", "127" },
            new string[] { "YUV→RGB" },
            new string[] { "彩度", "彩度（-10～10）", "5" },
            new string[] { "色反転" },
            new string[] { "平滑化／輪郭", "モード（0 平滑化 1 輪郭）", "1", "Y のみ（0 いいえ 1 はい）", "0" },
            new string[] { "エッジ強調（色別）", "モード（0～2）", "2", "Y のみ（0 いいえ 1 はい）", "0" },
            new string[] { "エッジ抽出", "モード（0～4）", "2" },
            new string[] { "モザイク", "ブロックの大きさ（1 以上）", "8" },
            new string[] { "明るさ", "明るさ（-255～255）", "32" },
            new string[] { "ドット絵化", "倍率（1 以上）", "2" },
        };

        public View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the three submenus and the filter submenu in array order, because each click
        /// handler uses the clicked item's index as the stored value. It also gives the control,
        /// panel, picture box and label the same context menu, so a right-click on any of them
        /// opens it.
        /// </summary>
        public View(Filer f) : this()
        {
            mFiler = f;
            mConfig = f.mConfig;

            Font = f.ViewFont;
            ForeColor = f.ViewFColor;
            BackColor = f.ViewBColor;
            ContextMenuStrip = panel1.ContextMenuStrip = pictureBox1.ContextMenuStrip =
                label1.ContextMenuStrip = contextMenuStrip1;

            // 選択肢の並びが ScaleMode、mImageLabelDispMode、mImageLabelAncher の値の順
            foreach (string s in new string[] { "ウィンドウに合わせる", "中央に原寸表示", "ウィンドウに引き伸ばす",
                "左上に原寸表示", "原寸表示（スクロール）" })
                menuScale.DropDownItems.Add(s, null, menuScale_Click);
            foreach (string s in new string[] { "表示しない", "ファイル名", "詳細" })
                menuLabelMode.DropDownItems.Add(s, null, menuLabelMode_Click);
            foreach (string s in new string[] { "左上", "右上", "左下", "右下" })
                menuLabelAncher.DropDownItems.Add(s, null, menuLabelAncher_Click);
            // Item i of the filter submenu is row i of mFilters, and that index goes straight into
            // ImageFilter's switch, so the rows and the cases must stay in the same order.
            foreach (string[] s in mFilters)
                menuImageConvert.DropDownItems.Add(s[0], null, menuImageConvert_Click);

            // SetScaleMode indexes mSizeModes with ScaleMode - 1, so a stored ScaleMode outside
            // 1–5 throws here.
            SetScaleMode();
            DispLabel();
        }

        public Image getImage()
        {
            return pictureBox1.Image;
        }

        //----------------------------------------------
        // ファイルを表示する（"" は消去）。sw true はファイルリストの「開く」で、画像以外は関連付けで開く
        public void LoadFile(string fileName, bool sw)
        {
            // Recorded before the type check, so a non-image or an empty name also replaces the
            // shown name.
            mFileName = fileName;
            Image im = null;
            // Extension without its dot, upper-cased: "a.webp" gives "WEBP", and a name with no
            // extension gives "".
            string ext = Path.GetExtension(fileName).TrimStart('.').ToUpper();
            if (fileName != "" && Lang.GetFileType(ext) == Lang.C_IMAGE)
            {
                // FileList.ThumMake0 と同じく、WEBP は ImageSharp で BMP にし、
                // それ以外はメモリに読み込んでからファイルを閉じる
                try
                {
                    MemoryStream ms;
                    if (ext == "WEBP")
                    {
                        ms = new MemoryStream();
                        using (var img = SixLabors.ImageSharp.Image.Load(fileName))
                            SixLabors.ImageSharp.ImageExtensions.SaveAsBmp(img, ms);
                    }
                    else
                        ms = new MemoryStream(File.ReadAllBytes(fileName));
                    // Mono の GDI+ は読み込んだままの画像を等倍で画面いっぱいに描くと何も描かないので写しを表示する
                    using (ms)
                    using (Bitmap b = new Bitmap(ms))
                        im = new Bitmap(b);
                    // File size and date are read only after decoding has worked, so mInfo always
                    // belongs to the image actually shown.
                    FileInfo fi = new FileInfo(fileName);
                    mInfo = fi.Length.ToString("#,0") + " バイト\n" + fi.LastWriteTime.ToString();
                }
                catch
                {
                    // A failed read or decode shows no error; the picture box is cleared and the
                    // label is hidden.
                    im = null;
                }
            }
            else if (fileName != "" && sw)
            {
                try
                {
                    // Reached only for a non-image with sw true. A failure is reported in a
                    // message box, and the view is still cleared because im stays null.
                    Process.Start(fileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Quavaza Warning");
                }
            }

            // A transition needs a nonzero mEffect, a decoded image and a created handle with a
            // nonzero size, because Effect draws through CreateGraphics into bitmaps of the
            // picture box's size.
            if (mEffect > 0 && im != null && IsHandleCreated && pictureBox1.Width > 0 && pictureBox1.Height > 0)
                Effect(im);
            pictureBox1.Image = im;
            DispLabel();
        }

        //----------------------------------------------
        // 切り替え効果：古い画像と新しい画像の表示を写し取り、その間の画面を 10 コマ描く
        void Effect(Image im)
        {
            // Both frames are rendered at the picture box size in the current scale mode, so old
            // and new line up; with no image shown yet, the old frame is only the background
            // color.
            Bitmap o = Snap(pictureBox1.Image), n = Snap(im);
            int w = pictureBox1.Width, h = pictureBox1.Height;
            using (Bitmap buf = new Bitmap(w, h))
            using (Graphics bg = Graphics.FromImage(buf))
            using (Graphics g = pictureBox1.CreateGraphics())
            {
                // i runs from 1 to 9, giving nine in-between frames; the final frame appears when
                // LoadFile assigns the new image after Effect returns.
                for (int i = 1; i < 10; i++)
                {
                    if (mEffect == 1)   // スライド：新しい画像が右から入る
                    {
                        bg.DrawImage(o, 0, 0, w, h);
                        // With w = 400 the new image's left edge is at 360 for i = 1 and at 40 for
                        // i = 9.
                        bg.DrawImage(n, w - w * i / 10, 0, w, h);
                    }
                    else if (mEffect == 2)  // ズームアウト：古い画像が中央へ縮む
                    {
                        bg.DrawImage(n, 0, 0, w, h);
                        // With w = 400, h = 300 and i = 5, the old image is drawn at (100, 75)
                        // with size 200 × 150, so it stays centered as it shrinks.
                        bg.DrawImage(o, w * i / 20, h * i / 20, w * (10 - i) / 10, h * (10 - i) / 10);
                    }
                    else    // フェードアウト：古い画像が薄れる
                    {
                        ColorMatrix cm = new ColorMatrix();
                        // Matrix33 scales the alpha channel: 0.9 at i = 1 and 0.1 at i = 9.
                        cm.Matrix33 = (10 - i) / 10f;
                        using (ImageAttributes ia = new ImageAttributes())
                        {
                            ia.SetColorMatrix(cm);
                            bg.DrawImage(n, 0, 0, w, h);
                            bg.DrawImage(o, new Rectangle(0, 0, w, h), 0, 0, w, h, GraphicsUnit.Pixel, ia);
                        }
                    }
                    // Each frame is composed off-screen in buf and copied to the screen in one
                    // call, so a half-drawn frame is never visible.
                    g.DrawImage(buf, 0, 0, w, h);
                    Application.DoEvents();     // Mono は描いたものをここで画面に送る
                    // Nine frames at 30 ms each block the UI thread for at least about 0.27 s,
                    // apart from the DoEvents calls.
                    Thread.Sleep(30);
                }
            }
            o.Dispose();
            n.Dispose();
        }

        // 画像を今の表示モードで描いたときの pictureBox1 の見た目
        Bitmap Snap(Image im)
        {
            Bitmap b = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            using (PictureBox p = new PictureBox())
            {
                p.Size = b.Size;
                // AutoSize would resize the temporary box to fit the image, so Normal is used
                // instead; both draw the image unscaled from the top-left corner.
                p.SizeMode = pictureBox1.SizeMode == PictureBoxSizeMode.AutoSize ? PictureBoxSizeMode.Normal : pictureBox1.SizeMode;
                p.BackColor = pictureBox1.BackColor;
                p.Image = im;
                p.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
            }
            return b;
        }

        //----------------------------------------------
        // 画像処理：表示中の画像の 24 ビットの写しに no 番のフィルターを掛けて表示する
        // texts は数値パラメーターの入力。数値でないときはそれを伝える文を返し、何も変えない
        public string ImageFilter(int no, string[] texts)
        {
            // Every text must parse as an int; the first one that does not ends the call before
            // the image is touched.
            int[] p = new int[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                if (!int.TryParse(texts[i], out p[i]))
                    return "数値ではありません：" + texts[i];
            }
            // 0 以下ではモザイクが終わらず、ドット絵化は画像を作れない
            if ((no == 9 || no == 11) && p[0] < 1)
                return "1 以上の数値を入力してください：" + texts[0];

            // The caller must make sure an image is shown; menuImageConvert_Click checks this
            // first.
            Image im = pictureBox1.Image;
            // Drawing into a new 24-bit bitmap gives the filters one fixed pixel format whatever
            // the source format was, and the shown image itself is left unchanged.
            Bitmap b = new Bitmap(im.Width, im.Height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(b))
                g.DrawImage(im, 0, 0, im.Width, im.Height);
            switch (no)
            {
                case 0: ImageConvert.ToGray(b); break;
                case 1: ImageConvert.ToYUV(b, p[0]); break;
                case 2: ImageConvert.ToBynary(b, p[0]); break;
                case 3: ImageConvert.ToRGB(b); break;
                case 4: ImageConvert.ToColor(b, p[0]); break;
                case 5: ImageConvert.ToReverse(b); break;
                case 6: ImageConvert.ToMxop(b, p[0], p[1] != 0); break;
                case 7: ImageConvert.ToEdge1(b, p[0], p[1] != 0); break;
                case 8: ImageConvert.ToEdge(b, p[0]); break;
                case 9: ImageConvert.ToMozaiku(b, p[0]); break;
                case 10: ImageConvert.ToBrightness(b, p[0]); break;
                case 11: b = ImageConvert.ToDot(b, p[0]); break;
            }
            pictureBox1.Image = b;
            DispLabel();
            return null;
        }

        void menuImageConvert_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image == null) return;
            int no = menuImageConvert.DropDownItems.IndexOf((ToolStripItem)sender);
            string[] q = mFilters[no];
            // A row holds the name plus a prompt and default pair for each parameter, so a row of
            // length 5 asks two questions, length 3 asks one, and length 1 asks none and leaves
            // texts empty.
            string[] texts = new string[q.Length / 2];
            for (int i = 0; i < texts.Length; i++)
            {
                FormTextInput f = new FormTextInput(q[i * 2 + 1], q[i * 2 + 2]);
                DialogResult r = f.ShowDialog();
                texts[i] = f.InputText;
                f.Dispose();
                // The text is read before the dialog is disposed; cancelling any prompt drops the
                // whole filter.
                if (r != DialogResult.OK) return;
            }
            string err = ImageFilter(no, texts);
            if (err != null) MessageBox.Show(err, "画像処理");
        }

        //----------------------------------------------
        // 表示モード
        void SetScaleMode()
        {
            // ScaleMode 1–5 maps to index 0–4; for example, 2 gives CenterImage.
            pictureBox1.SizeMode = mSizeModes[mFiler.ScaleMode - 1];
            // 5 だけは画像の大きさのままパネルに置き、スクロールバーで動かす
            pictureBox1.Dock = mFiler.ScaleMode == 5 ? DockStyle.None : DockStyle.Fill;
            // Scroll bars are needed only in mode 5, where the picture box is undocked and can be
            // larger than the panel.
            panel1.AutoScroll = mFiler.ScaleMode == 5;
            Check(menuScale, mFiler.ScaleMode - 1);
        }

        void menuScale_Click(object sender, EventArgs e)
        {
            // Menu index 0–4 is stored as ScaleMode 1–5.
            mFiler.ScaleMode = menuScale.DropDownItems.IndexOf((ToolStripItem)sender) + 1;
            SetScaleMode();
        }

        /// <summary>
        /// Ticks only the item at index no and clears the rest; an out-of-range no clears them all.
        /// </summary>
        static void Check(ToolStripMenuItem menu, int no)
        {
            for (int i = 0; i < menu.DropDownItems.Count; i++)
                ((ToolStripMenuItem)menu.DropDownItems[i]).Checked = i == no;
        }

        //----------------------------------------------
        // 画像ラベル：mImageLabelAncher の隅から mImageLabelPosX、mImageLabelPosY 離して置く
        void DispLabel()
        {
            // A view without a Filer never shows a label.
            if (mFiler == null) return;
            Check(menuLabelMode, mFiler.mImageLabelDispMode);
            Check(menuLabelAncher, mFiler.mImageLabelAncher);

            Image im = pictureBox1.Image;
            bool show = im != null && mFiler.mImageLabelDispMode != 0;
            label1.Visible = show;
            if (!show) return;
            label1.Text = Path.GetFileName(mFileName);
            // Mode 2 adds the size of the image now shown, so after the dot filter it reports the
            // enlarged size.
            if (mFiler.mImageLabelDispMode == 2)
                label1.Text += "\n" + im.Width + " x " + im.Height + "\n" + mInfo;

            int x = mFiler.mImageLabelPosX, y = mFiler.mImageLabelPosY;
            // Anchor values 0–3 are top-left, top-right, bottom-left and bottom-right: odd values
            // measure x from the right edge, and values of 2 or more measure y from the bottom.
            // Example: client width 800, label width 120, PosX 10 gives x = 670.
            if (mFiler.mImageLabelAncher % 2 == 1) x = ClientSize.Width - label1.Width - x;
            if (mFiler.mImageLabelAncher >= 2) y = ClientSize.Height - label1.Height - y;
            label1.Location = new Point(x, y);
        }

        void menuLabelMode_Click(object sender, EventArgs e)
        {
            // The menu index is stored directly as the display mode: 0 none, 1 name, 2 details.
            mFiler.mImageLabelDispMode = menuLabelMode.DropDownItems.IndexOf((ToolStripItem)sender);
            DispLabel();
        }

        void menuLabelAncher_Click(object sender, EventArgs e)
        {
            mFiler.mImageLabelAncher = menuLabelAncher.DropDownItems.IndexOf((ToolStripItem)sender);
            DispLabel();
        }

        /// <summary>
        /// Label positions for right and bottom anchors depend on ClientSize, so they are
        /// recomputed after every resize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            DispLabel();
        }

        //----------------------------------------------
        // スライドショー：SlideShowInterval 秒ごとにファイルリストの次へ（最後なら先頭へ）
        void menuSlideShow_Click(object sender, EventArgs e)
        {
            menuSlideShow.Checked = !menuSlideShow.Checked;
            // The interval is read from the config each time the slide show is switched; for
            // example, 5 seconds becomes 5000 ms.
            timer1.Interval = mConfig.SlideShowInterval * 1000;
            timer1.Enabled = menuSlideShow.Checked;
        }

        void timer1_Tick(object sender, EventArgs e)
        {
            // 0 なし 1 スライド 2 ズームアウト 3 フェードアウト 4 1～3 のどれか
            mEffect = mConfig.SlideShowChageEffect;
            // Random.Next(1, 4) returns 1, 2 or 3.
            if (mEffect == 4) mEffect = mRandom.Next(1, 4);
            // mEffect is nonzero only while the list moves, so a LoadFile called during this move
            // gets the transition, while loads started any other way do not.
            if (mFiler.mFileList.ListNext() < 0)
                mFiler.mFileList.ListHome();
            mEffect = 0;
        }

        //----------------------------------------------
        // 中ボタンで表示中のファイルを削除する（オプション）
        void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Middle || mConfig == null || !mConfig.swMouseDel || mFileName == "") return;
            // Passes the shown file as a one-element array to the file list's ListMove with mode 3
            // and an empty destination.
            mFiler.mFileList.ListMove(3, new string[] { mFileName }, "");
        }

        //----------------------------------------------
        // 全画面表示：メインフォームを枠なしで最大化する（その間 FormMain は閉じない）
        void menuFullScreen_Click(object sender, EventArgs e)
        {
            // A borderless parent form marks full screen, so the border style decides which way
            // the toggle goes.
            Form f = mFiler.mParent;
            if (f.FormBorderStyle == FormBorderStyle.None)
            {
                f.FormBorderStyle = FormBorderStyle.Sizable;
                // Restoring the saved state returns a window that was maximized before full screen
                // to maximized, not to normal.
                f.WindowState = mSaveWindowState;
            }
            else
            {
                // Saved before maximizing, because maximizing overwrites the state that must come
                // back later.
                mSaveWindowState = f.WindowState;
                f.FormBorderStyle = FormBorderStyle.None;
                f.WindowState = FormWindowState.Maximized;
            }
            menuFullScreen.Checked = f.FormBorderStyle == FormBorderStyle.None;
        }

        //----------------------------------------------
        // 印刷
        void menuPrint_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image == null) return;
            // Shown only while an image is displayed; the dialog gets the Filer rather than this
            // view.
            FormPrint f = new FormPrint(mFiler);
            f.ShowDialog();
            f.Dispose();
        }

        //----------------------------------------------
        // 画像保存（画像処理の結果も）
        void menuSaveImage_Click(object sender, EventArgs e)
        {
            if (pictureBox1.Image == null) return;
            // The dialog gets this view, so it can save a filter result as well as a loaded file.
            FormSaveImage f = new FormSaveImage(this);
            f.ShowDialog();
            f.Dispose();
        }

        //----------------------------------------------
        // レイアウト
        void menuClose_Click(object sender, EventArgs e)
        {
            mFiler.PainClose(this);
        }

        void menuOpenDirTree_Click(object sender, EventArgs e)
        {
            mFiler.PainOpen(this, mFiler.mDirTree);
        }

        void menuOpenFileList_Click(object sender, EventArgs e)
        {
            mFiler.PainOpen(this, mFiler.mFileList);
        }

        //----------------------------------------------
        // フォント（ラベル）
        void menuFont_Click(object sender, EventArgs e)
        {
            FontDialog f = new FontDialog();
            f.Font = this.Font;
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The label sizes itself to its text, so a new font changes its size and DispLabel
                // must position it again.
                this.Font = f.Font;
                DispLabel();
            }
            // Written back even after a cancel, in which case it stores the unchanged font.
            mFiler.ViewFont = this.Font;
            f.Dispose();
        }

        //----------------------------------------------
        // 文字色（ラベル）
        void menuForeColor_Click(object sender, EventArgs e)
        {
            ColorDialog a = new ColorDialog();
            a.Color = ForeColor;
            if (a.ShowDialog() == DialogResult.OK)
                ForeColor = a.Color;
            // Written back even after a cancel, storing the unchanged color.
            mFiler.ViewFColor = ForeColor;
            a.Dispose();
        }

        //----------------------------------------------
        // 背景色
        void menuBackColor_Click(object sender, EventArgs e)
        {
            ColorDialog a = new ColorDialog();
            a.Color = BackColor;
            if (a.ShowDialog() == DialogResult.OK)
                BackColor = a.Color;
            // BackColor is written back to the Filer as the view's background, even when the
            // dialog was cancelled.
            mFiler.ViewBColor = BackColor;
            a.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Container that owns the timer and the context menu, so Dispose releases both together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuScale;
        private System.Windows.Forms.ToolStripMenuItem menuLabelMode;
        private System.Windows.Forms.ToolStripMenuItem menuLabelAncher;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem menuSlideShow;
        private System.Windows.Forms.ToolStripMenuItem menuFullScreen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuPrint;
        private System.Windows.Forms.ToolStripMenuItem menuSaveImage;
        private System.Windows.Forms.ToolStripMenuItem menuImageConvert;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuLayout;
        private System.Windows.Forms.ToolStripMenuItem menuClose;
        private System.Windows.Forms.ToolStripMenuItem menuOpenDirTree;
        private System.Windows.Forms.ToolStripMenuItem menuOpenFileList;
        private System.Windows.Forms.ToolStripMenuItem menuFontColor;
        private System.Windows.Forms.ToolStripMenuItem menuFont;
        private System.Windows.Forms.ToolStripMenuItem menuForeColor;
        private System.Windows.Forms.ToolStripMenuItem menuBackColor;

        /// <summary>
        /// 表示部品とコンテキストメニュー（表示モード、ラベル、画像処理の項目はコンストラクターで追加する）
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuScale = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLabelMode = new System.Windows.Forms.ToolStripMenuItem();
            this.menuLabelAncher = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSlideShow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFullScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSaveImage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuImageConvert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOpenDirTree = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOpenFileList = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFontColor = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFont = new System.Windows.Forms.ToolStripMenuItem();
            this.menuForeColor = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBackColor = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuScale,
            this.menuLabelMode,
            this.menuLabelAncher,
            this.toolStripSeparator1,
            this.menuSlideShow,
            this.menuFullScreen,
            this.toolStripSeparator2,
            this.menuPrint,
            this.menuSaveImage,
            this.menuImageConvert,
            this.toolStripSeparator3,
            this.menuLayout,
            this.menuFontColor});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // menuScale
            // 
            this.menuScale.Name = "menuScale";
            this.menuScale.Text = "表示モード";
            // 
            // menuLabelMode
            // 
            this.menuLabelMode.Name = "menuLabelMode";
            this.menuLabelMode.Text = "ラベル表示";
            // 
            // menuLabelAncher
            // 
            this.menuLabelAncher.Name = "menuLabelAncher";
            this.menuLabelAncher.Text = "ラベル位置";
            // 
            // menuSlideShow
            // 
            this.menuSlideShow.Name = "menuSlideShow";
            this.menuSlideShow.Text = "スライドショー";
            this.menuSlideShow.Click += new System.EventHandler(this.menuSlideShow_Click);
            // 
            // menuFullScreen
            // 
            this.menuFullScreen.Name = "menuFullScreen";
            this.menuFullScreen.Text = "全画面表示";
            this.menuFullScreen.Click += new System.EventHandler(this.menuFullScreen_Click);
            // 
            // menuPrint
            // 
            this.menuPrint.Name = "menuPrint";
            this.menuPrint.Text = "印刷";
            this.menuPrint.Click += new System.EventHandler(this.menuPrint_Click);
            // 
            // menuSaveImage
            // 
            this.menuSaveImage.Name = "menuSaveImage";
            this.menuSaveImage.Text = "画像保存";
            this.menuSaveImage.Click += new System.EventHandler(this.menuSaveImage_Click);
            // 
            // menuImageConvert
            // 
            this.menuImageConvert.Name = "menuImageConvert";
            this.menuImageConvert.Text = "画像処理";
            // 
            // menuLayout
            // 
            this.menuLayout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuClose,
            this.menuOpenDirTree,
            this.menuOpenFileList});
            this.menuLayout.Name = "menuLayout";
            this.menuLayout.Text = "レイアウト";
            // 
            // menuClose
            // 
            this.menuClose.Name = "menuClose";
            this.menuClose.Text = "閉じる";
            this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
            // 
            // menuOpenDirTree
            // 
            this.menuOpenDirTree.Name = "menuOpenDirTree";
            this.menuOpenDirTree.Text = "フォルダーツリー";
            this.menuOpenDirTree.Click += new System.EventHandler(this.menuOpenDirTree_Click);
            // 
            // menuOpenFileList
            // 
            this.menuOpenFileList.Name = "menuOpenFileList";
            this.menuOpenFileList.Text = "ファイルリスト";
            this.menuOpenFileList.Click += new System.EventHandler(this.menuOpenFileList_Click);
            // 
            // menuFontColor
            // 
            this.menuFontColor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFont,
            this.menuForeColor,
            this.menuBackColor});
            this.menuFontColor.Name = "menuFontColor";
            this.menuFontColor.Text = "フォント／色";
            // 
            // menuFont
            // 
            this.menuFont.Name = "menuFont";
            this.menuFont.Text = "フォント";
            this.menuFont.Click += new System.EventHandler(this.menuFont_Click);
            // 
            // menuForeColor
            // 
            this.menuForeColor.Name = "menuForeColor";
            this.menuForeColor.Text = "文字色";
            this.menuForeColor.Click += new System.EventHandler(this.menuForeColor_Click);
            // 
            // menuBackColor
            // 
            this.menuBackColor.Name = "menuBackColor";
            this.menuBackColor.Text = "背景色";
            this.menuBackColor.Click += new System.EventHandler(this.menuBackColor_Click);
            // 
            // View
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Name = "View";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
