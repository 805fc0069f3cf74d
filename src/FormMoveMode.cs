/*
 * Shows a fixed-size dialog with two files side by side in View controls, a checkbox and five
 * buttons, all positioned from a 10-pixel padding and the font height. Clicking any button stores
 * that button's TabIndex in mMode and the checkbox state in swAll. The first button closes the
 * dialog with DialogResult.Cancel and the other four with OK, so the caller reads those fields
 * once the dialog has closed. The two files load on the first activation only.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quavaza
{
  public class FormMoveMode : Form
  {         
    /// <summary>
    /// Holds the clicked button's TabIndex, from 0 to 4.
    /// </summary>
    public int mMode = 0;
    int mPadding = 10;
    /// <summary>
    /// Activated fires every time the form regains focus, so this flag keeps the files from loading
    /// more than once.
    /// </summary>
    bool swOnActivated = false;
    public bool swAll = false;

    Label Label1 = new Label();
    View View1 = new View();
    View View2 = new View();
    CheckBox CheckAll = new CheckBox();
    string mFile1,mFile2;

    Button ModeCancel = new Button();
    Button ModeSkip = new Button();
    Button ModeReplace = new Button();
    Button ModeDateReplace = new Button();
    Button ModeRename = new Button();

    public FormMoveMode(string f1,string f2)
    {
      var baseFontHeight = Font.Height ;

      mFile1 = f1;mFile2 = f2;

      SuspendLayout();

      Label1.Location = new Point(mPadding,mPadding);
      Label1.AutoSize = true;
      Label1.Text = "同じ名前のファイルが有ります。どうしますか？";

      View1.Location = new Point(
                 mPadding,
                 Label1.Top + Label1.Height + mPadding);
      View1.Size = new Size(256,256);

      View2.Location = new Point(View1.Left + View1.Width + mPadding,View1.Top);
      View2.Size = View1.Size;

      // Client width is two 256-pixel views plus three paddings: 10 + 256 + 10 + 256 + 10 = 542.
      int swSize = View2.Left + View2.Width + mPadding;

      ModeCancel.DialogResult = DialogResult.Cancel;
      ModeCancel.Location = new Point(mPadding,View1.Top + View1.Height + mPadding * 2);
      // Width is a quarter of the inner width less one padding: (542 - 20) / 4 - 10 = 130 - 10 =
      // 120 with integer division. The other four buttons copy this size.
      ModeCancel.Size = new Size((swSize - mPadding * 2)/4 - mPadding,baseFontHeight * 2);
      ModeCancel.Text = "中止(E)";
      ModeCancel.TabIndex = 0;
      ModeCancel.Click += new EventHandler(OK_Click);

      CheckAll.Text = "全てに適用する";
      CheckAll.Size = new Size(baseFontHeight * 16,baseFontHeight * 2);
      CheckAll.Location = new Point(ModeCancel.Left + ModeCancel.Width + mPadding,ModeCancel.Top);
      CheckAll.Checked = false;
 
      ModeSkip.DialogResult = DialogResult.OK;
      // The four OK buttons sit on one row below the checkbox: 10 + 4 × (120 + 10) = 530, which
      // fits within 542.
      ModeSkip.Location = new Point(mPadding,CheckAll.Top + CheckAll.Height + mPadding);
      ModeSkip.Size = ModeCancel.Size;
      ModeSkip.Text = "スキップ（S)";
      ModeSkip.TabIndex = 1;
      ModeSkip.Click += new EventHandler(OK_Click);

      ModeReplace.DialogResult = DialogResult.OK;
      ModeReplace.Location = new Point(ModeSkip.Left + ModeSkip.Width + mPadding,ModeSkip.Top);
      ModeReplace.Size = ModeCancel.Size;
      ModeReplace.Text = "置換（R)";
      ModeReplace.TabIndex = 2;
      ModeReplace.Click += new EventHandler(OK_Click);
 
      ModeDateReplace.DialogResult = DialogResult.OK;
      ModeDateReplace.Location = new Point(ModeReplace.Left + ModeReplace.Width + mPadding,ModeReplace.Top);
      ModeDateReplace.Size = ModeCancel.Size;
      ModeDateReplace.Text = "最新日付置換（D)";
      ModeDateReplace.TabIndex = 3;
      ModeDateReplace.Click += new EventHandler(OK_Click);

      ModeRename.DialogResult = DialogResult.OK;
      ModeRename.Location = new Point(ModeDateReplace.Left + ModeDateReplace.Width + mPadding,ModeDateReplace.Top);
      ModeRename.Size = ModeCancel.Size;
      ModeRename.Text = "名前変更（N)";
      ModeRename.TabIndex = 4;
      ModeRename.Click += new EventHandler(OK_Click);

      KeyPreview = true;

      // Height stops one padding below the button row.
      ClientSize = new Size(swSize,ModeRename.Top + ModeRename.Height + mPadding);

      ControlBox = false;
      StartPosition = FormStartPosition.CenterScreen;
      FormBorderStyle = FormBorderStyle.Fixed3D;
      Text = "名前重複処理選択";
      ShowInTaskbar = false;
        
      Controls.Add(Label1);
      Controls.Add(View1);
      Controls.Add(View2);

      Controls.Add(CheckAll);

      Controls.Add(ModeCancel);
      Controls.Add(ModeSkip);
      Controls.Add(ModeReplace);
      Controls.Add(ModeDateReplace);
      Controls.Add(ModeRename);

      ResumeLayout(false);
    }

    protected override void OnActivated(EventArgs e)
    {
      base.OnActivated(e);
      if(swOnActivated)return;
      swOnActivated = true;

      // Loading here defers it until the form is on screen.
      View1.LoadFile(mFile1,false);
      View2.LoadFile(mFile2,false);

      ModeCancel.Focus();
    }

    private void OK_Click(Object sender,EventArgs e)
    {
      swAll = CheckAll.Checked;
      // TabIndex doubles as the mode code, so renumbering TabIndex values changes what callers
      // receive in mMode.
      mMode = ((Button)sender).TabIndex;
    }

  }
}
