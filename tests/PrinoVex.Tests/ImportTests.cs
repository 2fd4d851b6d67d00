/*
 * Runs whole imports from the import screen into a Sandbox mailbox file and checks three results:
 * the alerts, the rows of the status report, and the items that land in each mailbox folder. The
 * Import helper fills the grid, sets Remove Duplicates, clicks Import and returns the AlertWatcher
 * once it has stopped, so its Snapshot and ReportRows are final. A report row reads as PST name
 * joined to the mailbox, then counts of mails, contacts, calendar items, journal entries, tasks
 * and notes, or Error in every column when the PST or the server fails.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PrinoVex.ExportImportMigration;
using PrinoVex.ImportMigration;
using Xunit;

namespace PrinoVex.Tests
{
    public class ImportTests
    {
        private static string Pst(string name)
        {
            return Path.Combine(Sandbox.PstFolder, name);
        }

        /// <summary>Runs Import from the screen with the given PSTs named for one mailbox; returns when the report is closed.</summary>
        private static AlertWatcher Import(string mailbox, bool removeDuplicates, params string[] pstFiles)
        {
            MainForm mainForm;
            ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
            // Created before the click so it is already watching when the status report and alerts
            // appear.
            AlertWatcher watcher = new AlertWatcher();
            using (mainForm)
            {
                for (int i = 0; i < pstFiles.Length; i++)
                {
                    // Rows go in through the grid method rather than the Add button, so several
                    // PSTs can be listed at once.
                    Ui.Call(screen, "addPstFileInDataGridView", pstFiles[i]);
                    Ui.EnterMailbox(screen, i, mailbox);
                }
                Ui.Field<CheckBox>(screen, "chk_RmvDuplicate").Checked = removeDuplicates;
                Ui.Click(screen, "btn_Import_Click");
                // A finished import closes the main window, so by this point the report has been
                // read and closed.
                Assert.True(mainForm.IsDisposed);
            }
            // Stopping the watcher joins its thread, after which nothing more is added to its
            // messages or rows.
            watcher.Dispose();
            return watcher;
        }

        private static XElement MailboxFolder(string path)
        {
            // Walks the mailbox XML one backslash-separated name at a time. For "Inbox\Projects"
            // it takes the root's Inbox folder, then that folder's Projects folder. Single throws
            // when a name is missing or repeated at a level.
            XElement folder = XDocument.Load(Sandbox.MailboxFile).Root;
            foreach (string name in path.Split('\\'))
                folder = folder.Elements("folder").Single(f => (string)f.Attribute("name") == name);
            return folder;
        }

        [Fact]
        public void Import_CopiesThePstIntoTheUsersMailbox_AtMost15ItemsAFolder_AndReportsTheCounts()
        {
            using (new Sandbox())
            {
                AlertWatcher watcher = Import("tdoe", false, Pst("Archive.pst"));
                Assert.Equal(new[] { "Demo version will import only 15 items per folder.",
                    "MS Outlook PST file(s) imported into the Exchange Server successfully." }, watcher.Snapshot());
                // The 17 mails are the 15 kept in Inbox, where the demo cap applied, plus one each
                // in Inbox\Projects and Sent Items. Contacts 2, calendar 1, journal 1, tasks 2 and
                // notes 1 match the folder checks below.
                Assert.Equal(new[] { "Archive_tdoe|17|2|1|1|2|1" }, watcher.ReportRows);

                Assert.Equal(15, MailboxFolder("Inbox").Elements("item").Count());
                Assert.Equal("Weekly report 1", (string)MailboxFolder("Inbox").Element("item").Attribute("Subject"));
                Assert.Equal("true", (string)MailboxFolder("Inbox").Element("item").Attribute("Sent"));
                Assert.Single(MailboxFolder(@"Inbox\Projects").Elements("item"));
                Assert.Single(MailboxFolder("Sent Items").Elements("item"));
                Assert.Equal(new[] { "Anna Smith", "Bob Stone" }, MailboxFolder("Contacts").Elements("item").Select(i => (string)i.Attribute("FullName")));
                Assert.Equal("IPM.Appointment", (string)MailboxFolder("Calendar").Element("item").Attribute("class"));
                Assert.Equal("Phone call", (string)MailboxFolder("Journal").Element("item").Attribute("Type"));
                Assert.Equal(2, MailboxFolder("Tasks").Elements("item").Count());
                Assert.Single(MailboxFolder("Notes").Elements("item"));
            }
        }

        [Fact]
        public void Import_OfAPasswordProtectedAndACorruptPst_NamesEachInItsAlert_AndReportsErrorRows()
        {
            using (new Sandbox())
            {
                // Each PST gets its own alert naming the file, and one summary alert follows.
                AlertWatcher watcher = Import("tdoe", false, Pst("Locked.pst"), Pst("Broken.pst"));
                Assert.Contains("Could not logon to Broken.pst, it is a corrupt PST.", watcher.Snapshot());
                Assert.Contains("Could not logon to Locked.pst, it is a password protected PST.", watcher.Snapshot());
                Assert.Contains("Unable to import the following MS Outlook PST file(s) in the Exchange Server.", watcher.Snapshot());
                // Rows are sorted because the order in which the two PSTs finish is not asserted.
                Assert.Equal(new[] { "Broken_tdoe|Error|Error|Error|Error|Error|Error", "Locked_tdoe|Error|Error|Error|Error|Error|Error" },
                    watcher.ReportRows.OrderBy(r => r));
            }
        }

        [Fact]
        public void Import_ForAUserWhoseServerDoesNotAnswer_EndsInAnErrorRow()
        {
            using (new Sandbox())
            {
                // Removing the server's folder leaves the user's mail server unreachable, so every
                // count of the row turns to Error.
                Sandbox.Run("rm", "-rf /TEXCH1");
                AlertWatcher watcher = Import("tdoe", false, Pst("Archive.pst"));
                Assert.Equal(new[] { "Archive_tdoe|Error|Error|Error|Error|Error|Error" }, watcher.ReportRows);
                Assert.Contains("Unable to import the following MS Outlook PST file(s) in the Exchange Server.", watcher.Snapshot());
            }
        }

        /// <summary>A second PST for tdoe: a mail already imported from Archive.pst, a new mail, and a distribution list before a new contact.</summary>
        private const string ExtraPst = @"<pst name=""Extra"">
  <folder name=""Inbox"" type=""mail"">
    <item class=""IPM.Note"" Subject=""Weekly report 1"" SenderEmailAddress=""boss@corp.com"" To=""jdoe@corp.com"" ReceivedTime=""2011-05-01T09:30:00"" Body=""Report number 1."" />
    <item class=""IPM.Note"" Subject=""Holiday plan"" SenderEmailAddress=""hr@corp.com"" To=""jdoe@corp.com"" ReceivedTime=""2011-07-01T08:00:00"" Body=""See the plan."" />
  </folder>
  <folder name=""Contacts"" type=""contact"">
    <item class=""IPM.DistList"" Subject=""Team"" />
    <item class=""IPM.Contact"" FullName=""Carla Diaz"" Email1Address=""carla@example.com"" FileAs=""Diaz, Carla"" />
  </folder>
</pst>";

        [Fact]
        public void Import_WithRemoveDuplicates_CopiesOnlyItemsNotYetInTheMailbox_AndWritesTheDuplicateReport()
        {
            // The duplicate report goes beside the program rather than into the Sandbox, so it is
            // cleared before and after the test.
            string report = Path.Combine(Application.StartupPath, "Duplicate Report.csv");
            File.Delete(report);
            using (new Sandbox())
            {
                Assert.Equal(new[] { "Archive_tdoe|20|2|1|1|2|1" }, Import("tdoe", true, Pst("Archive.pst")).ReportRows);
                // Written inside a host folder of the Sandbox, so the Sandbox's Dispose removes it
                // again.
                File.WriteAllText("/TPC1/C/Mail/Extra.pst", ExtraPst);
                // The second run finds every Archive item already in the mailbox, so Archive's row
                // is all zeros. From Extra only the Holiday plan mail and the one new contact are
                // copied, and the distribution list is counted in no column.
                Assert.Equal(new[] { "Archive_tdoe|0|0|0|0|0|0", "Extra_tdoe|1|1|0|0|0|0" },
                    Import("tdoe", true, Pst("Archive.pst"), "/TPC1/C/Mail/Extra.pst").ReportRows.OrderBy(r => r));
                // Holiday plan is the one mail the second run adds to Inbox, and it is appended
                // after the existing items.
                Assert.Equal(19, MailboxFolder("Inbox").Elements("item").Count());
                Assert.Equal("Holiday plan", (string)MailboxFolder("Inbox").Elements("item").Last().Attribute("Subject"));
                // The distribution list does not appear among the contacts; only the new contact
                // is appended.
                Assert.Equal(new[] { "Anna Smith", "Bob Stone", "Carla Diaz" }, MailboxFolder("Contacts").Elements("item").Select(i => (string)i.Attribute("FullName")));
                // Tasks and notes keep the first run's contents, since the second run brought none
                // new.
                Assert.Equal(2, MailboxFolder("Tasks").Elements("item").Count());
                Assert.Equal("Parking level 3", (string)MailboxFolder("Notes").Elements("item").Single().Attribute("Subject"));
                string[] lines = File.ReadAllLines(report);
                // Skipped items are listed as folder path, subject and sender below a header line.
                Assert.Equal("FolderPath,Subject,SenderEmailAddress", lines[0]);
                Assert.Contains(@"\Inbox,Weekly report 17,boss@corp.com", lines);
                Assert.Contains(@"\Inbox\Projects,Kick-off,pm@corp.com", lines);
                // Weekly report 1 is skipped twice in the second run, once as an Archive item and
                // once as Extra's copy, so it has two lines.
                Assert.Equal(2, lines.Count(l => l == @"\Inbox,Weekly report 1,boss@corp.com"));
            }
            File.Delete(report);
        }

        [Fact]
        public void SaveReport_WritesTheCompletedRowsToTheChosenCsvFile()
        {
            string csv = Path.Combine(Path.GetTempPath(), "prinovex-report-test.csv");
            File.Delete(csv);
            // The report is built and shown on its own, with no import behind it; the status kind
            // passed is the import one.
            using (StatusReport report = new StatusReport((int)enumStatus.importPst))
            using (AlertWatcher watcher = new AlertWatcher())
            {
                report.Show();
                report.grdvwComplete.Rows.Add("Archive_tdoe", "17", "2", "1", "1", "2", "1");
                // The save dialog takes this queued path through the watcher.
                watcher.FilesToPick.Enqueue(csv);
                Ui.Click(report, "btnSaveReport_Click");
                // The CSV holds a header with the six count columns, then each completed row with
                // its cells joined by commas.
                Assert.Equal(new[] { "PST Name_Mailbox,Mails,Contacts,Calendar,Journal,Tasks,Notes", "Archive_tdoe,17,2,1,1,2,1" }, File.ReadAllLines(csv));
            }
            File.Delete(csv);
        }
    }
}
