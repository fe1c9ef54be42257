using System;
using System.Windows.Forms;

namespace GalvoLio.DotNet.Common.Ui
{
    /// <summary>
    /// The message boxes that the programs show for errors and questions.
    /// </summary>
    public static class MessageBoxHelper
    {
        public static void ShowError(string text, string caption)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows the exception's message; the box belongs to the window of the given handle, or to
        /// none for IntPtr.Zero.
        /// </summary>
        public static void ShowErrorEx(Exception exception, string caption, IntPtr owner)
        {
            MessageBox.Show(Control.FromHandle(owner), exception.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Asks a yes/no question; with cancel the box also offers Abbrechen.
        /// </summary>
        public static DialogResult ShowQuestion(string text, string caption, bool cancel)
        {
            return MessageBox.Show(text, caption, cancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
