using System;
using System.ComponentModel;
using Microsoft.Win32;

namespace MSPLibrary
{
    /// <summary>
    /// Register has all read-write methods of registery
    /// </summary>
    public class Register : IDisposable
    { 
        /// <summary>
        /// Reads and writes string values under HKEY_CURRENT_USER\Software\CompanyName.
        /// </summary>
        private bool m_disposed;
		private Component m_component = new Component();

        public Register()
        {
            
        }

        ~Register()
        {
            Dispose(false);
        }

        #region IDisposable Members

        /// <summary>
        /// dispose all resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.m_disposed)
            {
                if (disposing)
                {
                    m_component.Dispose();
                }
            }
            // Set on both paths, so repeat calls do nothing more.
            this.m_disposed = true;
        }
        #endregion

        /// <summary>
        /// set registery : write register
        /// if register exist, overwrite same value name.
        /// </summary>
        /// <param name="CompanyName">company's name</param>
        /// <param name="KeyName">key name in register</param>
        /// <param name="Value">value</param>
        public void SetRegistery(string CompanyName, string KeyName, string Value)
        {
            // CreateSubKey opens the key if it already exists, so writing the same KeyName again
            // replaces the stored string.
            try
            {
                RegistryKey regKey = Registry.CurrentUser;
                regKey = regKey.OpenSubKey("Software", true);
                regKey.CreateSubKey(CompanyName).SetValue(KeyName, Value);
                regKey.Close();
                regKey = null;
            }
            catch (Exception e)
            {
                // Failures are only logged to standard error; the caller cannot tell that nothing
                // was written.
                Console.Error.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// get registery : read register
        /// if not exist, return null string.
        /// </summary>
        /// <param name="CompanyName"> company's name</param>
        /// <param name="KeyName">register key name</param>
        /// <returns>value</returns>
        public string GetRegistery(string CompanyName, string KeyName)
        {
            try
            {
                RegistryKey regKey = Registry.CurrentUser;
                string ret = null;

                // A missing company key yields null here, and the method returns null without
                // reading.
                regKey = regKey.OpenSubKey("Software\\" + CompanyName, true);
                if (regKey != null)
                {
                    // A missing value name makes GetValue return null, so ToString throws and the
                    // catch below returns null.
                    ret = regKey.GetValue(KeyName).ToString();
                    regKey.Close();
                    regKey = null;

                    return ret;
                }
                else
                {
                    return ret;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return null;
            }
        }
    }
}
