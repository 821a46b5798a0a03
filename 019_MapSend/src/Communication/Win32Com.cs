// The serial port calls that NMEA makes (CreateFile, ReadFile, the read timeouts, CancelIo,
// CloseHandle), written over System.IO.Ports.SerialPort.
// Stand-in part, for the serial GPS that this machine lacks: when the setting GPS_NMEA_FILE names
// a file of NMEA sentences (or a named pipe that a writer keeps fed), CreateFile opens it instead
// of the port, and ReadFile hands it out at the pace of a 4800-baud line.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace MapSend.Communication
{
    /// <summary>
    /// Ports are known by handles that only this class gives out. Reading a port never fails on
    /// silence: a read that times out returns true with no bytes.
    /// </summary>
    static class Win32Com
    {
        public const uint GENERIC_READ = 0x80000000;
        public const uint OPEN_EXISTING = 3;
        public const int INVALID_HANDLE_VALUE = -1;

        /// <summary>
        /// NMEA 0183 talkers send at 4800 baud, about 480 characters a second.
        /// </summary>
        private const int BaudRate = 4800;

        private const string NMEAFileVariable = "GPS_NMEA_FILE";

        /// <summary>
        /// Read timeouts in milliseconds: a read returns when the line is silent for
        /// ReadIntervalTimeout, or after ReadTotalTimeoutConstant plus ReadTotalTimeoutMultiplier
        /// for each byte asked for.
        /// </summary>
        public struct COMMTIMEOUTS
        {
            public uint ReadIntervalTimeout;
            public uint ReadTotalTimeoutMultiplier;
            public uint ReadTotalTimeoutConstant;
        }

        private class OpenPort
        {
            public SerialPort port;
            public Stream file;
            public COMMTIMEOUTS timeouts;
        }

        private static Dictionary<IntPtr, OpenPort> ports = new Dictionary<IntPtr, OpenPort>();
        private static int lastHandle = 0;

        /// <summary>
        /// Opens the port for reading; INVALID_HANDLE_VALUE when it is missing or in use.
        /// </summary>
        public static IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes,
                                        uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile)
        {
            OpenPort open = new OpenPort();
            try
            {
                string nmeaFile = Environment.GetEnvironmentVariable(NMEAFileVariable);
                if (!String.IsNullOrEmpty(nmeaFile))
                {
                    open.file = new FileStream(nmeaFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                else
                {
                    // The \\.\ prefix of ports from COM10 up is Windows' own.
                    if (fileName.StartsWith("\\\\.\\"))
                        fileName = fileName.Substring(4);
                    open.port = new SerialPort(fileName, BaudRate);
                    open.port.Open();
                }
            }
            catch
            {
                return new IntPtr(INVALID_HANDLE_VALUE);
            }

            lock (ports)
            {
                IntPtr handle = new IntPtr(++lastHandle);
                ports[handle] = open;
                return handle;
            }
        }

        public static bool GetCommTimeouts(IntPtr handle, out COMMTIMEOUTS timeouts)
        {
            OpenPort open = Find(handle);
            timeouts = open != null ? open.timeouts : new COMMTIMEOUTS();
            return open != null;
        }

        public static bool SetCommTimeouts(IntPtr handle, ref COMMTIMEOUTS timeouts)
        {
            OpenPort open = Find(handle);
            if (open == null)
                return false;
            open.timeouts = timeouts;
            return true;
        }

        /// <summary>
        /// Reads what arrives within the total timeout, up to numberOfBytesToRead bytes; false
        /// only when the port is closed or fails.
        /// </summary>
        public static bool ReadFile(IntPtr handle, byte[] buffer, uint numberOfBytesToRead, out uint numberOfBytesRead, IntPtr overlapped)
        {
            numberOfBytesRead = 0;
            OpenPort open = Find(handle);
            if (open == null)
                return false;

            int timeout = (int)(open.timeouts.ReadTotalTimeoutConstant + open.timeouts.ReadTotalTimeoutMultiplier * numberOfBytesToRead);
            try
            {
                if (open.port != null)
                {
                    open.port.ReadTimeout = timeout > 0 ? timeout : SerialPort.InfiniteTimeout;
                    try
                    {
                        numberOfBytesRead = (uint)open.port.Read(buffer, 0, (int)numberOfBytesToRead);
                    }
                    catch (TimeoutException)
                    {
                    }
                    return true;
                }

                // The file is read as the line would bring it: no more than the line carries
                // within the timeout, taking as long as the line would.
                int count = Math.Min((int)numberOfBytesToRead, Math.Max(1, BaudRate / 10 * (int)open.timeouts.ReadTotalTimeoutConstant / 1000));
                int read = open.file.Read(buffer, 0, count);
                Thread.Sleep(read > 0 ? read * 1000 / (BaudRate / 10) : timeout);
                numberOfBytesRead = (uint)read;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Ends a read in progress: over System.IO.Ports that happens only when the port closes,
        /// so the port is closed here and CloseHandle then lets the handle go.
        /// </summary>
        public static bool CancelIo(IntPtr handle)
        {
            OpenPort open = Find(handle);
            if (open == null)
                return false;
            Close(open);
            return true;
        }

        public static bool CloseHandle(IntPtr handle)
        {
            OpenPort open;
            lock (ports)
            {
                if (!ports.TryGetValue(handle, out open))
                    return false;
                ports.Remove(handle);
            }
            Close(open);
            return true;
        }

        private static OpenPort Find(IntPtr handle)
        {
            lock (ports)
            {
                OpenPort open;
                ports.TryGetValue(handle, out open);
                return open;
            }
        }

        private static void Close(OpenPort open)
        {
            if (open.port != null)
                open.port.Close();
            if (open.file != null)
                open.file.Close();
        }
    }
}
