/*
 * Builds the program's alert window in code and always shows it on the thread that owns the first
 * open form. The detailed ShowAlert either re-enters itself on that thread through Invoke, or,
 * when it is already there or no form is open, lays out an icon, the message and an OK button on a
 * fixed 410x140 dialog and blocks in ShowDialog until the dialog is closed. Failures in that work
 * are logged through ExceptionLogger and never thrown. The short overload supplies
 * MessageClass.strCompanyName, Choice.OK and IconType.Warning.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SysFramework.Tools.SysButton;

namespace PrinoVex.Gadgets
{
    public enum Choice { OK }

    public enum IconType { error, WARNING, Warning, Stop }

    /// <summary>
    /// The program's alerts: a modal window with a title, a message, an icon and an OK button.
    /// It is also called from worker threads.
    /// </summary>
    public class Util
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ShowAlert(string p_strCompanyName, string p_strTitle, string p_strMessage, Choice p_eChoice, IconType p_eIcon)
        {
            // From a worker thread the alert is shown by the window's own thread, which pumps
            // messages for its modal dialogs; the worker waits until it is closed.
            Form frmOwner = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (frmOwner != null && frmOwner.InvokeRequired)
            {
                // Invoke blocks until the lambda returns. Inside the lambda InvokeRequired is
                // false, so the recursion goes only one level deep. Invoke sits outside the try,
                // so an exception from the marshalling itself reaches the caller.
                frmOwner.Invoke(new MethodInvoker(() => ShowAlert(p_strCompanyName, p_strTitle, p_strMessage, p_eChoice, p_eIcon)));
                return;
            }
            // Only error and Stop have icons of their own; WARNING, Warning and any other value
            // all get the warning icon.
            Icon objIcon = p_eIcon == IconType.error ? SystemIcons.Error
                : p_eIcon == IconType.Stop ? SystemIcons.Hand : SystemIcons.Warning;
            try
            {
                using (Form frmAlert = new Form())
                {
                    Label lblAlertMessage = new Label();
                    PictureBox picIcon = new PictureBox();
                    SysButton btnOk = new SysButton();
                    picIcon.Image = objIcon.ToBitmap();
                    picIcon.Location = new Point(15, 20);
                    picIcon.Size = new Size(32, 32);
                    lblAlertMessage.Name = "lblAlertMessage";
                    lblAlertMessage.Text = p_strMessage;
                    lblAlertMessage.Location = new Point(60, 20);
                    lblAlertMessage.Size = new Size(330, 70);
                    btnOk.Text = "OK";
                    btnOk.DialogResult = DialogResult.OK;
                    // An x of 165 plus half the 80 width gives 205, the middle of the 410-wide
                    // client area.
                    btnOk.Location = new Point(165, 100);
                    btnOk.Size = new Size(80, 26);
                    frmAlert.Text = p_strTitle;
                    frmAlert.Font = new Font("Verdana", 8.25F);
                    frmAlert.ClientSize = new Size(410, 140);
                    frmAlert.FormBorderStyle = FormBorderStyle.FixedDialog;
                    frmAlert.MaximizeBox = false;
                    frmAlert.MinimizeBox = false;
                    frmAlert.ShowInTaskbar = false;
                    frmAlert.StartPosition = FormStartPosition.CenterScreen;
                    frmAlert.AcceptButton = btnOk;
                    frmAlert.Controls.AddRange(new Control[] { picIcon, lblAlertMessage, btnOk });
                    // The dialog ends on the OK button, on Enter through AcceptButton, or by the
                    // close box; the using then disposes the form together with its three child
                    // controls.
                    frmAlert.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError("Util", "ShowAlert", ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ShowAlert(string p_strTitle, string p_strMessage)
        {
            ShowAlert(MessageClass.strCompanyName, p_strTitle, p_strMessage, Choice.OK, IconType.Warning);
        }
    }
}
