/*
 * Runs one card payment from a command-line order string and reports the result to an order server
 * when the window closes. The constructor splits the argument into merchant credentials, amount,
 * currency, device type, subject, key and order and pay ids. Form1_Load can run a configuration
 * utility first, then calls startTransaction, which logs in to the local pay client, starts the
 * transaction and fills the shared status, id and receipt fields from SDK callbacks. A completed
 * transaction ends in Application.Exit, which raises FormClosing; that handler shows a summary,
 * sends the fields to the configured API as query parameters and appends a log entry.
 */
using Payworks.PayClient;
using Payworks.PayClient.Devices;
using Payworks.PayClient.Transactions;
using Payworks.PayClient.Transactions.Actions;
using Payworks.PayClient.Transactions.Process;
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing;

namespace ElraRix
{
    public class Form1 : Form
    {

        #region Event Handlers

        /// <summary>
        /// Shared state written by the constructor and the SDK callbacks and read by the closing
        /// handler and the report step. transID stays "0" unless a transaction is approved, and the
        /// report step relies on that "0". transactionStatus uses "1" for approved, "2" for
        /// declined and "3" for aborted.
        /// </summary>
        private string processingData = String.Empty,
            merchantReceipt = String.Empty,
            transactionID = String.Empty,
            merchantIdentifier = String.Empty,
            merchantSecret = String.Empty,
            port = "8080",
            connectionType = String.Empty,
            amount = "0.00",
            subject = String.Empty,
            merchantCustomerReciept = String.Empty,
            merchantDetails = String.Empty,
            paymentDetails = String.Empty,
            clearingDetails = String.Empty,
            customerSignature = String.Empty,
            finalResponse = String.Empty,
            orderID = "0",
            payID = "0",
            transID = "0",
            card = String.Empty,
            account = String.Empty,
            aid = String.Empty,
            entryMode = String.Empty,
            transactionStatus = String.Empty,
            data = String.Empty,
            apiException = String.Empty,
            transactionMessage = String.Empty,
            API_KEY = String.Empty;

        /// <summary>
        /// Expects args[0] shaped like "prefix:f0,...,f8" with comma fields in this order: merchant
        /// identifier, secret, amount, currency code, connection type, subject, key, order id and
        /// pay id. For example "x:M,S,12.50,EUR,USB,Rent,K,42,7" shows "€12.50" and later tags the
        /// transaction "42_7". A missing argument, colon or field makes an indexer throw before the
        /// form is shown.
        /// </summary>
        public Form1(string[] args)
        {
            InitializeComponent();
            // Wired here rather than in the designer code, so every close, including a user
            // closing early, triggers the report.
            FormClosing += Form1_FormClosing;
            // Initilizing the variables
            string[] messageParts = args[0].Split(':');// Gets the Message from RENTELIX
            string[] Message = messageParts[1].Split(',');

            // Setting up variables for transaction
            merchantIdentifier = Message[0];
            merchantSecret = Message[1];
            amount = Message[2];
            // The label text also serves as the stored currency code, and startTransaction parses
            // it into the Currency enum, so it must match an enum name exactly.
            lblCurrency.Text = Message[3];
            // Only USD and EUR get a symbol, and for any other code lblAmount keeps its designer
            // text "Amount".
            if (lblCurrency.Text == "USD")
            {
                lblAmount.Text = "$" + amount;
            }
            else if (lblCurrency.Text == "EUR")
            {
                lblAmount.Text = "€" + amount;
            }
            connectionType = Message[4];
            subject = Message[5];
            // If there is no seventh field, the placeholder text is sent as the Authorization
            // header instead.
            try
            {
                API_KEY = Message[6];
            }
            catch
            {
                API_KEY = "API KEY NOT PROVIDED BY RENTELIX PAGE";
            }
            orderID = Message[7];
            payID = Message[8];

            // The app setting replaces the "8080" default. A missing "Port" key makes ToString
            // throw a NullReferenceException.
            port = System.Configuration.ConfigurationManager.AppSettings["Port"].ToString();

            // If in debug mode, show transaction info
            if (System.Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["DebugMode"]) == true)
            {
                // In debug mode the connection and transaction groups and the response box are
                // shown and filled. Otherwise only the logo, amount and progress label stay
                // visible.
                grpConnection.Visible = true;
                grpTransaction.Visible = true;
                txtResponse.Visible = true;

                txtPort.Text = port;
                txtMerchantIdentifier.Text = merchantIdentifier;
                txtMerchantSecret.Text = merchantSecret;
                txtEnvironment.Text = System.Configuration.ConfigurationManager.AppSettings["Environment"].ToString();
                txtDebugAmount.Text = Message[2];
                txtDevice.Text = connectionType;
                txtSubject.Text = subject;
                txtDebugCurrency.Text = Message[3];
            }
            else
            {
                grpConnection.Visible = false;
                grpTransaction.Visible = false;
                txtResponse.Visible = false;
            }
        }

        public Form1()
        {
        }


        #endregion

        #region Methods

        /// <summary>
        /// Creates a PosClient for the pay server on localhost at the configured port and connects.
        /// Everything after login, including device choice, the charge and the final exit, happens
        /// inside the callbacks passed to ConnectAndLogin.
        /// </summary>
        private void startTransaction()
        {
            // The default Device is kept when connectionType matches none of "Bluetooth", "USB" or
            // "Wifi".
            Payworks.PayClient.Devices.Device connectingDevice = new Device();
            // Setting up payment
            Payworks.PayClient.PosClient pos = new PosClient("localhost", System.Convert.ToInt32(port));
            // MOCK is used unless the Environment setting is exactly "TEST" or "LIVE". The
            // comparison is case-sensitive, so "test" still gives MOCK.
            var env = Payworks.PayClient.Environment.MOCK;
            if (System.Configuration.ConfigurationManager.AppSettings["Environment"].ToString() == "TEST")
            {
                env = Payworks.PayClient.Environment.TEST;
            }
            else if (System.Configuration.ConfigurationManager.AppSettings["Environment"].ToString() == "LIVE")
            {
                env = Payworks.PayClient.Environment.LIVE;
            }

            // Disconnecting the Client SDK, once the login fails or the transaction completes
            Action disconnect = () => pos.Disconnect((Payworks.PayClient.Errors.Error error) =>
            {
                // A disconnect error is shown first. If the pay service is not running, its status
                // text then replaces that message.
                if (error != null)
                {
                //we failed to disconnect
                    Set_Processing_Message(error.Message + "\r\n" + error.Type);
                    if (Payworks_Service_Status() != "Running")
                    {
                        Set_Processing_Message(Payworks_Service_Status() + "\r\n" + error.Message);
                    }

                }
            });

            // On a login error the developer message and type are shown, the client disconnects
            // and nothing else runs. On success a device is picked and the transaction is started.
            pos.ConnectAndLogin(merchantIdentifier, merchantSecret, env, (System.Collections.Generic.List<Device> devices, Payworks.PayClient.Errors.Error error) =>
            {
                if (error != null)
                {
                    // Display error
                    Set_Processing_Message(error.DeveloperMessage.ToString() + "\r\n" + error.Type);
                    if (Payworks_Service_Status() != "Running")
                    {
                        Set_Processing_Message(Payworks_Service_Status());
                    }
                    disconnect();
                    return;
                }
                else
                {

                    // The device is picked by a fixed position in the returned list: Bluetooth 1,
                    // USB 2 and Wifi 3, so index 0 is never chosen. The list must hold at least
                    // index+1 entries, or List throws ArgumentOutOfRangeException.
                    if (connectionType == "Bluetooth")
                    {
                        connectingDevice = devices[1];
                    }
                    else if (connectionType == "USB")
                    {
                        connectingDevice = devices[2];
                    }
                    else if (connectionType == "Wifi")
                    {
                        connectingDevice = devices[3];
                    }

                    // Charge Amount and Currency
                    TransactionParameters txParams = new TransactionParameters.Builder()
                    .Charge(System.Convert.ToDecimal(amount), (Currency)Enum.Parse(typeof(Currency), lblCurrency.Text))
                    .Subject(subject)
                    .CustomIdentifier(orderID + "_" + payID)
                    .Build();

                    // Transaction function complete

                    TransactionProcessParameters parameters = new TransactionProcessParameters.Builder()
                    .Build();

                    // Three callbacks are passed: status updates, action requests and completion.
                    // The action callback is empty, so no requested action gets an answer from
                    // this code.
                    Payworks.PayClient.Processes.IInteractiveProcess process = pos.GetTransactionModule().StartTransaction(
                        connectingDevice,
                        txParams,
                        parameters,
                    (Payworks.PayClient.Transactions.Transaction transaction, Payworks.PayClient.Transactions.TransactionProcessDetails transactionProcessDetails, bool abortable) =>
                    {
                        // Information needs at least two entries. Status is set only when the
                        // first entry exactly matches "Payment approved", "Declined" or "Payment
                        // aborted". Any other text leaves the last status and message as they
                        // were.
                        processingData = transactionProcessDetails.Information[0] + " " + transactionProcessDetails.Information[1] + "\r\n" + transactionProcessDetails.TransactionStateDetails;
                        Set_Processing_Message(processingData);
                        if (transactionProcessDetails.Information[0] == "Payment approved")
                        {
                            transactionStatus = "1";
                            transactionMessage = transactionProcessDetails.Information[0];
                        }
                        else if (transactionProcessDetails.Information[0] == "Declined")
                        {

                            transactionStatus = "2";
                            transactionMessage = transactionProcessDetails.Information[0];
                        }
                        else if (transactionProcessDetails.Information[0] == "Payment aborted")
                        {
                            transactionStatus = "3";
                            transactionMessage = transactionProcessDetails.Information[0];
                        }
                    },
                    (Payworks.PayClient.Transactions.Actions.ActionType actionType) =>
                    {
                    },
                    (Payworks.PayClient.Transactions.Transaction transaction, Payworks.PayClient.Transactions.TransactionProcessDetails transactionProcessDetails, Payworks.PayClient.Errors.Error errors) =>
                    {
                        // On an error the message is shown, with the plain text only for the
                        // connectivity message and the developer message otherwise, and the client
                        // disconnects. It then returns without Application.Exit, so the window
                        // stays open and the report is sent only when the user closes it.
                        if (errors != null)
                        {
                        // Display error or say something
                        if (errors.Message == "Check your internet connection")
                            {
                                Set_Processing_Message(errors.Message + "\r\n" + errors.Type);
                            }
                            else
                            {
                                Set_Processing_Message(errors.DeveloperMessage + "\r\n" + errors.Type);
                            }
                            if (Payworks_Service_Status() != "Running")
                            {
                                Set_Processing_Message(Payworks_Service_Status() + "\r\n" + errors.Message);
                            }

                            disconnect();
                            return;
                        }
                        else
                        {
                            // Only an approved transaction sets transID. Otherwise it stays "0",
                            // and Send_Response_To_RENTELIX_Server then reads the outcome from
                            // transactionStatus and transactionMessage.
                            if (transaction.Status == TransactionStatus.APPROVED)
                            {
                                transactionID = "\r\nPWID: " + transaction.Identifier + "\r\n";
                                transID = transaction.Identifier;
                            }

                            // Any exception while reading the receipt, such as a null receipt or
                            // item, is replaced by a generic message. Disconnect and exit still
                            // run after it.
                            try
                            {
                                Payworks.PayClient.Receipts.Receipt resultReceipt = transaction.CustomerReceipt;

                                merchantDetails = "\r\nMerchant Details \r\n  ";
                                merchantReceipt = "\r\nReceipt Type: " + resultReceipt.Type.Value + "\r\n";
                                foreach (Payworks.PayClient.Receipts.ReceiptLineItem li in resultReceipt.MerchantDetails)
                                {
                                    merchantDetails = merchantDetails + "\r\n" + li.Label + ": " + li.Value;
                                }

                                Console.WriteLine("Amount: " + resultReceipt.AmountAndCurrency.Value);
                                Console.WriteLine("Time: " + resultReceipt.Time.Value);
                                Console.WriteLine("Date: " + resultReceipt.Date.Value);
                                Console.WriteLine("Subject: " + resultReceipt.Subject.Value);
                                Console.WriteLine("Status: " + resultReceipt.StatusText.Value);
                                Console.WriteLine("Transaction identifier: " + resultReceipt.Identifier.Value);

                                Console.WriteLine("PAYMENT DETAILS:");
                                paymentDetails = "\r\nPAYMENT DETAILS \r\n";
                                // Payment detail lines are matched by exact label into card,
                                // account, aid and entryMode. A label that never appears leaves
                                // its field as an empty string.
                                foreach (Payworks.PayClient.Receipts.ReceiptLineItem li in resultReceipt.PaymentDetails)
                                {
                                    paymentDetails = paymentDetails + "\r\n" + li.Label + ": " + li.Value;
                                    if (li.Label == "Scheme")
                                    {
                                        card = li.Value;
                                    }
                                    else if (li.Label == "Account")
                                    {
                                        account = li.Value;
                                    }
                                    else if (li.Label == "AID")
                                    {
                                        aid = li.Value;
                                    }
                                    else if (li.Label == "Entry Mode")
                                    {
                                        entryMode = li.Value;
                                    }
                                }
                                // Values are joined into JSON text by hand. For example aid "A",
                                // account "B", card "C" and an absent entry mode give
                                // {"AID":"A","Account":"B","Card":"C","EntryMode":""}.
                                data = "{\"AID\":\"" + aid + "\",\"Account\":\"" + account + "\",\"Card\":\"" + card + "\",\"EntryMode\":\"" + entryMode + "\"}";
                                Console.WriteLine("CLEARING DETAILS:");
                                // Clearing lines are appended to whatever clearingDetails already
                                // holds.
                                foreach (Payworks.PayClient.Receipts.ReceiptLineItem li in resultReceipt.ClearingDetails)
                                {
                                    Console.WriteLine("\t " + li.Label + ": " + li.Value);
                                    clearingDetails = clearingDetails + "\r\n" + li.Label + ": " + li.Value;
                                }
                                if (resultReceipt.SignatureLineRequired)
                                {
                                    Console.WriteLine("Customer Signature: ________________________");
                                    customerSignature = "\nCustomer Signature: ________________________";
                                }
                            }
                            catch
                            {
                                Set_Processing_Message("Internal Server Error" + "\r\n" + "UNEXPECTED_ERROR. Please Try Again.");
                                if (Payworks_Service_Status() != "Running")
                                {
                                    Set_Processing_Message(Payworks_Service_Status());
                                }
                            }
                            // Application.Exit closes the form, which raises FormClosing and so
                            // sends the report.
                            disconnect();
                            Application.Exit();
                        }
                    });
                }
            });

            // Runs on the thread that called startTransaction, which from Form1_Load is the UI
            // thread, so the label is set directly.
            if (!Check_Port_Availability(System.Convert.ToInt32(port)))
            {
                lblProcessingData.Text = "Port already in use. Please wait or try using another port.";
            }
        }

        /// <summary>
        /// Callbacks may arrive off the UI thread. Invoke then runs the assignment on the UI thread
        /// and waits for it. Each call replaces the text, so a later message hides an earlier one.
        /// </summary>
        private void Set_Processing_Message(string processingStatus)
        {
            if (lblProcessingData.InvokeRequired)
                lblProcessingData.Invoke(new MethodInvoker(() => {
                    this.lblProcessingData.Text = processingStatus;
                }));
            else
                this.lblProcessingData.Text = processingStatus;
        }

        /// <summary>
        /// Same marshalling as Set_Processing_Message, for the multiline response box.
        /// </summary>
        private void Set_Response_Message(string response)
        {
            if (txtResponse.InvokeRequired)
                txtResponse.Invoke(new MethodInvoker(() => {
                    this.txtResponse.Text = response;
                }));
            else
                this.txtResponse.Text = response;
        }

        /// <summary>
        /// Sends a GET to the "API" setting with the order fields as query parameters. It parses
        /// the JSON reply and shows it in debug mode, or shows it only when the status is "ERROR"
        /// otherwise. Every outcome, including exceptions, is written by LogFile in finally.
        /// </summary>
        private void Send_Response_To_RENTELIX_Server()
        {
            string rentelix_Response = String.Empty;
            try
            {
                rentelix_Response = System.Configuration.ConfigurationManager.AppSettings["API"].ToString() + "?a=update_order" + "&TransactionID=" + transID;

                // Assign Success or Failed Text

                if (transID != "0")
                {
                    transactionStatus = "1";
                    transactionMessage = "Payment approved";
                }
                else if (transactionMessage == "")
                {
                    transactionMessage = "Declined";
                    transactionStatus = "2";
                }


                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest
                .Create(new Uri(rentelix_Response
                + "&OrderID=" + orderID
                + "&PayID=" + payID
                + "&OrderStatus=" + transactionStatus
                + "&OrderMessage=" + transactionMessage
                + "&OrderData=" + data));

                httpWebRequest.Headers.Add("Authorization", API_KEY);

                // The protocol set is assigned before GetResponse, which is where the connection
                // is made.
                System.Net.ServicePointManager.SecurityProtocol =
                SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                string response = httpResponse.StatusCode.ToString();

                Stream dataStream = httpResponse.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string result = reader.ReadToEnd();
                reader.Close();
                httpResponse.Close();
                // The reply must contain an "orders" object. If it does not, js.orders is null and
                // the next line throws, and the catch below records it.
                var js = Newtonsoft.Json.JsonConvert.DeserializeObject<RootObject>(result);
                apiException = "status=" + js.orders.status + ",error_code=" + js.orders.error_code + ",httpResponse=" + response;

                if (System.Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["DebugMode"]) == true)
                {
                    MessageBox.Show("Http Response: " + response + "\r\n" + result + "\r\n\r\n" + rentelix_Response
                + "&OrderID=" + orderID
                + "&PayID=" + payID
                + "&OrderStatus=" + transactionStatus
                + "&OrderMessage=" + transactionMessage
                + "&OrderData=" + data, "Debug Mode");
                }
                else
                {
                    if (js.orders.status == "ERROR")
                    {
                        MessageBox.Show("Something went wrong. Please check log file and contact support team." + "\r\n" + "Error: "
                            + js.orders.error_code, "RENTELIX Error");
                    }
                }
            }
            catch (Exception ex)
            {

                // Keeps the same key=value layout as a normal run, with status and error_code
                // empty and the exception message in place of the HTTP status.
                apiException = "status=,error_code=,httpResponse=" + ex.Message;
                MessageBox.Show(ex.Message, "RENTELIX Exception");
            }
            finally
            {
                // Runs even when building the URL failed, in which case rentelix_Response is still
                // empty and only the query part is logged.
                LogFile(apiException,
                    rentelix_Response
                + "&OrderID=" + orderID
                + "&PayID=" + payID
                + "&OrderStatus=" + transactionStatus
                + "&OrderMessage=" + transactionMessage
                + "&OrderData=" + data);
            }
        }

        /// <summary>
        /// Tries a TCP connect to the port on localhost. It returns false only when the exception
        /// message is exactly the already-connected text. A successful connect, a refused
        /// connection or any other exception returns true.
        /// </summary>
        private bool Check_Port_Availability(int port)
        {
            try
            {
                System.Net.Sockets.TcpClient tcpClient = new System.Net.Sockets.TcpClient();
                tcpClient.Connect("localhost", port);
                tcpClient.Close();
                return true;
            }
            catch (Exception e)
            {
                if (e.Message == "A connect request was made on an already connected socket")
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Returns "Running" only when the service is running, and callers compare against that
        /// exact string. Every other result is user-facing text, including the exception message
        /// when the service cannot be queried, for example when it is not installed.
        /// </summary>
        private string Payworks_Service_Status()
        {
            try
            {
                System.ServiceProcess.ServiceController ctl = new System.ServiceProcess.ServiceController("PayServer");
                switch (ctl.Status)
                {
                    case System.ServiceProcess.ServiceControllerStatus.Running:
                        return "Running";
                    case System.ServiceProcess.ServiceControllerStatus.Stopped:
                        return "PayServer service Stopped. Please start Payserver service";
                    case System.ServiceProcess.ServiceControllerStatus.Paused:
                        return "PayServer service Paused. Please start Payserver service";
                    case System.ServiceProcess.ServiceControllerStatus.StopPending:
                        return "PayServer service Stopping";
                    case System.ServiceProcess.ServiceControllerStatus.StartPending:
                        return "PayServer service Starting";
                    default:
                        return "PayServer service Status Changing";
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Shows a summary in the response box, then sends the report on the UI thread, so the
        /// window stays until the HTTP call finishes or fails.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            string zenleDexResponse =
                  "TransactionID: " + transID
                + "\r\nOrderID: " + orderID
                + "\r\nPayID: " + payID
                + "\r\nOrder Status: " + transactionStatus
                + "\r\nOrder Message=" + transactionMessage
                + "\r\nOrder Data: " + data;

            Set_Processing_Message("Application closing. Please wait...");
            Set_Response_Message(zenleDexResponse);
            Send_Response_To_RENTELIX_Server();
        }

        /// <summary>
        /// Appends one entry, with time, exception text and request URL, to logfile.txt in a
        /// Payworks folder under the user's Personal folder. The folder and file are created on
        /// first use.
        /// </summary>
        public void LogFile(string exception, string data)
        {
            StreamWriter outputFile;
            string logFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\Payworks";
            if (!Directory.Exists(logFolder))
            {
                Directory.CreateDirectory(logFolder);
                outputFile = new StreamWriter(logFolder + @"\logfile.txt");
            }
            else
            {
                outputFile = File.AppendText(logFolder + @"\logfile.txt");
            }
            outputFile.WriteLine("Data Time: " + System.DateTime.Now);
            outputFile.WriteLine("Exception: " + exception);
            outputFile.WriteLine("Requested Data:" + "\r\n" + data);
            outputFile.Close();
        }

        /// <summary>
        /// When AutoConfigure is true, the utility runs first and the transaction waits for it. Its
        /// failure is only reported, and finally still starts the transaction. A missing setting
        /// converts to false. TopMost is switched on and off to bring the window to the front.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                if(System.Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["AutoConfigure"]))
                    ConfigureMiuraDevice();
            }
            catch(Exception exception)
            {
                MessageBox.Show("Couldn't Configure Miura Device Automatically due to " + exception.Message, "RENTELIX Error");
            }
            finally
            {
                this.TopMost = true;
                this.startTransaction();
                this.TopMost = false;
            }
        }

        private void ConfigureMiuraDevice()
        {
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            // The UtilityPath setting is resolved relative to the folder of the running assembly.
            startInfo.FileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) , Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["UtilityPath"]));
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            System.Diagnostics.Process proc = System.Diagnostics.Process.Start(startInfo);
            // Blocks the UI thread until the utility exits, so startTransaction cannot begin while
            // it is running.
            proc.WaitForExit();
            proc.Close();
        }

        #endregion

        #region DesignHandlers

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.lblProcessingData = new System.Windows.Forms.Label();
            this.lblAmount = new System.Windows.Forms.Label();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpConnection = new System.Windows.Forms.GroupBox();
            this.txtEnvironment = new System.Windows.Forms.TextBox();
            this.txtMerchantSecret = new System.Windows.Forms.TextBox();
            this.txtMerchantIdentifier = new System.Windows.Forms.TextBox();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lblMerchantSecret = new System.Windows.Forms.Label();
            this.lblMerchantIdentifier = new System.Windows.Forms.Label();
            this.lblPort = new System.Windows.Forms.Label();
            this.grpTransaction = new System.Windows.Forms.GroupBox();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.txtDevice = new System.Windows.Forms.TextBox();
            this.lblDevice = new System.Windows.Forms.Label();
            this.txtDebugCurrency = new System.Windows.Forms.TextBox();
            this.lblDebugCurrency = new System.Windows.Forms.Label();
            this.txtDebugAmount = new System.Windows.Forms.TextBox();
            this.lblDebugAmount = new System.Windows.Forms.Label();
            this.txtResponse = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.grpConnection.SuspendLayout();
            this.grpTransaction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblProcessingData
            // 
            this.lblProcessingData.AutoSize = true;
            this.lblProcessingData.Location = new System.Drawing.Point(12, 281);
            this.lblProcessingData.MaximumSize = new System.Drawing.Size(290, 0);
            this.lblProcessingData.Name = "lblProcessingData";
            this.lblProcessingData.Size = new System.Drawing.Size(48, 13);
            this.lblProcessingData.TabIndex = 11;
            this.lblProcessingData.Text = "Progress";
            // 
            // lblAmount
            // 
            this.lblAmount.AutoSize = true;
            this.lblAmount.Font = new System.Drawing.Font("Arial Rounded MT Bold", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAmount.Location = new System.Drawing.Point(30, 215);
            this.lblAmount.MaximumSize = new System.Drawing.Size(290, 0);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(100, 28);
            this.lblAmount.TabIndex = 13;
            this.lblAmount.Text = "Amount";
            // 
            // lblCurrency
            // 
            this.lblCurrency.AutoSize = true;
            this.lblCurrency.Font = new System.Drawing.Font("Arial Rounded MT Bold", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrency.Location = new System.Drawing.Point(187, 215);
            this.lblCurrency.MaximumSize = new System.Drawing.Size(290, 0);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(121, 28);
            this.lblCurrency.TabIndex = 14;
            this.lblCurrency.Text = "Currency";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(214, 508);
            this.label1.MaximumSize = new System.Drawing.Size(290, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "RENTELIX Pay v0.912";
            // 
            // grpConnection
            // 
            this.grpConnection.Controls.Add(this.txtEnvironment);
            this.grpConnection.Controls.Add(this.txtMerchantSecret);
            this.grpConnection.Controls.Add(this.txtMerchantIdentifier);
            this.grpConnection.Controls.Add(this.txtPort);
            this.grpConnection.Controls.Add(this.label5);
            this.grpConnection.Controls.Add(this.lblMerchantSecret);
            this.grpConnection.Controls.Add(this.lblMerchantIdentifier);
            this.grpConnection.Controls.Add(this.lblPort);
            this.grpConnection.Location = new System.Drawing.Point(14, 7);
            this.grpConnection.Name = "grpConnection";
            this.grpConnection.Size = new System.Drawing.Size(286, 159);
            this.grpConnection.TabIndex = 16;
            this.grpConnection.TabStop = false;
            this.grpConnection.Text = "Connection";
            // 
            // txtEnvironment
            // 
            this.txtEnvironment.Location = new System.Drawing.Point(120, 113);
            this.txtEnvironment.Name = "txtEnvironment";
            this.txtEnvironment.ReadOnly = true;
            this.txtEnvironment.Size = new System.Drawing.Size(162, 20);
            this.txtEnvironment.TabIndex = 7;
            // 
            // txtMerchantSecret
            // 
            this.txtMerchantSecret.Location = new System.Drawing.Point(120, 85);
            this.txtMerchantSecret.Name = "txtMerchantSecret";
            this.txtMerchantSecret.ReadOnly = true;
            this.txtMerchantSecret.Size = new System.Drawing.Size(162, 20);
            this.txtMerchantSecret.TabIndex = 6;
            // 
            // txtMerchantIdentifier
            // 
            this.txtMerchantIdentifier.Location = new System.Drawing.Point(120, 58);
            this.txtMerchantIdentifier.Name = "txtMerchantIdentifier";
            this.txtMerchantIdentifier.ReadOnly = true;
            this.txtMerchantIdentifier.Size = new System.Drawing.Size(162, 20);
            this.txtMerchantIdentifier.TabIndex = 5;
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(120, 29);
            this.txtPort.Name = "txtPort";
            this.txtPort.ReadOnly = true;
            this.txtPort.Size = new System.Drawing.Size(100, 20);
            this.txtPort.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 116);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Environment";
            // 
            // lblMerchantSecret
            // 
            this.lblMerchantSecret.AutoSize = true;
            this.lblMerchantSecret.Location = new System.Drawing.Point(13, 86);
            this.lblMerchantSecret.Name = "lblMerchantSecret";
            this.lblMerchantSecret.Size = new System.Drawing.Size(86, 13);
            this.lblMerchantSecret.TabIndex = 2;
            this.lblMerchantSecret.Text = "Merchant Secret";
            // 
            // lblMerchantIdentifier
            // 
            this.lblMerchantIdentifier.AutoSize = true;
            this.lblMerchantIdentifier.Location = new System.Drawing.Point(13, 59);
            this.lblMerchantIdentifier.Name = "lblMerchantIdentifier";
            this.lblMerchantIdentifier.Size = new System.Drawing.Size(95, 13);
            this.lblMerchantIdentifier.TabIndex = 1;
            this.lblMerchantIdentifier.Text = "Merchant Identifier";
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(13, 32);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(26, 13);
            this.lblPort.TabIndex = 0;
            this.lblPort.Text = "Port";
            // 
            // grpTransaction
            // 
            this.grpTransaction.Controls.Add(this.txtSubject);
            this.grpTransaction.Controls.Add(this.lblSubject);
            this.grpTransaction.Controls.Add(this.txtDevice);
            this.grpTransaction.Controls.Add(this.lblDevice);
            this.grpTransaction.Controls.Add(this.txtDebugCurrency);
            this.grpTransaction.Controls.Add(this.lblDebugCurrency);
            this.grpTransaction.Controls.Add(this.txtDebugAmount);
            this.grpTransaction.Controls.Add(this.lblDebugAmount);
            this.grpTransaction.Location = new System.Drawing.Point(13, 172);
            this.grpTransaction.Name = "grpTransaction";
            this.grpTransaction.Size = new System.Drawing.Size(287, 100);
            this.grpTransaction.TabIndex = 17;
            this.grpTransaction.TabStop = false;
            this.grpTransaction.Text = "Transaction";
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(60, 69);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.ReadOnly = true;
            this.txtSubject.Size = new System.Drawing.Size(216, 20);
            this.txtSubject.TabIndex = 8;
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new System.Drawing.Point(6, 71);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(43, 13);
            this.lblSubject.TabIndex = 12;
            this.lblSubject.Text = "Subject";
            // 
            // txtDevice
            // 
            this.txtDevice.Location = new System.Drawing.Point(60, 43);
            this.txtDevice.Name = "txtDevice";
            this.txtDevice.ReadOnly = true;
            this.txtDevice.Size = new System.Drawing.Size(108, 20);
            this.txtDevice.TabIndex = 8;
            // 
            // lblDevice
            // 
            this.lblDevice.AutoSize = true;
            this.lblDevice.Location = new System.Drawing.Point(6, 46);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new System.Drawing.Size(41, 13);
            this.lblDevice.TabIndex = 11;
            this.lblDevice.Text = "Device";
            // 
            // txtDebugCurrency
            // 
            this.txtDebugCurrency.Location = new System.Drawing.Point(231, 16);
            this.txtDebugCurrency.Name = "txtDebugCurrency";
            this.txtDebugCurrency.ReadOnly = true;
            this.txtDebugCurrency.Size = new System.Drawing.Size(45, 20);
            this.txtDebugCurrency.TabIndex = 10;
            // 
            // lblDebugCurrency
            // 
            this.lblDebugCurrency.AutoSize = true;
            this.lblDebugCurrency.Location = new System.Drawing.Point(176, 19);
            this.lblDebugCurrency.Name = "lblDebugCurrency";
            this.lblDebugCurrency.Size = new System.Drawing.Size(49, 13);
            this.lblDebugCurrency.TabIndex = 9;
            this.lblDebugCurrency.Text = "Currency";
            // 
            // txtDebugAmount
            // 
            this.txtDebugAmount.Location = new System.Drawing.Point(60, 16);
            this.txtDebugAmount.Name = "txtDebugAmount";
            this.txtDebugAmount.ReadOnly = true;
            this.txtDebugAmount.Size = new System.Drawing.Size(45, 20);
            this.txtDebugAmount.TabIndex = 8;
            // 
            // lblDebugAmount
            // 
            this.lblDebugAmount.AutoSize = true;
            this.lblDebugAmount.Location = new System.Drawing.Point(6, 18);
            this.lblDebugAmount.Name = "lblDebugAmount";
            this.lblDebugAmount.Size = new System.Drawing.Size(43, 13);
            this.lblDebugAmount.TabIndex = 8;
            this.lblDebugAmount.Text = "Amount";
            // 
            // txtResponse
            // 
            this.txtResponse.Location = new System.Drawing.Point(12, 353);
            this.txtResponse.Multiline = true;
            this.txtResponse.Name = "txtResponse";
            this.txtResponse.ReadOnly = true;
            this.txtResponse.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtResponse.Size = new System.Drawing.Size(288, 152);
            this.txtResponse.TabIndex = 18;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZenleDex.Properties.Resources.RENTELIX_Pay;
            this.pictureBox1.Location = new System.Drawing.Point(80, 33);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(153, 121);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 530);
            this.Controls.Add(this.txtResponse);
            this.Controls.Add(this.grpTransaction);
            this.Controls.Add(this.grpConnection);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblCurrency);
            this.Controls.Add(this.lblAmount);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblProcessingData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(-10000, -10000);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RENTELIX Pay";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.grpConnection.ResumeLayout(false);
            this.grpConnection.PerformLayout();
            this.grpTransaction.ResumeLayout(false);
            this.grpTransaction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;



        /// <summary>
        /// lblProcessingData receives every progress and error message, so each new status
        /// overwrites the previous one.
        /// </summary>
        private System.Windows.Forms.Label lblProcessingData;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblAmount;
        private System.Windows.Forms.Label lblCurrency;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpConnection;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblMerchantSecret;
        private System.Windows.Forms.Label lblMerchantIdentifier;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtMerchantSecret;
        private System.Windows.Forms.TextBox txtMerchantIdentifier;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.TextBox txtEnvironment;
        private System.Windows.Forms.GroupBox grpTransaction;
        private System.Windows.Forms.Label lblDebugAmount;
        private System.Windows.Forms.Label lblDebugCurrency;
        private System.Windows.Forms.TextBox txtDebugAmount;
        private System.Windows.Forms.TextBox txtDebugCurrency;
        private System.Windows.Forms.Label lblDevice;
        private System.Windows.Forms.TextBox txtDevice;
        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.TextBox txtResponse;
    }
}
