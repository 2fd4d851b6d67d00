/*
 * Checks the program's starting state: the import screen as first reached through the options
 * screen in demo, navigation back and forth through the toolbar, and the default look of
 * SysButton.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;
using PrinoVex.ImportMigration;
using SysFramework.Tools.SysButton;
using Xunit;

namespace PrinoVex.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_OpensOptionsScreen_WhoseOptionOpensTheImportScreenInDemo()
        {
            MainForm mainForm;
            ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
            using (mainForm)
            {
                // In demo the Add Folder button starts disabled, and Remove stays disabled until a
                // first row is added.
                Assert.Equal("Step 1: Add PST File(s)\r\n", Ui.Field<Label>(screen, "label2").Text);
                Assert.False(Ui.Field<Button>(screen, "btnAddFolder").Enabled);
                Assert.False(Ui.Field<Button>(screen, "btnRemove").Enabled);
                Assert.True(Ui.Field<Button>(screen, "btnSearch").Visible);

                Ui.Click(mainForm, "homeToolStripButton_Click");
                // Single shows that the panel swaps its screen instead of stacking a new one on
                // top.
                Assert.IsType<MigrationOptionUsrControl>(Assert.Single(mainForm.mainPanel.Controls.Cast<Control>()));
                Ui.Click(mainForm, "toolStrpMigrationBtn_Click");
                Assert.IsType<ImportToMailBoxUsrCntrl>(Assert.Single(mainForm.mainPanel.Controls.Cast<Control>()));
            }
        }

        [Fact]
        public void SysButton_StartsWhiteFlatPopupBlack()
        {
            using (SysButton button = new SysButton())
            {
                Assert.Equal(Color.White, button.BackColor);
                Assert.Equal(FlatStyle.Popup, button.FlatStyle);
                Assert.Equal(Color.Black, button.ForeColor);
            }
        }
    }
}
