/*
 * Options dialog that loads values from a shared Config into its controls when built, lets the
 * user edit them on three tabs, and writes them back only when OK is clicked. The constructor
 * fills the controls after InitializeComponent, then replaces some captions with text looked up in
 * Lang. OK_Click copies each control back into Config and the current filer, clears cached
 * thumbnails when the frame size changes, and saves. The Cancel button has no handler, so edits
 * are simply discarded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel;

namespace Quavaza
{
    public class FormOption : Form
    {
        private Lang       mLang;
        private Config     mConfig;

        public FormOption(Lang l, Config conf)
        {
            this.mLang = l;
            this.mConfig = conf;

            // InitializeComponent creates every control, so all control assignments below must
            // come after it or they would hit null fields.
            InitializeComponent();

            CheckConDirDelete.Checked = mConfig.swConDirDelete;
            CheckConFileDelete.Checked = mConfig.swConFileDelete;
            CheckGomibako.Checked = mConfig.swGomibako;

            checkBox1DropFun.Checked = mConfig.swDropFun;

            this.checkBoxMouseDel.Checked = mConfig.swMouseDel;

            // NumericUpDown.Value throws ArgumentOutOfRangeException for a stored value outside
            // the designer range: 1 to 8 here, 1 to 180 for the interval, 64 to 512 for thumbnail
            // width and height, 0 to 16 for padding.
            this.scrollNum.Value = mConfig.scrollNum;

            // The stored value is used directly as an index into the three save-on-exit choices,
            // so it must be -1, 0, 1 or 2.
            comboBox1.SelectedIndex = mConfig.ConfigRewrite;

            SlideShowInterval.Value = mConfig.SlideShowInterval;
            SlideShowChageEffect.SelectedIndex = mConfig.SlideShowChageEffect;

            this.ThumW.Value = mConfig.mCurrentFiler.ThumW;
            this.ThumH.Value = mConfig.mCurrentFiler.ThumH;
            this.ThumP.Value = mConfig.mCurrentFiler.ThumPad;

            CheckConDirDelete.Text = mLang.GetValue("ConDirDelete");
            CheckConFileDelete.Text = mLang.GetValue("ConFileDelete");
            CheckGomibako.Text = mLang.GetValue("Gomibako");
            TabPageFileEdit.Text = mLang.GetValue("TabPageFileEdit");
            LabelSlideShow.Text = mLang.GetValue("SlideShowInterval");
            TabPageSlideShow.Text = mLang.GetValue("TabPageSlideShow");
            ButtonCancel.Text = mLang.GetValue("ButtonCancel");
            ButtonOK.Text = mLang.GetValue("ButtonSetting");
            this.Text = mLang.GetValue("TitleOption");
        }

        /// <summary>
        /// Write-only property that chooses the tab to open on, in the order the tabs were added: 0
        /// general, 1 slide show, 2 thumbnails. Hidden keeps the designer from serializing it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            set
            {
                this.tabControl2.SelectedIndex = value;
            }
        }


        private void OK_Click(object sender, EventArgs e)
        {
            this.mConfig.swConDirDelete = this.CheckConDirDelete.Checked;
            this.mConfig.swConFileDelete = this.CheckConFileDelete.Checked;
            this.mConfig.swGomibako = this.CheckGomibako.Checked;

            this.mConfig.swDropFun = this.checkBox1DropFun.Checked;
            this.mConfig.swMouseDel = this.checkBoxMouseDel.Checked;

            this.mConfig.scrollNum = (int)this.scrollNum.Value;

            this.mConfig.ConfigRewrite = comboBox1.SelectedIndex;


            mConfig.SlideShowInterval = (int)this.SlideShowInterval.Value;
            mConfig.SlideShowChageEffect = this.SlideShowChageEffect.SelectedIndex;

            // This comparison must run before the new size is written below. For example, a change
            // from 256 by 256 to 300 by 256 nulls every Cell.Thum built at the old size. A change
            // to the padding alone keeps them.
            if(mConfig.mCurrentFiler.ThumW != (int)this.ThumW.Value || mConfig.mCurrentFiler.ThumH != (int)this.ThumH.Value)
            {
                foreach (Cell c in mConfig.mCurrentFiler.mFileList.mList)
                    c.Thum = null;
            }
            mConfig.mCurrentFiler.ThumW = (int)this.ThumW.Value;
            mConfig.mCurrentFiler.ThumH = (int)this.ThumH.Value;
            mConfig.mCurrentFiler.ThumPad = (int)this.ThumP.Value;

            // Saving happens only here, so Cancel leaves both memory and storage untouched.
            mConfig.Save();

        }

        /// <summary>
        /// Designer layout. Captions that have Lang keys are overwritten by the constructor. label1
        /// to label6 and the drag-and-drop and middle-click check boxes keep the Japanese text set
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.TabPageSlideShow = new System.Windows.Forms.TabPage();
            this.SlideShowChageEffect = new System.Windows.Forms.ComboBox();
            this.SlideShowInterval = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.LabelSlideShow = new System.Windows.Forms.Label();
            this.TabPageFileEdit = new System.Windows.Forms.TabPage();
            this.scrollNum = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxMouseDel = new System.Windows.Forms.CheckBox();
            this.checkBox1DropFun = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.CheckGomibako = new System.Windows.Forms.CheckBox();
            this.CheckConFileDelete = new System.Windows.Forms.CheckBox();
            this.CheckConDirDelete = new System.Windows.Forms.CheckBox();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPageThuｍ = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ThumP = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ThumW = new System.Windows.Forms.NumericUpDown();
            this.ThumH = new System.Windows.Forms.NumericUpDown();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.TabPageSlideShow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SlideShowInterval)).BeginInit();
            this.TabPageFileEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrollNum)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabPageThuｍ.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ThumP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ThumW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ThumH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(244, 232);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 1;
            this.ButtonCancel.Text = "Canncel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(162, 232);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 1;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.OK_Click);
            // 
            // TabPageSlideShow
            // 
            this.TabPageSlideShow.Controls.Add(this.SlideShowChageEffect);
            this.TabPageSlideShow.Controls.Add(this.SlideShowInterval);
            this.TabPageSlideShow.Controls.Add(this.label2);
            this.TabPageSlideShow.Controls.Add(this.LabelSlideShow);
            this.TabPageSlideShow.Location = new System.Drawing.Point(4, 22);
            this.TabPageSlideShow.Name = "TabPageSlideShow";
            this.TabPageSlideShow.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageSlideShow.Size = new System.Drawing.Size(323, 200);
            this.TabPageSlideShow.TabIndex = 1;
            this.TabPageSlideShow.Text = "スライドショー";
            this.TabPageSlideShow.UseVisualStyleBackColor = true;
            // 
            // SlideShowChageEffect
            // 
            this.SlideShowChageEffect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SlideShowChageEffect.FormattingEnabled = true;
            this.SlideShowChageEffect.Items.AddRange(new object[] {
            "None",
            "Slide",
            "Zoomout",
            "Fadeout",
            "Mixed"});
            this.SlideShowChageEffect.Location = new System.Drawing.Point(21, 80);
            this.SlideShowChageEffect.Name = "SlideShowChageEffect";
            this.SlideShowChageEffect.Size = new System.Drawing.Size(121, 20);
            this.SlideShowChageEffect.TabIndex = 2;
            // 
            // SlideShowInterval
            // 
            this.SlideShowInterval.Location = new System.Drawing.Point(21, 32);
            this.SlideShowInterval.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.SlideShowInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.SlideShowInterval.Name = "SlideShowInterval";
            this.SlideShowInterval.Size = new System.Drawing.Size(42, 19);
            this.SlideShowInterval.TabIndex = 1;
            this.SlideShowInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.SlideShowInterval.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(140, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "画像切り替え時の演出方法";
            // 
            // LabelSlideShow
            // 
            this.LabelSlideShow.AutoSize = true;
            this.LabelSlideShow.Location = new System.Drawing.Point(19, 17);
            this.LabelSlideShow.Name = "LabelSlideShow";
            this.LabelSlideShow.Size = new System.Drawing.Size(239, 12);
            this.LabelSlideShow.TabIndex = 0;
            this.LabelSlideShow.Text = "スライドショーの表示間隔を秒単位で指定します。";
            // 
            // TabPageFileEdit
            // 
            this.TabPageFileEdit.Controls.Add(this.scrollNum);
            this.TabPageFileEdit.Controls.Add(this.label6);
            this.TabPageFileEdit.Controls.Add(this.checkBoxMouseDel);
            this.TabPageFileEdit.Controls.Add(this.checkBox1DropFun);
            this.TabPageFileEdit.Controls.Add(this.label1);
            this.TabPageFileEdit.Controls.Add(this.comboBox1);
            this.TabPageFileEdit.Controls.Add(this.CheckGomibako);
            this.TabPageFileEdit.Controls.Add(this.CheckConFileDelete);
            this.TabPageFileEdit.Controls.Add(this.CheckConDirDelete);
            this.TabPageFileEdit.Location = new System.Drawing.Point(4, 22);
            this.TabPageFileEdit.Name = "TabPageFileEdit";
            this.TabPageFileEdit.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageFileEdit.Size = new System.Drawing.Size(323, 200);
            this.TabPageFileEdit.TabIndex = 0;
            this.TabPageFileEdit.Text = "一般";
            this.TabPageFileEdit.UseVisualStyleBackColor = true;
            // 
            // scrollNum
            // 
            this.scrollNum.Location = new System.Drawing.Point(103, 133);
            this.scrollNum.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.scrollNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.scrollNum.Name = "scrollNum";
            this.scrollNum.Size = new System.Drawing.Size(30, 19);
            this.scrollNum.TabIndex = 8;
            this.scrollNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(22, 135);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(75, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = "スクロール行数";
            // 
            // checkBoxMouseDel
            // 
            this.checkBoxMouseDel.AutoSize = true;
            this.checkBoxMouseDel.Location = new System.Drawing.Point(24, 106);
            this.checkBoxMouseDel.Name = "checkBoxMouseDel";
            this.checkBoxMouseDel.Size = new System.Drawing.Size(225, 16);
            this.checkBoxMouseDel.TabIndex = 4;
            this.checkBoxMouseDel.Text = "マウスの中ボタンクリックでファイル削除する。";
            this.checkBoxMouseDel.UseVisualStyleBackColor = true;
            // 
            // checkBox1DropFun
            // 
            this.checkBox1DropFun.AutoSize = true;
            this.checkBox1DropFun.Location = new System.Drawing.Point(24, 84);
            this.checkBox1DropFun.Name = "checkBox1DropFun";
            this.checkBox1DropFun.Size = new System.Drawing.Size(267, 16);
            this.checkBox1DropFun.TabIndex = 3;
            this.checkBox1DropFun.Text = "ドラッグ＆ドロップの既定の操作をコピー操作にする。";
            this.checkBox1DropFun.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 159);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(164, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "Peline終了時の設定情報の保存";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "保存するかどうか選択画面を出す",
            "常に保存する",
            "常に保存しない"});
            this.comboBox1.Location = new System.Drawing.Point(24, 174);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(293, 20);
            this.comboBox1.TabIndex = 1;
            // 
            // CheckGomibako
            // 
            this.CheckGomibako.AutoSize = true;
            this.CheckGomibako.Location = new System.Drawing.Point(24, 62);
            this.CheckGomibako.Name = "CheckGomibako";
            this.CheckGomibako.Size = new System.Drawing.Size(149, 16);
            this.CheckGomibako.TabIndex = 0;
            this.CheckGomibako.Text = "削除処理でゴミ箱に移す。";
            this.CheckGomibako.UseVisualStyleBackColor = true;
            // 
            // CheckConFileDelete
            // 
            this.CheckConFileDelete.AutoSize = true;
            this.CheckConFileDelete.Location = new System.Drawing.Point(24, 40);
            this.CheckConFileDelete.Name = "CheckConFileDelete";
            this.CheckConFileDelete.Size = new System.Drawing.Size(244, 16);
            this.CheckConFileDelete.TabIndex = 0;
            this.CheckConFileDelete.Text = "ファイルを削除するときに確認メッセージを出す。";
            this.CheckConFileDelete.UseVisualStyleBackColor = true;
            // 
            // CheckConDirDelete
            // 
            this.CheckConDirDelete.AutoSize = true;
            this.CheckConDirDelete.Location = new System.Drawing.Point(24, 18);
            this.CheckConDirDelete.Name = "CheckConDirDelete";
            this.CheckConDirDelete.Size = new System.Drawing.Size(255, 16);
            this.CheckConDirDelete.TabIndex = 0;
            this.CheckConDirDelete.Text = "フォルダーを削除するときに確認メッセージを出す。";
            this.CheckConDirDelete.UseVisualStyleBackColor = true;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.TabPageFileEdit);
            this.tabControl2.Controls.Add(this.TabPageSlideShow);
            this.tabControl2.Controls.Add(this.tabPageThuｍ);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(331, 226);
            this.tabControl2.TabIndex = 0;
            // 
            // tabPageThuｍ
            // 
            this.tabPageThuｍ.Controls.Add(this.panel1);
            this.tabPageThuｍ.Location = new System.Drawing.Point(4, 22);
            this.tabPageThuｍ.Name = "tabPageThuｍ";
            this.tabPageThuｍ.Size = new System.Drawing.Size(323, 200);
            this.tabPageThuｍ.TabIndex = 2;
            this.tabPageThuｍ.Text = "縮小表示";
            this.tabPageThuｍ.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.ThumP);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.ThumW);
            this.panel1.Controls.Add(this.ThumH);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(17, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(281, 167);
            this.panel1.TabIndex = 0;
            // 
            // ThumP
            // 
            this.ThumP.Location = new System.Drawing.Point(178, 145);
            this.ThumP.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.ThumP.Name = "ThumP";
            this.ThumP.Size = new System.Drawing.Size(38, 19);
            this.ThumP.TabIndex = 6;
            this.ThumP.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(143, 145);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "余白";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(67, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "表示枠サイズ（幅✕高さ）";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(123, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "✕";
            // 
            // ThumW
            // 
            this.ThumW.Location = new System.Drawing.Point(69, 72);
            this.ThumW.Maximum = new decimal(new int[] {
            512,
            0,
            0,
            0});
            this.ThumW.Minimum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.ThumW.Name = "ThumW";
            this.ThumW.Size = new System.Drawing.Size(45, 19);
            this.ThumW.TabIndex = 2;
            this.ThumW.Value = new decimal(new int[] {
            256,
            0,
            0,
            0});
            // 
            // ThumH
            // 
            this.ThumH.Location = new System.Drawing.Point(146, 72);
            this.ThumH.Maximum = new decimal(new int[] {
            512,
            0,
            0,
            0});
            this.ThumH.Minimum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.ThumH.Name = "ThumH";
            this.ThumH.Size = new System.Drawing.Size(45, 19);
            this.ThumH.TabIndex = 3;
            this.ThumH.Value = new decimal(new int[] {
            256,
            0,
            0,
            0});
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.AntiqueWhite;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(15, 17);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(239, 122);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // FormOption
            // 
            this.ClientSize = new System.Drawing.Size(331, 265);
            this.ControlBox = false;
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.tabControl2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormOption";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "オプション設定";
            this.TabPageSlideShow.ResumeLayout(false);
            this.TabPageSlideShow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SlideShowInterval)).EndInit();
            this.TabPageFileEdit.ResumeLayout(false);
            this.TabPageFileEdit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scrollNum)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabPageThuｍ.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ThumP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ThumW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ThumH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.TabPage TabPageSlideShow;
        private System.Windows.Forms.ComboBox SlideShowChageEffect;
        private System.Windows.Forms.NumericUpDown SlideShowInterval;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label LabelSlideShow;
        private System.Windows.Forms.TabPage TabPageFileEdit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.CheckBox CheckGomibako;
        private System.Windows.Forms.CheckBox CheckConFileDelete;
        private System.Windows.Forms.CheckBox CheckConDirDelete;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.CheckBox checkBox1DropFun;
        private System.Windows.Forms.TabPage tabPageThuｍ;
        private System.Windows.Forms.NumericUpDown ThumP;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown ThumH;
        private System.Windows.Forms.NumericUpDown ThumW;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox checkBoxMouseDel;
        private System.Windows.Forms.NumericUpDown scrollNum;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button ButtonOK;
    }
}
