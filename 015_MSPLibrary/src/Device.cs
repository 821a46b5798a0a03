/*
 * Builds, reads and writes an XML identity document for a connected unit, trying three routes in a
 * fixed order. GetDeviceGUID first tries the m_rapi wrapper and parses UNIT.xml from a device
 * folder. If that fails, it tries the m_mut wrapper and reads UNIT_ID.DAT over that link. If both
 * fail, it scans local logical drives for USBTRANS\UNIT_ID.DAT. On the last two routes the
 * key=value text goes through CreateGUIDFromString or CreateGUIDFromFile, which place known keys
 * into one fixed element layout. SetDeviceGUID writes a document back through m_rapi, and Dispose
 * releases both wrappers, which the methods share for the life of the instance.
 */
using System;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

using MassStorageLibrary;


namespace MSPLibrary
{
    /// <summary>
    /// Device class provides GUID related 
    /// </summary>
    public class Device : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose(bool) call; any later call finds it true and skips releasing
        /// the wrappers a second time.
        /// </summary>
        private bool m_disposed;
        /// <summary>
        /// Wrapper used by the first GetDeviceGUID branch and by SetDeviceGUID. GetDeviceGUID
        /// releases it and puts a new one in its place after each successful init, while Dispose
        /// releases it and sets it to null.
        /// </summary>
        RAPIWrapper.tnCRemoteAPIWrapper m_rapi;
        /// <summary>
        /// Wrapper used only by the second GetDeviceGUID branch; it lives for the whole instance
        /// and is released only in Dispose(bool).
        /// </summary>
        MUTWrapper.CMUTRubyWrapper m_mut;
		/// <summary>
		/// Disposed only on the explicit Dispose path, never from the finalizer.
		/// </summary>
		private Component m_component = new Component();
   
        /// <summary>
        /// Creator : Device
        /// </summary>
        public Device()
        {
            // Both wrappers are created here but nothing connects yet; a connection is only
            // attempted inside GetDeviceGUID and SetDeviceGUID.
            m_rapi = new RAPIWrapper.tnCRemoteAPIWrapper();
            m_mut = new MUTWrapper.CMUTRubyWrapper();
        }

        /// <summary>
        /// Runs only if Dispose was never called, and releases the wrappers with disposing false so
        /// that the managed m_component is left alone.
        /// </summary>
        ~Device()
        {
            Dispose(false);
        }

        #region IDisposable Members

        /// <summary>
        /// dispose all resources.
        /// </summary>
        public void Dispose()
        {
            // Releases managed and wrapper resources, then stops the finalizer from running, so
            // the release happens only once.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Shared release path for Dispose and the finalizer: managed objects are released only
        /// when disposing is true, while the two wrappers are released on both paths.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.m_disposed)
            {
                if (disposing)
                {
                    m_component.Dispose();
                }
                // free unmanaged resources here
                if (m_rapi != null)
                {
                    // The m_rapi wrapper is shut down in this order (uninit, close connection,
                    // terminate, dispose) before the reference is dropped.
                    m_rapi.RapiUninit();
                    m_rapi.CloseConnection();
                    m_rapi.Terminate();
                    m_rapi.Dispose();
                    // Setting the field to null keeps the null check above from releasing the same
                    // wrapper twice.
                    m_rapi = null;
                }
                if (m_mut != null)
                {
                    m_mut.Dispose();
                    m_mut = null;
                }
            }
            // Set outside the check, so the flag stays true whether or not this call did the
            // release.
            this.m_disposed = true;
        }
        #endregion

        #region "Device's GUID methods"
        /// <summary>
        /// Device::GetDeviceGUID()
        /// Activesync : read from CE 5.0 UNIT.xml 
        /// Mass Storage : read from \USBTRANS\UNIT_ID.DAT
        /// return Document typed XmlDocument
        /// </summary>
        /// <returns></returns>
        public XmlDocument GetDeviceGUID()
        {
            // Stays null and is returned as null when no route produces a document or when a step
            // throws before any assignment.
            XmlDocument doc = null;

            // Any exception from the three routes is written to standard error; the method then
            // returns whatever doc held at that moment instead of throwing.
            try
            {
                string readStr = "";
                uint m_hFile = 0;
                // Starts at 1 only so that each read loop below runs at least once; each pass
                // resets it to 0 before reading.
                uint m_nBytesRead = 1;
                byte[] pBuf = null;
                IntPtr writeStr = IntPtr.Zero;
                IntPtr pReadBuff = IntPtr.Zero;
                // RAPI
                if (m_rapi.RapiInitEx() >= 0)
                {
                    string str = "";

                    // A positive return is taken as success; otherwise no file is opened, but the
                    // connection is still released below.
                    if (m_rapi.GetSpecialFolderPath(28676, ref str) > 0)
                    {
                        // FileMode.Open is used, so this route reads only a UNIT.xml that already
                        // exists.
                        m_hFile = m_rapi.CreateFileA(str + "\\UNIT.xml", FileAccess.ReadWrite, FileShare.None, FileMode.Open, FileOptions.None);
                        // The buffer is reused for every chunk, so each pass reads at most 1000
                        // bytes.
                        pBuf = new byte[1000];

                        // The loop ends on the first read that reports zero bytes. For example, a
                        // 2500-byte file is read as 1000, 1000 and 500 bytes, and a fourth read
                        // reporting 0 ends the loop.
                        while (m_nBytesRead > 0)
                        {
                            m_nBytesRead = 0;
                            pReadBuff = (IntPtr)0;

                            // The wrapper hands back a pointer to its own buffer in pReadBuff, and
                            // the bytes are copied from there into the managed pBuf.
                            m_rapi.ReadFile(m_hFile, ref pReadBuff, pBuf.Length, ref m_nBytesRead);
                            Marshal.Copy(pReadBuff, pBuf, 0, (Int32)m_nBytesRead);
                            // Each chunk is decoded as UTF-8 and appended, so readStr ends up
                            // holding the whole file as text.
                            readStr += Encoding.UTF8.GetString(pBuf, 0, Convert.ToInt32(m_nBytesRead));
                        }


			            // skip the leading character
                        if (readStr.Length > 0)
                        {
                            // The first decoded character is dropped whatever it is. A UTF-8
                            // byte-order mark decodes to the single character U+FEFF, so when the
                            // file starts with one, exactly the mark is removed.
                            readStr = readStr.Substring(1);
                        }


                        doc = new XmlDocument();
                        // With no resolver, external DTDs or entities named in the text are not
                        // fetched during parsing.
                        doc.XmlResolver = null;
                        try
                        {
                            // Text that is not well-formed XML makes this route return null; the
                            // exception is caught here, so the file handle below is still closed.
                            doc.LoadXml(readStr);
                        }
                        catch(XmlException e)
                        {
                            doc = null;
                            Console.Error.WriteLine(e.Message);
                        }
                        
                        // The handle is closed only when the folder lookup succeeded, because only
                        // then was a file opened.
                        m_rapi.CloseHandle(m_hFile);
                    }

                    // The connection is fully released after every read on this route, whether or
                    // not a document was produced.
                    m_rapi.CloseConnection();
                    m_rapi.RapiUninit();
                    m_rapi.Terminate();
                    m_rapi.Dispose();
                    // A fresh wrapper replaces the released one, so later GetDeviceGUID and
                    // SetDeviceGUID calls on this instance can connect again.
                    m_rapi = new RAPIWrapper.tnCRemoteAPIWrapper();
                }
                else  // MUT
                {
                    // A return of zero leads to the file read on this link; any other value falls
                    // through to the drive scan.
                    if (m_mut.ConnectDevice() == 0)
                    {
                        // OpenOrCreate creates UNIT_ID.DAT when it is missing, and a positive
                        // return is taken as success.
                        if (m_mut.MUTCreateFile("\\HDD\\USBTRANS\\UNIT_ID.DAT", FileAccess.ReadWrite, FileShare.None,
                                                    FileMode.OpenOrCreate, ref m_hFile) > 0)
                        {
                            pBuf = new byte[1000];

                            while (m_nBytesRead > 0)
                            {
                                m_nBytesRead = 0;
                                pReadBuff = (IntPtr)0;

                                m_mut.MUTReadFile(m_hFile, ref pReadBuff, pBuf.Length, ref m_nBytesRead);
                                Marshal.Copy(pReadBuff, pBuf, 0, (Int32)m_nBytesRead);
                                // This route decodes with the system default code page rather than
                                // UTF-8, and it drops no leading character.
                                readStr += Encoding.Default.GetString(pBuf, 0, Convert.ToInt32(m_nBytesRead));
                            }
                            
                            // The text is parsed as key=value lines, not as XML.
                            doc = CreateGUIDFromString(readStr);
                        }
                        m_mut.MUTCloseFile(m_hFile);
                    }
                    // Mass
                    else
                    {
                        // Get VolumeDeviceClass
                        MS_VolumeDeviceClass WMIDevice = new MS_VolumeDeviceClass();

                        // Only the values of the drive map are used, as local root paths; the keys
                        // are ignored.
                        foreach (KeyValuePair<string, string> kvp in WMIDevice.LogicalDrives)
                        {
                            string localPath = kvp.Value;
                            if (localPath != null && localPath.Length > 0)
                            {
                                FileInfo fi = new FileInfo(localPath + "\\USBTRANS\\UNIT_ID.DAT");

                                if (fi.Exists)
                                {
                                    // doc is overwritten for each drive that has the file, so when
                                    // several drives match, the document from the last one
                                    // enumerated is kept.
                                    doc = CreateGUIDFromFile(localPath + "\\USBTRANS\\UNIT_ID.DAT");
                                }
                            }
                        }
                    }
                }
                Register reg = new Register();
                readStr = null;
                m_hFile = 0;
                m_nBytesRead = 0;
                pBuf = null;
                writeStr = IntPtr.Zero;
                pReadBuff = IntPtr.Zero;
            }
            catch (Exception e)
            {
                // Only the message is logged; the stack trace is lost and the caller sees only the
                // returned value.
                Console.Error.WriteLine(e.Message);
            }

            // Callers must handle a null result.
            return doc;
        }


        /// <summary>
        /// Device::GetDeviceGUID()
        /// read GUID document from the given xml file
        /// return Document typed XmlDocument
        /// </summary>
        /// <returns></returns>
        public XmlDocument GetDeviceGUID(string FilePath)
        {
	        // Reads an identity document straight from a local XML file, with no device link
	        // involved. A missing file returns null, while parse or I/O errors are not caught here
	        // and reach the caller.
	        XmlDocument doc = null;
            FileInfo fi = new FileInfo(FilePath);
	        if (fi.Exists)
	        {
		        doc = new XmlDocument();
                doc.XmlResolver = null;
                // As in GetDeviceGUID, the resolver is cleared before loading, so no external
                // resources are fetched.
                doc.Load(FilePath);
	        }
            fi = null;

	        return doc;
        }
        
        /// <summary>
        /// Device::SetDeviceGUID()
        /// Activesync : write Device GUID to CE5.0 UNIT.xml 
        /// </summary>
        /// <returns></returns>
        public bool SetDeviceGUID(XmlDocument GUID)
        {
            // Writes the document to UNIT.xml through m_rapi and returns true once init succeeds;
            // a negative RapiInitEx result returns false with nothing written.
            UInt32 hFile = 0;
            UInt32 nBytesWritten = 0;
            byte[] pBuff = null;
            IntPtr writeStr = IntPtr.Zero;
            IntPtr pReadBuff = IntPtr.Zero;
            bool ret = false;

            if (m_rapi.RapiInitEx() >= 0)
            {
                string str = "";
                m_rapi.GetSpecialFolderPath(28676, ref str);
                // Builds the same folder path that GetDeviceGUID reads, and FileMode.Create
                // replaces any existing content, so the written document is what the next m_rapi
                // read parses.
                hFile = m_rapi.CreateFileA(str + "\\UNIT.xml", FileAccess.ReadWrite, FileShare.None,
                                                                        FileMode.Create, FileOptions.None);
               
                // The byte-order mark first, as in the unit's own UNIT.xml: GetDeviceGUID skips it.
                pBuff = new byte[3 + GUID.InnerXml.Length];
                // The UTF-8 preamble is 3 bytes and fills indexes 0 to 2. For example, a
                // 40-character InnerXml gives a 43-byte buffer whose text starts at index 3.
                Encoding.UTF8.GetPreamble().CopyTo(pBuff, 0);
                // The buffer holds one byte per character after the preamble, so the code page
                // bytes for InnerXml must not outnumber its characters, or GetBytes throws for
                // lack of space.
                System.Text.Encoding.Default.GetBytes(GUID.InnerXml, 0, GUID.InnerXml.Length, pBuff, 3);
                // Pinning keeps the array at a fixed address while the native write reads from
                // writeStr; the handle is freed only after the write and close.
                GCHandle hPin = GCHandle.Alloc(pBuff, GCHandleType.Pinned);
                writeStr = hPin.AddrOfPinnedObject();
                
                // The write result and nBytesWritten are not checked, so ret below reflects only
                // that init succeeded.
                m_rapi.WriteFile(hFile, ref writeStr, pBuff.Length, ref nBytesWritten);
                             
                m_rapi.CloseHandle(hFile);
                hPin.Free();
                m_rapi.CloseHandle(hFile);
                // Unlike GetDeviceGUID, this method leaves the m_rapi connection open; Dispose
                // releases it.
                ret = true;
            }
            hFile = 0;
            nBytesWritten = 0;
            pBuff = null;
            writeStr = IntPtr.Zero;
            pReadBuff = IntPtr.Zero;

            return ret;
        }
        
        /// <summary>
        /// Device::CreateGUIDFromFile()
        /// create GUID from device text files
        /// </summary>
        /// <param name="FileName">device file name</param>
        /// <returns>Document typed XmlDocument</returns>
        private XmlDocument CreateGUIDFromFile(string FileName)
        {
            // Turns a local key=value text file into the fixed identity layout. The file is opened
            // and scanned once per key, so the output order follows this method's fixed order, not
            // the order of lines in the file.
            XmlDocument GUID = null;
            XmlElement root;
            XmlElement sub;
            XmlElement subsub;
            XmlText text;
            StreamReader reader = null;
            string str = null;
            string[] content = null;

            // make new document instance
            GUID = new XmlDocument();
            // make root ValnotixGPS
            root = GUID.CreateElement("", "ValnotixGPS", "");
            // Every other element is nested under this single root, in the order appended below.
            GUID.AppendChild(root);
            // GUID.Child[0] = root

            // read file
            reader = new StreamReader(FileName);
            str = reader.ReadLine();
            // ReadLine returns null at end of file, which ends each scan; an empty file adds no
            // keyed elements but still gives all the placeholders.
            while (null != str)
            {
                // device model name
                content = str.Split(new char[] { '=' });
                // The key is everything before the first '='. It is compared culture-sensitively,
                // so a line "Model = X" has the key "Model " with a space and does not match.
                if (content[0].CompareTo("Model") == 0)
                {
                    //make new element "ModelName"
                    sub = GUID.CreateElement("", "ModelName", "");
                    // content[1] is the text between the first and second '='. For "Model=A=B" it
                    // is "A", and a "Model" line with no '=' throws IndexOutOfRangeException.
                    text = GUID.CreateTextNode(content[1]);
                    sub.AppendChild(text);
                    root.AppendChild(sub);  // insert element to GUID.Child[0].Child[0]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // device model number
            sub = GUID.CreateElement("", "ModelNumber", "");
            // A placeholder with empty text that is always present, since no source key fills it.
            text = GUID.CreateTextNode("");
            sub.AppendChild(text);
            root.AppendChild(sub);  // GUID.Child[0].Child[1]


            // Reopens the file from the start, because the previous reader was closed at end of
            // file.
            reader = new StreamReader(FileName);
            str = reader.ReadLine();
            while (null != str)
            {
                // device id
                content = str.Split(new char[] { '=' });
                // Each matching line adds one element, so a duplicated ID line gives two ID
                // elements and shifts the child indexes noted in these comments.
                if (content[0].CompareTo("ID") == 0)
                {
                    sub = GUID.CreateElement("", "ID", "");
                    text = GUID.CreateTextNode(content[1]);
                    sub.AppendChild(text);
                    root.AppendChild(sub);  // GUID.Child[0].Child[2]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;
            
            reader = new StreamReader(FileName);
            str = reader.ReadLine();
            while (null != str)
            {
                // device serial number
                content = str.Split(new char[] { '=' });
                // The key contains a space and must match "Serial Number" exactly.
                if (content[0].CompareTo("Serial Number") == 0)
                {
                    sub = GUID.CreateElement("", "SerialNumber", "");
                    text = GUID.CreateTextNode(content[1]);
                    sub.AppendChild(text);
                    root.AppendChild(sub);  // GUID.Child[0].Child[3]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // device hardware
            sub = GUID.CreateElement("", "Hardware", "");
            // The Hardware element collects its children first and is attached to the root only
            // after PowerStatus.
            reader = new StreamReader(FileName);
            str = reader.ReadLine();
            while (null != str)
            {
                // code flash size
                content = str.Split(new char[] { '=' });
                // Each hardware size keeps its raw text after '='; no unit or number conversion is
                // done.
                if (content[0].CompareTo("Code Flash") == 0)
                {
                    subsub = GUID.CreateElement("", "CodeFlashSize", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[0]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            reader = new StreamReader(FileName);
            str = reader.ReadLine();
            while (null != str)
            {
                // device hardware
                content = str.Split(new char[] { '=' });
                if (content[0].CompareTo("NAND Flash") == 0)
                {
                    subsub = GUID.CreateElement("", "NandFlashSize", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[1]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // device program ram size
            subsub = GUID.CreateElement("", "ProgramRAMSize", "");
            // An empty placeholder placed between the NAND and Disk entries, so it sits at a fixed
            // position among the Hardware children.
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[2]

            reader = new StreamReader(FileName);
            str = reader.ReadLine();
            while (null != str)
            {
                content = str.Split(new char[] { '=' });
                // The source key "Disk" is stored under the element name HDDSize.
                if (content[0].CompareTo("Disk") == 0)
                {
                    subsub = GUID.CreateElement("", "HDDSize", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[3]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;
            
            reader = new StreamReader(FileName);
            str = reader.ReadLine();
            while (null != str)
            {
                content = str.Split(new char[] { '=' });
                if (content[0].CompareTo("SD") == 0)
                {
                    subsub = GUID.CreateElement("", "SDCardSize", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[4]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            reader = new StreamReader(FileName);
            str = reader.ReadLine();
            while (null != str)
            {
                content = str.Split(new char[] { '=' });
                if (content[0].CompareTo("CF") == 0)
                {
                    subsub = GUID.CreateElement("", "CFcardSize", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[5]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            subsub = GUID.CreateElement("", "PowerStatus", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[6]

            // Attaching here places Hardware after SerialNumber and before Application under the
            // root.
            root.AppendChild(sub);

            // Application info
            sub = GUID.CreateElement("", "Application", "");
            // A fresh pass over the file for the Application element's children.
            reader = new StreamReader(FileName);
            str = reader.ReadLine();
            while (null != str)
            {
                content = str.Split(new char[] { '=' });
                // The same "ID" line already used for the top-level ID element fills ApplicationID
                // as well, so both get the same text.
                if (content[0].CompareTo("ID") == 0)
                {
                    subsub = GUID.CreateElement("", "ApplicationID", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[0]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // application executable with path
            subsub = GUID.CreateElement("", "Executable", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[1]
            
            subsub = GUID.CreateElement("", "Path", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[2]

            // This scan supplies the only filled version elements in Application.
            reader = new StreamReader(FileName);
            str = reader.ReadLine();
            while (null != str)
            {
                // application version triplets
                content = str.Split(new char[] { '=' });
                // For example, "SW Version=2.15.3" gives Version "2.15.3", Major "2" and Minor
                // "15"; the third part is dropped.
                if (content[0].CompareTo("SW Version") == 0)
                {
                    subsub = GUID.CreateElement("", "Version", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[3]

                    subsub = GUID.CreateElement("", "Major", "");
                    // content is reused for the dot-split parts, and the next line overwrites it
                    // before it is read again.
                    content = content[1].Split(new char[] { '.' });
                    text = GUID.CreateTextNode(content[0]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[4]

                    subsub = GUID.CreateElement("", "Minor", "");
                    // A version with no '.' (such as "2") has no second part, so this index
                    // throws.
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[5]
                }

                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // application internal version triplet
            subsub = GUID.CreateElement("", "Internal", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[6]


            // application build date
            subsub = GUID.CreateElement("", "Build", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[7]

            // application version
            subsub = GUID.CreateElement("", "Version", "");
            // Application may then hold two Version elements, the filled one from SW Version and
            // this empty one; lookups by name return the first.
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[8]

            // application language
            subsub = GUID.CreateElement("", "Language", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[9]

            root.AppendChild(sub);  // GUID.Child[0].Child[5]

            // Data
            sub = GUID.CreateElement("", "Data", "");
            // An empty Data element that always ends the root's children.
            root.AppendChild(sub);  // GUID.Child[0].Child[6]
        
            // The document is returned without a declaration node, and it is never null.
            return GUID;
        }

        /// <summary>
        /// CreateGUIDFromString
        /// create GUID from device text string
        /// </summary>
        /// <param name="FileContent">device file content</param>
        /// <returns>Document typed XmlDocument</returns>
        private XmlDocument CreateGUIDFromString(string FileContent)
        {
            // Same key scans and same element layout as CreateGUIDFromFile, but each pass reads
            // from the in-memory string instead of a file.
            XmlDocument GUID = null;
            XmlElement root;
            XmlElement sub;
            XmlElement subsub;
            XmlText text;
            StreamReader reader = null;
            string str = null;
            string[] content = null;

            // make new document instance
            GUID = new XmlDocument();
            // make root ValnotixGPS
            root = GUID.CreateElement("", "ValnotixGPS", "");
            GUID.AppendChild(root);
            // GUID.Child[0] = root

            // read file
            reader = new StreamReader(new MemoryStream(new ASCIIEncoding().GetBytes(FileContent)));
            // ASCII encoding turns every non-ASCII character into '?', so a value like "Café"
            // comes out as "Caf?".
            str = reader.ReadLine();
            while (null != str)
            {
                // device model name
                content = str.Split(new char[] { '=' });
                if (content[0].CompareTo("Model") == 0)
                {
                    //make new element "ModelName"
                    sub = GUID.CreateElement("", "ModelName", "");
                    text = GUID.CreateTextNode(content[1]);
                    sub.AppendChild(text);
                    root.AppendChild(sub);  // insert element to GUID.Child[0].Child[0]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // device model number
            sub = GUID.CreateElement("", "ModelNumber", "");
            text = GUID.CreateTextNode("");
            sub.AppendChild(text);
            root.AppendChild(sub);  // GUID.Child[0].Child[1]

            // A new reader over new bytes is needed for each pass, since the previous reader was
            // closed at its end.
            reader = new StreamReader(new MemoryStream(new ASCIIEncoding().GetBytes(FileContent)));
            str = reader.ReadLine();
            while (null != str)
            {
                // device id
                content = str.Split(new char[] { '=' });
                // As in CreateGUIDFromFile, this ID line also fills ApplicationID later.
                if (content[0].CompareTo("ID") == 0)
                {
                    sub = GUID.CreateElement("", "ID", "");
                    text = GUID.CreateTextNode(content[1]);
                    sub.AppendChild(text);
                    root.AppendChild(sub);  // GUID.Child[0].Child[2]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            reader = new StreamReader(new MemoryStream(new ASCIIEncoding().GetBytes(FileContent)));
            str = reader.ReadLine();
            while (null != str)
            {
                // device serial number
                content = str.Split(new char[] { '=' });
                if (content[0].CompareTo("Serial Number") == 0)
                {
                    sub = GUID.CreateElement("", "SerialNumber", "");
                    text = GUID.CreateTextNode(content[1]);
                    sub.AppendChild(text);
                    root.AppendChild(sub);  // GUID.Child[0].Child[3]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // device hardware
            sub = GUID.CreateElement("", "Hardware", "");
            reader = new StreamReader(new MemoryStream(new ASCIIEncoding().GetBytes(FileContent)));
            str = reader.ReadLine();
            while (null != str)
            {
                // code flash size
                content = str.Split(new char[] { '=' });
                if (content[0].CompareTo("Code Flash") == 0)
                {
                    subsub = GUID.CreateElement("", "CodeFlashSize", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[0]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            reader = new StreamReader(new MemoryStream(new ASCIIEncoding().GetBytes(FileContent)));
            str = reader.ReadLine();
            while (null != str)
            {
                // device hardware
                content = str.Split(new char[] { '=' });
                if (content[0].CompareTo("NAND Flash") == 0)
                {
                    subsub = GUID.CreateElement("", "NandFlashSize", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[1]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // device program ram size
            subsub = GUID.CreateElement("", "ProgramRAMSize", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[2]

            reader = new StreamReader(new MemoryStream(new ASCIIEncoding().GetBytes(FileContent)));
            str = reader.ReadLine();
            while (null != str)
            {
                content = str.Split(new char[] { '=' });
                if (content[0].CompareTo("Disk") == 0)
                {
                    subsub = GUID.CreateElement("", "HDDSize", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[3]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            reader = new StreamReader(new MemoryStream(new ASCIIEncoding().GetBytes(FileContent)));
            str = reader.ReadLine();
            while (null != str)
            {
                content = str.Split(new char[] { '=' });
                if (content[0].CompareTo("SD") == 0)
                {
                    subsub = GUID.CreateElement("", "SDCardSize", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[4]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            reader = new StreamReader(new MemoryStream(new ASCIIEncoding().GetBytes(FileContent)));
            str = reader.ReadLine();
            while (null != str)
            {
                content = str.Split(new char[] { '=' });
                if (content[0].CompareTo("CF") == 0)
                {
                    subsub = GUID.CreateElement("", "CFcardSize", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[5]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            subsub = GUID.CreateElement("", "PowerStatus", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[4].Child[6]

            root.AppendChild(sub);

            // Application info
            sub = GUID.CreateElement("", "Application", "");
            reader = new StreamReader(new MemoryStream(new ASCIIEncoding().GetBytes(FileContent)));
            str = reader.ReadLine();
            while (null != str)
            {
                content = str.Split(new char[] { '=' });
                // Reuses the "ID" key, so ApplicationID equals the top-level ID text.
                if (content[0].CompareTo("ID") == 0)
                {
                    subsub = GUID.CreateElement("", "ApplicationID", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[0]
                }
                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // application executable with path
            subsub = GUID.CreateElement("", "Executable", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[1]

            subsub = GUID.CreateElement("", "Path", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[2]

            reader = new StreamReader(new MemoryStream(new ASCIIEncoding().GetBytes(FileContent)));
            str = reader.ReadLine();
            while (null != str)
            {
                // application version triplets
                content = str.Split(new char[] { '=' });
                if (content[0].CompareTo("SW Version") == 0)
                {
                    subsub = GUID.CreateElement("", "Version", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[3]

                    subsub = GUID.CreateElement("", "Major", "");
                    // Same split as in CreateGUIDFromFile: Major and Minor are the first two dot
                    // parts, and a value without '.' throws.
                    content = content[1].Split(new char[] { '.' });
                    text = GUID.CreateTextNode(content[0]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[4]

                    subsub = GUID.CreateElement("", "Minor", "");
                    text = GUID.CreateTextNode(content[1]);
                    subsub.AppendChild(text);
                    sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[5]
                }

                str = reader.ReadLine();
            }
            content = null;
            str = null;
            reader.Close();
            reader.Dispose();
            reader = null;

            // application internal version triplet
            subsub = GUID.CreateElement("", "Internal", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[6]


            // application build date
            subsub = GUID.CreateElement("", "Build", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[7]

            // application version
            subsub = GUID.CreateElement("", "Version", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[8]

            // application language
            subsub = GUID.CreateElement("", "Language", "");
            text = GUID.CreateTextNode("");
            subsub.AppendChild(text);
            sub.AppendChild(subsub);  // GUID.Child[0].Child[5].Child[9]

            // Application goes after Hardware and before Data, which keeps the child order the
            // same as in CreateGUIDFromFile.
            root.AppendChild(sub);  // GUID.Child[0].Child[5]

            // Data
            sub = GUID.CreateElement("", "Data", "");
            root.AppendChild(sub);  // GUID.Child[0].Child[6]

            // Always a new, non-null document; parse errors surface as exceptions that
            // GetDeviceGUID catches.
            return GUID;
        }
        #endregion
    }
}
