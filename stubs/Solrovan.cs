// Stand-in for the host program's plugin API, which cannot be had here: only the members
// that DJinUtils uses, with the log on standard error and connection strings from the environment.
using System;
using System.Collections.Generic;

namespace Solrovan.Plugins
{
    public interface IWindow
    {
        bool CreateChildWnd(object parent_window);
        void SetWindowPosSize(int x, int y, int cx, int cy);
        void DestroyWindow();
        bool CanDestroyWindow();
    }

    public interface IWindowPlugin { }
}

namespace Solrovan.Unisex
{
    public interface IPropertyWnd
    {
        string PageId { get; }
        string PageName { get; }
        bool GuiToObject(object object_to_edit);
        void ObjectToGui(object object_to_edit);
        bool ValidateObject(object object_to_edit);
    }
}

namespace Solrovan.Sys
{
    public enum EVT_LOG_TYPE { ELT_DEBUG, ELT_ERROR }

    public enum DB_STR_TYPE { DST_BRDRW }

    public static class DebugLog
    {
        private static readonly Dictionary<string, string> EnabledTitles = new Dictionary<string, string>();

        public static void Register(string id, string title, bool enabled)
        {
            if (enabled)
                EnabledTitles[id] = title;
            else
                EnabledTitles.Remove(id);
        }

        public static void DoDbgLog(string id, string caller, string message, EVT_LOG_TYPE type)
        {
            if (EnabledTitles.TryGetValue(id, out var title))
                Console.Error.WriteLine($"{type} {title} {caller}: {message}");
        }
    }

    public static class MdbEngine
    {
        /// <summary>The host's connection string of that type, read from MDB_ plus the type's name; null when unset.</summary>
        public static string GetDbConnectionString(DB_STR_TYPE type)
        {
            return Environment.GetEnvironmentVariable("MDB_" + type);
        }
    }
}
