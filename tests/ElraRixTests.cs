/*
 * End-to-end tests that run ElraRix under Mono against the pay server and order server, each test
 * in its own Installation. Run points ElraRix.exe.config at two free local ports, marks the
 * PayServer service as Running, starts both servers and waits for their listening lines. Each test
 * then starts ElraRix with one pay: argument. It checks what the three programs print and what
 * ElraRix logs under the home folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class ElraRixTests
    {
        /// <summary>
        /// An installation with the pay server and order server stand-ins running on free ports of this
        /// machine, ElraRix's settings pointed at them, and the order server taking the key KEY.
        /// </summary>
        sealed class Run : IDisposable
        {
            public readonly Installation Installation = new Installation("ElraRix", "PayworksConfiguration", "mpos.payserver", "OrderServer");
            public readonly Output PayServer, OrderServer;
            private Output elraRix;

            public Run()
            {
                int payPort = FreePort(), orderPort = FreePort();
                string config = Installation.At("ElraRix/ElraRix.exe.config");
                // Both replacements need the config's exact text; if either does not match,
                // ElraRix keeps its fixed port or address and misses these servers.
                File.WriteAllText(config, File.ReadAllText(config)
                    .Replace("key=\"Port\" value=\"8080\"", "key=\"Port\" value=\"" + payPort + "\"")
                    .Replace("localhost:8090", "localhost:" + orderPort));
                Directory.CreateDirectory(Installation.At("services"));
                // ServiceController reads a service's status from the file named after it in
                // SERVICES_DIR, so PayServer reports Running.
                File.WriteAllText(Installation.At("services/PayServer"), "Running");
                PayServer = new Output(Installation.Start("mpos.payserver/PayServer.exe", payPort.ToString()));
                OrderServer = new Output(Installation.Start("OrderServer/OrderServer.exe", orderPort.ToString(), "KEY"));
                PayServer.WaitFor("listening");
                OrderServer.WaitFor("listening");
            }

            public Output ElraRix(string argument)
            {
                return elraRix = new Output(Installation.Start("ElraRix/ElraRix.exe", argument));
            }

            public string Log
            {
                get { return File.ReadAllText(Installation.At("home/Payworks/logfile.txt")); }
            }

            public void Dispose()
            {
                // elraRix is null when a test never started ElraRix.
                foreach (Output program in new[] { elraRix, PayServer, OrderServer })
                    if (program != null && !program.Process.HasExited)
                        program.Process.Kill();
                Installation.Dispose();
            }

            /// <summary>
            /// Port 0 lets the system pick an unused port; stopping the listener at once frees that
            /// number for the server started next.
            /// </summary>
            private static int FreePort()
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                return port;
            }
        }

        [Fact]
        public void PaymentOnTheConfiguredTerminalIsReportedAndLogged()
        {
            // A currency other than USD and EUR, so a charge made in a fixed currency shows.
            string currency = "GBP";
            using (var run = new Run())
            {
                // ManagementObjectSearcher reads this file, named by PNP_ENTITIES_FILE, as the
                // Plug and Play device list: one device whose name carries COM4, the port the
                // asserts below expect in config.yaml.
                File.WriteAllText(run.Installation.At("devices.txt"), "{4d36e978-e325-11ce-bfc1-08002be10318} USB Serial Device (COM4)\n");
                // Per the asserts, 12.50 and the currency reach the charge and Order 1001 becomes
                // its subject. KEY is sent as the Authorization header, and 1001 and 7 give
                // customIdentifier 1001_7 and the update's OrderID and PayID.
                Output elraRix = run.ElraRix("pay:merchant,secret,12.50," + currency + ",USB,Order 1001,KEY,1001,7");
                Assert.True(elraRix.Process.WaitForExit(60000), elraRix.Text);

                Assert.Contains("USB port changed to COM4", elraRix.Text);
                Assert.Contains("port: COM4", File.ReadAllText(run.Installation.At("mpos.payserver/server/config.yaml")));
                // The pay server numbers terminals from terminal-0 in config.yaml order, so
                // terminal-2 is the third terminal entry.
                Assert.Contains("\"type\":\"charge\",\"device\":\"terminal-2\",\"amount\":12.5,\"currency\":\"" + currency + "\",\"subject\":\"Order 1001\",\"customIdentifier\":\"1001_7\"", run.PayServer.Text);
                Assert.Contains("Amount: 12.50 " + currency + "\n", elraRix.Text);
                Assert.Contains("Subject: Order 1001\n", elraRix.Text);
                string transactionID = Regex.Match(elraRix.Text, "Transaction identifier: (\\w+)").Groups[1].Value;
                Assert.NotEmpty(transactionID);

                // OrderData repeats the pay server's fixed paymentDetails, with Scheme sent as
                // Card and Entry Mode as EntryMode.
                string update = "a=update_order&TransactionID=" + transactionID + "&OrderID=1001&PayID=7&OrderStatus=1&OrderMessage=Payment approved"
                    + "&OrderData={\"AID\":\"A0000000031010\",\"Account\":\"**** **** **** 0119\",\"Card\":\"VISA\",\"EntryMode\":\"ICC\"}";
                Assert.Contains(update + " Authorization=KEY Reply: {\"orders\":{\"status\":\"OK\"", run.OrderServer.Text);
                Assert.Contains("Exception: status=OK,error_code=,httpResponse=OK", run.Log);
                Assert.Contains(update, run.Log);
            }
        }

        [Fact]
        public void RefusedLoginTakesNoPayment()
        {
            using (var run = new Run())
            {
                // An empty merchant identifier makes the pay server refuse the login; the logout
                // that ElraRix sends afterwards marks the end of the attempt.
                Output elraRix = run.ElraRix("pay:,secret,12.50,USD,USB,Order 1003,KEY,1003,9");
                run.PayServer.WaitFor("\"type\":\"logout\"");
                Assert.Contains("\"type\":\"login\",\"merchantIdentifier\":\"\"", run.PayServer.Text);
                Assert.DoesNotContain("charge", run.PayServer.Text);
                Assert.False(elraRix.Process.WaitForExit(1000));
                Assert.DoesNotContain("Transaction identifier", elraRix.Text);
            }
        }

        [Fact]
        public void OrderServerErrorIsShownAndLogged()
        {
            using (var run = new Run())
            {
                Output elraRix = run.ElraRix("pay:merchant,secret,5.00,USD,USB,Order 1002,WRONG,1002,8");
                Assert.Contains("Authorization=WRONG Reply: {\"orders\":{\"status\":\"ERROR\",\"error_code\":\"INVALID_API_KEY\"}}", run.OrderServer.WaitFor("update_order"));
                // xdotool waits for a window titled exactly RENTELIX Error and presses Return in
                // it; ElraRix must then exit within 30 seconds.
                using (Process box = Process.Start(new ProcessStartInfo("xdotool", "search --sync --name \"^RENTELIX Error$\" key Return") { UseShellExecute = false, RedirectStandardError = true }))
                    Assert.True(box.WaitForExit(30000) && box.ExitCode == 0, "No error box");
                Assert.True(elraRix.Process.WaitForExit(30000));
                Assert.Contains("Exception: status=ERROR,error_code=INVALID_API_KEY,httpResponse=OK", run.Log);
            }
        }
    }
}
