/*
 * Loads and saves the program's settings as a line-based text file of "tag:value" pairs, and holds
 * state shared across the run, such as the cache of directory lists. The constructor parses the
 * file in three layers: global settings come first, then tab pages, then each page's filers, and
 * each Filer is built when its "<Filer>" marker is read. Save writes the same layout back in the
 * order the parser expects. SetDefault supplies one page with one filer when the file is absent or
 * unreadable, and GetList looks up cached cell lists by directory path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Globalization;

namespace Quavaza
{
    public class DefDir
    {
        public string Name;
        public string FullPath;
    }
    public class PageInfo
    {
        public List<Filer> Filers = new List<Filer>();       // フィラー
        public string PageLayoutFormat = "0";                 // フィラーの配置
        public List<int> Distance = new List<int>();         // スプリッター位置
        public Filer filer0 = null;                           // アクティブフィラー
    }
    /// <summary>
    /// A label and a command, stored as "UserButton:Name=Command"; on reading, the name ends at the
    /// first '=', so the command may contain '=' but the name cannot keep one.
    /// </summary>
    public class UserBtn
    {
        public string Name;
        public string Command;
    }
    /// <summary>
    /// Same shape as UserBtn, kept in its own list and written under the UserMenu tag.
    /// </summary>
    public class UserMenu : UserBtn
    {
    }
    /**********************************************************************/
    public class Config
    {
        /// <summary>
        /// The owning form; it supplies the config file name and the start-up directory overrides,
        /// and it receives this object as mConfig.
        /// </summary>
        Quavaza.FormMain mParent;

        /// <summary>
        /// Window settings are read from and written to the global section, before the first
        /// &lt;TabPage&gt; marker, like every field down to SlideShowChageEffect.
        /// </summary>
        public int WindowPosX = 0;
        public int WindowPosY = 0;
        public int WindowW = 640;
        public int WindowH = 480;
        public int WindowS = 0;
        /// <summary>
        /// Switches are parsed as true only from the exact text "True", which is what bool.ToString
        /// writes on save.
        /// </summary>
        public bool swConFileDelete = true;
        public bool swConDirDelete = true;
        public bool swGomibako = true;
        public bool swEnableVideo = true;
        public bool swEnableAudio = true;
        public bool swDropFun = false;
        public bool swMouseDel = false;
        public int scrollNum = 1;           // マウスをスクロールする行数
        public int ConfigRewrite = 0;           // config再読み込み回数　設定画面の書き換えに移行
        public int SlideShowInterval = 3;     // スライドショー変更間隔（秒）
        public int SlideShowChageEffect = 0;  // スライドショー切り替え効果 ０なし 1フェードイン

        /// <summary>
        /// Destination folders in file order; Save writes at most the first 100.
        /// </summary>
        public List<string> DestDirList = new List<string>();

        public List<PageInfo> Pages = new List<PageInfo>();         //タブページが格納される   

        /// <summary>
        /// Keys are directory paths compared with the default string comparer, which is ordinal and
        /// case-sensitive, so a lookup must match a key's case and form exactly.
        /// </summary>
        public Dictionary<string, List<Cell>> Lists = new Dictionary<string, List<Cell>>();   //キャッシュ用のリスト　Scan時もクリアしていない

        public Filer mCurrentFiler = null;   //表示状態が違うタブページに移った時に、ちらつかせないために、GobiLabelに表示させる

        public int mMoveCopyMode = 0;
        public bool SwThreadEnd = false;   // バックグラウンドスレッドの終了

        public List<UserBtn> userBtns = new List<UserBtn>();     //ユーザーボタンリスト
        public List<UserMenu> userMenus = new List<UserMenu>();  // ユーザーメニューリスト
        public List<string> DefDirs = new List<string>();       // DefDirのリスト

        //--------------------------------------------
        public Config(Quavaza.FormMain fm)
        {
            mParent = fm;
            // The form gets this object before parsing begins, that is, before any Filer is
            // constructed.
            mParent.mConfig = this;

            // With no file, the defaults are applied and nothing is read.
            if (File.Exists(mParent.mConfigFileName) != true)
            {
                SetDefault();
                return;
            }
            // 解像度を取得する
            int rw = Screen.PrimaryScreen.WorkingArea.Width;
            int rh = Screen.PrimaryScreen.WorkingArea.Height;
            try
            {
                string str = "";
                using (StreamReader sr = new StreamReader(mParent.mConfigFileName, Encoding.Default))
                {
                    // ReadLine returns null at end of file, which ends the loop; the using closes
                    // the reader both on normal end and when an exception leaves the block.
                    while ((str = sr.ReadLine()) != null)
                    {
                        // Lines are trimmed, so indentation is ignored; empty lines and lines
                        // starting with '/' are treated as comments.
                        str = str.Trim();
                        if (str.Length == 0)
                            continue;

                        if (str[0] == '/')
                            continue;

                        //------------- 区切り
                        if (str == "<TabPage>")
                        {
                            // Each <TabPage> marker opens a new page, and every later key belongs
                            // to the newest page.
                            this.Pages.Add(new PageInfo());
                            continue;
                        }
                        //------------- 区切り
                        if (str == "<Filer>")
                        {
                            // A <Filer> marker adds a filer to the newest page; one that comes
                            // before any <TabPage> makes the index -1, which throws and sends the
                            // load to the catch.
                            PageInfo pi = this.Pages[this.Pages.Count - 1];
                            pi.Filers.Add(new Filer(mParent));
                            continue;

                        }
                        //
                        int p = str.IndexOf(":");
                        // The tag ends at the first colon, so a value may hold colons:
                        // "DirName:C:\Data" gives tag DirName and value C:\Data. Lines without a
                        // colon, or starting with one, are skipped.
                        if (p < 1)
                            continue;
                        string tag = str.Substring(0, p);
                        string val = str.Substring(p + 1);

                        //---------- 全般
                        if (Pages.Count < 1)
                        {
                            // Until the first <TabPage>, every key is a global setting and unknown
                            // global tags are ignored; a non-numeric value for a numeric tag makes
                            // Convert throw into the catch.
                            if (tag == "WindowPosX")
                                WindowPosX = Convert.ToInt32(val);	// Obsolete
                            else if (tag == "WindowPosY")
                                WindowPosY = Convert.ToInt32(val);	// Obsolete
                            else if (tag == "WindowW")
                                WindowW = Convert.ToInt32(val);     // Obsolete
                            else if (tag == "WindowH")
                                WindowH = Convert.ToInt32(val);     // Obsolete
                            else if (tag == "WindowS")
                                WindowS = Convert.ToInt32(val);
                            else if (tag == "ConFileDelete")
                            {
                                if (val == "True") swConFileDelete = true;
                                else swConFileDelete = false;
                            }
                            else if (tag == "ConDirDelete")
                            {
                                if (val == "True") swConDirDelete = true;
                                else swConDirDelete = false;
                            }
                            else if (tag == "Gomibako")
                            {
                                if (val == "True") swGomibako = true;
                                else swGomibako = false;
                            }
                            else if (tag == "EnableAudio")
                            {
                                if (val == "True") swEnableAudio = true;
                                else swEnableAudio = false;
                            }
                            else if (tag == "EnableVideo")
                            {
                                if (val == "True") swEnableVideo = true;
                                else swEnableVideo = false;
                            }
                            else if (tag == "DropFun")
                            {
                                if (val == "True") swDropFun = true;
                                else swDropFun = false;
                            }
                            else if (tag == "MouseDel")
                            {
                                if (val == "True") swMouseDel = true;
                                else swMouseDel = false;
                            }
                            else if (tag == "ScrollNum")
                                scrollNum = Convert.ToInt32(val);
                            else if (tag == "ConfigRewrite")
                                ConfigRewrite = Convert.ToInt32(val);
                            else if (tag == "SlideShowInterval")
                                SlideShowInterval = Convert.ToInt32(val);
                            else if (tag == "SlideShowChageEffect")
                                SlideShowChageEffect = Convert.ToInt32(val);
                            else if (tag == "DestDir")
                                this.DestDirList.Add(val);
                            else if (tag == "UserButton")
                            {
                                UserBtn ub = new UserBtn();
                                int p2 = val.IndexOf("=");
                                // A value with no '=' or starting with '=' is skipped; this
                                // continue moves on to the next line of the file.
                                if (p2 < 1) continue;
                                ub.Name = val.Substring(0, p2);
                                ub.Command = val.Substring(p2 + 1);
                                this.userBtns.Add(ub);
                            }
                            else if (tag == "UserMenu")
                            {
                                UserMenu ub = new UserMenu();
                                int p2 = val.IndexOf("=");
                                if (p2 < 1) continue;
                                ub.Name = val.Substring(0, p2);
                                ub.Command = val.Substring(p2 + 1);
                                this.userMenus.Add(ub);
                            }
                            else if (tag == "DefDir")
                                this.DefDirs.Add(val);
                            else
                                ;
                            // Global lines never fall through to the page and filer handling
                            // below.
                            continue;
                        }


                        // -----------------------PageInfo

                        PageInfo page = this.Pages[this.Pages.Count - 1];

                        // Page keys apply to the newest page wherever they appear inside it, even
                        // after its filers.
                        if (tag == "PageLayoutFormat")
                        {
                            page.PageLayoutFormat = val;
                            continue;
                        }
                        if (tag == "Distance")
                        {
                            // Each Distance line appends one splitter position, so the positions
                            // keep their file order.
                            page.Distance.Add(Convert.ToInt32(val));
                            continue;
                        }

                        // Filer keys that come before the page's first <Filer> are dropped.
                        if (page.Filers.Count < 1) continue;

                        // -----------------------Filer
                        Filer filer = page.Filers[page.Filers.Count - 1];

                        if (tag == "DirName")
                        {
                            filer.mDirName = val;
                            // On the first page only, a non-empty start-up directory from the form
                            // replaces the saved one: mFilerDir0 for the first filer and
                            // mFilerDir1 for the second. The count is taken when DirName is read,
                            // so it refers to the filer that the line belongs to.
                            if (Pages.Count == 1)
                            {
                                if (page.Filers.Count == 1)
                                {
                                    if (mParent.mFilerDir0 != "") filer.mDirName = mParent.mFilerDir0;
                                }
                                else if (page.Filers.Count == 2) 
                                {
                                    if (mParent.mFilerDir1 != "") filer.mDirName = mParent.mFilerDir1;                                    
                                }
                            }
                        }
                        else if (tag == "LayoutFormat")
                            filer.LayoutFormat = val;
                        else if (tag == "Distance1")
                            filer.Distance1 = Convert.ToInt32(val);
                        else if (tag == "Distance2")
                            filer.Distance2 = Convert.ToInt32(val);
                        else if (tag == "DirTreeFont")
                        {
                            string[] a = val.Split(',');
                            // Font values are "name,size,style", the size with a decimal point
                            // whatever the culture; fewer than three parts, or a font name that
                            // contains a comma, throws and sends the whole load to the catch.
                            filer.DirTreeFont = new Font(a[0],(float)Convert.ToDouble(a[1], CultureInfo.InvariantCulture),(FontStyle)Convert.ToInt32(a[2]));
                        }
                        else if (tag == "FileListFont")
                        {
                            string[] a = val.Split(',');
                            filer.FileListFont = new Font(a[0],(float)Convert.ToDouble(a[1], CultureInfo.InvariantCulture),(FontStyle)Convert.ToInt32(a[2]));
                        }
                        else if (tag == "ViewFont")
                        {
                            string[] a = val.Split(',');
                            filer.ViewFont = new Font(a[0],(float)Convert.ToDouble(a[1], CultureInfo.InvariantCulture),(FontStyle)Convert.ToInt32(a[2]));
                        }
                        else if (tag == "DirTreeFColor")
                            filer.DirTreeFColor = Color.FromArgb(Convert.ToInt32(val));
                        else if (tag == "FileListFColor")
                            filer.FileListFColor = Color.FromArgb(Convert.ToInt32(val));
                        else if (tag == "ViewFColor")
                            filer.ViewFColor = Color.FromArgb(Convert.ToInt32(val));
                        else if (tag == "DirTreeBColor")
                            filer.DirTreeBColor = Color.FromArgb(Convert.ToInt32(val));
                        else if (tag == "FileListBColor")
                            filer.FileListBColor = Color.FromArgb(Convert.ToInt32(val));
                        else if (tag == "ViewBColor")
                            filer.ViewBColor = Color.FromArgb(Convert.ToInt32(val));
                        else if (tag == "ImageLabelAncher" )
                            filer.mImageLabelAncher = Convert.ToInt32(val);
                        else if(tag == "ImageLabelDispMode")
                            filer.mImageLabelDispMode = Convert.ToInt32(val);
                        else if (tag == "ImageLabelPosX")
                            filer.mImageLabelPosX = Convert.ToInt32(val);
                        else if (tag == "ImageLabelPosY")
                            filer.mImageLabelPosY = Convert.ToInt32(val);
                        else if (tag == "DispMode")
                            filer.DispMode = Convert.ToInt32(val);
                        else if (tag == "ThumW")
                            filer.ThumW = Convert.ToInt32(val); 
                        else if (tag == "ThumH")
                            filer.ThumH = Convert.ToInt32(val);
                        else if (tag == "ThumPad")
                            filer.ThumPad = Convert.ToInt32(val);
                        else if (tag == "NameW")
                            filer.NameW = Convert.ToInt32(val);
                        else if (tag == "TypeW")
                            filer.TypeW = Convert.ToInt32(val);
                        else if (tag == "SizeW")
                            filer.SizeW = Convert.ToInt32(val);
                        else if (tag == "DateW")
                            filer.DateW = Convert.ToInt32(val);
                        else if (tag == "ColumType")
                        {
                            // Column and sort switches take true only from "True"; any other text,
                            // including "true", gives false.
                            if (val == "True") filer.ColumType = true;
                            else filer.ColumType = false;
                        }
                        else if (tag == "ColumSize")
                        {
                            if (val == "True") filer.ColumSize = true;
                            else filer.ColumSize = false;
                        }
                        else if (tag == "ColumDate")
                        {
                            if (val == "True") filer.ColumDate = true;
                            else filer.ColumDate = false;
                        }
                        else if (tag == "SortType")
                            filer.SortType = Convert.ToInt32(val);
                        else if (tag == "SortReverse")
                        {
                            if (val == "True") filer.SortReverse = true;
                            else filer.SortReverse = false;
                        }
                        else if (tag == "ScaleMode")
                            filer.ScaleMode = Convert.ToInt32(val); 
                        else
                            ;
                    }

                }//using
            }
            catch (Exception e)
            {
                // After a failed read, the global settings and lists already parsed are kept and
                // SetDefault replaces the pages with its single one.
                MessageBox.Show("Config File Read Error!\n" + e.ToString(), "Config");
                // The message box is shown before defaults are applied, and the partly parsed file
                // is not retried.
                SetDefault();
            }
        }

        /********************************************************************
          Save
        *********************************************************************/
        public void Save()
        {

            try
            {
                // Overwrites the whole file in the encoding the constructor reads. The order of
                // lines matters: globals must come before the first <TabPage>, and each filer's
                // keys must follow its own <Filer> line.
                using (StreamWriter sw = new StreamWriter(mParent.mConfigFileName, false, Encoding.Default))
                {
                    //---------- 全般
                    sw.WriteLine("WindowPosX:" + WindowPosX.ToString());      //Obsolete
                    sw.WriteLine("WindowPosY:" + WindowPosY.ToString());      //Obsolete
                    sw.WriteLine("WindowW:" + WindowW.ToString());            //Obsolete
                    sw.WriteLine("WindowH:" + WindowH.ToString());            //Obsolete
                    sw.WriteLine("WindowS:" + WindowS.ToString());
                    sw.WriteLine("ConFileDelete:" + swConFileDelete.ToString());
                    sw.WriteLine("ConDirDelete:" + swConDirDelete.ToString());
                    sw.WriteLine("Gomibako:" + swGomibako.ToString());
                    sw.WriteLine("EnableAudio:" + swEnableAudio.ToString());
                    sw.WriteLine("EnableVideo:" + swEnableVideo.ToString());
                    sw.WriteLine("DropFun:" + swDropFun.ToString());
                    sw.WriteLine("MouseDel:" + swMouseDel.ToString());
                    sw.WriteLine("ScrollNum:" + scrollNum.ToString());
                    sw.WriteLine("ConfigRewrite:" + ConfigRewrite.ToString());
                    sw.WriteLine("SlideShowInterval:" + SlideShowInterval.ToString());
                    sw.WriteLine("SlideShowChageEffect:" + SlideShowChageEffect.ToString());
                    for (int i = 0; i < DestDirList.Count; i++)
                    {
                        // Only the first 100 destination folders reach the file; the rest stay in
                        // the list but are lost on the next load.
                        if (i >= 100) break;
                        sw.WriteLine("DestDir:" + DestDirList[i]);
                    }
                    for (int i = 0; i < userBtns.Count; i++)
                    {
                        UserBtn ub = userBtns[i];
                        // A name containing '=' reads back split at that '=': name "a=b" with
                        // command "c" is saved as "a=b=c" and loaded as name "a" and command
                        // "b=c".
                        sw.WriteLine("UserButton:" + ub.Name + "=" + ub.Command);
                    }
                    for (int i = 0; i < userMenus.Count; i++)
                    {
                        UserMenu ub = userMenus[i];
                        sw.WriteLine("UserMenu:" + ub.Name + "=" + ub.Command);
                    }
                    for (int i = 0; i < DefDirs.Count; i++)
                    {
                        sw.WriteLine("DefDir:" + DefDirs[i]);
                    }
                    for (int i = 0; i < Pages.Count; i++)
                    {
                        sw.WriteLine("<TabPage>");
                        // The page layout and its Distance lines are written ahead of the filers,
                        // as one block per page.
                        sw.WriteLine("PageLayoutFormat:" + Pages[i].PageLayoutFormat);

                        for (int j = 0; j < Pages[i].Distance.Count; j++)
                        {
                            // Each splitter position gets its own line and is read back into
                            // Distance in the same order.
                            sw.WriteLine("Distance:" + Pages[i].Distance[j].ToString());
                        }

                        for (int j = 0; j < Pages[i].Filers.Count; j++)
                        {
                            Filer filer = Pages[i].Filers[j];

                            sw.WriteLine("<Filer>");
                            // Writes the filer's current directory, which may be a start-up
                            // override applied while loading.
                            sw.WriteLine("DirName:" + filer.mDirName);
                            sw.WriteLine("LayoutFormat:" + filer.LayoutFormat);
                            sw.WriteLine("Distance1:" + filer.Distance1.ToString());
                            sw.WriteLine("Distance2:" + filer.Distance2.ToString());
                            // The size is written with a decimal point whatever the culture, as a
                            // decimal comma would add a fourth part and shift the fields the reader
                            // splits.
                            sw.WriteLine("DirTreeFont:" + filer.DirTreeFont.Name + "," + filer.DirTreeFont.Size.ToString(CultureInfo.InvariantCulture) + "," + ((int)filer.DirTreeFont.Style).ToString());
                            // The style is written as the integer of the FontStyle flags, so Bold
                            // with Italic is written as 3.
                            sw.WriteLine("FileListFont:" + filer.FileListFont.Name + "," + filer.FileListFont.Size.ToString(CultureInfo.InvariantCulture) + "," + ((int)filer.FileListFont.Style).ToString());
                            sw.WriteLine("ViewFont:" + filer.ViewFont.Name + "," + filer.ViewFont.Size.ToString(CultureInfo.InvariantCulture) + "," + ((int)filer.ViewFont.Style).ToString());
                            // Colors are stored as the signed ARGB integer, which FromArgb turns
                            // back into the same color; opaque black is written as -16777216.
                            sw.WriteLine("DirTreeFColor:" + filer.DirTreeFColor.ToArgb().ToString());
                            sw.WriteLine("FileListFColor:" + filer.FileListFColor.ToArgb().ToString());
                            sw.WriteLine("ViewFColor:" + filer.ViewFColor.ToArgb().ToString());
                            sw.WriteLine("DirTreeBColor:" + filer.DirTreeBColor.ToArgb().ToString());
                            sw.WriteLine("FileListBColor:" + filer.FileListBColor.ToArgb().ToString());
                            sw.WriteLine("ViewBColor:" + filer.ViewBColor.ToArgb().ToString());
                            sw.WriteLine("ImageLabelAncher:" + filer.mImageLabelAncher.ToString());
                            sw.WriteLine("ImageLabelDispMode:" + filer.mImageLabelDispMode.ToString());
                            sw.WriteLine("ImageLabelPosX:" + filer.mImageLabelPosX.ToString());
                            sw.WriteLine("ImageLabelPosY:" + filer.mImageLabelPosY.ToString());
                            // Plain integer settings are written with ToString and read back with
                            // Convert.ToInt32, in the current culture on both sides.
                            sw.WriteLine("DispMode:" + filer.DispMode.ToString());
                            sw.WriteLine("ThumW:" + filer.ThumW.ToString());
                            sw.WriteLine("ThumH:" + filer.ThumH.ToString());
                            sw.WriteLine("ThumPad:" + filer.ThumPad.ToString());
                            sw.WriteLine("NameW:" + filer.NameW.ToString());
                            sw.WriteLine("TypeW:" + filer.TypeW.ToString());
                            sw.WriteLine("SizeW:" + filer.SizeW.ToString());
                            sw.WriteLine("DateW:" + filer.DateW.ToString());
                            sw.WriteLine("ColumType:" + filer.ColumType.ToString());
                            sw.WriteLine("ColumSize:" + filer.ColumSize.ToString());
                            sw.WriteLine("ColumDate:" + filer.ColumDate.ToString());
                            sw.WriteLine("SortType:" + filer.SortType.ToString());
                            sw.WriteLine("SortReverse:" + filer.SortReverse.ToString());
                            sw.WriteLine("ScaleMode:" + filer.ScaleMode.ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failed write is only reported, and the in-memory settings stay as they were.
                MessageBox.Show("Config File Write Error!\n" + e.ToString(), "Config.Save");
            }


        }

        /// <summary>
        /// Leaves global settings and lists as they are and resets only the pages: one page with
        /// layout "0" and one Filer, whose directory is the form's mFilerDir0 when that is
        /// non-empty.
        /// </summary>
        public void SetDefault()
        {
            // Pages parsed before a read error are dropped, so the default page is Pages[0].
            this.Pages.Clear();
            this.Pages.Add(new PageInfo());
            this.Pages[0].PageLayoutFormat = "0";

            Filer filer1 = new Filer(mParent);
            this.Pages[0].Filers.Add(filer1);
            if (mParent.mFilerDir0 != "") filer1.mDirName = mParent.mFilerDir0;
        }

        /// <summary>
        /// Returns the cached cell list for dir, or null when the cache is empty or holds no entry
        /// for that exact path.
        /// </summary>
        public List<Cell> GetList(string dir)
        {
            if (this.Lists.Count <= 0) return null;

            // Each call removes at most one cached directory that no longer exists, then leaves
            // the loop at once, since changing a Dictionary while enumerating it would make the
            // next step of the loop throw.
            foreach (string key in Lists.Keys)
            {
                if (Directory.Exists(key) == false)
                {
                    Lists.Remove(key);    // 消されたら削除
                    break;					// hitが３つ以上だとエラー：Object missing 　念の為
                }
            }

            List<Cell> dirlist;
            // The returned list is the cached object itself, so changes made by the caller show up
            // in later lookups.
            if (this.Lists.TryGetValue(dir, out dirlist))
            {
                return dirlist;
            }
            return null;
        }
    }//End of Class Config
}
