/*
 * Starts stubs/panel.py under python3 with a port path in a fresh temp folder plus any section
 * arguments, then waits for that path to appear so a Loader or dialog can open it. Tests reach it
 * through Port or Setup and dispose the object to kill the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace TelneRio.Tests
{
    /// <summary>
    /// Runs stubs/panel.py on a port of its own for one test.
    /// </summary>
    internal sealed class PanelStandIn : IDisposable
    {
        private readonly Process _process;

        public PanelStandIn(string sections = "", [CallerFilePath] string source = "")
        {
            Port = Path.Combine(Files.NewFolder(), "panel");
            // CallerFilePath fills in this source file's path at compile time, so the script is
            // found relative to the tests' source folder wherever the tests run.
            string script = Path.Combine(Path.GetDirectoryName(source), "..", "..", "stubs", "panel.py");
            _process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" \"" + Port + "\" " + sections) { UseShellExecute = false });
            // Waits at most 100 × 50 ms, about five seconds, for the script to create the port; if
            // it never appears the constructor still returns.
            for (int i = 0; i < 100 && !File.Exists(Port); i++)
            {
                Thread.Sleep(50);
            }
        }

        public string Port { get; }

        public SerialSetup Setup
        {
            // Each read makes a new SerialSetup that names only the port.
            get { return new SerialSetup { Port = Port }; }
        }

        public void Dispose()
        {
            // WaitForExit after Kill makes sure the process is gone before the test goes on.
            _process.Kill();
            _process.WaitForExit();
        }
    }
}
