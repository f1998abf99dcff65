/*
 * Reads the Entity Framework connection string through DjinConnectionStringHelper and prints
 * either it or the reason it is absent, then hosts SamplePlugin's WPF page inside a Windows Forms
 * window. ShowPage keeps the needed order: create the child in the form, size it to the client
 * area, run the message loop, then destroy it.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms;
using DJinUtils.Helpers;
using UserControl = System.Windows.Controls.UserControl;

namespace DJinUtils.Example
{
    public class SampleViewModel : IDisposable
    {
        public string Greeting => "Hello from the sample view model";

        public void Dispose() { }
    }

    public class SamplePlugin : BaseWpfPlugin
    {
        public SamplePlugin() : base("SamplePlugin", "Sample plugin") { }

        protected override Func<UserControl> ViewFactory => () =>
        {
            var text = new TextBlock();
            // With no Source, the binding resolves Greeting against the TextBlock's inherited
            // DataContext.
            text.SetBinding(TextBlock.TextProperty, nameof(SampleViewModel.Greeting));
            return new UserControl { Content = text };
        };

        protected override Func<IDisposable> ViewModelFactory => () => new SampleViewModel();
    }

    public static class Program
    {
        public static void Main()
        {
            // False means the host string lacks a key, while true with a null result means the
            // setting is unset.
            if (!DjinConnectionStringHelper.TryGetEFConnectionString(out var connectionString))
                Console.WriteLine("The host's connection string lacks a key.");
            else
                Console.WriteLine(connectionString ?? "The host's connection string is empty.");

            ShowPage();
        }

        // A method of its own, so that the part above still runs where WPF types cannot load.
        private static void ShowPage()
        {
            var form = new Form { Text = "Sample plugin page" };
            var plugin = new SamplePlugin();
            plugin.CreateChildWnd(form);
            plugin.SetWindowPosSize(0, 0, form.ClientSize.Width, form.ClientSize.Height);
            Application.Run(form);
            plugin.DestroyWindow();
        }
    }
}
