using System.IO;
using Xunit;
namespace Quavaza.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Start()
        {
            string d = App.NewDir();
            App.Picture(d, "a.png", 10, 10, System.Drawing.Color.Red);
            FormMain f = App.Start(null, "f0=" + d);
            Assert.Equal(d, App.Filer(f).mDirName);
            Assert.Equal(2, App.Filer(f).mFileList.mList.Count);
            App.Exit(f);
        }
    }
}
