// Stand-in for the Payworks PayClient SDK: the devices, errors, transactions and receipts that ElraRix reads,
// filled from the pay server's replies.
using Newtonsoft.Json.Linq;
using Payworks.PayClient.Receipts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Payworks.PayClient.Devices
{
    public class Device
    {
        internal string Identifier { get; set; }
    }
}

namespace Payworks.PayClient.Errors
{
    public class Error
    {
        internal Error(string type, string message, string developerMessage)
        {
            Type = type;
            Message = message;
            DeveloperMessage = developerMessage;
        }

        public string Type { get; }
        public string Message { get; }
        public string DeveloperMessage { get; }
    }
}

namespace Payworks.PayClient.Processes
{
    public interface IInteractiveProcess
    {
    }

    internal class TransactionProcess : IInteractiveProcess
    {
    }
}

namespace Payworks.PayClient.Transactions.Actions
{
    /// <summary>Actions that a terminal asks of the merchant; the simulated card asks for none.</summary>
    public enum ActionType
    {
    }
}

namespace Payworks.PayClient.Transactions.Process
{
    public class TransactionProcessParameters
    {
        public class Builder
        {
            public TransactionProcessParameters Build()
            {
                return new TransactionProcessParameters();
            }
        }
    }
}

namespace Payworks.PayClient.Transactions
{
    public enum TransactionStatus { APPROVED, DECLINED, ABORTED }

    public class TransactionParameters
    {
        internal decimal Amount;
        internal Currency Currency;
        internal string Subject;
        internal string CustomIdentifier;

        public class Builder
        {
            private readonly TransactionParameters parameters = new TransactionParameters();

            public Builder Charge(decimal amount, Currency currency)
            {
                parameters.Amount = amount;
                parameters.Currency = currency;
                return this;
            }

            public Builder Subject(string subject)
            {
                parameters.Subject = subject;
                return this;
            }

            public Builder CustomIdentifier(string customIdentifier)
            {
                parameters.CustomIdentifier = customIdentifier;
                return this;
            }

            public TransactionParameters Build()
            {
                return parameters;
            }
        }
    }

    public class TransactionProcessDetails
    {
        public string[] Information { get; internal set; } = new string[0];
        public string TransactionStateDetails { get; internal set; }
    }

    public class Transaction
    {
        internal Transaction(JObject reply)
        {
            Status = (TransactionStatus)Enum.Parse(typeof(TransactionStatus), (string)reply["status"]);
            Identifier = (string)reply["identifier"];
            CustomerReceipt = new Receipt(reply);
        }

        public TransactionStatus Status { get; }
        public string Identifier { get; }
        public Receipt CustomerReceipt { get; }
    }
}

namespace Payworks.PayClient.Receipts
{
    public class ReceiptLineItem
    {
        internal ReceiptLineItem(string label, string value)
        {
            Label = label;
            Value = value;
        }

        public string Label { get; }
        public string Value { get; }
    }

    /// <summary>The customer's receipt of a transaction, built from the pay server's reply.</summary>
    public class Receipt
    {
        internal Receipt(JObject transaction)
        {
            DateTime created = (DateTime)transaction["created"];
            Type = new ReceiptLineItem("Receipt", "CUSTOMER");
            AmountAndCurrency = new ReceiptLineItem("Amount", ((decimal)transaction["amount"]).ToString("0.00", CultureInfo.InvariantCulture) + " " + transaction["currency"]);
            Time = new ReceiptLineItem("Time", created.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
            Date = new ReceiptLineItem("Date", created.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            Subject = new ReceiptLineItem("Subject", (string)transaction["subject"]);
            StatusText = new ReceiptLineItem("Status", (string)transaction["status"]);
            Identifier = new ReceiptLineItem("Transaction identifier", (string)transaction["identifier"]);
            MerchantDetails = Items(transaction["merchantDetails"]);
            PaymentDetails = Items(transaction["paymentDetails"]);
            ClearingDetails = Items(transaction["clearingDetails"]);
            SignatureLineRequired = (bool)transaction["signatureRequired"];
        }

        public ReceiptLineItem Type { get; }
        public ReceiptLineItem AmountAndCurrency { get; }
        public ReceiptLineItem Time { get; }
        public ReceiptLineItem Date { get; }
        public ReceiptLineItem Subject { get; }
        public ReceiptLineItem StatusText { get; }
        public ReceiptLineItem Identifier { get; }
        public List<ReceiptLineItem> MerchantDetails { get; }
        public List<ReceiptLineItem> PaymentDetails { get; }
        public List<ReceiptLineItem> ClearingDetails { get; }
        public bool SignatureLineRequired { get; }

        private static List<ReceiptLineItem> Items(JToken items)
        {
            return items.Select(i => new ReceiptLineItem((string)i["label"], (string)i["value"])).ToList();
        }
    }
}
