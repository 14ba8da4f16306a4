// Stand-in for the Windows service manager (System.ServiceProcess), which Mono does not implement. The
// installed services are the files in the folder that the environment variable SERVICES_DIR names, one a
// service, named after it and holding its status (Running, Stopped, …).
using System.IO;
using System.Linq;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        Paused = 7
    }

    public class ServiceController
    {
        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; }

        public ServiceControllerStatus Status
        {
            get
            {
                string file = Path.Combine(Folder ?? "", ServiceName);
                if (Folder == null || !File.Exists(file))
                    throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
                return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllText(file).Trim());
            }
        }

        public static ServiceController[] GetServices()
        {
            if (Folder == null || !Directory.Exists(Folder))
                return new ServiceController[0];
            return Directory.GetFiles(Folder).Select(file => new ServiceController(Path.GetFileName(file))).ToArray();
        }

        private static string Folder
        {
            get { return Environment.GetEnvironmentVariable("SERVICES_DIR"); }
        }
    }
}
