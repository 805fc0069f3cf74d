using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

// The program has one UI and one process-wide current folder: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quavaza.Tests
{
    /// <summary>
    /// Starts the program the way its users do, `mono Quavaza.exe args`, inside the test process.
    /// </summary>
    static class App
    {
        // Mono takes Application.StartupPath from the process's first argument, which under the
        // test host is the host's own folder; this points it at Quavaza.exe in the test output,
        // where Lang.txt, icon/ and doc/ are copied.
        [DllImport("__Internal", EntryPoint = "mono_runtime_set_main_args")]
        static extern int SetMainArgs(int argc, string[] argv);

        public static string Dir { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public static string ConfigFile { get { return Path.Combine(Dir, "Config.txt"); } }

        /// <summary>Starts with the given Config.txt text (null: none) and command line.</summary>
        public static FormMain Start(string config, params string[] args)
        {
            string[] argv = new[] { Path.Combine(Dir, "Quavaza.exe") }.Concat(args).ToArray();
            SetMainArgs(argv.Length, argv);
            if (config == null) File.Delete(ConfigFile);
            else File.WriteAllText(ConfigFile, config);
            FormMain f = new FormMain();
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>Exits through the main menu's 終了 with the given ConfigRewrite (2: no save).</summary>
        public static void Exit(FormMain f, int configRewrite = 2)
        {
            f.mConfig.ConfigRewrite = configRewrite;
            f.menuExit_Click(null, EventArgs.Empty);
        }

        /// <summary>Clicks a context-menu item of a control, e.g. Menu(list, "レイアウト", "閉じる").</summary>
        public static void Menu(Control c, params string[] path)
        {
            ToolStripItemCollection items = c.ContextMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
                items = item.DropDownItems;
            }
            item.PerformClick();
        }

        /// <summary>
        /// While the returned timer lives, answers each modal dialog of type T that opens, the way
        /// a user would (with no window manager here, nothing activates it on its own).
        /// </summary>
        public static IDisposable Answer<T>(Action<T> answer) where T : Form
        {
            var answered = new System.Collections.Generic.List<T>();
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (T form in Application.OpenForms.OfType<T>().Where(x => x.Visible && !answered.Contains(x)).ToList())
                {
                    answered.Add(form);
                    answer(form);
                }
            };
            t.Start();
            return t;
        }

        /// <summary>Answers Mono's message box with the button of the given text.</summary>
        public static IDisposable Reply(string button)
        {
            return Answer<Form>(m =>
            {
                if (m.GetType().Name == "MessageBoxForm") m.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            });
        }

        /// <summary>
        /// Shows a dialog modeless and runs what it does once activated; with no window manager
        /// here, nothing activates it.
        /// </summary>
        public static T Activate<T>(T form) where T : Form
        {
            form.Show();
            typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { EventArgs.Empty });
            Application.DoEvents();
            return form;
        }

        /// <summary>The head line of a pane.</summary>
        public static string Head(Filer filer)
        {
            return filer.Controls.OfType<Label>().First().Text;
        }

        public static Filer Filer(FormMain f, int i = 0)
        {
            return f.mConfig.Pages[0].Filers[i];
        }

        // The tests' folders; those of the run before are removed.
        static readonly string Temp = Path.Combine(Path.GetTempPath(), "quavaza-tests");

        static App()
        {
            if (Directory.Exists(Temp)) Directory.Delete(Temp, true);
        }

        /// <summary>A new empty folder under the system's temporary folder.</summary>
        public static string NewDir()
        {
            string d = Path.Combine(Temp, Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>A picture file of the given size and colour, in the format its extension names.</summary>
        public static string Picture(string dir, string name, int w, int h, System.Drawing.Color c)
        {
            string path = Path.Combine(dir, name);
            using (var b = new System.Drawing.Bitmap(w, h))
            {
                using (var g = System.Drawing.Graphics.FromImage(b)) g.Clear(c);
                string ext = Path.GetExtension(name).ToLowerInvariant();
                if (ext == ".webp")
                {
                    using (var ms = new MemoryStream())
                    {
                        b.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        ms.Position = 0;
                        using (var img = SixLabors.ImageSharp.Image.Load(ms))
                            SixLabors.ImageSharp.ImageExtensions.SaveAsWebp(img, path);
                    }
                }
                else
                {
                    var fmt = ext == ".jpg" ? System.Drawing.Imaging.ImageFormat.Jpeg
                        : ext == ".bmp" ? System.Drawing.Imaging.ImageFormat.Bmp
                        : ext == ".gif" ? System.Drawing.Imaging.ImageFormat.Gif
                        : System.Drawing.Imaging.ImageFormat.Png;
                    using (var fs = File.Create(path)) b.Save(fs, fmt);
                }
            }
            return path;
        }
    }
}
