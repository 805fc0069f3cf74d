/*
 * Renames the selected entries of a FileList in one batch. The constructor copies the selected
 * names and their folder, and shows the names one per line in a read-only multiline box that
 * serves as a working preview. The numbering and replace buttons rewrite only that preview text,
 * and the reset button restores the original names. Nothing on disk changes until the OK handler
 * pairs each original name with the preview line at the same index and moves the file or folder.
 * The layout is recomputed from the font height on every resize.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Drawing;


namespace Quavaza
{
	/// <summary>
	/// ReName の概要の説明です。
	/// </summary>
	public class FormReName : Form
	{
        private System.Windows.Forms.TextBox textKoteimei;
        private System.Windows.Forms.TextBox textStartNo;
        private System.Windows.Forms.TextBox textBoxTikanAto;
		private System.Windows.Forms.TextBox textBoxTikanMoto;
        private System.Windows.Forms.TextBox textStep;
        private System.Windows.Forms.Label labelKotei;
        private System.Windows.Forms.Label labelStartNo;
        private System.Windows.Forms.Label labelTikanMoto;
		private Button buttonCancel;
		private Button buttonOK;
		private Label labelStep;
		private Label labelTikanAto;
        /// <summary>
        /// Names of the selected entries in selection order; element i must stay paired with line i
        /// of textBox1, because the OK handler renames by that index.
        /// </summary>
        private string[] mName;
		/// <summary>
		/// Folder that both the old and the new path are built from, so a rename never moves an
		/// entry to another folder.
		/// </summary>
		private string mDirname;
		private TextBox textBox1;
        private Button Renban;
		private Button Tikan;
		private Button syokiti;
        private Button Renban1;
        private Button Renban2;
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public FormReName(FileList fl)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
            textBox1.Clear();
			
            mDirname = fl.mFiler.mDirName;
			int n = fl.mSelectedList.Count;
			mName = new string[n];
			for(int i=0; i < n; i++)
			{
				// mSelectedList holds indexes into mList, not the entries themselves.
				mName[i]=fl.mList[fl.mSelectedList[i]].Name; 	
			}
			// The reset handler ignores its arguments, so null is passed to fill the preview from
			// mName.
			FileNameList_syokiti_Click(null,null);
			// Replaces the designer's "1". The length of this text sets the zero-padding width, so
			// three-digit numbers are the default.
			textStartNo.Text="001";
			textStep.Text="1";
			ResizeShori();
		}

        /// <summary>
        /// Path.GetFileName removes any directory part, so each preview line is a bare name. All
        /// edits made so far are discarded.
        /// </summary>
        private void FileNameList_syokiti_Click(object sender, System.EventArgs e)
        {
            int n = mName.Length;
            string[] Name = new string[n];
            for (int i = 0; i < n; i++)
            {
                Name[i] = System.IO.Path.GetFileName(mName[i]);
            }
            textBox1.Lines = Name;
        }

        /// <summary>
        /// Entries are handled in index order, so renaming one entry to a name a later entry still
        /// holds runs into the exists checks. Answering No at a prompt skips that entry only.
        /// Answering Yes stops, and the renames already done stay done. Because buttonOK carries
        /// DialogResult.OK, a modal form closes after this handler returns.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < mName.Length; i++)
            {
                string oldPath = mDirname + "\\" + mName[i];
                string newPath = mDirname + "\\" + textBox1.Lines[i];
                // The comparison is exact, so a change of letter case alone still goes on to the
                // move.
                if (oldPath == newPath)
                {
                    continue;
                }
                // Anything that is not an existing folder takes the file branch. A missing entry
                // then fails in File.Move and reaches its catch.
                if (System.IO.Directory.Exists(oldPath))
                {
                    if (System.IO.Directory.Exists(newPath))
                    {
                        DialogResult r = MessageBox.Show("同名のフォルダーが存在しています！\n処理を中断しますか？", "Quavaza Warning", MessageBoxButtons.YesNo);
                        if (r == DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Any failure here is shown with the full exception text, and the user
                            // chooses whether to continue.
                            System.IO.Directory.Move(oldPath, newPath);
                        }
                        catch (Exception err)
                        {
                            DialogResult r = MessageBox.Show("フォルダー名変更エラー\n" + err.ToString() + "\n処理を中断しますか？", "Quavaza Error", MessageBoxButtons.YesNo);
                            if (r == DialogResult.Yes)
                            {
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // A change of letter case alone finds the entry itself where case is ignored.
                    if (System.IO.File.Exists(newPath) && string.Compare(oldPath, newPath, true) != 0)
                    {
                        DialogResult r = MessageBox.Show("同名のファイルが存在しています！\n処理を中断しますか？", "Quavaza Warning", MessageBoxButtons.YesNo);
                        if (r == DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            // A case-only rename reaches this move because the check above
                            // excludes it.
                            System.IO.File.Move(oldPath, newPath);
                        }
                        catch (Exception err)
                        {
                            DialogResult r = MessageBox.Show("ファイル名変更エラー\n" + err.ToString() + "\n処理を中断しますか？", "Quavaza Error", MessageBoxButtons.YesNo);
                            if (r == DialogResult.Yes)
                            {
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mode 1 puts the fixed text and the number in front of the whole current name, extension
        /// included.
        /// </summary>
        private void MaeRenbanFuyo_Click(object sender, System.EventArgs e)
        {
            Renban_syori(1);
        }

        /// <summary>
        /// Mode 0 replaces the name with the fixed text and the number, keeping the extension.
        /// </summary>
        private void Renbankakikae_Click(object sender, System.EventArgs e)
        {
            Renban_syori(0);
        }

        /// <summary>
        /// Mode 2 inserts the fixed text and the number between the base name and the extension.
        /// </summary>
        private void AtoRenbanFuyo_Click(object sender, System.EventArgs e)
		{
			Renban_syori(2);
		}

        /// <summary>
        /// Works on the current preview lines, not on mName, so repeated clicks stack. Example:
        /// start "001", step 2, fixed "img", names a.jpg and b.png give the numbers 1 and 3 as
        /// "001" and "003". Mode 0 yields img001.jpg and img003.png, mode 1 yields img001a.jpg, and
        /// mode 2 yields aimg001.jpg.
        /// </summary>
        private void Renban_syori(int sw)
        {
            int nosta;
            try
            {
                // Text that is not a valid Int32 makes Convert throw, which shows the message,
                // focuses the field and stops.
                nosta = Convert.ToInt32(textStartNo.Text);
            }
            catch (Exception err)
            { MessageBox.Show(err.ToString() + "０～９の整数のみを指定して下さい！", "Quavaza Warning", MessageBoxButtons.OK); textStartNo.Focus(); return; }
            if (nosta < 0)
            { MessageBox.Show("0以上の整数を指定して下さい！", "Quavaza Warning", MessageBoxButtons.OK); textStartNo.Focus(); return; }
            int inc;
            try
            {
                inc = Convert.ToInt32(textStep.Text);
            }
            catch (Exception err)
            { MessageBox.Show(err.ToString() + "０～９の整数のみを指定して下さい！", "Quavaza Warning", MessageBoxButtons.OK); textStep.Focus(); return; }
            if (inc < 1)
            { MessageBox.Show("1以上の整数を指定して下さい！", "Quavaza Warning", MessageBoxButtons.OK); textStep.Focus(); return; }
            string kotei = textKoteimei.Text;
            if (kotei == null) kotei = "";
            // The pad width is the character count of the start text: "001" builds "{0:000}" and
            // "1" builds "{0:0}". Numbers wider than the pad print in full, so 1000 with "{0:000}"
            // gives "1000".
            int c = textStartNo.Text.Length;
            string F = "{0:0";
            for (int i = 1; i < c; i++) F += "0";
            F += "}";
            string[] aname = textBox1.Lines;
            for (int i = 0; i < mName.Length; i++)
            {
                // In unchecked arithmetic a large start or step can wrap past int.MaxValue to a
                // negative value, which the next line clamps to 0.
                int no = nosta + i * inc;
                if (no < 0) no = 0;
                string number = string.Format(F, no);
                // Path.GetExtension includes the dot and returns an empty string when there is
                // none, so names without an extension just lose nothing.
                if (sw == 0) aname[i] = kotei + number + Path.GetExtension(aname[i]);
                else if (sw == 1) aname[i] = kotei + number + aname[i];
                else if (sw == 2) aname[i] = Path.GetFileNameWithoutExtension(aname[i]) + kotei + number + Path.GetExtension(aname[i]);
            }
            textBox1.Lines = aname;
        }

        /// <summary>
        /// Every occurrence on every line is replaced with an ordinal match. An empty source is
        /// rejected first, because String.Replace throws on an empty search value.
        /// </summary>
        private void Tikan_Click(object sender, System.EventArgs e)
        {
            string moto = textBoxTikanMoto.Text;
            if (moto == "" || moto == null)
            {
                MessageBox.Show("置換元が指定されていません！", "Quavaza Warning", MessageBoxButtons.OK);
                textBoxTikanMoto.Focus();
                return;
            }
            string ato = textBoxTikanAto.Text;
            // An empty replacement deletes each occurrence.
            if (ato == null) ato = "";
            string[] aname = textBox1.Lines;
            for (int i = 0; i < aname.Length; i++)
            {
                aname[i] = aname[i].Replace(moto, ato);
            }
            textBox1.Lines = aname;
        }

        private void FormReName_Resize(object sender, System.EventArgs e)
		{
			ResizeShori();
		}

		/// <summary>
		/// The spacing unit is half the font height, for example 6 pixels for a 12-pixel font. Each
		/// row's top is derived from the row above it, so widths and tops must be set in this order
		/// or later rows move.
		/// </summary>
		private void ResizeShori()
		{
			int kankaku = this.Font.Height/2;
            Tikan.Width = Renban.Width = Renban1.Width;
            // Leaves room for the label, the right-hand button and six gaps. At width 408 with a
            // 41-wide label, a 75-wide button and 6-pixel gaps the box is 408-41-75-36 = 256 wide.
            textKoteimei.Width = ClientSize.Width - labelKotei.Width - Renban1.Width - (kankaku*6);
            textBoxTikanMoto.Width = textKoteimei.Width;
            textBoxTikanAto.Width = textKoteimei.Width;
            Renban1.Top = kankaku;
            Renban1.Left = ClientSize.Width -Renban1.Width - kankaku;

            labelKotei.Top = kankaku;
            textKoteimei.Top = kankaku;

            labelStartNo.Top = textKoteimei.Top + textKoteimei.Height + kankaku;
            labelStep.Top = labelStartNo.Top;
            textStartNo.Top = labelStartNo.Top;
            textStep.Top = labelStartNo.Top;
            Renban.Top = labelStartNo.Top;
            Renban2.Top = labelStartNo.Top;

            labelKotei.Left = kankaku;
            textKoteimei.Left = labelKotei.Left + labelKotei.Width + (kankaku * 3);

            labelStartNo.Left = kankaku;
            textStartNo.Left = textKoteimei.Left;
            labelStep.Left = textStartNo.Left + textStartNo.Width + kankaku;
            textStep.Left = labelStep.Left + labelStep.Width + kankaku;

            Renban2.Left = ClientSize.Width - Renban2.Width - kankaku;
            Renban.Left = Renban2.Left - Renban.Width - kankaku;

            labelTikanMoto.Top = Renban.Top + Renban.Height + kankaku*2;
            textBoxTikanMoto.Top = labelTikanMoto.Top;

            labelTikanAto.Top =  textBoxTikanMoto.Top + textBoxTikanMoto.Height + kankaku;
            textBoxTikanAto.Top = labelTikanAto.Top;
            Tikan.Top = textBoxTikanAto.Top;

            labelTikanMoto.Left = kankaku;
            textBoxTikanMoto.Left = textKoteimei.Left;

            labelTikanAto.Left = kankaku;
            textBoxTikanAto.Left = textKoteimei.Left;

            Tikan.Left = Renban2.Left;

            syokiti.Height = buttonOK.Height = buttonCancel.Height;
            // The bottom buttons share one top, anchored one gap above the client bottom. The
            // preview then fills the space between the replace row and these buttons.
            syokiti.Top = buttonCancel.Top = buttonOK.Top = ClientSize.Height - buttonOK.Height - kankaku;
			buttonOK.Left = ClientSize.Width - buttonOK.Width - kankaku;
			buttonCancel.Left	 = buttonOK.Left - buttonCancel.Width - kankaku;
            syokiti.Left = buttonCancel.Left - syokiti.Width - kankaku;

            textBox1.Top  = Tikan.Top + Tikan.Height + kankaku;
            textBox1.Left = kankaku ;
            textBox1.Width = ClientSize.Width -kankaku*2 ;
            textBox1.Height = buttonOK.Top -textBox1.Top -kankaku*2;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released, and only when called from Dispose rather than
			// from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.textKoteimei = new System.Windows.Forms.TextBox();
            this.textStartNo = new System.Windows.Forms.TextBox();
            this.textBoxTikanAto = new System.Windows.Forms.TextBox();
			this.textBoxTikanMoto = new System.Windows.Forms.TextBox();
            this.textStep = new System.Windows.Forms.TextBox();
            this.labelKotei = new System.Windows.Forms.Label();
            this.labelStartNo = new System.Windows.Forms.Label();
            this.labelTikanMoto = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelStep = new System.Windows.Forms.Label();
			this.labelTikanAto = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.Renban = new System.Windows.Forms.Button();
			this.Tikan = new System.Windows.Forms.Button();
			this.syokiti = new System.Windows.Forms.Button();
            this.Renban1 = new System.Windows.Forms.Button();
            this.Renban2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textKoteimei
            // 
            this.textKoteimei.Location = new System.Drawing.Point(62, 9);
            this.textKoteimei.Name = "textKoteimei";
            this.textKoteimei.Size = new System.Drawing.Size(169, 19);
            this.textKoteimei.TabIndex = 2;
            // 
            // textStartNo
            // 
            this.textStartNo.Location = new System.Drawing.Point(62, 28);
            this.textStartNo.Name = "textStartNo";
            this.textStartNo.Size = new System.Drawing.Size(59, 19);
            this.textStartNo.TabIndex = 3;
            this.textStartNo.Text = "1";
            // 
            // textBoxTikanAto
            // 
            this.textBoxTikanAto.Location = new System.Drawing.Point(62, 75);
            this.textBoxTikanAto.Name = "textBoxTikanAto";
            this.textBoxTikanAto.Size = new System.Drawing.Size(169, 19);
            this.textBoxTikanAto.TabIndex = 5;
            // 
            // textBoxTikanMoto
            // 
            this.textBoxTikanMoto.Location = new System.Drawing.Point(62, 53);
            this.textBoxTikanMoto.Name = "textBoxTikanMoto";
            this.textBoxTikanMoto.Size = new System.Drawing.Size(169, 19);
            this.textBoxTikanMoto.TabIndex = 4;
            // 
            // textStep
            // 
            this.textStep.Location = new System.Drawing.Point(174, 28);
            this.textStep.Name = "textStep";
            this.textStep.Size = new System.Drawing.Size(43, 19);
            this.textStep.TabIndex = 6;
            this.textStep.Text = "1";
            // 
            // labelKotei
            // 
            this.labelKotei.AutoSize = true;
            this.labelKotei.Location = new System.Drawing.Point(7, 9);
            this.labelKotei.Name = "labelKotei";
            this.labelKotei.Size = new System.Drawing.Size(41, 12);
            this.labelKotei.TabIndex = 7;
            this.labelKotei.Text = "固定名";
            // 
            // labelStartNo
            // 
            this.labelStartNo.AutoSize = true;
            this.labelStartNo.Location = new System.Drawing.Point(7, 25);
            this.labelStartNo.Name = "labelStartNo";
            this.labelStartNo.Size = new System.Drawing.Size(53, 12);
            this.labelStartNo.TabIndex = 8;
            this.labelStartNo.Text = "開始番号";
            // 
            // labelTikanMoto
            // 
            this.labelTikanMoto.AutoSize = true;
            this.labelTikanMoto.Location = new System.Drawing.Point(7, 50);
            this.labelTikanMoto.Name = "labelTikanMoto";
            this.labelTikanMoto.Size = new System.Drawing.Size(41, 12);
            this.labelTikanMoto.TabIndex = 9;
            this.labelTikanMoto.Text = "置換元";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(134, 362);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(131, 23);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "取り消し";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(271, 362);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(123, 23);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "ファイル名一括変更";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelStep
            // 
            this.labelStep.AutoSize = true;
            this.labelStep.Location = new System.Drawing.Point(127, 31);
            this.labelStep.Name = "labelStep";
            this.labelStep.Size = new System.Drawing.Size(41, 12);
            this.labelStep.TabIndex = 13;
            this.labelStep.Text = "増加数";
            // 
            // labelTikanAto
            // 
            this.labelTikanAto.AutoSize = true;
            this.labelTikanAto.Location = new System.Drawing.Point(4, 75);
            this.labelTikanAto.Name = "labelTikanAto";
            this.labelTikanAto.Size = new System.Drawing.Size(41, 12);
            this.labelTikanAto.TabIndex = 14;
            this.labelTikanAto.Text = "置換後";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(6, 114);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(390, 242);
            this.textBox1.TabIndex = 19;
            this.textBox1.WordWrap = false;
            // 
            // Renban
            // 
            this.Renban.Location = new System.Drawing.Point(247, 31);
            this.Renban.Name = "Renban";
            this.Renban.Size = new System.Drawing.Size(75, 23);
            this.Renban.TabIndex = 20;
            this.Renban.Text = "前連番付与";
            this.Renban.UseVisualStyleBackColor = true;
            this.Renban.Click += new System.EventHandler(this.MaeRenbanFuyo_Click);
            // 
            // Tikan
            // 
            this.Tikan.Location = new System.Drawing.Point(247, 57);
            this.Tikan.Name = "Tikan";
            this.Tikan.Size = new System.Drawing.Size(75, 23);
            this.Tikan.TabIndex = 21;
            this.Tikan.Text = "置換";
            this.Tikan.UseVisualStyleBackColor = true;
            this.Tikan.Click += new System.EventHandler(this.Tikan_Click);
            // 
            // syokiti
            // 
            this.syokiti.Location = new System.Drawing.Point(32, 362);
            this.syokiti.Name = "syokiti";
            this.syokiti.Size = new System.Drawing.Size(93, 23);
            this.syokiti.TabIndex = 22;
            this.syokiti.Text = "初期値に戻す";
            this.syokiti.UseVisualStyleBackColor = true;
            this.syokiti.Click += new System.EventHandler(this.FileNameList_syokiti_Click);
            // 
            // Renban1
            // 
            this.Renban1.Location = new System.Drawing.Point(247, 7);
            this.Renban1.Name = "Renban1";
            this.Renban1.Size = new System.Drawing.Size(75, 23);
            this.Renban1.TabIndex = 23;
            this.Renban1.Text = "連番書換";
            this.Renban1.UseVisualStyleBackColor = true;
            this.Renban1.Click += new System.EventHandler(this.Renbankakikae_Click);
            // 
            // Renban2
            // 
            this.Renban2.Location = new System.Drawing.Point(328, 31);
            this.Renban2.Name = "Renban2";
            this.Renban2.Size = new System.Drawing.Size(75, 23);
            this.Renban2.TabIndex = 24;
            this.Renban2.Text = "後連番付与";
            this.Renban2.UseVisualStyleBackColor = true;
            this.Renban2.Click += new System.EventHandler(this.AtoRenbanFuyo_Click);
            // 
            // FormReName
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(408, 393);
            this.ControlBox = false;
            this.Controls.Add(this.Renban2);
            this.Controls.Add(this.Renban1);
            this.Controls.Add(this.syokiti);
            this.Controls.Add(this.Tikan);
            this.Controls.Add(this.Renban);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.labelTikanAto);
            this.Controls.Add(this.labelStep);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelTikanMoto);
            this.Controls.Add(this.labelStartNo);
            this.Controls.Add(this.labelKotei);
            this.Controls.Add(this.textStep);
            this.Controls.Add(this.textBoxTikanAto);
            this.Controls.Add(this.textBoxTikanMoto);
            this.Controls.Add(this.textStartNo);
            this.Controls.Add(this.textKoteimei);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FormReName";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ファイル名一括変更";
            this.Resize += new System.EventHandler(this.FormReName_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
