/*
 * Sets up the throwaway installation the tests run in and reads what its programs print.
 * Installation copies each named program folder from the build output into a fresh temporary root.
 * Start runs one of its programs under Mono with PNP_ENTITIES_FILE, SERVICES_DIR and HOME pointing
 * inside that root, so device and service lookups and the home folder belong to one run. Output
 * collects a process's standard output as it comes, so tests can wait for text while the program
 * still runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A temporary copy of the built programs, laid out as they are installed, with its own device list
    /// (devices.txt), services folder and home folder.
    /// </summary>
    sealed class Installation : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "payapps-" + Guid.NewGuid().ToString("N"));

        public Installation(params string[] programs)
        {
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../bin"));
            foreach (string program in programs)
                foreach (string file in Directory.GetFiles(Path.Combine(bin, program), "*", SearchOption.AllDirectories))
                {
                    // The part of the path after the program's bin folder is kept, so
                    // bin/ElraRix/x/y.dll is copied to Root/ElraRix/x/y.dll.
                    string copy = Root + "/" + program + file.Substring(Path.Combine(bin, program).Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
            Directory.CreateDirectory(At("home"));
        }

        public string At(string relative)
        {
            return Path.Combine(Root, relative);
        }

        public Process Start(string exe, params string[] arguments)
        {
            // Each argument is wrapped in double quotes so one with spaces, such as Order 1001,
            // stays a single argument.
            var start = new ProcessStartInfo("mono", string.Join(" ", new[] { At(exe) }.Concat(arguments.Select(a => "\"" + a + "\""))))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["PNP_ENTITIES_FILE"] = At("devices.txt");
            start.EnvironmentVariables["SERVICES_DIR"] = At("services");
            start.EnvironmentVariables["HOME"] = At("home");
            // MONO_IOMAP=all lets Mono resolve Windows-style paths, with backslashes or any letter
            // case, on this file system.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }

        public string Run(string exe)
        {
            using (Process process = Start(exe))
            {
                // Reading all output before WaitForExit keeps a full output pipe from blocking the
                // child while the parent waits.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }

    /// <summary>What a running program prints, read as it comes.</summary>
    sealed class Output
    {
        private readonly StringBuilder text = new StringBuilder();
        public readonly Process Process;

        public Output(Process process)
        {
            Process = process;
            // Lines arrive on another thread, so text is locked here and in Text; the null that
            // ends the output adds an empty line.
            process.OutputDataReceived += (sender, line) => { lock (text) text.AppendLine(line.Data); };
            process.BeginOutputReadLine();
        }

        public string Text
        {
            get { lock (text) return text.ToString(); }
        }

        /// <summary>The output once it holds the part; fails after 60 seconds without it.</summary>
        public string WaitFor(string part)
        {
            // Checks every 100 ms; after 600 checks, about 60 seconds, the Assert fails and shows
            // the text read so far.
            for (int waited = 0; !Text.Contains(part); waited += 100)
            {
                Assert.True(waited < 60000, "No \"" + part + "\" in:\n" + Text);
                Thread.Sleep(100);
            }
            return Text;
        }
    }
}
