/*
 * A Windows Forms button whose constructor gives it a white background, black text and the popup
 * flat style.
 */
namespace SysFramework.Tools.SysButton
{ 
    using System.Windows.Forms;
    using System.Drawing;

    public class SysButton : Button
    {
        /// <summary>
        /// Stops the JIT from inlining this constructor into its callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SysButton()
        {
            BackColor = Color.White;
            FlatStyle = FlatStyle.Popup;
            ForeColor = Color.Black;
        }
    }
}
