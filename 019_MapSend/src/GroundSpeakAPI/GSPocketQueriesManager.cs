/*
 * Fetches pocket queries through a LiveClient with an access token: one method returns the list,
 * the other downloads one query's zip as base64, writes it to a temp file, unzips it into a temp
 * folder named after that file and returns the .gpx paths found there. The class keeps no state.
 * On any exception both methods show the same error box over the main window, then rethrow.
 */
using DevComponents.DotNetBar;
using MSPLibrary;
using MapSend.GroundSpeakAPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MapSend.GroundSpeakAPI
{
    public class GSPocketQueriesManager
    {
        public GSPocketQueriesManager()
        {

        }

        public String[] GetPocketQueryFiles(Guid pocketQueryGuid, LiveClient liveClient, String accessToken)
        {
            try
            {
                GetPocketQueryZippedFileResponse zipResponse = liveClient.GetPocketQueryZippedFile(accessToken, pocketQueryGuid);

                string zippedBuffer = zipResponse.ZippedFile;
                // An invalid base64 string throws here and ends in the catch below.
                byte[] buff64 = System.Convert.FromBase64String(zippedBuffer);

                // GetTempFileName creates an empty file, so appending writes the zip from its
                // start.
                string tmpFile = System.IO.Path.GetTempFileName();
                FileStream fs = new System.IO.FileStream(tmpFile, FileMode.Append);
                fs.Write(buff64, 0, buff64.Length);
                fs.Close();

                string tmpFileName = System.IO.Path.GetFileNameWithoutExtension(tmpFile);
                // A temp file named tmpAB12.tmp gives the folder "<temp path>tmpAB12\" with a
                // trailing separator.
                string tmpFolderOut = System.IO.Path.GetTempPath() + tmpFileName + "\\";

                // Removing an older folder of the same name keeps stale .gpx files out of the
                // result.
                if (Directory.Exists(tmpFolderOut))
                {
                    Directory.Delete(tmpFolderOut, true);
                }
      
                MSPLibrary.Compress compr = new Compress();
                compr.SetSourceFileName(tmpFile);
                compr.SetDestinationDirectoryName(tmpFolderOut);

                if (!compr.Uncompress())
                {
                    // Callers get null here rather than an empty array.
                    return null;
                }

                return Directory.GetFiles(tmpFolderOut, "*.gpx", SearchOption.TopDirectoryOnly);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(MainFrame2007.Instance, MapSend.Properties.Resources.stringGeocachingComLoginError, MapSend.Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw ex;
            }
        }

        public List<PQData> GetPocketQueryList(LiveClient liveClient, String accessToken)
        {
            try
            {               
                GetPocketQueryListResponse zipResponse = liveClient.GetPocketQueryList(accessToken);
                return zipResponse.PocketQueryList;
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(MainFrame2007.Instance, MapSend.Properties.Resources.stringGeocachingComLoginError, MapSend.Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw ex;
            }
        }
    }
}
