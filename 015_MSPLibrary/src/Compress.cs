using System;
using System.IO.Compression;

namespace MSPLibrary
{
    /// <summary>
    /// Compress unpacks a zip archive into a folder.
    /// </summary>
    public class Compress
    {
        private string m_sourceFileName;
        private string m_destinationDirectoryName;

        /// <summary>
        /// set the zip archive to unpack.
        /// </summary>
        public void SetSourceFileName(string SourceFileName)
        {
            m_sourceFileName = SourceFileName;
        }

        /// <summary>
        /// set the folder the archive is unpacked into; it is created when missing.
        /// </summary>
        public void SetDestinationDirectoryName(string DestinationDirectoryName)
        {
            m_destinationDirectoryName = DestinationDirectoryName;
        }

        /// <summary>
        /// unpack the archive. Fails when it is no zip archive or when a file it holds already
        /// exists in the folder.
        /// </summary>
        /// <returns>true when every file was unpacked</returns>
        public bool Uncompress()
        {
            try
            {
                ZipFile.ExtractToDirectory(m_sourceFileName, m_destinationDirectoryName);
                return true;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return false;
            }
        }
    }
}
