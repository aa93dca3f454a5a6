using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelriTra.PopEnhance.Tests
{
    /// <summary>
    /// Each test's surroundings: the stand-in game's folder in Settings, an empty working folder
    /// for the settings file, and no stand-in game left running afterwards.
    /// </summary>
    public class Game : IDisposable
    {
        public static readonly string Directory = FindStubs();
        private readonly string mWorkingDirectory = Environment.CurrentDirectory;

        public Game()
        {
            EndAll();
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            System.IO.Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            Settings.PopulousDirectory = Directory;
        }

        public virtual void Dispose()
        {
            EndAll();
            Environment.CurrentDirectory = mWorkingDirectory;
        }

        public static void EndAll()
        {
            foreach (Process process in Process.GetProcessesByName("poptb").Concat(Process.GetProcessesByName("d3dpoptb")))
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Starts the stand-in game outside the launcher.
        /// </summary>
        public static void Start(string file)
        {
            Process.Start(Path.Combine(Directory, file));
            // Let it start under its own name before anything looks for it.
            System.Threading.Thread.Sleep(300);
        }

        /// <summary>
        /// Runs an action that shows a message box, closing any message box it opens.
        /// </summary>
        public static void DismissingMessages(Action action)
        {
            using (Timer timer = new Timer())
            {
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (form.GetType().Name == "MessageBoxForm")
                            form.Close();
                    }
                };
                timer.Start();
                action();
            }
        }

        private static string FindStubs()
        {
            DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!System.IO.Directory.Exists(Path.Combine(folder.FullName, "stubs")))
            {
                folder = folder.Parent;
            }
            return Path.Combine(folder.FullName, "stubs", "bin");
        }
    }
}
