using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BraveTro.Tests
{
    public class MainTests
    {
        [Fact]
        public void MainWindowStartsWithItsMenu()
        {
            using (Main main = new Main())
            {
                main.Show();
                Application.DoEvents();
                Assert.True(main.Visible);
                string[] items = main.MainMenuStrip.Items.Cast<ToolStripItem>().Select(item => item.Text).ToArray();
                Assert.Equal(new[] { "打开芯片文件", "Option Byte", "User Option", "版本信息", "固件升级" }, items);
                main.Close();
            }
        }
    }
}
