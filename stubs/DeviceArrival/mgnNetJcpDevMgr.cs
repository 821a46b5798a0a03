// Stands in for the vendor's device-arrival notice (mgnNetJcpDevMgr / mgnNetJcpDev: units on the
// vendor's USB driver). The unit is the folder named by the environment variable GPS_UNIT_FOLDER,
// the same folder that poses as the unit on the device link (stubs/RAPIWrapper): the folder
// appearing is the unit arriving, the folder disappearing is the unit leaving.
using System;
using System.IO;
using System.Threading;

namespace MapSend.Communication
{
    /// <summary>
    /// Watches for units: checks once a second, from a second after it is made, whether the unit
    /// folder exists, and raises OnDevArrival each time it appears (also when it is there at the
    /// first check).
    /// </summary>
    public class mgnNetJcpDevMgr
    {
        public delegate void DevArrival(mgnNetJcpDev dev);

        /// <summary>
        /// Raised on a worker thread.
        /// </summary>
        public event DevArrival OnDevArrival;

        private const string UnitFolderVariable = "GPS_UNIT_FOLDER";
        private const int CheckInterval = 1000;

        private readonly Timer timer;
        private bool unitPresent;

        public mgnNetJcpDevMgr()
        {
            timer = new Timer(CheckUnit, null, CheckInterval, CheckInterval);
        }

        /// <summary>
        /// The first unit connected now; false (and dev left as it is) when there is none.
        /// </summary>
        public bool First(ref mgnNetJcpDev dev)
        {
            string folder = UnitFolder();
            if (folder == null)
            {
                return false;
            }
            dev = new mgnNetJcpDev(folder);
            return true;
        }

        private void CheckUnit(object state)
        {
            string folder = UnitFolder();
            bool arrived = folder != null && !unitPresent;
            unitPresent = folder != null;
            if (arrived && OnDevArrival != null)
            {
                OnDevArrival(new mgnNetJcpDev(folder));
            }
        }

        private static string UnitFolder()
        {
            string folder = Environment.GetEnvironmentVariable(UnitFolderVariable);
            if (String.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return null;
            }
            return folder;
        }
    }

    /// <summary>
    /// One unit found by mgnNetJcpDevMgr.
    /// </summary>
    public class mgnNetJcpDev
    {
        private readonly string unitFolder;

        public mgnNetJcpDev(string unitFolder)
        {
            this.unitFolder = unitFolder;
        }

        /// <summary>
        /// The serial port on which the unit sends its NMEA position messages: the first line of
        /// MudPort.txt in the unit folder (e.g. /dev/ttyUSB0), null when the file is missing.
        /// </summary>
        public string MudName()
        {
            string file = Path.Combine(unitFolder, "MudPort.txt");
            if (!File.Exists(file))
            {
                return null;
            }
            using (StreamReader reader = new StreamReader(file))
            {
                string line = reader.ReadLine();
                return line == null ? null : line.Trim();
            }
        }
    }
}
