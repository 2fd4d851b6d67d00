/*
 * Shared support for the tests. Sandbox lays out the directory file and the host and server
 * folders the program reaches. AlertWatcher answers the program's modal windows from a background
 * thread. Ui calls private handlers and reads private fields by reflection. The sandbox paths sit
 * at fixed places at the file system root, and Application.OpenForms and the ObjectHolder flags
 * are process-wide, so the assembly attribute below runs every test one after another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PrinoVex.ExportImportMigration;
using PrinoVex.ImportMigration;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrinoVex.Tests
{
    /// <summary>
    /// The test directory and the stand-in computers: TPC1 (PSTs under C:\Mail, C$ shared),
    /// TPC2 (in the directory, not answering), TPC3 (PSTs under C:\Mail, C$ off) and the Exchange
    /// server TEXCH1 that holds tdoe's mailbox.
    /// </summary>
    internal sealed class Sandbox : IDisposable
    {
        /// <summary>
        /// LDIF text written to DirectoryFile. It holds one user with mail attributes and TEXCH1 as
        /// home server, one user with no mail attributes, and the computers TPC1, TPC2 and TPC3.
        /// </summary>
        internal const string Directory = @"dn: DC=test,DC=com
objectClass: domain
name: test

dn: CN=Users,DC=test,DC=com
objectClass: container

dn: CN=Tom Doe,CN=Users,DC=test,DC=com
objectClass: user
objectCategory: person
sAMAccountName: tdoe
mail: tdoe@test.com
mailNickname: tdoe
legacyExchangeDN: /o=Test/ou=Exchange/cn=Recipients/cn=tdoe
msExchHomeServerName: /o=Test/ou=Exchange/cn=Configuration/cn=Servers/cn=TEXCH1

dn: CN=Nora Mail,CN=Users,DC=test,DC=com
objectClass: user
objectCategory: person
sAMAccountName: tnomail

dn: CN=TPC1,DC=test,DC=com
objectClass: computer

dn: CN=TPC2,DC=test,DC=com
objectClass: computer

dn: CN=TPC3,DC=test,DC=com
objectClass: computer
";
        internal static readonly string DirectoryFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test-directory.ldif");
        internal static readonly string PstFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pst");
        /// <summary>
        /// The mailbox the imports write into. It lies under /TEXCH1, so removing that folder takes
        /// it away together with the server.
        /// </summary>
        internal const string MailboxFile = "/TEXCH1/tdoe.pst";

        internal Sandbox()
        {
            // Whatever a previous test left is removed first, so each Sandbox starts from the same
            // state.
            Dispose();
            File.WriteAllText(DirectoryFile, Directory);
            System.IO.Directory.CreateDirectory("/TEXCH1");
            // TPC2 gets no folder at all; only TPC1 and TPC3 receive the two PSTs.
            foreach (string host in new[] { "/TPC1", "/TPC3" })
            {
                System.IO.Directory.CreateDirectory(host + "/C/Mail");
                File.Copy(Path.Combine(PstFolder, "Archive.pst"), host + "/C/Mail/Archive.pst");
                File.Copy(Path.Combine(PstFolder, "Locked.pst"), host + "/C/Mail/Locked.pst");
            }
            // Only TPC1 gets the C$ link to its drive folder, which is what makes TPC1's files
            // reachable and TPC3's denied.
            Run("ln", "-s /TPC1/C /TPC1/C$");
            // These static flags would otherwise carry over from a previous test in the same
            // process.
            ObjectHolder.isDoneClickOfSearchUNCcntrlForm = false;
            ObjectHolder.isDomainCouldNotBeContacted = false;
        }

        internal static void Run(string command, string arguments)
        {
            // Starts the command directly, without a shell, and waits for it to end, so its files
            // exist or are gone before the next step.
            using (Process process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false }))
                process.WaitForExit();
        }

        public void Dispose()
        {
            // Removes the host folders, the server folder and the directory file, whichever of
            // them exist.
            Run("rm", "-rf /TPC1 /TPC2 /TPC3 /TEXCH1 " + DirectoryFile);
        }
    }

    /// <summary>
    /// Answers the program's modal windows from another thread: records and closes each alert,
    /// and fills a file dialog with the next queued path (cancels it when none is queued).
    /// </summary>
    internal sealed class AlertWatcher : IDisposable
    {
        /// <summary>
        /// Alert texts in the order seen; locked because the watcher thread adds while the test
        /// thread takes snapshots.
        /// </summary>
        internal readonly List<string> Messages = new List<string>();
        /// <summary>
        /// One path is dequeued per file dialog, in order; a dialog that finds the queue empty is
        /// cancelled.
        /// </summary>
        internal readonly Queue<string> FilesToPick = new Queue<string>();
        /// <summary>The completed rows of the last status report closed, cells joined by "|".</summary>
        internal volatile string[] ReportRows;
        /// <summary>
        /// Forms already acted on, so a form still closing is not handled twice.
        /// </summary>
        private readonly HashSet<Form> m_handled = new HashSet<Form>();
        /// <summary>
        /// When each file dialog was last answered. A dialog still showing within a second of an
        /// answer is left alone, but one shown again later is answered again.
        /// </summary>
        private readonly Dictionary<Form, DateTime> m_answered = new Dictionary<Form, DateTime>();
        private readonly Thread m_thread;
        private volatile bool m_stop;

        internal AlertWatcher()
        {
            // A background thread, so a watcher left running cannot keep the test process alive.
            m_thread = new Thread(Watch) { IsBackground = true };
            m_thread.Start();
        }

        internal string[] Snapshot()
        {
            // Returns a copy, so the caller's array does not change while the watcher adds.
            lock (Messages) return Messages.ToArray();
        }

        private void Watch()
        {
            while (!m_stop)
            {
                Form[] forms;
                // Enumerating OpenForms off the UI thread throws when a form opens or closes
                // meanwhile; the pass is then retried.
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { continue; }
                foreach (Form form in forms)
                {
                    // Forms not yet shown are left for a later pass.
                    if (m_handled.Contains(form) || !form.IsHandleCreated || !form.Visible)
                        continue;
                    StatusReport report = form as StatusReport;
                    if (report != null)
                    {
                        // The report is closed with OK once the import has ended.
                        if (report.btnOk.Enabled)
                        {
                            m_handled.Add(form);
                            // Work on a form is posted to its UI thread with BeginInvoke, so the
                            // watcher never waits on that thread.
                            form.BeginInvoke(new MethodInvoker(() => CloseReport(report)));
                        }
                        continue;
                    }
                    // An alert is any form holding a control named lblAlertMessage; its text is
                    // recorded before the form is closed.
                    Control label = Find(form, c => c.Name == "lblAlertMessage");
                    if (label != null)
                    {
                        m_handled.Add(form);
                        lock (Messages) Messages.Add(label.Text);
                        form.BeginInvoke(new MethodInvoker(form.Close));
                    }
                    else if (form.GetType().FullName.Contains("DialogForm") && (!m_answered.ContainsKey(form)
                        || (DateTime.Now - m_answered[form]).TotalSeconds > 1))
                    {
                        // A file dialog object is shown again by the next ShowDialog of its owner.
                        m_answered[form] = DateTime.Now;
                        // Dequeued here, on the watcher thread, when the dialog is first seen or
                        // seen again after the one-second gap.
                        string path = FilesToPick.Count > 0 ? FilesToPick.Dequeue() : null;
                        form.BeginInvoke(new MethodInvoker(() => Answer(form, path)));
                    }
                }
                Thread.Sleep(100);
            }
        }

        private void CloseReport(StatusReport report)
        {
            // Rows are read before OK is clicked, since OK closes the report. A null cell becomes
            // an empty string, so a row reads e.g. "Name|17|2|1|1|2|1".
            ReportRows = report.grdvwComplete.Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))).ToArray();
            Ui.Click(report, "btnOk_Click");
        }

        private static void Answer(Form dialog, string path)
        {
            // With a path, the list selection is cleared, the path is typed into the editable
            // combo box and Open or Save is clicked; with none, Cancel is clicked.
            if (path != null)
            {
                ((ListView)Find(dialog, c => c is ListView)).SelectedItems.Clear();
                Find(dialog, c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                // OnClick is protected, so it is raised through Call.
                Ui.Call(Find(dialog, c => c is Button && (c.Text == "Open" || c.Text == "Save")), "OnClick", EventArgs.Empty);
            }
            else
                ((Button)Find(dialog, c => c is Button && c.Text == "Cancel")).PerformClick();
        }

        internal static Control Find(Control parent, Func<Control, bool> test)
        {
            // Depth first, in control order: a child is tested before its own children, the first
            // match wins, and null comes back when nothing matches.
            foreach (Control child in parent.Controls)
            {
                if (test(child)) return child;
                Control found = Find(child, test);
                if (found != null) return found;
            }
            return null;
        }

        public void Dispose()
        {
            // After the join no more messages or report rows are written, so the test can read
            // them as final.
            m_stop = true;
            m_thread.Join();
        }
    }

    internal static class Ui
    {
        /// <summary>
        /// Covers private and static members, since the program's handlers and fields are private.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Calls a method of the program's object, private ones too, as its event wiring would.</summary>
        internal static object Call(object target, string method, params object[] args)
        {
            // Takes the first method with that name whose parameter count matches and whose
            // parameters accept each argument's type. A null argument fits any parameter, so
            // Click's null sender matches.
            MethodInfo info = target.GetType().GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length
                && m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            // The invoked method's own exception is rethrown in place of the reflection wrapper,
            // so a test sees the program's exception.
            try { return info.Invoke(target, args); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        internal static void Click(object target, string handler)
        {
            // Handlers take a sender and EventArgs; the sender is passed as null.
            Call(target, handler, null, EventArgs.Empty);
        }

        internal static T Field<T>(object target, string name)
        {
            // Looked up by name on the runtime type of the target.
            return (T)target.GetType().GetField(name, All).GetValue(target);
        }

        /// <summary>Pumps this thread's messages until the condition holds; fails after the timeout.</summary>
        internal static void WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // DoEvents runs the calls the watcher posted to this thread, such as closing alerts,
            // while waiting; the default limit is 15 seconds.
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>The program's window, shown, with the import screen open through the options screen's option.</summary>
        internal static ImportToMailBoxUsrCntrl OpenImportScreen(out MainForm mainForm)
        {
            mainForm = new MainForm();
            mainForm.Show();
            // The main window starts with the options screen as the panel's first control; its
            // import option replaces it with the import screen.
            Click(mainForm.mainPanel.Controls[0], "btnImportToMailbox_Click");
            // Lets pending window messages be handled before the screen is used.
            Application.DoEvents();
            return (ImportToMailBoxUsrCntrl)mainForm.mainPanel.Controls[0];
        }

        internal static DataGridView Grid(ImportToMailBoxUsrCntrl screen)
        {
            return Field<DataGridView>(screen, "dgViewForPSTColl");
        }

        /// <summary>Types a mailbox name into a row as a user would: the cell is made current, set, and its edit ended.</summary>
        internal static void EnterMailbox(ImportToMailBoxUsrCntrl screen, int row, string name)
        {
            DataGridView grid = Grid(screen);
            // Column 1 is the mailbox column. Setting the value ends no edit, so the screen's
            // CellEndEdit handler is called to take the name.
            grid.CurrentCell = grid[1, row];
            grid.CurrentCell.Value = name;
            Call(screen, "dgViewForPSTColl_CellEndEdit", grid, new DataGridViewCellEventArgs(1, row));
        }
    }
}
