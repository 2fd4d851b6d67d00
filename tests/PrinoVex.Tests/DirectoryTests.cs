/*
 * Exercises PrinoVex's directory lookups against a directory held as text in
 * Sandbox.DirectoryFile, through the import screen's styling of mailbox names, the domain
 * browser's host list and the creation of mailbox users. Tests that need the directory run inside
 * a Sandbox; those that test its absence delete the file first and expect an alert and a flag
 * rather than an exception. Alerts are collected by an AlertWatcher and awaited with Ui.WaitFor,
 * and the screen's handlers are reached by name through Ui.Call and Ui.Click.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;
using PrinoVex.ImportMigration;
using Xunit;

namespace PrinoVex.Tests
{
    public class DirectoryTests
    {
        private static readonly string Archive = Path.Combine(Sandbox.PstFolder, "Archive.pst");

        /// <summary>
        /// A row never styled has a null Font, so this throws there, which is why the test without
        /// a directory checks Font for null directly.
        /// </summary>
        private static FontStyle RowStyle(ImportToMailBoxUsrCntrl screen, int row)
        {
            return Ui.Grid(screen).Rows[row].DefaultCellStyle.Font.Style;
        }

        [Fact]
        public void MailboxName_IsUnderlinedForAMailboxUser_StruckOutOtherwise()
        {
            using (new Sandbox())
            {
                MainForm mainForm;
                ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
                using (mainForm)
                using (AlertWatcher watcher = new AlertWatcher())
                {
                    Ui.Call(screen, "addPstFileInDataGridView", Archive);
                    // Entered in upper case while the directory holds sAMAccountName tdoe, so the
                    // lookup has to match whatever the case.
                    Ui.EnterMailbox(screen, 0, "TDOE");
                    Assert.Equal(FontStyle.Underline, RowStyle(screen, 0));
                    Ui.EnterMailbox(screen, 0, "tnomail");
                    Assert.Equal(FontStyle.Strikeout, RowStyle(screen, 0));
                    Ui.EnterMailbox(screen, 0, "nobody*");
                    Assert.Equal(FontStyle.Strikeout, RowStyle(screen, 0));
                    // Only tnomail is expected to alert; the name with '*' is struck out with no
                    // message of its own.
                    Ui.WaitFor(() => watcher.Snapshot().Length == 1);
                    Assert.Equal("User tnomail does not have mailbox.", watcher.Snapshot()[0]);
                }
            }
        }

        [Fact]
        public void MailboxName_WithoutTheDirectory_AlertsAndKeepsTheRowAsItWas()
        {
            MainForm mainForm;
            ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
            using (mainForm)
            using (AlertWatcher watcher = new AlertWatcher())
            {
                File.Delete(Sandbox.DirectoryFile);
                Ui.Call(screen, "addPstFileInDataGridView", Archive);
                Ui.EnterMailbox(screen, 0, "tdoe");
                // A failed lookup neither underlines nor strikes out the row: it keeps no font at
                // all.
                Assert.Null(Ui.Grid(screen).Rows[0].DefaultCellStyle.Font);
                Ui.WaitFor(() => watcher.Snapshot().Length == 1);
                Assert.Equal("Unable to connect Active Directory, The specified domain either does not exist or could not be contacted.", watcher.Snapshot()[0]);
            }
        }

        [Fact]
        public void DomainBrowser_ListsTheDirectorysComputers()
        {
            using (new Sandbox())
            {
                ArrayList hosts = new DomainBrowser().GetHostNames();
                // The hosts come back in this order, as plain strings.
                Assert.Equal(new object[] { "TPC1", "TPC2", "TPC3" }, hosts.ToArray());
                Assert.False(ObjectHolder.isDomainCouldNotBeContacted);
            }
        }

        [Fact]
        public void DomainBrowser_WithoutTheDirectory_AlertsAndMarksTheDomainUnreachable()
        {
            File.Delete(Sandbox.DirectoryFile);
            using (AlertWatcher watcher = new AlertWatcher())
            {
                Assert.Empty(new DomainBrowser().GetHostNames());
                Assert.True(ObjectHolder.isDomainCouldNotBeContacted);
                // A directory that cannot be reached also leaves obj_isCopyDone set, not just the
                // unreachable flag.
                Assert.True(ObjectHolder.obj_isCopyDone);
                Assert.Single(watcher.Snapshot());
            }
            // The flag is static on ObjectHolder, so it is cleared here to keep it from leaking
            // into tests that run after this one.
            ObjectHolder.isDomainCouldNotBeContacted = false;
        }

        [Fact]
        public void CreateUser_IsRefusedInTheDemo_AndTheDirectoryStaysAsItWas()
        {
            using (new Sandbox())
            {
                MainForm mainForm;
                ImportToMailBoxUsrCntrl screen = Ui.OpenImportScreen(out mainForm);
                using (mainForm)
                using (AlertWatcher watcher = new AlertWatcher())
                {
                    Ui.Call(screen, "addPstFileInDataGridView", Archive);
                    Ui.EnterMailbox(screen, 0, "jnew");
                    Ui.Click(screen, "btnCreateUser_Click");
                    Ui.WaitFor(() => watcher.Snapshot().Length == 1);
                    Assert.Equal("Please purchase full version to import the MS Outlook PST file(s) to Exchange mailbox(s).", watcher.Snapshot()[0]);
                    // The directory text must match the sandbox's original exactly, so the refused
                    // creation wrote nothing at all.
                    Assert.Equal(Sandbox.Directory, File.ReadAllText(Sandbox.DirectoryFile));
                }
            }
        }

        [Fact]
        public void CreateActiveDirUser_AddsTheMailboxUserToTheDirectory_OnlyWhenNotThere()
        {
            using (new Sandbox())
            using (StatusReport report = new StatusReport((int)enumStatus.importPst))
            {
                ExchangeInfoClass info = new ExchangeInfoClass();
                info.m_strServerName = "test.com";
                info.m_strDomainName = "test.com";
                info.m_strMailStoreName = "Mailbox Store";
                info.m_strHomeMDBPath = "CN=Mailbox Store,CN=TEXCH1";
                info.m_strHomeMTAPath = "CN=Microsoft MTA,CN=TEXCH1";
                info.m_strExchHomeServerName = "/o=Test/cn=Servers/cn=TEXCH1";
                new ExportToExchangeMailBox(report).createActiveDirUser(info, Archive, "jnew");
                // tdoe is already in the directory, so this call must add nothing, which the
                // single sAMAccountName match below checks.
                new ExportToExchangeMailBox(report).createActiveDirUser(info, Archive, "tdoe");
                // A child domain, whose name has three labels.
                File.AppendAllText(Sandbox.DirectoryFile, "\ndn: DC=eu,DC=test,DC=com\nobjectClass: domain\n\ndn: CN=Users,DC=eu,DC=test,DC=com\nobjectClass: container\n");
                info.m_strDomainName = "eu.test.com";
                // With the three-label domain the DN gets three DC parts and the principal name
                // the full domain, as the assertions for jeu show.
                new ExportToExchangeMailBox(report).createActiveDirUser(info, Archive, "jeu");

                // After all three calls the report's flag is left at createUser.
                Assert.Equal((int)enumStatus.createUser, report.flag_StatusReport);
                string directory = File.ReadAllText(Sandbox.DirectoryFile);
                Assert.Contains("dn: cn=jnew,CN=Users,DC=test,DC=com\nobjectClass: user\nsAMAccountName: jnew\nhomeMTA: CN=Microsoft MTA,CN=TEXCH1\n", directory);
                // A normal account, disabled until it is given a password; never one that needs none.
                Assert.Contains("userPrincipalName: jnew@test.com\nmsExchHomeServerName: /o=Test/cn=Servers/cn=TEXCH1\nuserAccountControl: 514\n", directory);
                Assert.Contains("dn: cn=jeu,CN=Users,DC=eu,DC=test,DC=com\n", directory);
                Assert.Contains("userPrincipalName: jeu@eu.test.com\n", directory);
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(directory, "sAMAccountName: tdoe"));
            }
        }
    }
}
