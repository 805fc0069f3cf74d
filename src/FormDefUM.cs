using System;
using System.Windows.Forms;

namespace Quavaza
{
    // SKELETON: to be written (issue 6)
    public class FormDefUM : Form
    {
        public FormDefUM(Config conf) { }
    }
}
