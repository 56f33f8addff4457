using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Clitch.Utils
{
    public static class Utils
    {
        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        /// <summary>
        /// Runs the action on the control's thread and returns once it has run.
        /// </summary>
        public static void InvokeIfRequired(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }

        /// <summary>
        /// Removes every control from the collection and disposes it, so that controls replaced by
        /// new ones don't keep their window handles and resources.
        /// </summary>
        public static void ClearAndDispose(this Control.ControlCollection controls)
        {
            var removed = new Control[controls.Count];
            controls.CopyTo(removed, 0);
            controls.Clear();
            foreach (Control control in removed)
                control.Dispose();
        }

        /// <summary>
        /// Posts the action to the context, such as a message loop's, or runs it at once without one.
        /// </summary>
        public static void PostOrRun(SynchronizationContext context, Action action)
        {
            if (context != null)
                context.Post(state => action(), null);
            else
                action();
        }

        /// <summary>
        /// Shows the form, restores it when minimized, and brings it to the front.
        /// </summary>
        public static void ShowOrFocusForm(Form form)
        {
            if (!form.Visible)
                form.Show();
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            form.Activate();
        }

        /// <summary>
        /// All windows below the parent, at any depth, whose text is the title.
        /// </summary>
        public static HashSet<IntPtr> FindChildWindows(IntPtr parent, string title)
        {
            var windows = new HashSet<IntPtr>();
            EnumChildWindows(parent, (hWnd, lParam) =>
            {
                var text = new StringBuilder(GetWindowTextLength(hWnd) + 1);
                GetWindowText(hWnd, text, text.Capacity);
                if (text.ToString() == title)
                    windows.Add(hWnd);
                return true;
            }, IntPtr.Zero);
            return windows;
        }
    }
}
