using System;
using System.Windows.Forms;

namespace Quavaza
{
    // SKELETON: to be written (issue 6)
    public class FormFilter : Form
    {
        public TextBox FileName = new TextBox(), FileSizeMini = new TextBox(), FileSizeMax = new TextBox(), FileDateMini = new TextBox(), FileDateMax = new TextBox();
        public System.Text.RegularExpressions.Regex RegexName;
        public long SizeMini, SizeMax;
        public DateTime DateMini, DateMax;
        public FormFilter(Filer f) { }
    }
}
