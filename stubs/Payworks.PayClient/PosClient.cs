// Stand-in for the Payworks PayClient SDK, which no registry serves: the types and members that ElraRix
// calls. It talks to the pay server at the host and port it is given, JSON objects one a line over TCP.
// Calls return at once and run one at a time on the client's own thread, in the order made, and so do
// their callbacks; a call made from inside a callback runs after the calls made before it.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Payworks.PayClient.Devices;
using Payworks.PayClient.Errors;
using Payworks.PayClient.Processes;
using Payworks.PayClient.Transactions;
using Payworks.PayClient.Transactions.Actions;
using Payworks.PayClient.Transactions.Process;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace Payworks.PayClient
{
    public enum Environment { MOCK, TEST, LIVE }

    /// <summary>The ISO 4217 codes of the currencies that the regions known to .NET use.</summary>
    public enum Currency
    {
        AED, AFN, ALL, AMD, ARS, AUD, AZN, BAM, BDT, BGN, BHD, BND, BOB, BRL, BWP, BYN, BZD, CAD, CDF, CHF,
        CLP, CNY, COP, CRC, CUP, CZK, DKK, DOP, DZD, EGP, ERN, ETB, EUR, GBP, GEL, GTQ, HKD, HNL, HRK, HTG,
        HUF, IDR, ILS, INR, IQD, IRR, ISK, JMD, JOD, JPY, KES, KGS, KHR, KRW, KWD, KZT, LAK, LBP, LKR, LYD,
        MAD, MDL, MKD, MMK, MNT, MOP, MXN, MYR, NGN, NIO, NOK, NPR, NZD, OMR, PAB, PEN, PHP, PKR, PLN, PYG,
        QAR, RON, RSD, RUB, RWF, SAR, SEK, SGD, SOS, SYP, THB, TJS, TMT, TND, TRY, TTD, TWD, UAH, USD, UYU,
        UZS, VEF, VND, XAF, XOF, YER, ZAR
    }

    public class PosClient
    {
        private readonly string host;
        private readonly int port;
        private readonly BlockingCollection<Action> calls = new BlockingCollection<Action>();
        private TcpClient connection;
        private StreamReader reader;
        private StreamWriter writer;

        public PosClient(string host, int port)
        {
            this.host = host;
            this.port = port;
            new Thread(() =>
            {
                foreach (Action call in calls.GetConsumingEnumerable())
                    call();
            }) { IsBackground = true }.Start();
        }

        public void ConnectAndLogin(string merchantIdentifier, string merchantSecret, Environment environment, Action<List<Device>, Error> completed)
        {
            Run(() =>
            {
                JObject reply = Request(new JObject
                {
                    ["type"] = "login",
                    ["merchantIdentifier"] = merchantIdentifier,
                    ["merchantSecret"] = merchantSecret,
                    ["environment"] = environment.ToString()
                });
                if (reply["error"] != null)
                    completed(null, ToError(reply));
                else
                    completed(reply["devices"].Select(d => new Device { Identifier = (string)d["identifier"] }).ToList(), null);
            });
        }

        public TransactionModule GetTransactionModule()
        {
            return new TransactionModule(this);
        }

        public void Disconnect(Action<Error> completed)
        {
            Run(() =>
            {
                JObject reply = connection == null ? new JObject() : Request(new JObject { ["type"] = "logout" }, false);
                connection?.Close();
                connection = null;
                completed(reply["error"] != null ? ToError(reply) : null);
            });
        }

        internal void Run(Action call)
        {
            calls.Add(call);
        }

        internal void Charge(Device device, TransactionParameters parameters,
            Action<Transaction, TransactionProcessDetails, bool> statusChanged,
            Action<Transaction, TransactionProcessDetails, Error> completed)
        {
            var details = new TransactionProcessDetails();
            JObject reply = Request(new JObject
            {
                ["type"] = "charge",
                ["device"] = device.Identifier,
                ["amount"] = parameters.Amount,
                ["currency"] = parameters.Currency.ToString(),
                ["subject"] = parameters.Subject,
                ["customIdentifier"] = parameters.CustomIdentifier
            });
            for (; (string)reply["type"] == "status"; reply = Request(null))
            {
                details = new TransactionProcessDetails
                {
                    Information = reply["information"].Select(i => (string)i).ToArray(),
                    TransactionStateDetails = (string)reply["state"]
                };
                statusChanged(null, details, true);
            }
            if (reply["error"] != null)
                completed(null, details, ToError(reply));
            else
                completed(new Transaction(reply), details, null);
        }

        /// <summary>
        /// Sends the request, if any, and reads the next reply; a server that can't be reached or
        /// drops the connection answers as an error.
        /// </summary>
        private JObject Request(JObject request, bool replied = true)
        {
            try
            {
                if (connection == null)
                {
                    connection = new TcpClient(host, port);
                    reader = new StreamReader(connection.GetStream());
                    writer = new StreamWriter(connection.GetStream()) { AutoFlush = true };
                }
                if (request != null)
                    writer.WriteLine(request.ToString(Formatting.None));
                if (!replied)
                    return new JObject();
                return JObject.Parse(reader.ReadLine() ?? throw new IOException("The pay server closed the connection."));
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
                connection?.Close();
                connection = null;
                return new JObject
                {
                    ["error"] = new JObject { ["type"] = "SERVER_UNAVAILABLE", ["message"] = "Check your internet connection", ["developerMessage"] = e.Message }
                };
            }
        }

        private static Error ToError(JObject reply)
        {
            JToken error = reply["error"];
            return new Error((string)error["type"], (string)error["message"], (string)error["developerMessage"] ?? (string)error["message"]);
        }
    }

    public class TransactionModule
    {
        private readonly PosClient client;

        internal TransactionModule(PosClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// processParameters and actionRequired are ignored, so nothing here ever asks the merchant
        /// to act, unlike the Payworks SDK, which calls actionRequired when the terminal needs the
        /// merchant, for example for a signature.
        /// </summary>
        public IInteractiveProcess StartTransaction(Device device, TransactionParameters transactionParameters,
            TransactionProcessParameters processParameters,
            Action<Transaction, TransactionProcessDetails, bool> statusChanged,
            Action<ActionType> actionRequired,
            Action<Transaction, TransactionProcessDetails, Error> completed)
        {
            client.Run(() => client.Charge(device, transactionParameters, statusChanged, completed));
            return new TransactionProcess();
        }
    }
}
