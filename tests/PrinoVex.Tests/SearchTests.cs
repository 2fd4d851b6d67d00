/*
 * Drives the network search that the import screen opens as a modal window. The steps are: pick
 * computers, search a path, step on to the page of UNC paths, optionally share denied files, then
 * click Done. The Search click blocks the test thread until that window closes, so a separate
 * driver thread finds the window and performs each step on its UI thread through Invoke. What each
 * page showed is collected in an UncPage, and afterwards the tests check which paths reached the
 * import grid and which alerts came.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;
using PrinoVex.ImportMigration;
using Xunit;

namespace PrinoVex.Tests
{
    public class SearchTests
    {
        /// <summary>What the UNC page showed: path and whether its picture is the access one, per row.</summary>
        private class UncPage
        {
            /// <summary>
            /// Result rows of the first page, each "host|path", sorted.
            /// </summary>
            internal string[] Found;
            /// <summary>
            /// Rows of the UNC page, each as built by Row, sorted.
            /// </summary>
            internal string[] Rows;
            /// <summary>
            /// The paths the UNC page offers for import, sorted.
            /// </summary>
            internal string[] Reachable;
        }

        private static T OnUi<T>(Control control, Func<T> call)
        {
            // Invoke runs the call on the control's UI thread, waits, and returns the result as
            // object, hence the cast.
            return (T)control.Invoke(call);
        }

        private static string Row(DataGridViewRow row)
        {
            // Column 3 holds a status picture. Its top-left pixel counts as access when greener
            // than red, otherwise as denied, giving e.g.
            // "Archive.pst|TPC1|\\TPC1\C$\Mail\Archive.pst|access".
            Color status = ((Bitmap)row.Cells[3].Value).GetPixel(0, 0);
            return row.Cells[0].Value + "|" + row.Cells[1].Value + "|" + row.Cells[2].Value + "|" + (status.G > status.R ? "access" : "denied");
        }

        /// <summary>
        /// Search Network from the import screen: picks the hosts, searches, goes Next, runs
        /// between (on the UNC page), then clicks Done. Returns when the search window has closed.
        /// </summary>
        private static UncPage SearchNetwork(ImportToMailBoxUsrCntrl screen, string[] hosts, string path, Action<SearchUNCcntrl> between)
        {
            UncPage page = new UncPage();
            Exception failure = null;
            Thread driver = new Thread(() =>
            {
                try
                {
                    PrinoVex_Search search = null;
                    // Polls until the search window exists, has a handle and is shown. Enumerating
                    // OpenForms while another thread opens or closes a form throws
                    // InvalidOperationException, so that case just retries.
                    while (search == null || !search.IsHandleCreated || !search.Visible)
                    {
                        Thread.Sleep(50);
                        try { search = Application.OpenForms.OfType<PrinoVex_Search>().FirstOrDefault(); }
                        catch (InvalidOperationException) { }
                    }
                    SearchUsrCntrl first = search.m_objUserCntrl;
                    OnUi(search, () =>
                    {
                        CheckedListBox list = Ui.Field<CheckedListBox>(first, "chklstHosts");
                        foreach (string host in hosts)
                            list.SetItemChecked(list.Items.IndexOf(host), true);
                        first.txtPath.Text = path;
                        Ui.Click(first, "btnSearch_Click");
                        return 0;
                    });
                    // Next turns enabled once the search has ended, so it marks when the results
                    // can be read.
                    while (!OnUi(search, () => Ui.Field<Button>(first, "btnNext").Enabled))
                        Thread.Sleep(50);
                    page.Found = OnUi(search, () => Ui.Field<DataGridView>(first, "dgvwResults").Rows.Cast<DataGridViewRow>()
                        .Select(r => r.Cells[1].Value + "|" + r.Cells[3].Value).OrderBy(r => r).ToArray());
                    // Next replaces the panel's content with the UNC page, which is then taken as
                    // the panel's first control.
                    SearchUNCcntrl unc = OnUi(search, () => { Ui.Click(first, "btnNext_Click"); return (SearchUNCcntrl)search.MainPanelSrch.Controls[0]; });
                    // The between step runs on the UI thread before the rows are read, so a click
                    // there, such as Share, is reflected in them.
                    OnUi(search, () => { between(unc); return 0; });
                    page.Rows = OnUi(search, () => unc.dataGridView1.Rows.Cast<DataGridViewRow>().Select(Row).OrderBy(r => r).ToArray());
                    page.Reachable = OnUi(search, () => unc.Arrayfiles().Cast<string>().OrderBy(r => r).ToArray());
                    // This handler is the Done button: it hands the reachable paths to the import
                    // grid and closes the search window, which releases the click on the test
                    // thread.
                    OnUi(search, () => { Ui.Click(unc, "btnNext_Click_1"); return 0; });
                }
                catch (Exception ex) { failure = ex; }
            });
            driver.Start();
            // Blocks until the search window closes, driven meanwhile by the thread above.
            Ui.Click(screen, "btnSearch_Click");
            driver.Join();
            // An exception on the driver thread would otherwise go unseen, so it is kept and
            // asserted here.
            Assert.Null(failure);
            // The "please wait" dialog has closed on its own thread.
            Ui.WaitFor(() => !Application.OpenForms.OfType<Processing>().Any());
            return page;
        }

        [Fact]
        public void Search_ListsTheFilesOfAnsweringComputers_WarnsOfSilentOnes_AndDoneHandsTheReachablePathsToTheImportGrid()
        {
            using (new Sandbox())
            {
                MainForm mainForm;
                ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
                using (mainForm)
                using (AlertWatcher watcher = new AlertWatcher())
                {
                    // TPC2 is in the directory but has no folder in the Sandbox, so it does not
                    // answer and only TPC1's files are found.
                    UncPage page = SearchNetwork(screen, new[] { "TPC1", "TPC2" }, @"C:\", unc => { });
                    Assert.Equal(new[] { @"TPC1|C:\Mail\Archive.pst", @"TPC1|C:\Mail\Locked.pst" }, page.Found);
                    // The local C:\Mail paths become paths through the C$ share, which the Sandbox
                    // links for TPC1, so both rows show access.
                    Assert.Equal(new[] { @"Archive.pst|TPC1|\\TPC1\C$\Mail\Archive.pst|access", @"Locked.pst|TPC1|\\TPC1\C$\Mail\Locked.pst|access" }, page.Rows);
                    Assert.Equal(new[] { @"\\TPC1\C$\Mail\Archive.pst", @"\\TPC1\C$\Mail\Locked.pst" }, page.Reachable);

                    // The demo takes the first file only.
                    DataGridView grid = Ui.Grid(screen);
                    Assert.Equal(1, grid.Rows.Count);
                    Assert.Equal(@"\\TPC1\C$\Mail\Archive.pst", grid[0, 0].Value);
                    Assert.Equal("<Enter Mailbox Name>", grid[1, 0].Value);
                    // The firewall warning names the computer that did not answer; the demo alert
                    // follows for the second path handed on.
                    Ui.WaitFor(() => watcher.Snapshot().Length == 2);
                    Assert.Equal(new[] { "Firewall enabled on machine(s) TPC2.", "Demo version allows only 1 PST file to import." }, watcher.Snapshot());
                }
            }
        }

        [Fact]
        public void Search_ShowsTheFilesOfAComputerWhoseDriveShareIsOff_AsDenied_AndLeavesThemOut()
        {
            using (new Sandbox())
            {
                // A file of 2 GB.
                Sandbox.Run("truncate", "-s 2G /TPC3/C/Mail/Big.pst");
                MainForm mainForm;
                ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
                using (mainForm)
                using (new AlertWatcher())
                {
                    // TPC3 has its files but no C$ link, so every row is denied, the 2 GB file
                    // included, and nothing reaches the grid.
                    UncPage page = SearchNetwork(screen, new[] { "TPC3" }, @"C:\Mail", unc => { });
                    Assert.Equal(new[] { @"Archive.pst|TPC3|\\TPC3\C$\Mail\Archive.pst|denied", @"Big.pst|TPC3|\\TPC3\C$\Mail\Big.pst|denied",
                        @"Locked.pst|TPC3|\\TPC3\C$\Mail\Locked.pst|denied" }, page.Rows);
                    Assert.Empty(page.Reachable);
                    Assert.Equal(0, Ui.Grid(screen).Rows.Count);
                }
            }
        }

        [Fact]
        public void Share_OpensDeniedFilesThroughANewHiddenShare_WhosePathsDoneHandsOnForImport()
        {
            using (new Sandbox())
            {
                MainForm mainForm;
                ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
                using (mainForm)
                using (AlertWatcher watcher = new AlertWatcher())
                {
                    // The Share click creates a new directory on TPC3 whose name ends in
                    // "_FendeVo$", and the files become reachable under it.
                    UncPage page = SearchNetwork(screen, new[] { "TPC3" }, @"C:\Mail\", unc => Ui.Click(unc, "btnShare_Click_1"));
                    // Single fails if the click made no such directory, or more than one.
                    string share = Directory.GetFileSystemEntries("/TPC3").Select(Path.GetFileName).Single(n => n.EndsWith("_FendeVo$"));
                    Assert.True(File.Exists("/TPC3/" + share + "/Archive.pst"));
                    string archive = @"\\TPC3\" + share + @"\Archive.pst";
                    string locked = @"\\TPC3\" + share + @"\Locked.pst";
                    Assert.Equal(new[] { "Archive.pst|TPC3|" + archive + "|access", "Locked.pst|TPC3|" + locked + "|access" }, page.Rows);
                    Assert.Equal(new[] { archive, locked }, page.Reachable);
                    // The screen keeps, per host, the share it created, stored with a trailing
                    // backslash.
                    Assert.Equal(share + @"\", Ui.Field<Hashtable>(screen, "m_hsShareDel")["TPC3"]);

                    DataGridView grid = Ui.Grid(screen);
                    Assert.Equal(archive, grid[0, 0].Value);
                    Ui.EnterMailbox(screen, 0, "tdoe");
                    Ui.Click(screen, "btn_Import_Click");
                    // Importing through the new share gives the same counts as importing
                    // Archive.pst directly.
                    Assert.Equal(new[] { "Archive_tdoe|17|2|1|1|2|1" }, watcher.ReportRows);
                }
            }
        }
    }
}
