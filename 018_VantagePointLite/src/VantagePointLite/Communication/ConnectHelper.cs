/*
 * Detects a connected GPS device and reports its type and identifiers. Connect first tries the
 * RAPI wrapper and, if it initialises, treats the device as a Triton and asks GUIDProvider for its
 * GUIDs; otherwise it probes mass-storage devices through FindMassStorage. Initialize subscribes
 * OnTritonArrival to device-arrival notifications, which start ConnectThreadHandler on a worker
 * thread to retry Connect and raise RAPIConnectionEstablished for a Triton. Connect always ends
 * with Disconnect, which stamps lastDeviceDisconnectTime, and arrivals within 15 seconds of that
 * stamp are ignored.
 */
using System;
using System.Collections.Generic;

using MapSend.Communication;
using System.Threading;
using RAPIWrapper;


namespace VantagePointLite.Communication
{
    /// <summary>
    /// Contains information retrieved by Connect method of ConnectHelper:
    /// status of connection, device type, device GUID,
    /// device maps GUIDs
    /// </summary>
    public class ConnectionData
    {
        /// <summary>
        /// Stays DeviceNotFound unless a probe in Connect succeeds; it is DeviceIsBusy only when
        /// the RAPI port is reported busy.
        /// </summary>
        public ConnectionResult status;
        /// <summary>
        /// Meaningful only with ConnectedSuccessfully; on a Triton whose GUID lookup gives null it
        /// still reads Triton while status is DeviceNotFound.
        /// </summary>
        public DeviceType deviceType;
        
        /// <summary>
        /// Null for an Explorist and whenever no GUID was obtained; for Compass and Touch it is a
        /// clone of the device's document, so later changes to one do not reach the other.
        /// </summary>
        public System.Xml.XmlDocument gpsGUID;
        /// <summary>
        /// Filled only on the Triton path; null for every mass-storage device.
        /// </summary>
        public List<MapGUIDInfo> mapsGUIDs;
    }

    /// <summary>
    /// Default connection method for devices.
    /// </summary>
    public class ConnectHelper
    {
        /// <summary>
        /// This event occurs when we detect new device and retrieve its guid and 
        /// maps guids.
        /// </summary>
        public static event RAPIConnectionHandler RAPIConnectionEstablished;
        /// <summary>
        /// Created by Initialize; arrival events reach OnTritonArrival only after Initialize has
        /// run.
        /// </summary>
        static mgnNetJcpDevMgr jcpDevMgr = null;
        /// <summary>
        /// Must run before device arrivals can trigger an automatic connection attempt.
        /// </summary>
        public static void Initialize()
        {
            jcpDevMgr = new mgnNetJcpDevMgr();
            jcpDevMgr.OnDevArrival += new mgnNetJcpDevMgr.DevArrival(OnTritonArrival);
        }
        /// <summary>
        /// Connects to all possible devices and retrieves their GUIDs.
        /// </summary>
        public static ConnectionData Connect()
        {
            ConnectionData result = new ConnectionData();
            
            // A fresh wrapper for each call, released by the Disconnect at the end whatever the
            // outcome.
            tnCRemoteAPIWrapper rapiWrapper = new tnCRemoteAPIWrapper();
            result.status = ConnectionResult.DeviceNotFound;
            result.gpsGUID = null;
            result.mapsGUIDs = null;
 
            // Exceptions from any probe are caught and discarded, so the caller gets the status
            // assigned before the throw.
            try
            {
                // A return of 0 is taken as success; any other value falls through to the
                // error-specific branches.
                if (rapiWrapper.RapiInitEx() == 0)
                {
                    
                    result.status = ConnectionResult.ConnectedSuccessfully;
                    result.deviceType = DeviceType.Triton;
                    // Status is set to success before the lookup, so a null GPS GUID afterwards is
                    // the only thing that downgrades it.
                    GUIDProvider.GetTritonGUIDs(rapiWrapper, out result.gpsGUID, out result.mapsGUIDs);
                    if (result.gpsGUID == null)
                    {
                        result.status = ConnectionResult.DeviceNotFound;
                    }
                }
                else if (rapiWrapper.GetLastError() == ActiveSyncError.PortBusy)
                {
                    result.status = ConnectionResult.DeviceIsBusy;

                }
                else{

                    DeviceType devType ;
                    // Only reached when RAPI failed for a reason other than a busy port.
                    MassStorageDevice device = FindMassStorage(out devType);
                    if (device != null)
                    {
                        switch (devType)
                        {
                            case DeviceType.Compass:
                                result.status = ConnectionResult.ConnectedSuccessfully;
                                result.deviceType = DeviceType.Compass;
                                result.gpsGUID = (System.Xml.XmlDocument)device.GUID.Clone();
                                break;
                            case DeviceType.Touch:
                                result.status = ConnectionResult.ConnectedSuccessfully;
                                result.deviceType = DeviceType.Touch;
                                result.gpsGUID = (System.Xml.XmlDocument)device.GUID.Clone();
                                break;
                            // An Explorist counts as connected without any GUID being copied.
                            case DeviceType.Explorist:
                                result.status = ConnectionResult.ConnectedSuccessfully;
                                result.deviceType = DeviceType.Explorist;
                                break;
                            default:
                                result.status = ConnectionResult.DeviceNotFound;
                                break;
                        }
                    }
                    else
                    {
                        result.status = ConnectionResult.DeviceNotFound;
                    }
                    
                    
                }
                
            }
            catch
            {
        
            }
            // Runs on every path, including after a caught exception, so the wrapper is always
            // released and the disconnect time refreshed.
            ConnectHelper.Disconnect(rapiWrapper);
            return result;
        }

        /// <summary>
        /// Runs the retry loop on a new thread instead of the thread that delivered the arrival, so
        /// RAPIConnectionEstablished is raised on that worker thread.
        /// </summary>
        static void ConnectAsync()
        {
            Thread t = new Thread(new ThreadStart(ConnectThreadHandler));
            t.Start();
        }
        /// <summary>
        /// MinValue lets the first arrival pass the 15-second check in OnTritonArrival.
        /// </summary>
        static DateTime lastDeviceDisconnectTime = DateTime.MinValue;
        /// <summary>
        /// Stops RAPI communication connection. Call this <b>ALWAYS</b> when you're finished working with device.
        /// </summary>
        /// <param name="rapiWrapper"></param>
        public static void Disconnect(tnCRemoteAPIWrapper rapiWrapper)
        {
            // A null wrapper skips the shutdown calls but still refreshes the timestamp.
            if (rapiWrapper != null)
            {
                rapiWrapper.CloseConnection();
                rapiWrapper.RapiUninit();
                rapiWrapper.Terminate();
                rapiWrapper.Dispose();
            }
            lastDeviceDisconnectTime = DateTime.Now;
        }
        static void ConnectThreadHandler()
        {
            bool connected = false;
            // At most five attempts; only DeviceNotFound repeats, after a one-second pause, so a
            // device that never appears costs about five seconds.
            for (int i = 0; !connected && i < 5; i++)
            {
                ConnectionData result=Connect();
                switch (result.status)
                {
                    case ConnectionResult.ConnectedSuccessfully:
                        // Only a Triton result raises the event, with a null sender; a
                        // mass-storage success ends the loop silently.
                        if (result.deviceType == DeviceType.Triton && RAPIConnectionEstablished != null)
                        {
                            RAPIConnectionEstablished(null, result);
                        }
                        connected = true;
                        break;
                    case ConnectionResult.DeviceNotFound:
                        Thread.Sleep(1000);
                        break;
                    // A busy port stops retrying at once and raises nothing.
                    case ConnectionResult.DeviceIsBusy:
                        connected = true;
                        break;
                }
            }
        }
        static MassStorageDevice FindMassStorage(out DeviceType devType)
        {//Explorist, then Compass or Touch
            //try to create Explorist device
            MassStorageDevice device = ExploristDevice.Create();
            if (device != null)
            {
                devType = DeviceType.Explorist;
                return device;
            }
            //try to create Compass device
            device = CompassDevice.Create();
            if (device != null)
            {
                devType = DeviceType.Compass;
                return device;
            }

            //try to create Touch device
            device = TouchDevice.Create();
            if (device != null)
            {
                devType = DeviceType.Touch;
                return device;
            }
            // Unknown is reported only together with a null device.
            devType = DeviceType.Unknown;
            return null;
        }

        static void OnTritonArrival(mgnNetJcpDev dev)
        {
            // Every Connect attempt calls Disconnect, so arrivals within 15 seconds of any attempt
            // are dropped: with a disconnect at t=0 s, an arrival at t=10 s is ignored and one at
            // t=20 s starts a new attempt loop.
            if (DateTime.Now - lastDeviceDisconnectTime > TimeSpan.FromSeconds(15))
            {
                ConnectAsync();
            }
        }
    }
}
