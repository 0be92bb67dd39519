using System.Windows.Forms;
using BelriMex.UI;
using Xunit;

namespace DaldeLix.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowHasItsMenusAndADisabledPlaybackBar()
        {
            using (frmPlayer player = new frmPlayer(null))
            {
                Application.DoEvents();
                MenuStrip menu = Ui.Field<MenuStrip>(player, "menuStrip1");
                Assert.Equal("BelriMex Media Player", player.Text);
                Assert.Equal(new[] { "File", "Options", "Help" }, new[] { menu.Items[0].Text, menu.Items[1].Text, menu.Items[2].Text });
                PlaybackWrapper wrapper = Ui.Field<PlaybackWrapper>(player, "m_player");
                Assert.False(wrapper.m_controls._transportBar.Enabled);
                Assert.False(wrapper.m_controls.m_sbVideo.Enabled);
                Assert.False(Ui.Field<ToolStripMenuItem>(player, "saveToolStripMenuItem").Enabled);
            }
        }
    }
}
