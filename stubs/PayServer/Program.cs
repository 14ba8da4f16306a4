// Stand-in for the pay server, the local service that drives the card terminals. It listens on localhost
// at the port on its command line, logs merchants in, answers the terminals of server/config.yaml as
// devices and has every charge approved by a simulated card. Requests and replies are JSON objects, one a line.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PayServer
{
    class Program
    {
        static void Main(string[] args)
        {
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Pay server listening on localhost:" + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
            {
                string merchant = null, line;
                List<JObject> terminals = null;
                while ((line = reader.ReadLine()) != null)
                {
                    JObject request = JObject.Parse(line);
                    Console.WriteLine("Request: " + request.ToString(Formatting.None));
                    switch ((string)request["type"])
                    {
                        case "login":
                            merchant = (string)request["merchantIdentifier"];
                            if (string.IsNullOrEmpty(merchant) || string.IsNullOrEmpty((string)request["merchantSecret"]))
                            {
                                merchant = null;
                                Reply(writer, Error("SERVER_AUTHENTICATION_FAILED", "Merchant identifier and secret are required."));
                                break;
                            }
                            terminals = Terminals();
                            Reply(writer, new JObject { ["type"] = "login", ["devices"] = new JArray(terminals) });
                            break;
                        case "charge":
                            JObject terminal = terminals?.FirstOrDefault(t => (string)t["identifier"] == (string)request["device"]);
                            if (merchant == null)
                                Reply(writer, Error("SERVER_AUTHENTICATION_FAILED", "Log in before a transaction."));
                            else if (terminal == null)
                                Reply(writer, Error("ACCESSORY_NOT_FOUND", "No terminal " + request["device"] + " is configured."));
                            else
                                Charge(writer, request, terminal, merchant);
                            break;
                        case "logout":
                            return;
                    }
                }
            }
        }

        /// <summary>One device a terminal entry of server/config.yaml, in file order, with the entry's settings.</summary>
        static List<JObject> Terminals()
        {
            var terminals = new List<JObject>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server", "config.yaml")))
            {
                string setting = line.Trim();
                if (setting.StartsWith("- "))
                {
                    terminals.Add(new JObject { ["identifier"] = "terminal-" + terminals.Count });
                    setting = setting.Substring(2);
                }
                int colon = setting.IndexOf(": ");
                if (terminals.Count > 0 && colon > 0 && !setting.StartsWith("#"))
                    terminals.Last()[setting.Substring(0, colon)] = setting.Substring(colon + 2);
            }
            return terminals;
        }

        /// <summary>Walks the terminal through a chip and PIN payment, then answers the approved transaction.</summary>
        static void Charge(StreamWriter writer, JObject request, JObject terminal, string merchant)
        {
            string amount = ((decimal)request["amount"]).ToString("0.00", CultureInfo.InvariantCulture) + " " + request["currency"];
            string[][] steps =
            {
                new[] { "CONNECTING_TO_ACCESSORY", "Connecting to", (string)terminal["name"] },
                new[] { "AWAITING_CARD", "Insert card", amount },
                new[] { "AWAITING_PIN", "Enter PIN", amount },
                new[] { "APPROVED", "Payment approved", amount }
            };
            foreach (string[] step in steps)
            {
                Thread.Sleep(300);
                Reply(writer, new JObject { ["type"] = "status", ["state"] = step[0], ["information"] = new JArray(step.Skip(1)) });
            }
            Reply(writer, new JObject
            {
                ["type"] = "transaction",
                ["status"] = "APPROVED",
                ["identifier"] = Guid.NewGuid().ToString("N"),
                ["amount"] = request["amount"],
                ["currency"] = request["currency"],
                ["subject"] = request["subject"],
                ["customIdentifier"] = request["customIdentifier"],
                ["created"] = DateTime.Now,
                ["signatureRequired"] = false,
                ["merchantDetails"] = Items("Merchant", merchant),
                ["paymentDetails"] = Items("Scheme", "VISA", "Account", "**** **** **** 0119", "AID", "A0000000031010", "Entry Mode", "ICC"),
                ["clearingDetails"] = Items("Terminal", (string)terminal["name"], "Authorization code", new Random().Next(100000, 999999).ToString())
            });
        }

        static JArray Items(params string[] labelsAndValues)
        {
            var items = new JArray();
            for (int i = 0; i < labelsAndValues.Length; i += 2)
                items.Add(new JObject { ["label"] = labelsAndValues[i], ["value"] = labelsAndValues[i + 1] });
            return items;
        }

        static JObject Error(string type, string message)
        {
            return new JObject { ["type"] = "error", ["error"] = new JObject { ["type"] = type, ["message"] = message } };
        }

        static void Reply(StreamWriter writer, JObject reply)
        {
            writer.WriteLine(reply.ToString(Formatting.None));
        }
    }
}
