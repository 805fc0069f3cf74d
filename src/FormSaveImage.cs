/*
 * A dialog that saves images under a chosen folder in a chosen encoder format, either the single
 * image held by a View or a batch of files loaded one by one. The two constructors store the names
 * and optional image, then build the form in two steps: the designer method hooks Resize, and
 * InitializeComponent1 creates and sizes every control. The first activation fills the file list
 * and the encoder list, with a WebP entry appended after the GDI+ encoders. On OK, each file is
 * written under its own base name with the new extension. Name clashes go through FormMoveMode,
 * and each written path is collected in mFileNamesout.
 */
using System;
using System.IO;
using System.Drawing;  
using System.Windows.Forms;  
using System.Drawing.Imaging;  
using System.Collections.Generic;
using Quavaza;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.Formats.Webp;
using SixLabors.ImageSharp.Formats.Png;




namespace Quavaza
{
    public class FormSaveImage: System.Windows.Forms.Form
    {
        /// <summary>
        /// Margin in pixels used throughout the layout; a quarter of it (10 / 4.0 = 2.5, cast to 2)
        /// separates each label from the control below.
        /// </summary>
        private int mPadding = 10;
        /// <summary>
        /// Paths written by the OK handler, in save order; a file that was skipped, failed to load
        /// or failed to save is not added.
        /// </summary>
        public List<string> mFileNamesout = new List<string>();
        /// <summary>
        /// When set, this one image is saved for every entry in mFileNames instead of loading each
        /// file from disk.
        /// </summary>
        private System.Drawing.Image mImage;
        private string[] mFileNames;

        private System.Windows.Forms.Label label1;  
        private System.Windows.Forms.Label label2;  
        private System.Windows.Forms.Label label3;  
        private System.Windows.Forms.Label label4;  
        private System.Windows.Forms.TextBox textBoxDirName;
        private System.Windows.Forms.Button ButtonDirName;  
        private System.Windows.Forms.ListBox listBoxFileName;
        private System.Windows.Forms.ListBox listBoxEncoder;  
        private System.Windows.Forms.NumericUpDown numericUpDownQuality;  
        private System.Windows.Forms.Button buttonOK;  
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Null until the first activation fills it, so it also marks whether the lists have been
        /// built.
        /// </summary>
        private System.Drawing.Imaging.ImageCodecInfo[] mEencoders;  
        private System.Drawing.Imaging.ImageFormat mFormat;

        /// <summary>
        /// Client height without the file list, i.e. the fixed part of the layout.
        /// </summary>
        private int mMinH;
        /// <summary>  
        /// 必要なデザイナ変数です。  
        /// </summary> 
        private System.ComponentModel.IContainer components = null;  

        /// <summary>
        /// Single-image mode: the image comes from the View, and only its file name is kept to
        /// derive the output name and default folder.
        /// </summary>
        public FormSaveImage(View v1)
        {
            // Returning here skips both initializers, so the form has no controls.
            if (v1 == null)
            {
                MessageBox.Show("ファイルの指定がありません！");
                return;
            }
            string[] fnames = { v1.mFileName };
            this.mFileNames = fnames;

            mImage = v1.getImage();

            InitializeComponent(); 
            this.InitializeComponent1();
                
            this.Text = "画像保存";   
        }

        /// <summary>
        /// Batch mode: mImage stays null, so the OK handler loads every file itself.
        /// </summary>
        public FormSaveImage(string[] fnames)   
        {
            if (fnames.Length<1)
            {
                MessageBox.Show("ファイルの指定がありません！");
                return;
            }
            // Only the first name is checked; it also supplies the default output folder.
            if (fnames[0] == "" || fnames[0]==null)
            {
                MessageBox.Show("ファイルの指定がありません！");
                return;
            }
            
            this.mFileNames = fnames;
            mImage = null;
            InitializeComponent();
            this.InitializeComponent1();

            this.Text = "画像ファイル形式一括変換";
        }
        
        /// <summary>
        /// Builds the controls in top-down order. Only the top rows get a vertical position here;
        /// the bottom rows and all widths are placed by FormSaveImage_Resize.
        /// </summary>
        public void InitializeComponent1()
        {
            int wClientWidth = 400;
            this.SuspendLayout();

            this.label1 = new System.Windows.Forms.Label();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(mPadding, mPadding + 2);
            this.label1.Text = "保存先フォルダー名";
            this.Controls.Add(this.label1);
     
            this.textBoxDirName = new System.Windows.Forms.TextBox();
            this.textBoxDirName.Top = this.label1.Top + this.label1.Height + (int)((float)mPadding / 4.0);
            this.textBoxDirName.Left = this.mPadding;
            this.textBoxDirName.Height = this.label1.Height;
            this.textBoxDirName.TabStop = false;
            // The output folder defaults to the folder of the first source file.
            this.textBoxDirName.Text = Path.GetDirectoryName(mFileNames[0]);
            this.textBoxDirName.Enabled = false;
            this.Controls.Add(this.textBoxDirName);

            this.ButtonDirName = new System.Windows.Forms.Button();
            this.ButtonDirName.TabIndex = 1;
            // Ten font heights wide; its Left is set later by the Resize handler against the right
            // edge.
            this.ButtonDirName.Width = this.Font .Height * 10;
            this.ButtonDirName.Top = this.textBoxDirName.Top;
            this.ButtonDirName.Text = "保存先フォルダー選択";
            this.ButtonDirName.Click += new System.EventHandler(this.Brouse_Click);
            this.Controls.Add(this.ButtonDirName);

            this.label2 = new System.Windows.Forms.Label();
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(mPadding, this.textBoxDirName.Top + this.textBoxDirName.Height + mPadding);
            this.label2.Text = "保存対象ファイル名";
            this.Controls.Add(this.label2);
            this.listBoxFileName = new System.Windows.Forms.ListBox();
            this.listBoxFileName.TabStop = false;
            this.listBoxFileName.Top = this.label2.Top + this.label2.Height + (int)((float)mPadding / 4.0);

            // One line per file plus two, capped at 20: 3 files give 5 lines, 30 files give 20.
            int wHeight = this.mFileNames.Length +2;
            if (wHeight > 20) wHeight = 20;


            this.listBoxFileName.Height = this.Font.Height * wHeight;
            this.Controls.Add(this.listBoxFileName);

            this.label3 = new System.Windows.Forms.Label();
            this.label3.AutoSize = true;
            this.label3.Left = this.mPadding;
            this.label3.Text = "画像保存形式選択";
            this.Controls.Add(this.label3);

            this.listBoxEncoder = new System.Windows.Forms.ListBox();
            this.listBoxEncoder.TabIndex = 2;
            this.listBoxEncoder.Height = this.Font.Height * 6;
            // Keeps the selection in range so the OK handler always has a valid index.
            this.listBoxEncoder.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.Controls.Add(this.listBoxEncoder);


            this.label4 = new System.Windows.Forms.Label();
            this.label4.AutoSize = true;
            this.label4.Left = this.mPadding;
            this.label4.Text = "画像保存品質（0%～100%）";
            this.Controls.Add(this.label4);

            this.numericUpDownQuality = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownQuality.TabIndex = 3;
            this.numericUpDownQuality.Left = this.label4.Left + this.label4.Width + (int)((float)mPadding / 4.0);
            this.numericUpDownQuality.Size = new System.Drawing.Size(this.Font.Height * 5, this.Font.Height);
            this.numericUpDownQuality.Value = 90;   // Value, not Text: Mono does not read Text back into Value.
            this.Controls.Add(this.numericUpDownQuality);

            
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.Controls.Add(this.buttonCancel);

            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            // The Click handler runs first, then DialogResult.OK closes a modal dialog, even if
            // the handler returned early.
            this.buttonOK.Click += new System.EventHandler(this.button1_Click);
            this.Controls.Add(this.buttonOK);

            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            
            // Four label rows, three button rows, four margins and both lists. ClientSize is set
            // after every control exists, so any Resize it raises can place them all.
            int wClientHeight = this.label1.Height * 4 + this.buttonOK.Height * 3 + mPadding * 4 +
                this.listBoxFileName.Height + this.listBoxEncoder.Height;
            ClientSize = new System.Drawing.Size(wClientWidth, wClientHeight);
            this.mMinH = ClientSize.Height - this.listBoxFileName.Height ;

            this.ControlBox = false;
            this.ShowInTaskbar = false;

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Filling the lists here rather than in the constructor means GetImageEncoders is queried
        /// when the dialog is first shown.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // listBoxFileName is null when a constructor returned before building the controls.
            // The lists are filled on the first activation only, so a later one (back from
            // another window or a name clash dialog) keeps the format chosen and the files left.
            if (listBoxFileName == null || mEencoders != null) return ;
            listBoxFileName.Items.Clear();
            for (int i = 0; i < mFileNames.Length; i++)
            {
                this.listBoxFileName.Items.Add(Path.GetFileName(mFileNames[i]));
            }
            // The order of mEencoders matches listBoxEncoder, so a selected index maps straight
            // back to its codec.
            this.mEencoders = ImageCodecInfo.GetImageEncoders();
            listBoxEncoder.Items.Clear();
            for (int i = 0; i < this.mEencoders.Length; i++)
            {
                this.listBoxEncoder.Items.Add(
                    this.mEencoders[i].CodecName + " : " +
                    this.mEencoders[i].FormatDescription);
            }
            // Appended last, at index mEencoders.Length; the OK handler uses that index to choose
            // the ImageSharp path.
            this.listBoxEncoder.Items.Add("WebP : webp");
            listBoxEncoder.SelectedIndex = 0;
            listBoxEncoder.Select();

            return ;
        }
        
        /// <summary>
        /// Lays the form out from the bottom up. Cancel sits at the bottom right with OK to its
        /// left, the quality row and the encoder list stack above them, and the file list takes
        /// whatever height is left. At width 400 both lists are 400 - 2*10 = 380 wide.
        /// </summary>
        private void FormSaveImage_Resize(object sender, EventArgs e) 
         {
            int wWidth = ClientSize.Width;
            // The designer method hooks this handler before InitializeComponent1 creates the
            // controls, so an early Resize finds them null.
            if (listBoxEncoder == null) return;
            this.listBoxFileName.Width = this.listBoxEncoder.Width = wWidth - this.mPadding * 2;

            this.ButtonDirName.Left =  wWidth - this.ButtonDirName .Width - this.mPadding;
            // Leaves one margin at the left and one gap before the folder button.
            this.textBoxDirName.Width = 
                ButtonDirName.Left  - this.mPadding * 2;

            this.buttonCancel.Location = new System.Drawing.Point(wWidth - this.buttonCancel.Width - mPadding,
            ClientSize.Height - this.buttonCancel.Height - mPadding);
            this.buttonOK.Location = new System.Drawing.Point(this.buttonCancel.Left - this.buttonOK.Width - mPadding,
                this.buttonCancel.Top);

            this.label4.Top = this.numericUpDownQuality.Top = 
                this.buttonOK.Top - this.numericUpDownQuality.Height - this.mPadding;

            this.listBoxEncoder.Top = this.numericUpDownQuality.Top - this.listBoxEncoder.Height - this.mPadding;
            this.label3.Top = this.listBoxEncoder.Top - this.label3.Height - this.mPadding / 4;
            // The file list stretches or shrinks with the window, because its top stays fixed
            // while label3 follows the bottom row.
            this.listBoxFileName.Height = this.label3.Top - this.listBoxFileName.Top - this.mPadding;
        }
        // 保存先フォルダー選択ボタンの処理 
        private void Brouse_Click(object sender, System.EventArgs e) 
        {  
            // The browser always starts at the process working directory, not at the folder shown
            // in the text box. The text box then takes whatever mDir holds when the dialog closes.
            FormBrouse wForm = new FormBrouse();
            wForm.mDir = Directory.GetCurrentDirectory();  
            wForm.ShowDialog();
            this.textBoxDirName.Text = wForm.mDir;
            wForm.Dispose();
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting SelectedIndex raises this event again, but by then the index is in range, so
            // the recursion stops after one step.
            if (this.listBoxEncoder.SelectedIndex < 0) this.listBoxEncoder.SelectedIndex = 0;

            if (this.listBoxEncoder.SelectedIndex >= this.listBoxEncoder.Items.Count) this.listBoxEncoder.SelectedIndex = 0;


        }

        /// <summary>
        /// Saves each source in order and removes the top item of listBoxFileName as each file is
        /// finished, so the list always shows the files still to do. A return leaves the rest
        /// unprocessed and listed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Default codec; it is used only on the GDI+ path.
            ImageCodecInfo ici = mEencoders[0];
            string wExt = "";
            long quality = (long)this.numericUpDownQuality.Value;
            if (this.listBoxEncoder.SelectedIndex < this.mEencoders.Length)
            {
                ici = this.mEencoders[this.listBoxEncoder.SelectedIndex];
                // The extension is the lowercased format description, e.g. "PNG" gives "png".
                wExt = ici.FormatDescription.ToLower();
            }
            else
            {
                wExt = "webp";
            }

            // The same quality value goes to every GDI+ save in the batch.
            EncoderParameter ep = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
            EncoderParameters eps = new EncoderParameters(1);
            eps.Param[0] = ep;
            bool wSwAll = false;
            // Clash choice passed to and read back from FormMoveMode. 0 stops the batch, 1 skips
            // the file, and 4 (the preset) auto-renames. Any other value writes to the existing
            // name.
            int wres = 4;
            // One View is reused to load every batch file.
            View w1 = new View();
            for (int i = 0; i < this.mFileNames.Length; i++)
            {
                string wFileName = this.mFileNames[i];
                // Repaints between files so the shrinking list stays visible during a long batch.
                this.Refresh();
                Application.DoEvents();
                System.Drawing.Image wImage = mImage;
                if (wImage ==null)
                {
                    w1.LoadFile(wFileName, false);
                    wImage = w1.getImage();
                    if (wImage == null)
                    {
                        // A file that cannot be loaded is dropped from the list and produces no
                        // output.
                        this.listBoxFileName.Items.RemoveAt(0);
                        continue;
                    }
                }
                // Only the extension changes from the source name. Path.Combine, because GDI+ on
                // Mono takes the path as it is (MONO_IOMAP does not reach it).
                string fnameout = Path.Combine(this.textBoxDirName.Text,
                    Path.GetFileNameWithoutExtension(wFileName) + "." + wExt);

                if (File.Exists(fnameout))
                {
                    // Once the dialog reports swAll, the last choice applies to every later clash
                    // without asking.
                    if (!wSwAll)
                    {
                        FormMoveMode wForm = new FormMoveMode(wFileName, fnameout);
                        wForm.mMode = wres;
                        wForm.ShowDialog();
                        wres = wForm.mMode;
                        wSwAll = wForm.swAll;
                        wForm.Dispose();
                    }
                    if (wres == 0 )
                    {
                        return;
                    }
                    if (wres == 1 )
                    {
                        this.listBoxFileName.Items.RemoveAt(0);
                        continue;
                    }
                    if (wres == 4)
                    {
                        string wDir;
                        string wName="";
                        string wExtension = "";
                        string wName1 = "";
                        wDir = Path.GetDirectoryName(fnameout);
                        wName = Path.GetFileName(fnameout);
                        // Splits at the first dot: "photo.png" tries "photo_1.png" up to
                        // "photo_99.png", and "a.b.png" becomes "a_1.b.png".
                        wName1 = wName.Substring(0, wName.IndexOf("."));
                        wExtension = wName.Substring(wName.IndexOf("."));

                        int j=1;
                        for(;j<100;j++)
                        {
                            fnameout = Path.Combine(wDir, wName1 + "_" + j.ToString() + wExtension);
                            if (!File.Exists(fnameout))
                            {
                                break ;
                            }
                        }
                        // All 99 candidates exist; the batch stops.
                        if (j >= 100)
                        {
                            MessageBox.Show("WRenaming", "AutoRename False");
                            return;
                        }
                    }

                }

                try
                {
                    if (wExt == "webp")
                    {
                        // System.Drawing で読み込んだ画像を MemoryStream に保存
                        using (MemoryStream ms = new MemoryStream())
                        {
                            wImage.Save(ms, ImageFormat.Png); // 一旦PNGで保存して中立化
                            ms.Position = 0;

                            // ImageSharp reads streams, not System.Drawing images, so the PNG
                            // bytes written above are decoded again as Rgba32 pixels.
                            using (SixLabors.ImageSharp.Image img = SixLabors.ImageSharp.Image.Load<SixLabors.ImageSharp.PixelFormats.Rgba32>(ms)) // ImageSharpで読み込み
                                img.SaveAsWebp(fnameout ,
                                    new SixLabors.ImageSharp.Formats.Webp.WebpEncoder
                                    {
                                        FileFormat = WebpFileFormatType.Lossless,
                                        Quality = (int)quality
                                    });
                        }
                    }
                    else
                    {
                        wImage.Save(fnameout, ici, eps);
                    }
                    

                    mFileNamesout.Add(fnameout);
                }
                catch (System.Exception ee)
                { 
                    // A save failure stops the whole batch; files saved before it stay in
                    // mFileNamesout.
                    MessageBox.Show(fnameout + "ErrSaveImage\n" + ee.ToString(),
                        "View.SaveImageFile");
                    return;
                }
                this.listBoxFileName.Items.RemoveAt(0);
            }
         }

        /// <summary>  
        /// 使用されているすべてのリソースをクリーンアップします。  
        /// </summary>  
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>  
        protected override void Dispose( bool disposing )  
        {  
            if( disposing )  
            {  
                if (components != null) 
                {  
                    components.Dispose();  
                }  
            }  

            base.Dispose( disposing );  
            return;
        }  

        #region Windows フォーム デザイナで生成されたコード  
        /// <summary>  
        /// デザイナ サポートに必要なメソッドです。  
        /// このメソッドの内容をコード エディタで変更しないでください。  
        /// </summary>  
        private void InitializeComponent()  
        {  
            this.SuspendLayout(); 
            
            // 
            // FormSaveImage オブジェクト 
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6, 12 );  
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;  
            this.ClientSize = new System.Drawing.Size( 284, 280 );  
            this.ControlBox = false;
            this.Name = "FormSaveImage";  
            this.Text = "FormSaveImage";
            this.Resize += new System.EventHandler(this.FormSaveImage_Resize);

            this.ResumeLayout(false);
        }
        #endregion  
    }  
}  
