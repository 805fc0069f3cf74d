/*
 * Loads display text from a "name:value" file, loads the icons shown for drives, folders and
 * files, and sorts file extensions into display categories. The constructor parses the text file
 * into two parallel lists that GetValue searches. It then calls SetDefault, which loads the icons
 * from the icon folder beside the program and fills an ImageList whose order ImageNo mirrors.
 * GetFileType is static and needs no instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace Quavaza
{
    public class Lang
    {
        /// <summary>
        /// Parallel lists: LangValue[i] is the text for LangName[i].
        /// </summary>
        List<string> LangName = new List<string>();
        List<string> LangValue = new List<string>();

        public Icon IconFolder;
        public Icon IconFolderOpen;
        public Icon IconMyCom;
        public Icon IconFD;
        public Icon IconHDD;
        public Icon IconCD;
        public Icon IconFile;
        public Icon IconApp;
        public ImageList mImageList;

        public Lang(string fname)
        {
            if (File.Exists(fname) != true)
            {
                MessageBox.Show("Lang File Not Exists!\n", "Lang");
                // With no text file the names come back unchanged, but the icons are still loaded.
                SetDefault();
                return;
            }
            try
            {
                string str = "";
                using (StreamReader sr = new StreamReader(fname, Encoding.Default))
                {
                    // Clearing first keeps only this file's pairs in the lists.
                    LangName.Clear();
                    LangValue.Clear();

                    while ((str = sr.ReadLine()) != null)
                    {
                        str = str.Trim();

                        if (str.Length == 0)        // 0の時
                            continue;
                        if (str[0] == '/')          // コメント
                            continue;

                        int p = str.IndexOf(":");
                        // The name ends at the first colon, so values may contain colons; lines
                        // without a colon, or starting with one, are skipped.
                        if (p < 1) continue;
                        string name = str.Substring(0, p);
                        string val = str.Substring(p + 1);

                        LangName.Add(name);
                        LangValue.Add(val);
                    }
                }//using
            }
            catch (Exception e)
            {
                // Pairs read before the error are kept, and GetValue still answers with them.
                MessageBox.Show("Lang File Read Error!\n" + e.ToString(), "Lang");
            }

            // The icons load whether or not the text file was read in full.
            SetDefault();

        }

        public static string TYPE_DRIVE = "ドライブ";	// ドライブ
        public static string TYPE_FOLDER = "フォルダー";	// フォルダー
        public static string TYPE_PFOLDER = "親フォルダー";	// 親フォルダー
        public static string TYPE_FILE = "ファイル";	// ファイル

        public static string C_TEXT = "テキスト";
        public static string C_HTML = "HTML";
        public static string C_PDF = "pdf";
        public static string C_PROG = "プログラム";
        public static string C_VIDEO = "ビデオ";
        public static string C_AUDIO = "オーディオ";
        public static string C_IMAGE = "イメージ";
        public static string C_ELSE = "その他";

        //---------------------------
        public void SetDefault()
        {
            // Each icon file is loaded from the icon folder under the start-up directory.
            string dir = Application.StartupPath + "\\icon\\";
            IconFolder = new Icon(dir + "folder.ico");
            IconFolderOpen = new Icon(dir + "folderOpen.ico");
            IconMyCom = new Icon(dir + "myCom.ico");
            IconFD = new Icon(dir + "fd.ico");
            IconHDD = new Icon(dir + "hdd.ico");
            IconCD = new Icon(dir + "cd.ico");
            IconFile = new Icon(dir + "file.ico");
            IconApp = new Icon(dir + "Quavaza.ico");

            // The Images.Add order fixes each icon's index in the list, from folder at 0 to file
            // at 6, and ImageNo uses the same numbers.
            mImageList = new ImageList();
            mImageList.Images.Add(IconFolder);
            mImageList.Images.Add(IconFolderOpen);
            mImageList.Images.Add(IconMyCom);
            mImageList.Images.Add(IconFD);
            mImageList.Images.Add(IconHDD);
            mImageList.Images.Add(IconCD);
            mImageList.Images.Add(IconFile);
        }
        /// <summary>
        /// Returns the value of the first entry whose name matches exactly and case-sensitively, or
        /// the name itself when none matches, so a missing entry shows its key.
        /// </summary>
        public string GetValue(string name)
        {
            int p = LangName.IndexOf(name);
            if (p < 0) return name;
            return LangValue[p];
        }
        /// <summary>
        /// Takes an extension without its dot, in any case, as Cell.Extension gives it; the drive
        /// and folder type names pass through unchanged. The checks run in this order: text, HTML,
        /// PDF, image, video, audio, program and, failing all of those, the fallback category.
        /// </summary>
        public static string GetFileType(string uex)
        {
            if ((uex == Lang.TYPE_DRIVE) || (uex == Lang.TYPE_FOLDER)) return uex;
            
            string ex = uex.ToUpper();
            if (false
                || ex == "TXT"
                || ex == "C"
                || ex == "H"
                || ex == "CP"
                || ex == "BAT"
                || ex == "INI"
                || ex == "CS"
                || ex == "JS"
                || ex == "JAVA"
                || ex == "CSV"
                || ex == "BAS"
                || ex == "XML"
                )
            {
                return Lang.C_TEXT;
            }
            if (ex == "HTML"
                || ex == "HTM"
                || ex == "URL"
                )
            {
                return Lang.C_HTML;
            }

            if (ex == "PDF") return Lang.C_PDF;
            //---------------- Image　このやり方、遅いかも
            string sExtensions = "";
            // The image check rebuilds its list on every call from the installed GDI+ decoders,
            // joining their FilenameExtension entries with ';' and splitting them into patterns
            // such as "*.JPG". Input "jpg" becomes "JPG" and matches "*.JPG"; the match is exact,
            // so only upper-case patterns can hit.
            System.Drawing.Imaging.ImageCodecInfo[] info =
                System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();
            foreach (System.Drawing.Imaging.ImageCodecInfo ici in info)
                sExtensions += ici.FilenameExtension + ";";

            // The trailing ';' leaves an empty last pattern, which never equals "*." plus an
            // extension.
            string[] ss = sExtensions.Split(';');

            foreach (string s in ss)
                if ("*." + ex == s)
                {
                    return Lang.C_IMAGE;
                }

            // WEBP is counted as an image even when no installed decoder lists it.
            if (ex == "WEBP")
            {
                return Lang.C_IMAGE;
            }
            //--------------------------
            if (false
                || ex == "AVI"
                || ex == "MPG"
                || ex == "MPEG"
                || ex == "WMV"
                || ex == "MP4"
                )
            {
                return Lang.C_VIDEO;
            }
            if (false
                || ex == "WAV"
                || ex == "MID"
                || ex == "MIDI"
                || ex == "MP3"
                || ex == "WMA"
                )
            {
                return Lang.C_AUDIO;
            }
            if (false
                || ex == "EXE"
                || ex == "DLL"
                )
            {
                return Lang.C_PROG;
            }

            return Lang.C_ELSE;
        }

    }//End of Class Lang
    /// <summary>
    /// Indices into Lang.mImageList; FOLDER through FILE follow the order in which Lang.SetDefault
    /// adds the icons.
    /// </summary>
    public static class ImageNo
    {
        public static int FOLDER = 0;
        public static int FOLDEROPEN = 1;
        public static int MYCOM = 2;
        public static int FD = 3;
        public static int HDD = 4;
        public static int CD = 5;
        public static int FILE = 6;
        public static int APP = 7;

    }
}
