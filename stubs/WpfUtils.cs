// Stand-in for the host's WPF helper library, which cannot be had here: only the members that
// DJinUtils uses. Parenting works on Windows Forms controls only, not on native windows.
using System;
using System.Windows;
using Control = System.Windows.Forms.Control;

namespace WpfUtils.Windows.Helpers
{
    public static class ApplicationHelper
    {
        public static void CreateIfNotExist()
        {
            if (Application.Current == null)
                new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
        }
    }

    public static class WindowRelator
    {
        /// <summary>Parent window is a Windows Forms control or the handle of one.</summary>
        public static void SetParent(Control child, object parent_window)
        {
            var parent = parent_window as Control ?? (parent_window is IntPtr handle ? Control.FromHandle(handle) : null);
            child.Parent = parent ?? throw new ArgumentException("Parent window is not a Windows Forms control", nameof(parent_window));
        }
    }
}
