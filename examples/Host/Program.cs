using System;
using System.Windows;
using Claymore;

namespace Host
{
    /// <summary>
    /// Does the host's part: puts a new MainPage in a window and hands it the language (an LCID,
    /// the first argument, English by default).
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application app = new Application();
            MainPage page = new MainPage();
            page.SetLanguage(args.Length > 0 ? Convert.ToInt32(args[0]) : 1033);

            Window window = new Window();
            window.Title = "ROG Claymore";
            window.Width = 1024;
            window.Height = 720;
            window.Content = page;
            app.Run(window);
        }
    }
}
