/*
 * Embeds a WPF view in a host window by wrapping it in a WinForms Control. CreateChildWnd builds
 * the view and its view model from the subclass factories, binds the view model as the view's
 * DataContext, puts the view in an ElementHost that fills a plain Control, and hands that Control
 * to WindowRelator.SetParent. SetWindowPosSize then places that Control, and DestroyWindow
 * disposes it along with the view model. The property-page methods accept everything unless a
 * subclass overrides them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using Solrovan.Plugins;
using Solrovan.Sys;
using Solrovan.Unisex;
using D3API.Common.Helpers;
using WpfUtils.Windows.Helpers;
using IWindow = Solrovan.Plugins.IWindow;
using Control = System.Windows.Forms.Control;
using Point = System.Drawing.Point;
using System.Windows.Forms;
using Size = System.Drawing.Size;
using UserControl = System.Windows.Controls.UserControl;


namespace DJinUtils
{
    public abstract class BaseWpfPlugin : D3API.Common.Plugin.BasePlugin, IPropertyWnd, IWindow, IWindowPlugin
    {
        private readonly string _componentID;
        private readonly string _componentTitle;

        private IDisposable _wpfViewModel;
        private Control _winformsControl;

        protected abstract Func<UserControl> ViewFactory { get; }

        protected abstract Func<IDisposable> ViewModelFactory { get; }

        /// <summary>
        /// Falls back to a fixed id while no Site is attached.
        /// </summary>
        public string PageId => (Site != null) ? Site.UniqueId : "ImagePaneID";

        public string PageName => "TestPageName";

        protected BaseWpfPlugin(string component_id, string component_title)
        {
            _componentID = component_id ?? throw new ArgumentNullException(nameof(component_id));
            _componentTitle = component_title ?? throw new ArgumentNullException(nameof(component_title));

            ApplicationHelper.CreateIfNotExist();

            // WriteLog always passes _componentID, so every message from this plugin is logged
            // under this registration.
            DebugLog.Register(_componentID, component_title, true);
        }

        #region Public methods

        public bool CreateChildWnd(object parent_window)
        {
            // Either field being set means the previous window was never destroyed; disposing it
            // here keeps the old view model and Control from being dropped undisposed when the
            // fields are overwritten below.
            if (_winformsControl != null || _wpfViewModel != null)
            {
                WriteLog($"{_componentID}: winforms control or view model not closed before created new wpf control");
                DestroyWindow();
            }
                        
            var control = ViewFactory();

            // A fresh view model for each window; this plugin owns it and disposes it in
            // DestroyWindow.
            _wpfViewModel = ViewModelFactory();
            control.DataContext = _wpfViewModel;

            // Dock Fill makes the WPF view follow whatever size SetWindowPosSize gives the outer
            // Control.
            var elementHost = new ElementHost()
            {
                Dock = DockStyle.Fill,
                Child = control
            };

            _winformsControl = new Control();
            _winformsControl.Controls.Add(elementHost);

            try
            {
                // On failure both fields stay assigned, so the next CreateChildWnd or
                // DestroyWindow disposes them.
                WindowRelator.SetParent(_winformsControl, parent_window);
            }
            catch (Exception ex)
            {
                var message = ExceptionToStringExpander.GetExpandedException(ex);
                var error = $"{_componentTitle}: Can not set parent to child window";
                WriteLog(error + message, EVT_LOG_TYPE.ELT_ERROR);
                return false;
            }

            return true;
        }

        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            // A call before CreateChildWnd or after DestroyWindow is logged and ignored.
            if (_winformsControl == null)
            {
                WriteLog($"{_componentID}: winforms control not created before set size");
                return;
            }

            // For example, (10, 20, 300, 200) puts the top-left corner at 10,20 and makes the
            // control 300 by 200.
            _winformsControl.Location = new Point(x, y);
            _winformsControl.Size = new Size(cx, cy);
        }

        public void DestroyWindow()
        {
            // The null checks make repeated calls harmless, and clearing the fields lets
            // CreateChildWnd start without the leftover-window path.
            _wpfViewModel?.Dispose();
            _winformsControl?.Dispose();

            _wpfViewModel = null;
            _winformsControl = null;
        }
        #endregion


        #region Virtual methods

        public virtual bool GuiToObject(object object_to_edit) { return true; }

        public virtual void ObjectToGui(object object_to_edit) {   }

        public virtual bool ValidateObject(object object_to_edit) { return true; }

        public virtual bool CanDestroyWindow() { return true; }

        #endregion

        #region Write log

        /// <summary>
        /// CallerMemberName fills caller with the calling method's name, such as
        /// "SetWindowPosSize".
        /// </summary>
        private void WriteLog(string message, EVT_LOG_TYPE type = EVT_LOG_TYPE.ELT_DEBUG, [System.Runtime.CompilerServices.CallerMemberName] string caller = null)
        {
            DebugLog.DoDbgLog(_componentID, caller, message, type);
        }

        #endregion      
    }
}
