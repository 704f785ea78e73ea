// Stand-in for twComps.CommandLineProcess (outside library, not to be had here). It runs its Command and
// Arguments as one command line through the command processor stand-in `cmd` (stubs/bin/cmd), the way the
// Windows command processor would, and raises Exited once with the exit code when the process ends.
using System;
using System.Diagnostics;

namespace twComps
{
    public class CommandLineProcess
    {
        public delegate void ExitedEventHandler(object sender, EventArgs e);
        public event ExitedEventHandler Exited;

        private Process process;

        public string Command { get; set; }
        public string Arguments { get; set; }
        public int ExitCode { get; private set; }

        public bool Start()
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("cmd",
                    "/c \"" + (Command + " " + Arguments).Replace("\"", "\\\"") + "\"");
                psi.UseShellExecute = false;
                process = new Process();
                process.StartInfo = psi;
                process.EnableRaisingEvents = true;
                Process started = process;
                process.Exited += delegate
                {
                    ExitCode = started.ExitCode;
                    if (Exited != null) Exited(this, EventArgs.Empty);
                };
                return process.Start();
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Close()
        {
            if (process != null) process.Close();
        }
    }
}
