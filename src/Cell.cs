/*
 * Holds one entry of a file list (drive, parent folder, folder or file) with its display fields,
 * loads that entry as an image, and sorts lists of entries. The DirectoryInfo and FileInfo
 * constructors fill Name, FullName and TypeCode, and for files also size and write time. Extension
 * derives an upper-case suffix from FullName, and Read uses it to choose between icon and bitmap
 * decoding. The four comparers order cells by name, Type text, Length or LastWriteTime, and each
 * falls back to the case-insensitive name order on a tie.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Quavaza
{
    public class Cell
    {
        public enum TYPE
        {
            DRIVE	    // ドライブ
            , PFOLDER	// 親フォルダー
            , FOLDER	// フォルダー
            , FILE	    // ファイル
        };

        /// <summary>
        /// サムネイル
        /// </summary>
        public System.Drawing.Image Thum = null;
        /// <summary>
        /// 名前<para></para>
        /// 親フォルダーの場合は空文字
        /// </summary>
        public string Name = "";
        /// <summary>
        /// Full path of the entry; Extension and Read both work from it, so a cell built from a
        /// name alone has an empty path here.
        /// </summary>
        public string FullName = "";
        /// <summary>
        /// タイプ
        /// </summary>
        public string Type = "";
        /// <summary>
        /// タイプ コード
        /// </summary>
        public TYPE TypeCode = TYPE.FILE;
        /// <summary>
        /// サイズ（バイト数）
        /// </summary>
        public long Length = 0;
	/// <summary>
        /// 圧縮サイズ（バイト数）
        /// </summary>
        public long Length2 = 0;
        /// <summary>
        /// 更新日時
        /// </summary>
        public DateTime LastWriteTime = new DateTime(0);
        public string Desc = "";

        /// <summary>
        /// 親フォルダ
        /// </summary>
        /// <param name="name"></param>
        public Cell(string name)
        {
            // Only Name is set; every other field keeps its initializer.
            this.Name = name;
        }

        //------------------------------ダイレクトリ
        public Cell(DirectoryInfo di)
        {
            // Folder cells keep Length 0 and the zero-tick LastWriteTime, so under SizeKey and
            // DateKey they sort among the smallest and oldest values, ties going by name.
            this.Name = di.Name;
            this.TypeCode = TYPE.FOLDER;
            this.FullName = di.FullName;
        }
        //------------------------------ファイル
        public Cell(FileInfo fi)
        {
            this.Name = fi.Name;
            this.TypeCode = TYPE.FILE;
            this.FullName = fi.FullName;
            this.Length = fi.Length;
            this.LastWriteTime = fi.LastWriteTime;
        }
        //-------------------------------------------
        public string Extension
        {
            get
            {
                // Cells that are not files always yield an empty string.
                if (this.TypeCode != TYPE.FILE) return "";
                string s = System.IO.Path.GetExtension(this.FullName);
                // A name with no dot, or one ending in a dot, gives an empty result; otherwise the
                // leading dot is dropped and the rest upper-cased, so "a.tar.gz" gives "GZ".
                if (s == "") return s;
                return s.Substring(1).ToUpper();
            }
        }
        /// <summary>
        /// Returns a newly decoded Image of the file at FullName without storing it in Thum, or
        /// null after reporting the error in a message box.
        /// </summary>
        public System.Drawing.Image Read()
        {
            System.Drawing.Image image = null;
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(FullName);
                System.IO.FileStream fs = fi.OpenRead();
                byte[] bs;
                // The length is cast to int, so a file over int.MaxValue bytes fails the cast or
                // the read and lands in the catch below, with the file closed.
                using (System.IO.BinaryReader br =
                    new System.IO.BinaryReader(fs))
                    bs = br.ReadBytes((int)fi.Length);

                // The whole file is copied into memory, and its FileStream is closed by the using
                // above before decoding, so the returned image does not hold the file open. The
                // MemoryStream is left open because a Bitmap built from a stream needs that stream
                // for as long as the image lives.
                System.IO.MemoryStream ms =
                    new System.IO.MemoryStream(bs);
                // Icons are decoded with Icon and converted to a bitmap, and the Icon is then
                // disposed; every other extension, including an empty one, goes to the Bitmap
                // constructor, which throws on data it cannot decode.
                if (this.Extension == "ICO")
                    using (System.Drawing.Icon ic = new System.Drawing.Icon(ms)) image = ic.ToBitmap();
                else
                    image = new System.Drawing.Bitmap(ms);
            }
            catch (Exception e)
            {
                MessageBox.Show("Image Read Error\n" + e.ToString(), "Quavaza Error");
                return null;
            }
            return image;
        }

    }//end of class Cell

    //------------------------------ソートキー（同じ値は名前順）
    public class NameKey : IComparer<Cell>
    {
        /// <summary>
        /// Case-insensitive, culture-aware name order; the other three keys also use it to break
        /// ties.
        /// </summary>
        public int Compare(Cell x, Cell y)
        {
            return string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
        }
    }
    public class TypeKey : IComparer<Cell>
    {
        public int Compare(Cell x, Cell y)
        {
            // Compares the Type text, not TypeCode, so cells whose Type is empty sort together
            // ahead of the rest and then by name.
            int r = string.Compare(x.Type, y.Type, StringComparison.CurrentCultureIgnoreCase);
            if (r == 0) r = new NameKey().Compare(x, y);
            return r;
        }
    }
    public class SizeKey : IComparer<Cell>
    {
        public int Compare(Cell x, Cell y)
        {
            // Compares byte counts as longs, so files over 2 GB order correctly; equal sizes fall
            // back to name order.
            int r = x.Length.CompareTo(y.Length);
            if (r == 0) r = new NameKey().Compare(x, y);
            return r;
        }
    }
    public class DateKey : IComparer<Cell>
    {
        public int Compare(Cell x, Cell y)
        {
            // Equal write times, including the zero value that non-file cells keep, fall back to
            // name order.
            int r = x.LastWriteTime.CompareTo(y.LastWriteTime);
            if (r == 0) r = new NameKey().Compare(x, y);
            return r;
        }
    }
}
