/*
 * Edits a list of name/command entries in a dialog, with a details ListView on the left and Add,
 * Change, Delete, OK and Cancel buttons on its right. Changes go into the working copy mItems and
 * are copied into the config list only when OK is pressed, so Cancel leaves the config as it was.
 * Each add or change stores a fresh object from NewEntry, which a subclass overrides to put a
 * different entry type into the same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quavaza
{
    /// <summary>
    /// ユーザボタン定義：名前とコマンドの一覧を追加・変更・削除する。
    /// サブメニュー定義（FormDefUM）も同じ画面で userMenus を編集する。
    /// </summary>
    public class FormDefUB : Form
    {
        private IList mUserList;                                // 設定の一覧（userBtns / userMenus）
        /// <summary>
        /// This list starts with the same objects as the config list. SetEntry replaces entries
        /// rather than changing them, so config objects are untouched before OK.
        /// </summary>
        private List<UserBtn> mItems = new List<UserBtn>();    // 編集中の一覧（OKで設定に戻す）
        private string mCommandTitle;
        public ListView listView1;
        int mPadding = 10;

        public FormDefUB(Config conf) : this(conf.userBtns, "ユーザボタン定義", "コマンド") { }

        protected FormDefUB(IList list, string title, string commandTitle)
        {
            mUserList = list;
            // Each element is cast to UserBtn, so the list must hold only UserBtn or types derived
            // from it.
            foreach (UserBtn ub in list) mItems.Add(ub);
            mCommandTitle = commandTitle;
            int Height = this.Font.Height;
            SuspendLayout();

            listView1 = new ListView();
            listView1.View = System.Windows.Forms.View.Details;
            listView1.FullRowSelect = true;
            listView1.HideSelection = false;
            listView1.MultiSelect = false;
            listView1.Location = new Point(mPadding, mPadding);
            listView1.Size = new Size(Height * 32, Height * 16);
            listView1.Columns.Add("名前", Height * 10);
            listView1.Columns.Add(commandTitle, Height * 21);
            listView1.DoubleClick += new EventHandler(Change_Click);
            this.Controls.Add(listView1);
            ListShow();

            AddButton("追加", mPadding, Add_Click);
            AddButton("変更", mPadding + Height * 3, Change_Click);
            AddButton("削除", mPadding + Height * 6, Delete_Click);
            // OK and Cancel are aligned from the bottom of the list. As AcceptButton, OK also runs
            // on Enter.
            this.AcceptButton = AddButton("OK", listView1.Bottom - Height * 5, OK_Click);
            // Cancel has no click handler; its DialogResult closes the modal dialog by itself.
            Button cancel = AddButton("取り消し", listView1.Bottom - Height * 2, null);
            cancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = cancel;

            ClientSize = new Size(cancel.Right + mPadding, listView1.Bottom + mPadding);
            ControlBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = title;
            ResumeLayout(false);
        }

        // 一覧の右にボタンを置く
        private Button AddButton(string text, int top, EventHandler click)
        {
            Button b = new Button();
            b.Location = new Point(listView1.Right + mPadding, top);
            b.Size = new Size(this.Font.Height * 6, this.Font.Height * 2);
            b.Text = text;
            if (click != null) b.Click += click;
            this.Controls.Add(b);
            return b;
        }

        // 一覧の項目の型（FormDefUM は UserMenu）
        protected virtual UserBtn NewEntry()
        {
            return new UserBtn();
        }

        private void ListShow()
        {
            listView1.Items.Clear();
            foreach (UserBtn ub in mItems)
                listView1.Items.Add(new ListViewItem(new string[] { ub.Name, ub.Command }));
        }

        // n 番目（-1 は末尾に追加）を name と command にする
        public void SetEntry(int n, string name, string command)
        {
            UserBtn ub = NewEntry();
            ub.Name = name;
            ub.Command = command;
            if (n < 0) mItems.Add(ub);
            else mItems[n] = ub;
            // The whole ListView is rebuilt from mItems after every change, so the selection is
            // lost.
            ListShow();
        }

        // n 番目（-1 は新規）の名前とコマンドを FormTextInput で入力する
        private void Edit(int n)
        {
            // The command prompt appears only after a name is given, and cancelling either prompt
            // leaves the entry unchanged.
            string name = Input("名前", n < 0 ? "" : mItems[n].Name);
            if (name == null) return;
            string command = Input(mCommandTitle, n < 0 ? "" : mItems[n].Command);
            if (command == null) return;
            SetEntry(n, name, command);
        }

        // 取り消しなら null
        private string Input(string title, string text)
        {
            FormTextInput d = new FormTextInput(title, text);
            d.ShowDialog(this);
            string s = d.InputText;
            d.Dispose();
            return s;
        }

        private void Add_Click(object sender, EventArgs e)
        {
            Edit(-1);
        }

        private void Change_Click(object sender, EventArgs e)
        {
            // Double-clicking the list also lands here; with no selection nothing happens.
            if (listView1.SelectedIndices.Count > 0) Edit(listView1.SelectedIndices[0]);
        }

        public void Delete_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count == 0) return;
            mItems.RemoveAt(listView1.SelectedIndices[0]);
            ListShow();
        }

        // 編集した一覧を設定に戻す（呼び出し側がボタン／メニューを作り直す）
        public void OK_Click(object sender, EventArgs e)
        {
            // The config list is cleared and refilled in place, so anything holding that list sees
            // the edited entries.
            mUserList.Clear();
            foreach (UserBtn ub in mItems) mUserList.Add(ub);
            DialogResult = DialogResult.OK;
        }
    }
}
