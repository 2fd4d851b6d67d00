/*
 * Drives the import screen's list of PST files through its private click, drop and cell handlers,
 * called by reflection on a shown main window. Each test opens the screen the way a user would. An
 * AlertWatcher records and closes every alert and feeds queued paths to the file picker, so the
 * tests can assert alert texts in the order they came. The rules checked are the demo limit of one
 * file, the refusal of repeats, the mailbox placeholder and the checks Import makes before it
 * starts.
 */
using System.IO;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;
using PrinoVex.ImportMigration;
using Xunit;

namespace PrinoVex.Tests
{
    public class ImportScreenTests
    {
        /// <summary>
        /// Both files lie in the PST folder beside the test binaries, so the add and drop tests
        /// need no Sandbox to reach them.
        /// </summary>
        private static readonly string Archive = Path.Combine(Sandbox.PstFolder, "Archive.pst");
        private static readonly string Locked = Path.Combine(Sandbox.PstFolder, "Locked.pst");

        [Fact]
        public void AddFiles_AddsThePickedPst_RefusesASecondFileInTheDemo_AndARepeat()
        {
            MainForm mainForm;
            ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
            using (mainForm)
            using (AlertWatcher watcher = new AlertWatcher())
            {
                DataGridView grid = Ui.Grid(screen);
                // Queued before the click so the watcher has a path ready when the open dialog
                // appears. The screen then adds one row, with the path in column 0 and the
                // placeholder in column 1.
                watcher.FilesToPick.Enqueue(Archive);
                Ui.Click(screen, "btnAddPST_Click");
                Assert.Equal(Archive, grid[0, 0].Value);
                Assert.Equal("<Enter Mailbox Name>", grid[1, 0].Value);
                Assert.True(Ui.Field<Button>(screen, "btnRemove").Enabled);

                // A second, different file is refused by the demo limit, so the grid keeps its one
                // row.
                watcher.FilesToPick.Enqueue(Locked);
                Ui.Click(screen, "btnAddPST_Click");
                Assert.Equal(1, grid.Rows.Count);

                // Remove with no row selected removes nothing but starts the demo count anew.
                grid.ClearSelection();
                Ui.Click(screen, "btnRemove_Click");
                // This third add is refused as a repeat rather than by the demo limit, which is
                // what shows that the count restarted.
                watcher.FilesToPick.Enqueue(Archive);
                Ui.Click(screen, "btnAddPST_Click");
                Assert.Equal(1, grid.Rows.Count);
                // Alerts are recorded on the watcher thread and closed through posted calls, so
                // the test pumps messages until both are in before comparing them.
                Ui.WaitFor(() => watcher.Snapshot().Length == 2);
                Assert.Equal(new[] { "Demo version allows only 1 PST file to import.", "Current MS Outlook PST file is already added in the list." }, watcher.Snapshot());
            }
        }

        [Fact]
        public void Remove_TakesTheSelectedRowOut_DisablesItselfWhenTheGridIsEmpty_AndTheDemoTakesAFileAgain()
        {
            MainForm mainForm;
            ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
            using (mainForm)
            using (AlertWatcher watcher = new AlertWatcher())
            {
                DataGridView grid = Ui.Grid(screen);
                watcher.FilesToPick.Enqueue(Archive);
                Ui.Click(screen, "btnAddPST_Click");
                // Remove takes only selected rows.
                grid.Rows[0].Selected = true;
                Ui.Click(screen, "btnRemove_Click");
                Assert.Equal(0, grid.Rows.Count);
                Assert.False(Ui.Field<Button>(screen, "btnRemove").Enabled);

                // With the grid empty the demo accepts a new file, and no alert is raised.
                watcher.FilesToPick.Enqueue(Locked);
                Ui.Click(screen, "btnAddPST_Click");
                Assert.Equal(Locked, grid[0, 0].Value);
                Assert.Empty(watcher.Snapshot());
            }
        }

        [Fact]
        public void DroppingAPst_OnTheList_AddsIt_AndRefusesARepeat()
        {
            MainForm mainForm;
            ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
            using (mainForm)
            using (AlertWatcher watcher = new AlertWatcher())
            {
                DataGridView grid = Ui.Grid(screen);
                Assert.True(grid.AllowDrop);
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { Archive });
                DragEventArgs enter = new DragEventArgs(data, 0, 10, 10, DragDropEffects.All, DragDropEffects.None);
                // OnDragEnter is protected, so it is reached through reflection; it raises the
                // DragEnter handler, which sets Effect to All for file-drop data.
                Ui.Call(grid, "OnDragEnter", enter);
                Assert.Equal(DragDropEffects.All, enter.Effect);
                // The same data is dropped twice: the first drop adds a row, and the second is
                // refused with the drop path's own wording, which differs from the Add button's.
                Ui.Call(grid, "OnDragDrop", new DragEventArgs(data, 0, 10, 10, DragDropEffects.All, DragDropEffects.All));
                Ui.Call(grid, "OnDragDrop", new DragEventArgs(data, 0, 10, 10, DragDropEffects.All, DragDropEffects.All));
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal(Archive, grid[0, 0].Value);
                Ui.WaitFor(() => watcher.Snapshot().Length == 1);
                Assert.Equal("PST file named \"" + Archive + "\" is already present in the list.", watcher.Snapshot()[0]);
            }
        }

        [Fact]
        public void ClickingTheMailboxCell_ClearsThePlaceholderOnly()
        {
            MainForm mainForm;
            ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
            using (mainForm)
            {
                DataGridView grid = Ui.Grid(screen);
                // The row is added straight through the grid method, so no file dialog is
                // involved.
                Ui.Call(screen, "addPstFileInDataGridView", Archive);
                // Each click is preceded by making that cell current, as a real click would. A
                // click in the PST column leaves the placeholder, and a click in the mailbox
                // column empties it.
                grid.CurrentCell = grid[0, 0];
                Ui.Call(screen, "dgViewForPSTColl_CellContentClick", grid, new DataGridViewCellEventArgs(0, 0));
                Assert.Equal("<Enter Mailbox Name>", grid[1, 0].Value);
                grid.CurrentCell = grid[1, 0];
                Ui.Call(screen, "dgViewForPSTColl_CellContentClick", grid, new DataGridViewCellEventArgs(1, 0));
                Assert.Equal("", grid[1, 0].Value);
            }
        }

        [Fact]
        public void Import_WithNoRows_NoMailboxName_OrNoValidatedRow_AlertsAndKeepsTheScreenOpen()
        {
            using (new Sandbox())
            {
                MainForm mainForm;
                ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
                using (mainForm)
                using (AlertWatcher watcher = new AlertWatcher())
                {
                    // With Remove Duplicates checked, each refused Import closes its duplicate report again.
                    Ui.Field<CheckBox>(screen, "chk_RmvDuplicate").Checked = true;
                    // Three refusals come in turn. The first has no rows at all, the second a row
                    // still showing the placeholder. The third has a mailbox name the directory
                    // file does not hold, so no row is validated and the first alert repeats.
                    Ui.Click(screen, "btn_Import_Click");
                    Ui.Call(screen, "addPstFileInDataGridView", Archive);
                    Ui.Click(screen, "btn_Import_Click");
                    Ui.EnterMailbox(screen, 0, "nobody");
                    Ui.Click(screen, "btn_Import_Click");
                    Ui.WaitFor(() => watcher.Snapshot().Length == 3);
                    Assert.Equal(new[] {
                        "Please select one or more MS Outlook PST file(s) to import.",
                        "Please enter the mailbox names in the table corresponding to each PST name.",
                        "Please select one or more MS Outlook PST file(s) to import." }, watcher.Snapshot());
                    // Refused imports leave the main window open, unlike a finished import.
                    Assert.False(mainForm.IsDisposed);
                }
            }
            // The duplicate report is written beside the program, outside the Sandbox, so it is
            // deleted here.
            File.Delete(Path.Combine(Application.StartupPath, "Duplicate Report.csv"));
        }

        [Fact]
        public void Cancel_ClosesTheProgram()
        {
            MainForm mainForm;
            ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
            // Cancel disposes the main window, which is why there is no using block for it.
            Ui.Click(screen, "btn_Cancel_Click");
            Assert.True(mainForm.IsDisposed);
        }
    }
}
