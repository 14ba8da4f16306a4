/*
 * Starts the payment window on a single-threaded apartment with the raw command-line arguments,
 * and defines the classes the order server's JSON reply is read into.
 */
namespace ElraRix
{
    static class Program
    {
        [System.STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.Run(new Form1(args));
        }
    }

    /// <summary>
    /// The order server's JSON reply: {"orders":{"status":…,"error_code":…}}.
    /// </summary>
    public class RootObject
    {
        public Orders orders { get; set; }
    }

    public class Orders
    {
        public string status { get; set; }
        public string error_code { get; set; }
    }
}
