// Stand-in for the host's plugin SDK, which cannot be had here: only the members that DJinUtils uses.
using System;
using System.Text;

namespace D3API.Common.Plugin
{
    public class PluginSite
    {
        public string UniqueId { get; set; }
    }

    public abstract class BasePlugin
    {
        /// <summary>Set by the host when it loads the plugin.</summary>
        public PluginSite Site { get; set; }
    }
}

namespace D3API.Common.Helpers
{
    public static class ExceptionToStringExpander
    {
        /// <summary>The type and message of the exception and of each inner one, each on a line of its own.</summary>
        public static string GetExpandedException(Exception ex)
        {
            var text = new StringBuilder();
            for (var current = ex; current != null; current = current.InnerException)
                text.Append(Environment.NewLine).Append(current.GetType()).Append(": ").Append(current.Message);
            return text.ToString();
        }
    }
}
