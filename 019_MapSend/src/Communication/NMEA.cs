/*
 * Reads NMEA 0183 sentences from a serial port on a background thread and turns each one into a
 * typed object raised through static events; in emulation mode the thread builds GGA sentences
 * itself. Start saves and turns off the JCP device check, opens a port and starts the reader
 * thread. The port is found first through the JCP device manager, and through a port the user
 * picks only when no JCP device is found. ReadNextString assembles CRLF-terminated lines in
 * currentString, and NMEAThreadHandler dispatches each line by its prefix to the matching parser
 * class. Every event is raised on the reader thread, not the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using DevComponents.DotNetBar.Controls;
using PanelEx = DevComponents.DotNetBar.PanelEx;
using DevComponents.DotNetBar;
using RAPIWrapper;
using MapEngine;
using MapSend.Properties;
using MapSend.Utils;
using UserObjectsBase;
using System.Windows.Forms;

namespace MapSend.Communication
{
    class NMEA
    {
        /// <summary>
        /// Holds position, speed and course from one RMC sentence. The constructor parses at once,
        /// so a malformed sentence surfaces as an exception from new.
        /// </summary>
        public class GPSGPRMC
        {
            /// <summary>
            /// Mirrors the RMC status field: only A (in any case) gives A, and any other value,
            /// including an empty field, gives V.
            /// </summary>
            public enum MessageMode
            {
                A,
                V
            }

            public MessageMode mode;
            public double longitude;
            public double latitude;
            public double speed;
            public double course;
            public GPSGPRMC(String gprmc)
            {
                ParseGPRMC(gprmc);
            }

            public void ParseGPRMC(String nmea)
            {
                // Splitting on '*' as well as ',' puts the checksum in its own last element. That
                // gives 13 elements for the classic RMC layout and 14 when a trailing mode field
                // is present, which are the two counts the check below accepts.
                String[] parts = nmea.Split(new char[] { ',', '*' });



                //parts: 
                //0: $GPRMC
                //1: часы минуты
                //2: A/V
                //3: latitude
                //4: direction
                //5: longitude
                //6: direction
                //7: speed
                //8: direction
                //9: date
                // 10: magnetic 
                // 11: magnetic
                // 12: ?



                if (parts.Length != 13 && parts.Length != 14)
                    throw new Exception();
                if (parts[0] != "$GPRMC")
                    throw new Exception();

                IFormatProvider ifp = Common.GPXFormatProvider;

                if (parts[2].ToUpper() == "A")
                    mode = MessageMode.A;
                else
                    mode = MessageMode.V;

                // Field 3 is ddmm.mmmm: the first two characters are whole degrees and the rest
                // are minutes, so "4830.0" gives 48 + 30.0/60 = 48.5. An empty field makes
                // Substring throw, and the reader thread catches that.
                latitude = double.Parse(parts[3].Substring(0, 2), ifp) + double.Parse(parts[3].Substring(2), ifp) / 60;
                if (parts[4] == "N")
                    latitude = -latitude;

                // Longitude has three degree digits (dddmm.mmmm), so "04512.6" gives 45 + 12.6/60
                // = 45.21.
                longitude = double.Parse(parts[5].Substring(0, 3), ifp) + double.Parse(parts[5].Substring(3), ifp) / 60;
                if (parts[6] == "W")
                    longitude = -longitude;

                speed = 1.853 * double.Parse(parts[7], ifp);

                // Course arrives in degrees and is stored in radians, so 90 becomes π/2.
                course = double.Parse(parts[8], ifp) * Math.PI / 180;

                //поправка на магнитное склонение
                MPoint geoPoint = new MPoint(longitude, latitude);

                //если используется магнитный курс (Magnetic), добавляем магнитное склонение
                if (MeasureSystem.CurrentPoleEnum == PoleEnum.Magnetic)
                    course += MagVar.GetMagVar(geoPoint) * Math.PI / 180;

                //может сложиться ситуация, когда курс будет меньше 0 после вычитания магнитного склонения.
                while (course < 0)
                    course += 2 * Math.PI;

                // With the loop above, this keeps course in [0, 2π], and a value of exactly 2π is
                // left as it is. Example: a course of 1° with a magnetic variation of -3° gives
                // -2°, which is lifted to 358° (in radians).
                while (course > 2 * Math.PI)
                    course -= 2 * Math.PI;

            }
        }


        /// <summary>
        /// Keeps only the first field of a VTG sentence, converted from degrees to radians. Unlike
        /// RMC, it gets no magnetic correction and no range normalization.
        /// </summary>
        public class GPSGPVTG
        {
            public double course;
            public GPSGPVTG(String gpvtg)
            {
                ParseGPVTG(gpvtg);
            }

            public void ParseGPVTG(String nmea)
            {
                String[] parts = nmea.Split(new char[] { ',', '*' });

                // The tag, eight comma fields and the checksum split off at '*' make 10 elements.
                // Any other count throws, including a sentence with an extra trailing field.
                if (parts.Length != 10)
                    throw new Exception();
                if (parts[0] != "$GPVTG")
                    throw new Exception();

                IFormatProvider ifp = Common.GPXFormatProvider;

                course = double.Parse(parts[1], ifp) * Math.PI / 180;
            }
        }


        /// <summary>
        /// Parses a GSA sentence into the selection mode, the fix dimension and the IDs of up to
        /// twelve satellites in use.
        /// </summary>
        public class GPSGPGSA
        {
            public enum ReceiverMode
            {
                Manual,
                Auto
            }
            public enum Regime
            {
                RegimeIsNotDefined,
                Regime2D,
                Regime3D
            }
            public ReceiverMode mode;
            public Regime regime;
            public List<int> SatelliteId;

            public GPSGPGSA(String gpgsa)
            {
                ParseGPGSA(gpgsa);
            }

            public void ParseGPGSA(String nmea)
            {
                String[] parts = nmea.Split(new char[] { ',', '*' });
                // The 19 elements are the tag, the mode, the fix type, twelve satellite slots (3
                // to 14), three dilution values and the checksum.
                if (parts.Length != 19)
                    throw new Exception();
                if (parts[0] != "$GPGSA")
                    throw new Exception();

                switch (parts[1].ToUpper())
                {
                    case "M":
                        mode = ReceiverMode.Manual;
                        break;
                    case "A":
                        mode = ReceiverMode.Auto;
                        break;
                    default:
                        // An unknown mode letter, or below an unknown fix type, throws, so the
                        // reader thread drops the whole sentence.
                        throw new Exception();
                }

                switch (parts[2])
                {
                    case "1":
                        regime = Regime.RegimeIsNotDefined;
                        break;
                    case "2":
                        regime = Regime.Regime2D;
                        break;
                    case "3":
                        regime = Regime.Regime3D;
                        break;
                    default:
                        throw new Exception();
                }

                // Empty satellite slots are skipped, so the list holds only the filled slots in
                // their original order. A non-numeric slot throws.
                SatelliteId = new List<int>();

                for (int i = 3; i < 15; i++)
                {
                    if (parts[i] != "")
                    {
                        SatelliteId.Add(int.Parse(parts[i]));
                    }
                }
            }
        }

        /// <summary>
        /// One GSV sentence describes at most four satellites. messagesCount and messageNumber
        /// place it within a group of sentences, and satelliteCount is the total reported in view.
        /// </summary>
        public class GPSGPGSV
        {
            

            public int messagesCount;
            public int messageNumber;
            public int satelliteCount;

            public struct InfoSatellite
            {
                public int id;
                public double elevation;
                public double azimuth;
                public int SNR;
            }

            public List<InfoSatellite> infoSatellites;

            public GPSGPGSV(String gpgsv)
            {
                ParseGPGSV(gpgsv);
            }

            public void ParseGPGSV(String nmea)
            {
                String[] parts = nmea.Split(new char[] { ',', '*' });
                // The 21 elements are the tag, three header fields, four blocks of four satellite
                // fields (4 to 19) and the checksum. Any other count throws.
                if (parts.Length != 21 )
                    throw new Exception();
                if (parts[0] != "$GPGSV")
                    throw new Exception();

                messagesCount = int.Parse(parts[1]);
                messageNumber = int.Parse(parts[2]);
                satelliteCount = int.Parse(parts[3]);

                IFormatProvider ifp = Common.GPXFormatProvider;
                infoSatellites = new List<InfoSatellite>();

                // Each pass reads one four-field block in this order: ID, elevation, azimuth, SNR.
                int index = 4;
                while (index < 20)
                {
                    // A parse failure inside a block is caught, so that entry is not added and the
                    // loop goes on. A block of empty fields is left out this way, because
                    // int.Parse throws on an empty string.
                    try
                    {
                        InfoSatellite info = new InfoSatellite();
                        info.id = int.Parse(parts[index++]);
                        info.elevation = double.Parse(parts[index++], ifp);
                        info.azimuth = double.Parse(parts[index++], ifp);

                        String SNRstring = parts[index++];
                        // An empty SNR field is stored as 0.
                        if (SNRstring == "")
                            info.SNR = 0;
                        else
                            info.SNR = int.Parse(SNRstring);

                        infoSatellites.Add(info);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }


        /// <summary>
        /// Holds position, altitude, fix quality and satellite count from a GGA sentence, plus the
        /// time the fix was taken.
        /// </summary>
        public class GPSFix
        {
            public double longitude;
            public double latitude;
            public double altitude;
            public int fixQuality;
            public int numSatellites;
            public DateTime timeStamp = DateTime.MinValue;			//время фиксации точки

            public GPSFix(String gpgga)
            {
                ParseGPGGA(gpgga);
            }
            /// <summary>
            /// Leaves timeStamp at DateTime.MinValue and the numbers at zero. Clone builds its copy
            /// through this constructor.
            /// </summary>
            public GPSFix()
            {
                
            }

            /// <summary>
            /// Copies all six fields into a new instance, so a subscriber can keep a fix apart from
            /// later changes to this one.
            /// </summary>
            public GPSFix Clone()
            {
                return new GPSFix { 
                    altitude = altitude, 
                    fixQuality = fixQuality, 
                    latitude = latitude, 
                    longitude = longitude, 
                    numSatellites = numSatellites, 
                    timeStamp = timeStamp 
                };
            }

            public void ParseGPGGA(String nmea)
            {
                // Unlike the other parsers, GGA is split on ',' only. The checksum therefore stays
                // attached to element 14, and the count is 15.
                String[] parts = nmea.Split(new char[] { ',' });
                if (parts.Length != 15)
                    throw new Exception();
                if (parts[0] != "$GPGGA")
                    throw new Exception();

                IFormatProvider ifp = Common.GPXFormatProvider;

                // Field 1 is hhmmss.sss in UTC: "123045.250" gives 12 h, 30 min, 45 s and 250 ms.
                int hours = int.Parse(parts[1].Substring(0, 2));
                int minutes = int.Parse(parts[1].Substring(2, 2));

                double seconds = double.Parse(parts[1].Substring(4), ifp);
                int seconds_i = (int)Math.Floor(seconds);
                int millisec = (int)Math.Floor(1000 * (seconds - seconds_i));

                // The sentence carries no date, so the time is combined with today's UTC date and
                // then converted to local time.
                DateTime nowutc = DateTime.Now.ToUniversalTime();

                timeStamp =
                    new DateTime(
                        nowutc.Year, nowutc.Month, nowutc.Day,
                        hours, minutes, seconds_i, millisec, DateTimeKind.Utc
                        ).ToLocalTime();

                latitude = double.Parse(parts[2].Substring(0, 2), ifp) + double.Parse(parts[2].Substring(2), ifp) / 60;
                if (parts[3] == "N")
                    latitude = -latitude;

                longitude = double.Parse(parts[4].Substring(0, 3), ifp) + double.Parse(parts[4].Substring(3), ifp) / 60;
                if (parts[5] == "W")
                    longitude = -longitude;

                // Altitude is field 9, with its unit letter in field 10.
                altitude = double.Parse(parts[9], ifp);

                if (parts[10] == "F") //  Ft to M conv
                    altitude = altitude * 0.3048;

                // Field 6 is the fix quality (0 means no fix in GGA) and field 7 the number of
                // satellites in use.
                fixQuality = int.Parse(parts[6], ifp);
                numSatellites = int.Parse(parts[7], ifp);
            }
        }

        public delegate void GPSFixEventHandler(GPSFix fix);
        public delegate void GPSGPGSAEventHandler(GPSGPGSA gpgsa);
        public delegate void GPSGPGSVEventHandler(GPSGPGSV gpgsv);
        public delegate void GPSGPRMCEventHandler(GPSGPRMC gprmc);
        public delegate void GPSGPVTGEventHandler(GPSGPVTG gpvtg);
        public delegate void NMEAStringEventHandler(String nmea);
        public static event EventHandler NoNMEAMessages;		//сообщения о том, что больше нет сообщений и, возможно, колодка отвалилась
        public static event GPSFixEventHandler GPSFixReceived;
        public static event GPSGPGSAEventHandler GPGSAReceived;
        public static event GPSGPGSVEventHandler GPGSVReceived;
        public static event GPSGPRMCEventHandler GPRMCReceived;
        public static event GPSGPVTGEventHandler GPVTGReceived;
        /// <summary>
        /// Raised for every line the thread accepts, before any typed parsing, even when that
        /// parsing then fails.
        /// </summary>
        public static event NMEAStringEventHandler NMEAStringReceived;
        /// <summary>
        /// NMEAStart is raised only after a port has opened. NMEAStop is raised on every Stop call.
        /// </summary>
        public static event EventHandler NMEAStart;
        public static event EventHandler NMEAStop;


        /// <summary>
        /// Handle of the open port. IntPtr.Zero means no session, and that is what IsActive tests.
        /// </summary>
        private static IntPtr comPort = IntPtr.Zero;
        private static Thread readThread = null;
        /// <summary>
        /// Set by Start and Stop on the calling thread, and polled by the reader loop and by the
        /// line loop in ReadNextString.
        /// </summary>
        private static bool terminateThread = false;

        /// <summary>
        /// Holds CurrentDevice.CheckForJCPDevice as it was before Start, so that Stop or a failed
        /// Start can restore it.
        /// </summary>
        private static bool isCheckingForJCPConnection = true;

        private static int bufferSize = 1024;
        /// <summary>
        /// Unmanaged buffer allocated once for the life of the class. ReadNextString copies the
        /// bytes it read, plus a terminating zero, into it so PtrToStringAnsi can decode them.
        /// </summary>
        private static IntPtr hGlobal = System.Runtime.InteropServices.Marshal.AllocHGlobal(bufferSize);

        private static byte[] buffer = new byte[bufferSize];

        /// <summary>
        /// Text that has been read but not yet returned as a full line, carried over between
        /// ReadFile calls.
        /// </summary>
        private static String currentString = "";

        private static bool emulation = false;
        private static UserObjectsManager userObjectsManager = null;
        /// <summary>
        /// Emulation state advanced by each GetEmulationPos call: the angle for the circling
        /// pattern and a flat index into the first track's points.
        /// </summary>
        private static double angleInEmulationMode = 0;
        private static int trackPointIndexInEmulationMode = 0;

        /// <summary>
        /// Returns false when no port could be opened, and the reader thread starts only on
        /// success. Emulation still goes through OpenComPort; only the source of the sentences
        /// inside the thread differs.
        /// </summary>
        public static bool Start(bool emul, UserObjectsManager userObjectsManagerForEmulation)
        {
            emulation = emul;
            userObjectsManager = userObjectsManagerForEmulation;
            

            terminateThread = false;
            // What an earlier session left unread is not of this one.
            currentString = "";

            // The JCP device check stays off while NMEA streaming is active.
            isCheckingForJCPConnection = CurrentDevice.CheckForJCPDevice;
            CurrentDevice.CheckForJCPDevice = false;

            if (!OpenComPort())
            {
                CurrentDevice.CheckForJCPDevice = isCheckingForJCPConnection;
                return false;
            }

            if (NMEAStart != null)
                NMEAStart(null, EventArgs.Empty);

            return true;
        }

        /// <summary>
        /// Refuses to open while CurrentDevice.Device is set, unless emulating.
        /// </summary>
        private static bool OpenComPort()
        {
            if (CurrentDevice.Device != null && !emulation)
            {
                MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringNMEAUnitConnectedToPCWarn,
                                   Resources.StringError,
                                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            bool canTryExplorist;

            // The port-selection dialog is offered only when the JCP manager finds no device. If a
            // device is found but its port fails to open, the method fails without falling back.
            if (!ConnectToTriton(out canTryExplorist))
            {
                if (!canTryExplorist || !ConnectToExplorist()) return false;
            }


            readThread = new Thread(new ThreadStart(NMEAThreadHandler));
            readThread.Start();

            return true;
        }

        private static bool ConnectToTriton(out bool canTryExplorist)
        {
            canTryExplorist = false;
            CurrentDevice.CheckForJCPDevice = false;

            mgnNetJcpDevMgr jcpMan = new mgnNetJcpDevMgr();
            mgnNetJcpDev jcpDev = null;

            if (!jcpMan.First(ref jcpDev))
            {
                canTryExplorist = true;
                return false;
            }

            String portName = jcpDev.MudName();

            return ConnectToPort(portName);
        }

        private static bool ConnectToExplorist()
        {
            String portName;

            ComPortSelectForm compsf = new ComPortSelectForm();
            compsf.ShowDialog(MainFrame2007.Instance);
            portName = compsf.SelectedPort;

            // Null means the dialog was closed without a choice.
            if (portName == null) return false;

            // Ports with a number of two or more digits, such as COM12, need the \\.\ device
            // prefix for CreateFile. COM1 to COM9 are opened by their plain name.
            if (portName.ToLower().StartsWith("com") && portName.Substring(3).Length > 1)
                portName = "\\\\.\\" + portName;

            return ConnectToPort(portName);
        }

        private static bool ConnectToPort(string portName)
        {
            // Up to 15 attempts are made, 500 ms apart (about 7.5 s in all), but only while
            // CreateFile fails with Win32 error 5 (access denied), which the code treats as a busy
            // port. Any other error ends the loop at once.
            for (int i = 0; i < 15; i++)
            {
                // The port is opened read-only with share mode 0, so no other handle can open it
                // while this session holds it.
                comPort = Win32Com.CreateFile(portName,
                                               Win32Com.GENERIC_READ,
                                               0,
                                               IntPtr.Zero,
                                               Win32Com.OPEN_EXISTING,
                                               0,
                                               IntPtr.Zero);

                if (comPort.ToInt32() != Win32Com.INVALID_HANDLE_VALUE)
                {
                    Win32Com.COMMTIMEOUTS timeouts;
                    Win32Com.GetCommTimeouts(comPort, out timeouts);
                    // With these timeouts, a ReadFile asking for 1023 bytes returns after at most
                    // 1 × 1023 + 500 = 1523 ms, or after a 500 ms gap between bytes. That lets the
                    // reader thread regularly check terminateThread and its silence limit.
                    timeouts.ReadIntervalTimeout = 500;
                    timeouts.ReadTotalTimeoutConstant = 500;
                    timeouts.ReadTotalTimeoutMultiplier = 1;
                    Win32Com.SetCommTimeouts(comPort, ref timeouts);

                    break; //ура! мы подключились! ну-ка отсюда быстро!!!
                }

                int err = Marshal.GetLastWin32Error();
                if (err != 5) //если ошибка не "порт занят", то завязываем
                    break;

                Thread.Sleep(500);
            }

            // On failure, the error code picks the message: a busy port shows an error, anything
            // else a not-connected warning. The handle is reset to zero so IsActive reports false.
            if (comPort.ToInt32() == Win32Com.INVALID_HANDLE_VALUE)
            {
                int err = Marshal.GetLastWin32Error();
                if (err == 5) // "порт занят"
                {
                    MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringGPSErrPortBusy, Resources.StringError,
                                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringGPSErrNotConnected, Resources.StringWarning,
                                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                comPort = IntPtr.Zero;
                return false;
            }

            return true;
        }


        /// <summary>
        /// CancelIo and CloseHandle make a ReadFile blocked on the reader thread return, and the
        /// thread then sees terminateThread and ends; Stop does not wait for it. With no port open,
        /// only the handle step is skipped: the check flag is still restored and NMEAStop still
        /// raised.
        /// </summary>
        public static void Stop()
        {
            terminateThread = true;

            if (comPort != IntPtr.Zero)
            {
                Win32Com.CancelIo(comPort);
                Win32Com.CloseHandle(comPort);
                comPort = IntPtr.Zero;
            }

            CurrentDevice.CheckForJCPDevice = isCheckingForJCPConnection;

            if (NMEAStop != null)
                NMEAStop(null, EventArgs.Empty);
        }

        /// <summary>
        /// True from a successful open until Stop, even after the reader thread has ended on its
        /// silence limit.
        /// </summary>
        public static bool IsActive()
        {
            return comPort != IntPtr.Zero;
        }



        /// <summary>
        /// Returns the next line that starts with "$GP" and is longer than four characters, without
        /// its CRLF, or null when no complete line is available yet. A new ReadFile is issued only
        /// when the buffered text holds no CRLF, so lines already queued are drained before the
        /// thread blocks on the port again.
        /// </summary>
        private static String ReadNextString()
        {
            uint numBytesRead = 0;


            if (currentString.Length == 0 || !currentString.Contains("\r\n"))
            {
                try
                {
                    bool b = false;
                    // At most bufferSize - 1 bytes are requested, so the terminating zero written
                    // below still fits.
                    b = Win32Com.ReadFile(comPort, buffer, (uint)(bufferSize - 1), out numBytesRead, IntPtr.Zero);

                    //Remove all null bytes
                    uint usefulLen = 0;
                    // Zero bytes are squeezed out in place because PtrToStringAnsi stops at the
                    // first zero. For example, the bytes 36 0 71 become 36 71.
                    for (int i = 0; i < numBytesRead; i++)
                    {
                        byte by = buffer[i];
                        if (by > 0)
                        {
                            buffer[usefulLen++] = by;
                        }
                    }
                    numBytesRead = usefulLen;
                    
                    b = b && (numBytesRead != 0);

                    if (b)
                    {
                        buffer[numBytesRead] = 0;
                        System.Runtime.InteropServices.Marshal.Copy(buffer, 0, hGlobal, (int)numBytesRead + 1);
                        currentString += System.Runtime.InteropServices.Marshal.PtrToStringAnsi(hGlobal);
                    }
                }
                catch { }
            }

            // Read errors are swallowed above and leave currentString unchanged. With nothing
            // buffered, the caller gets null, and that counts toward the silence limit.
            if (currentString.Length == 0)
            {
                return null;
            }

            // Lines that are too short or lack the "$GP" prefix are discarded, and the next
            // buffered line is tried. A trailing partial line stays in currentString for the next
            // read.
            do
            {
                int index = currentString.IndexOf("\r\n");
                if (index == -1)
                {
                    return null; //нужно подождать
                }
                String retVal = currentString.Substring(0, index);
                currentString = currentString.Substring(index + 2);

                if (retVal.Length > 4)
                {
                    if (retVal.StartsWith("$GP"))
                    {
                        return retVal;
                    }
                }
            } while (!terminateThread);
            
            return null;
        }

        /// <summary>
        /// With no tracks loaded, returns points on a small circle around a fixed point given in
        /// ddmm.m form, stepping 2 degrees per call with random jitter. Otherwise it walks the
        /// first track's points across all its segments as one sequence.
        /// </summary>
        private static MPoint GetEmulationPos()
        {
            MPoint ret = new MPoint(0, 0);
            if (userObjectsManager.Tracks.Count == 0)
            {
                Random rnd = new Random();
                double delta = 1;
                angleInEmulationMode += 2*Math.PI/180;
                double lon = 3015.3 - delta*Math.Cos(angleInEmulationMode) + rnd.Next(100)/5000.0;
                double lat = 5956.4 + delta*Math.Sin(angleInEmulationMode) + rnd.Next(100)/5000.0;
                // Converts ddmm.m to degrees: integer division by 100 gives the whole degrees, and
                // the remainder is minutes divided by 60, so 4830.0 gives 48 + 30/60 = 48.5.
                ret.x = (int) (lon/100) + (lon - 100*(int) (lon/100))/60;
                ret.y = (int) (lat/100) + (lat - 100*(int) (lat/100))/60;

                return ret;
            }


            Track trackToEmul = userObjectsManager.Tracks[0];
            // The flat index is reduced by each segment's point count until it falls inside a
            // segment. For example, with segments of 3 and 5 points, index 4 selects point 1 of
            // the second segment. If the index lies past every point, (0, 0) is returned and the
            // index is left unchanged.
            int currentTrackPointIndexInEmulationMode = trackPointIndexInEmulationMode;
            for (int i = 0; i < trackToEmul.TrackSegments.Count; ++i)
            {
                TrackSegment trackSegment = trackToEmul.TrackSegments[i];
                if (trackSegment.trackPoints.Count <= currentTrackPointIndexInEmulationMode)
                {
                    currentTrackPointIndexInEmulationMode -= trackSegment.trackPoints.Count;
                    continue;
                }

                ret.x = trackSegment.trackPoints[currentTrackPointIndexInEmulationMode].longitude;
                ret.y = trackSegment.trackPoints[currentTrackPointIndexInEmulationMode].latitude;

                // Reaching the last point of the last segment resets the index, so the emulated
                // position loops over the track.
                if (i == trackToEmul.TrackSegments.Count - 1 && currentTrackPointIndexInEmulationMode == trackSegment.trackPoints.Count - 1)
                {
                    trackPointIndexInEmulationMode = 0;
                }
                else
                {
                    trackPointIndexInEmulationMode++;
                }

                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Loops until terminateThread is set or 5 seconds pass with no accepted line. In that
        /// second case NoNMEAMessages is raised, if anyone subscribed, and the thread ends while
        /// the port handle stays open until Stop.
        /// </summary>
        private static void NMEAThreadHandler()
        {
            DateTime lastTimeSuccessfullMessageRead = DateTime.Now;
            while (!terminateThread)
            {
                String nmean = "";
                if (!emulation)
                {
                    nmean = ReadNextString();
                }
                else
                {
                    
                    IFormatProvider ifp = Common.GPXFormatProvider;
                    // Emulation produces one GGA sentence every 500 ms from GetEmulationPos, in
                    // the text form ParseGPGGA expects.
                    Thread.Sleep(500);
                    MPoint pos = GetEmulationPos();
                    double lat = Math.Abs(pos.y);
                    double lon = Math.Abs(pos.x);

                    // Converts decimal degrees back to ddmm.mmm: 48.5 gives 48 * 100 + (4850 -
                    // 4800) * 0.6 = 4830.
                    double lat_converted = ((int)lat) * 100 + ((lat * 100 - ((int)lat) * 100) * 0.6);
                    String lat_c = lat_converted.ToString(ifp);
                    // Zero-padding to four integer digits keeps the degrees in the first two
                    // characters, as Substring(0, 2) in ParseGPGGA requires. For example, 5.5°
                    // gives 530, which is padded to "0530".
                    if ((int)lat_converted < 10)
                        lat_c = "000" + lat_c;
                    else if ((int)lat_converted < 100)
                        lat_c = "00" + lat_c;
                    else if ((int)lat_converted < 1000)
                        lat_c = "0" + lat_c;

                    double lon_converted = ((int)lon) * 100 + ((lon * 100 - ((int)lon) * 100) * 0.6);
                    String lon_c = lon_converted.ToString(ifp);

                    // Longitude is padded to five integer digits to match its three-digit degree
                    // field.
                    if ((int)lon_converted < 10)
                        lon_c = "0000"+lon_c;
                    else if ((int)lon_converted < 100)
                        lon_c = "000" + lon_c;
                    else if ((int)lon_converted < 1000)
                        lon_c = "00" + lon_c;
                    else if ((int)lon_converted < 10000)
                        lon_c = "0" + lon_c;

                    DateTime now = DateTime.Now;
                    String time = (now.Hour < 10 ? "0" : "") + now.Hour.ToString();
                    time += (now.Minute < 10 ? "0" : "") + now.Minute.ToString();
                    time += (now.Second < 10 ? "0" : "") + now.Second.ToString();
                    time += (now.Millisecond < 10 ? ".0" : ".") + now.Millisecond.ToString();

                    nmean = "$GPGGA," + time + "," + lat_c + ",";

                    if (pos.y > 0)
                        nmean += "N," + lon_c + ",";
                    else
                        nmean += "S," + lon_c + ",";

                    // The fields after the hemisphere letters are fixed: quality 1, 00 satellites,
                    // 0.0 dilution, altitude 00023 in M, an empty tail and a constant checksum.
                    // The parsers here never verify checksums.
                    if (pos.x > 0)
                        nmean += "E,1,00,0.0,00023,M,,,,*24";
                    else
                        nmean += "W,1,00,0.0,00023,M,,,,*24";
                }

                // Checked again after the blocking read or the sleep, so a Stop during the wait
                // ends the loop without handling a line.
                if (terminateThread)
                    break;


                // A null line only counts toward the 5 s silence limit. Each accepted line resets
                // lastTimeSuccessfullMessageRead.
                if (nmean == null)
                {
                    if (DateTime.Now - lastTimeSuccessfullMessageRead > TimeSpan.FromSeconds(5))
                    {
                        if (NoNMEAMessages == null)
                        {
                            break;
                        }

                        NoNMEAMessages(null, EventArgs.Empty);

                        break;
                    }

                    continue;
                }

                lastTimeSuccessfullMessageRead = DateTime.Now;

                if (NMEAStringReceived != null)
                    NMEAStringReceived(nmean);

                // Each branch parses and raises its event inside one try. A malformed sentence and
                // an exception thrown by a subscriber are both swallowed, and the loop goes on to
                // the next line. Lines with other $GP prefixes reach only NMEAStringReceived.
                if (nmean.StartsWith("$GPGGA"))
                {
                    GPSFix fix;
                    try
                    {
                        fix = new GPSFix(nmean);

                        if (GPSFixReceived != null)
                            GPSFixReceived(fix);
                    }
                    catch
                    {
                        continue;
                    }
                }
                else if (nmean.StartsWith("$GPGSA"))
                {
                    GPSGPGSA gpgsa;
                    try
                    {
                        gpgsa = new GPSGPGSA(nmean);

                        if (GPGSAReceived != null)
                            GPGSAReceived(gpgsa);
                    }
                    catch
                    {
                        continue;
                    }
                }
                else if (nmean.StartsWith("$GPGSV"))
                {
                    GPSGPGSV gpgsv;
                    try
                    {
                        gpgsv = new GPSGPGSV(nmean);

                        if (GPGSVReceived != null)
                            GPGSVReceived(gpgsv);
                    }
                    catch
                    {
                        continue;
                    }
                }
                else if (nmean.StartsWith("$GPRMC"))
                {
                    GPSGPRMC gprmc;
                    try
                    {
                        gprmc = new GPSGPRMC(nmean);

                        if (GPRMCReceived != null)
                            GPRMCReceived(gprmc);
                    }
                    catch
                    {
                        continue;
                    }

                }
                else if (nmean.StartsWith("$GPVTG"))
                {
                    GPSGPVTG gpvtg;
                    try
                    {
                        gpvtg = new GPSGPVTG(nmean);

                        if (GPVTGReceived != null)
                            GPVTGReceived(gpvtg);
                    }
                    catch
                    {
                        continue;
                    }
                }
            }
        }
    }
}
