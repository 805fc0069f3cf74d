using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quavaza
{
    // SKELETON: to be written (issue 4)
    public class View : System.Windows.Forms.UserControl
    {
        public string mFileName = "";
        public PictureBox pictureBox1 = new PictureBox();
        public ToolStripMenuItem menuSlideShow = new ToolStripMenuItem();
        public Timer timer1 = new Timer();
        Filer mFiler;

        public View() { }
        public View(Filer f) { mFiler = f; }

        public Image getImage() { return pictureBox1.Image; }

        public void LoadFile(string fileName, bool sw) { mFileName = fileName; }
    }
}
