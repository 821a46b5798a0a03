// Stands in for the native functions of the vendor's USB file-transfer link ("MUT") that the
// managed CMUTRubyWrapper calls. The unit is the folder named by the environment variable
// GPS_UNIT_FOLDER (the same folder as the device-link stand-in): unit paths such as
// \HDD\USBTRANS\UNIT_ID.DAT are files under that folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace MUTWrapper
{
    internal static unsafe class Module1
    {
        private const uint ERROR_DEVICE_NOT_CONNECTED = 1167;

        private static string unitFolder;
        private static uint nextHandle = 1;
        private static Dictionary<uint, FileStream> files = new Dictionary<uint, FileStream>();

        /// <summary>new CMUTRuby(): a link not yet connected.</summary>
        internal static CMUTRuby* CreateCMUTRuby()
        {
            CMUTRuby* mut = (CMUTRuby*)Marshal.AllocHGlobal(sizeof(CMUTRuby));
            mut->connected = 0;
            return mut;
        }

        /// <summary>delete CMUTRuby: closes the files still open and frees the object.</summary>
        internal static void DeleteCMUTRuby(CMUTRuby* mut)
        {
            foreach (FileStream stream in files.Values)
            {
                stream.Close();
            }
            files.Clear();
            Marshal.FreeHGlobal((IntPtr)mut);
        }

        /// <summary>0 when the unit is connected, else an error code.</summary>
        internal static uint ConnectByDeviceID(CMUTRuby* mut)
        {
            string folder = Environment.GetEnvironmentVariable("GPS_UNIT_FOLDER");
            if (String.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                mut->connected = 0;
                return ERROR_DEVICE_NOT_CONNECTED;
            }
            unitFolder = Path.GetFullPath(folder);
            mut->connected = 1;
            return 0;
        }

        /// <summary>
        /// Opens a file on the unit; access, share and disposition have the values of FileAccess,
        /// FileShare and FileMode. Returns 1 and the handle, or 0.
        /// </summary>
        internal static uint MUTCreateFile(CMUTRuby* mut, ushort* fileName, uint access, uint share, uint disposition, ref uint hFile)
        {
            if (mut->connected == 0)
            {
                return 0;
            }
            try
            {
                string relative = new string((char*)fileName).Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar);
                FileStream stream = new FileStream(Path.Combine(unitFolder, relative), (FileMode)disposition, (FileAccess)access, (FileShare)share);
                hFile = nextHandle++;
                files[hFile] = stream;
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>Reads up to size bytes; 0 bytes read is the end of the file. Returns 1 or 0.</summary>
        internal static uint MUTReadFile(CMUTRuby* mut, uint hFile, void* buffer, uint size, ref uint bytesRead)
        {
            FileStream stream;
            bytesRead = 0;
            if (!files.TryGetValue(hFile, out stream))
            {
                return 0;
            }
            try
            {
                byte[] bytes = new byte[size];
                int count = stream.Read(bytes, 0, (int)size);
                Marshal.Copy(bytes, 0, (IntPtr)buffer, count);
                bytesRead = (uint)count;
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>Writes size bytes. Returns 1 or 0.</summary>
        internal static uint MUTWriteFile(CMUTRuby* mut, uint hFile, void* buffer, uint size, uint bytesWritten)
        {
            FileStream stream;
            if (!files.TryGetValue(hFile, out stream))
            {
                return 0;
            }
            try
            {
                byte[] bytes = new byte[size];
                Marshal.Copy((IntPtr)buffer, bytes, 0, (int)size);
                stream.Write(bytes, 0, (int)size);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>Returns 1 when the handle was open, else 0.</summary>
        internal static uint MUTCloseFile(CMUTRuby* mut, uint hFile)
        {
            FileStream stream;
            if (!files.TryGetValue(hFile, out stream))
            {
                return 0;
            }
            files.Remove(hFile);
            stream.Close();
            return 1;
        }
    }
}
