/*
 * Tests the picture view of a pane: previewing and opening from the file list, the slide show,
 * printing, saving, the numbered image filters, full screen, middle-click delete and the
 * two-picture name-clash dialog. Show moves the list's cursor to a file and enters it, and
 * getImage reads back what the view holds. A timer's OnTick or a picture box's OnMouseDown is
 * called by reflection in place of real input. Where another process must act, WaitFor polls for
 * up to 30 seconds while pumping messages.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Quavaza.Tests
{
    /// <summary>The viewer: preview, open, slide show, print, save, filters, full screen, delete.</summary>
    public class ViewTests
    {
        /// <summary>
        /// ListFind puts the cursor on the file and ListEnter shows it in the view; with open true
        /// the file is opened, which starts a non-picture with the system.
        /// </summary>
        static View Show(FormMain f, string file, bool open = false)
        {
            FileList fl = App.Filer(f).mFileList;
            fl.ListFind(file);
            fl.ListEnter(open);
            return App.Filer(f).mView;
        }

        static int Argb(View v)
        {
            // One pixel is enough, since each picture checked this way is a single colour.
            return ((Bitmap)v.getImage()).GetPixel(1, 1).ToArgb();
        }

        static void Protected(object o, string method, EventArgs e)
        {
            // The exact argument type picks the method: MouseEventArgs finds
            // OnMouseDown(MouseEventArgs), and plain EventArgs finds the timer's OnTick.
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { e.GetType() }, null).Invoke(o, new object[] { e });
        }

        static bool WaitFor(Func<bool> done)
        {
            // At most 300 × 100 ms = 30 s; DoEvents keeps the UI's timers and messages running,
            // and the last done() reports the state after the final wait.
            for (int i = 0; i < 300 && !done(); i++) { Application.DoEvents(); Thread.Sleep(100); }
            return done();
        }

        [Fact]
        public void SelectedPicturesShowWithTheSettingsThatComeBackAfterARestart()
        {
            string d = App.NewDir();
            string[] pics = { "a.png", "b.jpg", "c.bmp", "d.gif", "e.webp" };
            // One 30 × 20 picture per format App.Picture can write; e.webp goes through
            // ImageSharp.
            foreach (string p in pics) App.Picture(d, p, 30, 20, Color.Blue);
            File.WriteAllText(Path.Combine(d, "f.txt"), "text");
            FormMain f = App.Start(null, "f0=" + d);
            foreach (string p in pics)
            {
                View v = Show(f, Path.Combine(d, p));
                // Each format decodes to the same 30 × 20 size.
                Assert.Equal(new Size(30, 20), v.getImage().Size);
            }
            View w = App.Filer(f).mView;
            App.Menu(w, "表示モード", "原寸表示（スクロール）");
            App.Menu(w, "ラベル表示", "詳細");
            App.Menu(w, "ラベル位置", "右下");
            Label label = w.Controls.OfType<Label>().Single();
            Assert.Equal(PictureBoxSizeMode.AutoSize, w.pictureBox1.SizeMode);
            // The label's detail text begins with the last picture shown, e.webp, and its size.
            Assert.StartsWith("e.webp\n30 x 20\n", label.Text);
            // 右下 places the label against the right edge.
            Assert.Equal(w.ClientSize.Width, label.Right);
            App.Filer(f).ViewBColor = Color.Yellow;
            App.Exit(f, 1);

            FormMain g = App.Start(File.ReadAllText(App.ConfigFile), "f0=" + d);
            View v2 = Show(g, Path.Combine(d, "a.png"));
            Assert.Equal(PictureBoxSizeMode.AutoSize, v2.pictureBox1.SizeMode);
            Assert.Equal(Color.Yellow.ToArgb(), v2.BackColor.ToArgb());
            // After the restart the label sits against the bottom edge, so 右下 was saved.
            Assert.Equal(v2.ClientSize.Height, v2.Controls.OfType<Label>().Single().Bottom);
            Show(g, Path.Combine(d, "f.txt"));
            // A text file shows no picture in the view.
            Assert.Null(v2.getImage());
            App.Exit(g);
        }

        [Fact]
        public void OpeningAFileThatIsNoPictureStartsItWithTheSystem()
        {
            // Mono starts an executable file itself where it has no program to open it with.
            string d = App.NewDir();
            string mark = Path.Combine(d, "started");
            string script = Path.Combine(d, "run.sh");
            File.WriteAllText(script, "#!/bin/sh\ntouch '" + mark + "'\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            FormMain f = App.Start(null, "f0=" + d);
            Show(f, script);
            // Preview only: half a second for any start to happen, and then the mark must not
            // exist yet.
            Thread.Sleep(500);
            Assert.False(File.Exists(mark));
            Show(f, script, true);
            // Opening starts the script, which touches the mark file.
            Assert.True(WaitFor(() => File.Exists(mark)));
            App.Exit(f);
        }

        [Fact]
        public void SlideShowStepsWithEachEffectAndStopsFromItsMenuAndOnExit()
        {
            string d = App.NewDir();
            Color[] colors = { Color.Red, Color.Lime, Color.Blue };
            for (int i = 0; i < 3; i++) App.Picture(d, "p" + i + ".png", 40, 30, colors[i]);
            FormMain f = App.Start(null, "f0=" + d);
            // SlideShowInterval 2 becomes a timer interval of 2000 ms.
            f.mConfig.SlideShowInterval = 2;
            View v = Show(f, Path.Combine(d, "p0.png"));
            App.Menu(v, "スライドショー");
            Assert.True(v.timer1.Enabled && v.menuSlideShow.Checked);
            Assert.Equal(2000, v.timer1.Interval);

            // p1, p2, then back to the top (the parent entry shows nothing), p0, p1
            int?[] expected = { colors[1].ToArgb(), colors[2].ToArgb(), null, colors[0].ToArgb(), colors[1].ToArgb() };
            for (int effect = 0; effect <= 4; effect++)
            {
                f.mConfig.SlideShowChageEffect = effect;
                // Each call steps once without waiting, with a different effect from 0 to 4: from
                // p0 through p1 and p2 to the top entry, which shows nothing, then on to p0 and
                // p1.
                Protected(v.timer1, "OnTick", EventArgs.Empty);
                Assert.Equal(expected[effect], v.getImage() == null ? (int?)null : Argb(v));
            }
            App.Menu(v, "スライドショー");
            Assert.False(v.timer1.Enabled || v.menuSlideShow.Checked);
            // Started once more, so that App.Exit is what must stop it.
            App.Menu(v, "スライドショー");
            App.Exit(f);
            Assert.False(v.timer1.Enabled);
        }

        [Fact]
        public void PrintPreviewsThenWritesThePictureToThePrinter()
        {
            string d = App.NewDir();
            string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            // New .pdf files in $HOME/PDF are taken as the printer's output; the list taken before
            // printing tells the new file apart.
            Func<string[]> list = () => Directory.Exists(pdfs) ? Directory.GetFiles(pdfs, "*.pdf") : new string[0];
            string[] before = list();
            string file = App.Picture(d, "print.png", 60, 40, Color.Green);
            FormMain f = App.Start(null, "f0=" + d);
            Show(f, file);
            FormPrint p = new FormPrint(App.Filer(f));
            App.Activate(p);
            p.Controls.OfType<Button>().Single(b => b.Text == f.mLang.GetValue("ButtonPrintPreview")).PerformClick();
            Application.DoEvents();     // paints the preview
            ((Button)p.AcceptButton).PerformClick();
            p.Close();
            Assert.True(WaitFor(() => list().Length > before.Length));
            // Half a second more so the file is complete; "/Image" in it shows the picture was
            // embedded.
            Thread.Sleep(500);
            Assert.Contains("/Image", File.ReadAllText(list().Except(before).Single()));
            App.Exit(f);
        }

        [Fact]
        public void SaveWritesTheShownPictureAsPngJpegAndWebp()
        {
            string d = App.NewDir();
            string file = App.Picture(d, "s.bmp", 20, 10, Color.Red);
            FormMain f = App.Start(null, "f0=" + d);
            View v = Show(f, file);
            // Filter 5 with no arguments reverses the red picture, so cyan is expected in the
            // saved PNG: 255, 0, 0 becomes 0, 255, 255.
            Assert.Null(v.ImageFilter(5, new string[0]));    // reversed: the picture that is saved
            foreach (string format in new[] { ": PNG", ": JPEG", ": webp" })
            {
                FormSaveImage s = new FormSaveImage(v);
                App.Activate(s);
                // The encoder list is told apart by TabIndex 2; its items end with the format
                // name.
                ListBox encoders = s.Controls.OfType<ListBox>().Single(b => b.TabIndex == 2);
                encoders.SelectedIndex = encoders.Items.Cast<string>().ToList().FindIndex(t => t.EndsWith(format));
                App.Activate(s);    // back from another window: the format chosen stays
                Assert.EndsWith(format, (string)encoders.SelectedItem);
                ((Button)s.AcceptButton).PerformClick();
                s.Close();
            }
            // Each save lands beside s.bmp as s.png, s.jpeg and s.webp.
            using (Bitmap png = new Bitmap(Path.Combine(d, "s.png")))
                Assert.Equal(Color.Cyan.ToArgb(), png.GetPixel(1, 1).ToArgb());
            Assert.True(File.Exists(Path.Combine(d, "s.jpeg")));
            using (var webp = SixLabors.ImageSharp.Image.Load(Path.Combine(d, "s.webp")))
                Assert.Equal(20, webp.Width);
            App.Exit(f);
        }

        [Fact]
        public void EveryFilterChangesTheShownPictureAndANonNumberChangesNothing()
        {
            string d = App.NewDir();
            string file = Path.Combine(d, "g.png");
            using (Bitmap b = new Bitmap(16, 16))
            {
                for (int x = 0; x < 16; x++)
                    for (int y = 0; y < 16; y++) b.SetPixel(x, y, Color.FromArgb(x * 16, y * 16, 200 - x * y / 2));
                b.Save(file, ImageFormat.Png);
            }
            string e = Path.Combine(d, "e.png");    // left column black, the rest white
            using (Bitmap b = new Bitmap(4, 4))
            {
                for (int x = 0; x < 4; x++)
                    for (int y = 0; y < 4; y++) b.SetPixel(x, y, x == 0 ? Color.Black : Color.White);
                b.Save(e, ImageFormat.Png);
            }
            FormMain f = App.Start(null, "f0=" + d);
            // One argument list per filter number from 0 to 11; each filter must change the
            // picture.
            string[][] args = { new string[0], new[] { "1" }, new[] { "127" }, new string[0], new[] { "5" },
                new string[0], new[] { "0", "0" }, new[] { "2", "1" }, new[] { "4" }, new[] { "8" }, new[] { "32" }, new[] { "2" } };
            for (int no = 0; no < args.Length; no++)
            {
                // Shown afresh each time, so every filter starts from the original picture.
                View v = Show(f, file);
                string before = Pixels(v.getImage());
                Assert.Null(v.ImageFilter(no, args[no]));
                Assert.NotEqual(before, Pixels(v.getImage()));
            }
            // Y only: after YUV 変換 3 the two filters change Y, in blue, and leave U and V
            foreach (int no in new[] { 6, 7 })
            {
                View v = Show(f, file);
                v.ImageFilter(1, new[] { "3" });
                Image yuv = v.getImage();
                Assert.Null(v.ImageFilter(no, new[] { "1", "1" }));
                // The mask 0xFFFF00 keeps the red and green bytes of each ARGB value, and 0xFF
                // keeps the blue byte.
                Assert.Equal(Pixels(yuv, 0xFFFF00), Pixels(v.getImage(), 0xFFFF00));
                Assert.NotEqual(Pixels(yuv, 0xFF), Pixels(v.getImage(), 0xFF));
            }
            // the right column's neighbours are all white: the row below's left pixel is none of them
            foreach (var (no, a, c) in new[] { (6, new[] { "0", "0" }, Color.White), (7, new[] { "2", "0" }, Color.Black), (8, new[] { "2" }, Color.Black) })
            {
                View v = Show(f, e);
                v.ImageFilter(no, a);
                // Only rows 1 and 2 of column 3 are checked, whose neighbours inside the picture
                // are all white.
                for (int y = 1; y < 3; y++) Assert.Equal(c.ToArgb(), ((Bitmap)v.getImage()).GetPixel(3, y).ToArgb());
            }
            View w = App.Filer(f).mView;
            Image shown = w.getImage();
            // A non-number, and 0 for filter 9, each return a non-null result and leave the shown
            // picture object as it was.
            Assert.NotNull(w.ImageFilter(10, new[] { "x" }));
            Assert.NotNull(w.ImageFilter(9, new[] { "0" }));
            Assert.Same(shown, w.getImage());
            App.Exit(f);
        }

        /// <summary>
        /// Width, height and every pixel's ARGB ANDed with mask, column by column; the default -1
        /// keeps all bits.
        /// </summary>
        static string Pixels(Image im, int mask = -1)
        {
            Bitmap b = (Bitmap)im;
            string s = b.Width + "x" + b.Height;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++) s += "," + (b.GetPixel(x, y).ToArgb() & mask);
            return s;
        }

        [Fact]
        public void FullScreenTogglesAndTheMainWindowRefusesToCloseMeanwhile()
        {
            FormMain f = App.Start(null, "f0=" + App.NewDir());
            App.Menu(App.Filer(f).mView, "全画面表示");
            Assert.Equal(FormBorderStyle.None, f.FormBorderStyle);
            // While the view is full screen, closing the main window is refused and the window
            // stays undisposed.
            f.Close();
            Application.DoEvents();
            Assert.False(f.IsDisposed);
            App.Menu(App.Filer(f).mView, "全画面表示");
            Assert.Equal(FormBorderStyle.Sizable, f.FormBorderStyle);
            App.Exit(f);
        }

        [Fact]
        public void MiddleClickDeletesTheShownFileOnlyWithTheOption()
        {
            string d = App.NewDir();
            string file = App.Picture(d, "del.png", 10, 10, Color.Red);
            FormMain f = App.Start(null, "f0=" + d);
            View v = Show(f, file);
            f.mConfig.swGomibako = false;
            // A middle click without swMouseDel, then a left click with it: the file stays both
            // times.
            Protected(v.pictureBox1, "OnMouseDown", new MouseEventArgs(MouseButtons.Middle, 1, 5, 5, 0));
            Assert.True(File.Exists(file));
            f.mConfig.swMouseDel = true;
            Protected(v.pictureBox1, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.True(File.Exists(file));
            // The confirmation (FormFileDelete, modal) is answered with its 実行 button.
            using (App.Answer<FormFileDelete>(d => ((Button)d.AcceptButton).PerformClick()))
                Protected(v.pictureBox1, "OnMouseDown", new MouseEventArgs(MouseButtons.Middle, 1, 5, 5, 0));
            Assert.False(File.Exists(file));
            App.Exit(f);
        }

        [Fact]
        public void NameClashDialogShowsBothPictures()
        {
            string d = App.NewDir();
            // Two picture paths, one of them webp; the dialog shows each in its own View.
            FormMoveMode m = new FormMoveMode(App.Picture(d, "x.png", 8, 8, Color.Red), App.Picture(d, "y.webp", 8, 8, Color.Blue));
            App.Activate(m);
            Assert.All(m.Controls.OfType<View>(), v => Assert.NotNull(v.getImage()));
            Assert.Equal(2, m.Controls.OfType<View>().Count());
            m.Close();
        }
    }
}
