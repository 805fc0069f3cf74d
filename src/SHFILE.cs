/*
 * Wraps the Shell32 SHFileOperation call for deleting a single path. Delete fills the one reused
 * SHFILEOPSTRUCT on every call, sets the owner window, the delete function and undo plus
 * no-confirmation flags, and passes the struct by reference. It returns the API's int result,
 * which is zero on success.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;


namespace Quavaza
{
    //ゴミ箱移動用
    internal class SHFILE
    {
        public enum FOFunc : uint
        {
            FO_MOVE = 0x0001,
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003,
            FO_RENAME = 0x0004
        }


        /// <summary>
        /// The ushort base type matches the 16-bit flags field of the native structure, which keeps
        /// the layout of the marshaled struct correct.
        /// </summary>
        public enum FOFlags : ushort
        {
            FOF_MULTIDESTFILES = 0x0001,
            FOF_CONFIRMMOUSE = 0x0002,
            FOF_SILENT = 0x0004,	//進捗ダイアログボックスを表示しない
            FOF_RENAMEONCOLLISION = 0x0008,	//衝突時は自動名前変更
            FOF_NOCONFIRMATION = 0x0010,	//「すべてはい/いいえ」で応答
            FOF_WANTMAPPINGHANDLE = 0x0020,
            FOF_ALLOWUNDO = 0x0040,
            FOF_FILESONLY = 0x0080,
            FOF_SIMPLEPROGRESS = 0x0100,
            FOF_NOCONFIRMMKDIR = 0x0200,
            FOF_NOERRORUI = 0x0400,	//エラーユーザーインターフェイスを表示しない
            FOF_NOCOPYSECURITYATTRIBS = 0x0800,
            FOF_NORECURSION = 0x1000,
            FOF_NO_CONNECTED_ELEMENTS = 0x2000,
            FOF_WANTNUKEWARNING = 0x4000,
            FOF_NORECURSEREPARSE = 0x8000,
        }


        /// <summary>
        /// It is passed by reference to native code, so the field order and types must match the
        /// Shell32 structure.
        /// </summary>
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public FOFunc wFunc;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pFrom; //配列に対応していないため、\0\0で連結する
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pTo;
            public FOFlags fFlags;
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszProgressTitle;
        }

        [DllImport("Shell32.dll",
        CharSet = CharSet.Unicode)]
        private static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

        private SHFILEOPSTRUCT mSH;

        public SHFILE()
        {
            mSH = new SHFILEOPSTRUCT();
        }

        public int Delete(Form f, string name)
        {
            mSH.hwnd = f.Handle;
            mSH.wFunc = SHFILE.FOFunc.FO_DELETE;
            // The shell reads pFrom as a list of null-terminated paths ended by an empty one, so
            // these nulls close a one-path list.
            mSH.pFrom = name + "\0\0";
            mSH.pTo = null;
            // ALLOWUNDO sends the entry to the Recycle Bin where it can, and NOCONFIRMATION
            // removes the shell's own prompt, since the calling dialog has already asked.
            mSH.fFlags = FOFlags.FOF_ALLOWUNDO | FOFlags.FOF_NOCONFIRMATION;
            mSH.fAnyOperationsAborted = false; //エラー状態の受け取り
            mSH.hNameMappings = System.IntPtr.Zero;
            mSH.lpszProgressTitle = "Quavaza";
            return SHFileOperation(ref mSH);
        }

    }
}
