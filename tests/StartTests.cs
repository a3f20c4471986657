/*
 * Checks what a user first meets in the main window: the start layout, with the back panel shown,
 * the lower panel hidden and the save and export items disabled, and the About dialog's title and
 * OK button.
 */
using System.Windows.Forms;
using BelsaNor;
using Xunit;

namespace PelviNia.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensOnTheStartPanelWithSaveAndExportOff()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                Assert.True(Ui.Get<Panel>(form, "panelMainBack").Visible);
                Assert.False(Ui.Get<Panel>(form, "panelMainLower").Visible);
                Assert.False(Ui.Get<ToolStripMenuItem>(form, "sToolStripMenuItem").Enabled);
                Assert.False(Ui.Get<ToolStripMenuItem>(form, "toolStripMenuItemExport").Enabled);
            }
        }

        [Fact]
        public void HelpAboutShowsTheProductTitleAndOkClosesIt()
        {
            using (MainFormCustom form = Ui.NewMainWindow())
            {
                string title = null;
                bool open = true;
                Ui.Click(form, "aboutToolStripMenuItem", about =>
                {
                    title = Ui.Text(about, "lblProductTitleV");
                    Ui.Press(Ui.Get<Button>(about, "btnOk"));
                    // Read right after the press, so false shows the OK button itself hid the
                    // dialog.
                    open = about.Visible;
                });
                Assert.Equal("Obveza for OST to PST Ver 26.0", title);
                Assert.False(open);
            }
        }
    }
}
