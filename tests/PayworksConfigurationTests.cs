/*
 * Runs the PayworksConfiguration executable against a throwaway installation and checks its
 * printed output, the PayServer config.yaml and a simulated service state. Each test writes a
 * device list into devices.txt and, optionally, a PayServer status file under services, where an
 * absent file means the service is not installed. The cases run from no USB terminal, through a
 * new port with the service missing or installed, to the same port with the service missing or
 * installed.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class PayworksConfigurationTests
    {
        const string Exe = "PayworksConfiguration/PayworksConfiguration.exe";
        const string Config = "mpos.payserver/server/config.yaml";
        /// <summary>
        /// Class identifier that begins each devices.txt line; the tests put serial ports under it.
        /// </summary>
        const string Ports = "{4d36e978-e325-11ce-bfc1-08002be10318}";

        /// <summary>
        /// Leaves services empty when no status is given, so the executable sees PayServer as not
        /// installed; the status text, such as "Stopped", marks it installed.
        /// </summary>
        static Installation Install(string devices, string payServerStatus = null)
        {
            var installation = new Installation("PayworksConfiguration", "mpos.payserver");
            File.WriteAllText(installation.At("devices.txt"), devices);
            Directory.CreateDirectory(installation.At("services"));
            if (payServerStatus != null)
                File.WriteAllText(installation.At("services/PayServer"), payServerStatus);
            return installation;
        }

        [Fact]
        public void NoTerminalChangesNothing()
        {
            // COM1 is under Ports but not a USB Serial Device, and COM5 is a USB Serial Device
            // under another class, so neither counts as a terminal.
            using (var installation = Install(Ports + " Communications Port (COM1)\n{36fc9e60-c465-11cf-8056-444553540000} USB Serial Device (COM5)\n"))
            {
                string config = File.ReadAllText(installation.At(Config));
                Assert.Equal("", installation.Run(Exe));
                Assert.Equal(config, File.ReadAllText(installation.At(Config)));
                Assert.Empty(Directory.GetFiles(installation.At("services")));
            }
        }

        [Fact]
        public void NewPortIsWrittenAndServiceInstalledWithBatchFileEditedForItsRun()
        {
            // Only the COM7 line is a USB serial port under Ports, so COM7 becomes the configured
            // port.
            using (var installation = Install(Ports + " Communications Port (COM1)\n" + Ports + " USB Serial Device (COM7)\n"))
            {
                string batch = File.ReadAllText(installation.At("mpos.payserver/install-service.bat"));
                string output = installation.Run(Exe);
                Assert.Equal("USB port changed to COM7\nPayServer service installed (progress)\n", output);
                Assert.Contains("    comlink: USB\n    port: COM7\n", File.ReadAllText(installation.At(Config)));
                Assert.Equal("Running\n", File.ReadAllText(installation.At("services/PayServer")));
                // The install batch file must end up exactly as it was before the run.
                Assert.Equal(batch, File.ReadAllText(installation.At("mpos.payserver/install-service.bat")));
            }
        }

        [Fact]
        public void NewPortRestartsAnInstalledService()
        {
            // The existing status file means the service counts as installed, so the run restarts
            // it instead of installing it.
            using (var installation = Install(Ports + " USB Serial Device (COM12)\n", "Stopped"))
            {
                string batch = File.ReadAllText(installation.At("mpos.payserver/restart-service.bat"));
                Assert.Equal("USB port changed to COM12\nPayServer service restarted (progress)\n", installation.Run(Exe));
                Assert.Contains("port: COM12", File.ReadAllText(installation.At(Config)));
                Assert.Equal("Running\n", File.ReadAllText(installation.At("services/PayServer")));
                Assert.Equal(batch, File.ReadAllText(installation.At("mpos.payserver/restart-service.bat")));
            }
        }

        [Fact]
        public void SamePortInstallsAMissingService()
        {
            // COM1 already matches the configured port, which is why the config stays unchanged
            // and only the missing service is installed.
            using (var installation = Install(Ports + " USB Serial Device (COM1)\n"))
            {
                string config = File.ReadAllText(installation.At(Config));
                Assert.Equal("PayServer service installed (progress)\n", installation.Run(Exe));
                Assert.Equal(config, File.ReadAllText(installation.At(Config)));
                Assert.Equal("Running\n", File.ReadAllText(installation.At("services/PayServer")));
            }
        }

        [Fact]
        public void SamePortAndInstalledServiceIsAlreadyConfigured()
        {
            using (var installation = Install(Ports + " USB Serial Device (COM1)\n", "Stopped"))
            {
                Assert.Equal("Service Already Configured\n", installation.Run(Exe));
                // The status file keeps the "Stopped" text from Install, without the newline a run
                // writes, which shows the service was not touched.
                Assert.Equal("Stopped", File.ReadAllText(installation.At("services/PayServer")));
            }
        }
    }
}
