using System;
using System.Windows.Forms;

namespace Quavaza
{
    // SKELETON: to be written (issue 5)
    public class DirTree : TreeView
    {
        public DirTree(Filer filer, Lang lang) { }
        public void SetCurrent(string path) { }
    }
}
