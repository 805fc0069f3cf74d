/*
 * Reuses the user-button editor for the userMenus list, creating UserMenu entries for each add or
 * change.
 */
using System;

namespace Quavaza
{
    /// <summary>
    /// サブメニュー定義（プログラムから開く）：userMenus を FormDefUB と同じ画面で編集する。
    /// </summary>
    public class FormDefUM : FormDefUB
    {
        public FormDefUM(Config conf) : base(conf.userMenus, "サブメニュー定義", "プログラム") { }

        protected override UserBtn NewEntry()
        {
            return new UserMenu();
        }
    }
}
