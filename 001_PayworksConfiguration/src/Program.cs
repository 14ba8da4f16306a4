using System;
using System.Security.Principal;
using System.Reflection;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Configuration;
using System.ServiceProcess;
using System.IO;

namespace PayworksConfiguration
{
    class Program
    {
        /// <summary>
        /// Main method which decides whether the payworks service needs to be installed or not.
        /// </summary>
        /// <param name="args">Command line arguments</param>
        static void Main(string[] args)
        {

            // The payment server folder is looked up as a sibling of this exe's folder whose name
            // contains "mpos.payserver"; if none exists, FullName is read on null and the program
            // stops here.
            string payworksFolder = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location))
                                    .GetDirectories().FirstOrDefault(d => d.Name.Contains("mpos.payserver")).FullName;

            string usbPortName = getMiuraUSBPortName();
            // An empty result means no matching USB serial port was found, so nothing is
            // configured or installed.
            if (usbPortName != String.Empty)// means Miura device is connected to PC
            {
                if (isUSBPortConfigured(usbPortName,payworksFolder))// port in Miura is same as the port in configfile
                {
                    if (!isPayworksServiceInstalled())// install payworksservice if its not yet installed.
                    {
                        if (!isAdmin())
                        {
                            // The elevated copy runs Main again from the start and makes the same
                            // checks, this time as administrator.
                            runAsAdmin();
                        }
                        else
                        {
                            installPayworksService(payworksFolder, false);
                        }
                    }
                    else
                    {
                        Console.WriteLine("Service Already Configured");
                    }
                }
                else// port in Miura is different than the port in configfile
                {
                    if (!isAdmin())
                    {
                        runAsAdmin();
                    }
                    else
                    {
                        changeUSBPort(usbPortName, payworksFolder);
                    }
                }
            }
        }

        /// <summary>
        /// Changes the comport in the config.yaml located in Payworks Server folder to the comport attached to Miura.
        /// </summary>
        /// <param name="port">Connected Miura comPort number</param>
        /// <param name="payworksFolder">Payworks server installation path.</param>
        static void changeUSBPort(string port, string payworksFolder)
        {
            // This path is fixed, while isUSBPortConfigured takes the file name from the
            // "configFile" app setting; both must point at the same file for the check and the
            // edit to agree.
            string configfile = Path.Combine(payworksFolder, "server/config.yaml");
            if (File.Exists(configfile))//check if config file exists
            {
                var lines = File.ReadAllLines(configfile);

                int num = 0;
                bool modifiedInConfigFile = false;
                foreach (var line in lines)
                {
                    if (line.Contains("comlink: USB"))//found terminal configured as "USB"
                    {
                        // The port is expected on the line right after "comlink: USB", as a
                        // space-separated "port: COMx" pair; a "comlink: USB" on the last line
                        // would index past the end.
                        string[] parameters = lines[num + 1].Split(' ');
                        int index = Array.IndexOf(parameters, "port:");//port parameter is been configured for USB terminal so get the index of the port
                        // If "port:" is missing, IndexOf returns -1 and index + 1 reads the first
                        // word of the line instead.
                        if (parameters[index + 1] != port)// If miura port is not same as the port in configfile, modify the file
                        {
                            parameters[index + 1] = port; // modify the file with the port of connected Miura
                            lines[num + 1] = String.Join(" ", parameters);//update the file contents
                            modifiedInConfigFile = true;// restart serivce, when any modification has been made.
                            // Only the first USB terminal entry is looked at; later ones are left
                            // as they are.
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                    num++;
                }
                try
                {
                    if (modifiedInConfigFile)
                    {
                        File.WriteAllLines(configfile, lines);
                        Console.WriteLine("USB port changed to " + port);
                    }
                    // When nothing changed, this only installs a missing service; an installed one
                    // is left running.
                    installPayworksService(payworksFolder, modifiedInConfigFile);//install or restart the service
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception: " + ex.Message);
                }
            }
            else
            {
                Console.WriteLine("Couldn't find the config file: " + "\"" + configfile + "\"");
            }
        }

        /// <summary>
        /// Method to check whether the com port in the config.yaml locate in Payworks folder is same as the one connected.
        /// </summary>
        /// <param name="comPort">Connected comport to the Miura</param>
        /// <param name="payworksFolder">Installation path of the payworks server</param>
        /// <returns></returns>
        static bool isUSBPortConfigured(string comPort,string payworksFolder)
        {
            //config.yaml file is the configuration file for payworks server
            string fileName = ConfigurationManager.AppSettings["configFile"];//get the config file name
            string configfile = Path.Combine(payworksFolder, fileName);

            //check if config file exists
            if (File.Exists(configfile))
            {
                string[] lines = File.ReadAllLines(configfile);
                int num = 0;
                foreach (var line in lines)
                {
                    //terminal, attached to the device is been configured as "USB" in the config.yaml file
                    if (line.Contains("comlink: USB"))
                    {
                        string[] parameters = lines[num + 1].Split(' ');
                        int index = Array.IndexOf(parameters, "port:");//port parameter is been configured for USB terminal so get the index of the port
                        // Only the first "comlink: USB" entry is compared; a mismatch there
                        // returns false even if a later entry matches.
                        if (parameters[index+1] == comPort)
                        {
                            return true;//miura port and config file port are same.
                        }
                        else
                        {
                            break;
                        }
                    }
                    num++;
                }
            }
            return false;
        }

        /// <summary>
        /// Install or restart payworks server, depends on restartRequired parameter
        /// </summary>
        /// <param name="payworksFolder">Path where Payworks server is installed.</param>
        /// <param name="restartRequired">if service exists, whether it is needed to restart or not.</param>
        static void installPayworksService(string payworksFolder,bool restartRequired)
        {
            /**Install the payworks service with a batch file**/
            var payworks = ConfigurationManager.AppSettings["VBOPAYSERVICENAME"];//get the service name
            // The service is matched by a name containing the configured text, not equal to it, so
            // any service whose name includes it counts as installed.
            var installedService = ServiceController.GetServices().FirstOrDefault(serv => serv.ServiceName.Contains(payworks));//check if service exists

            string batchFileName=string.Empty;
            if (installedService == null)
            {
                batchFileName= ConfigurationManager.AppSettings["INSTALLSERVICEBATCH"];// get the service installation batch file name
            }
            else if (restartRequired) // If service already exists, get the service restart batchfile name
            {
                batchFileName= ConfigurationManager.AppSettings["RESTARTSERVICEBATCH"];
            }
            else
            {
                //if reaches here, no need to proceed further.
                return;
            }          
            string batchFile = Path.Combine(payworksFolder, batchFileName);
            //read the content of batch file
            string[] lines = File.ReadAllLines(batchFile);

            // The batch file is rewritten on disk before it runs, and the finally block below
            // restores it, so the edit lasts only for this run.
            bool reverseBatchFileBackRequired = modifyBatchFile(batchFile);// modify the batch file, so that we can view the cmd window to have a glance on installation progress

            try
            {
                Process batchProcess = new Process();
                ProcessStartInfo processInfo = new ProcessStartInfo();
                processInfo.FileName = batchFile;
                batchProcess.StartInfo = processInfo;
                batchProcess.Start();
                // Waiting here keeps the batch file edited until the install or restart has
                // finished, and the restore happens only after that.
                batchProcess.WaitForExit();
                batchProcess.Close();

            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: " + ex.Message);
            }
            finally
            {
                // The restore runs even when starting the batch fails, since modifyBatchFile has
                // already changed the file.
                if (reverseBatchFileBackRequired)
                {
                    // Reverse the batch file to its orginal state prior to modification
                    File.WriteAllLines(batchFile, lines);
                }
            }
            
        }

        /// <summary>
        /// Modify batch file so that payworks server installation/restart progress can be viewed via cmd window.
        /// </summary>
        /// <param name="filePath">Path to the batch file</param>
        /// <returns>Returns true on successful modification of bat file</returns>
        static bool modifyBatchFile(string filePath)
        {
            string[] lines = File.ReadAllLines(filePath);

            int num = 0;
            foreach (var line in lines)
            {
                // Only the first line holding "goto" is changed: its jump target is replaced with
                // the target of the next "goto" line, so that first jump skips ahead the same way
                // the next one does.
                if (line.Contains("goto"))
                {
                    string[] parameters = lines[num].Split(' ');
                    // If no later line holds "goto", the line is rejoined unchanged, but the file
                    // is still written back.
                    for (int i = num + 1; i < lines.Count(); i++)
                    {
                        if (lines[i].Contains("goto"))
                        {
                            string[] nextParameters = lines[i].Split(' ');
                            // The target is the word right after "goto"; words are split on single
                            // spaces, so extra spaces or tabs shift the positions.
                            parameters[Array.IndexOf(parameters, "goto") + 1] = nextParameters[Array.IndexOf(nextParameters, "goto") + 1];
                            break;
                        }
                    }
                    lines[num] = String.Join(" ", parameters);
                    break;
                }
                num++;
            }
            try
            {
                File.WriteAllLines(filePath, lines);
                return true;
            }
            catch (Exception)
            {
                // A failed write means the file is unchanged, so the caller must not restore it.
                return false;
            }
        }

        /// <summary>
        /// Method to know whether the Payworks server is already installed or not.
        /// </summary>
        /// <returns></returns>
        static bool isPayworksServiceInstalled()
        {
            var payworks = ConfigurationManager.AppSettings["VBOPAYSERVICENAME"];//get the service name
            // Uses the same "contains" match as installPayworksService, so both agree on whether
            // the service exists.
            var installedService = ServiceController.GetServices().FirstOrDefault(serv => serv.ServiceName.Contains(payworks));// check if the PayworkServerService is installed
            if (installedService != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get Miura serial port
        /// </summary>
        /// <returns></returns>
        static string getMiuraUSBPortName()//to find out the port number assigned for Miura (usb mode)
        {
            // The GUID is the Windows setup class for Ports (COM & LPT), so only serial and
            // parallel port devices are listed; the first whose name has both "USB" and "Serial"
            // is taken as the terminal.
            ManagementObjectSearcher ms = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_PnPEntity WHERE ClassGuid=\"{4d36e978-e325-11ce-bfc1-08002be10318}\"");
            ManagementObjectCollection moc = ms.Get();
            string output=string.Empty;
            foreach (ManagementObject o in moc)
            {
                output = Convert.ToString(o.GetPropertyValue("name"));
                if (output.Contains("USB") && output.Contains("Serial"))
                {
                    var port = output.Split(' ').Last();
                    // The last word of a name like "USB Serial Device (COM3)" is "(COM3)";
                    // removing the first character gives "COM3)", and the ')' index taken from the
                    // original "(COM3)" is 5, so Remove(4, 1) drops the closing bracket and leaves
                    // "COM3".
                    port =port.Remove(0, 1).Remove(port.IndexOf(')')-1, 1);
                    return port;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Method to know whether the current user is admin or not.
        /// </summary>
        /// <returns></returns>
        private static bool isAdmin()
        {
            using (var identity = System.Security.Principal.WindowsIdentity.GetCurrent())
            {
                var principal = new System.Security.Principal.WindowsPrincipal(identity);
                return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Method to run the current exe as admin, if it not already running as admin.
        /// </summary>
        private static void runAsAdmin()
        {
            ProcessStartInfo startinfo = new ProcessStartInfo();
            startinfo.FileName = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // The "runas" verb asks Windows for elevation; refusing the prompt throws, which the
            // catch reports.
            startinfo.Verb = "runas";
            try
            {
                // The caller waits for the elevated copy to finish, so this window stays open
                // until the configuration is done.
                Process.Start(startinfo).WaitForExit();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Couldn't configure payworks service because " + ex.Message);
                // Waits for a key so the message stays visible before the console closes.
                Console.ReadKey();
            }
        }
    }
}
