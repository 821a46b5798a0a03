/*
 * Copies the .caldarel files from a connected MiniULCDevice's NAND (USR\CPOI) and SD card (CPOI)
 * folders into a per-serial backup on the PC, copies them back, or deletes them on the device. A
 * backup is a folder named <serial>.files holding NAND and SD subtrees, plus a <serial>.bck marker
 * file whose first line is "Backup File". Restore finds the marker, checks that line and the
 * sibling .files folder, clears the device folders, then copies each file back to the drive its
 * subtree names. RestoreCALDARELFiles acts on the RestoreTypeForm result: Yes restores, and Retry
 * clears after a confirmation. Results and errors are shown in message boxes over
 * MainFrame2007.Instance.
 */
using System;
using System.IO;
using System.Windows.Forms;

using MapSend.Communication;
using MapSend.Utils;
using MapSend.Properties;

using DevComponents.DotNetBar;

using Microsoft.Win32;

namespace MapSend.MyGPS
{
	/// <summary>
	/// Backs up, restores or clears the .caldarel files under CPOI on the device's NAND and SD drives;
	/// every path needs a MiniULCDevice.
	/// </summary>
	class CALDARELBackupRestore
	{
		// Returns true if successfully
		public static bool BackupCALDARELFiles(MapSendContext mapsendContext, bool usedFromFWUpdate)
		{
			// On success an information box is shown and true is returned. When a backup fails
			// during a firmware update, the user gets a Yes/No error box and Yes still returns
			// true. Any other failure shows a generic error and returns false.
			if (BackupCALDARELFilesInt(mapsendContext))
			{
				MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringUDSBackupFinish, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return true;
			}
			else if(usedFromFWUpdate)
			{
				DialogResult result = MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringUDSBackupErrorFW, Resources.StringError, MessageBoxButtons.YesNo, MessageBoxIcon.Error);
				if(result == DialogResult.No)
					return false;
				else
					return true;
			}
			else
			{
				MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringCommonErrorOccur, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return false;
		}

		// Returns true if successfully
		private static bool BackupCALDARELFilesInt(MapSendContext mapsendContext)
		{
			// Only a MiniULCDevice supplies the NAND and SD drive letters used below, so any other
			// device, or none, fails before anything is written.
			MiniULCDevice device = CurrentDevice.Device as MiniULCDevice;
			if(device == null)
				return false;
			
			// A null or empty serial falls back to a fixed name, so all such devices share one
			// backup file and folder.
			string strGUID = GPSInfoReader.GetSerialNumber(CurrentDevice.DeviceGUID);
			if(strGUID == null || strGUID.Length == 0)
				strGUID = "0000000000000";

			// BackupsPath is concatenated directly and must end with a separator; e.g. "C:\B\" and
			// serial "123" give "C:\B\123.bck" and "C:\B\123.files".
			string fileBackupLocation = mapsendContext.BackupsPath + strGUID + ".bck";
			string dirBackupLocation = mapsendContext.BackupsPath + strGUID + ".files";

			// Recreate the directory
			try
			{
				// Removing the old folder keeps files from an earlier backup out of this one; if
				// the delete fails the error is ignored and the copies below overwrite same-named
				// files.
				if(Directory.Exists(dirBackupLocation))
					Directory.Delete(dirBackupLocation, true);
			}
			catch
			{
			}

			try
			{
				// Without the folder there is nowhere to copy to, so the backup fails here.
				if(!Directory.Exists(dirBackupLocation))
					Directory.CreateDirectory(dirBackupLocation);
			}
			catch
			{
				return false;
			}

			string strSDCardDrive = device.SDCardDriveLetter;
			string strNandFlash   = device.NandDriveLetter;

			// Get the list of caldarel files
			string [] strFilesCALDAREL;
			string strDestFileName;

			// NAND files
			try
			{		
				// A missing USR\CPOI folder makes GetFiles throw and the outer catch swallows it,
				// so a device with no NAND files still backs up; a single failed copy inside the
				// loop instead returns false at once.
				strFilesCALDAREL = Directory.GetFiles(strNandFlash + ":\\USR\\CPOI", "*.caldarel", SearchOption.AllDirectories);
				foreach(string strFileCALDAREL in strFilesCALDAREL)
				{
					// Dropping the "X:\" root makes "E:\USR\CPOI\a.caldarel"
					// "NAND\USR\CPOI\a.caldarel" inside the backup directory.
					strDestFileName = dirBackupLocation + "\\" + "NAND" + "\\" + strFileCALDAREL.Substring((strNandFlash + ":\\").Length);
					try
					{
						if(!Directory.Exists(Path.GetDirectoryName(strDestFileName)))
							Directory.CreateDirectory(Path.GetDirectoryName(strDestFileName));
						File.Copy(strFileCALDAREL, strDestFileName, true);
					}
					catch
					{
						return false;
					}
				}
			}
			catch
			{
			}

			// SD Card files
			string [] strFilesCALDAREL_SD;
			try
			{		
				strFilesCALDAREL_SD = Directory.GetFiles(strSDCardDrive + ":\\CPOI", "*.caldarel", SearchOption.AllDirectories);
				foreach(string strFileCALDAREL in strFilesCALDAREL_SD)
				{
					// Same layout under an SD subfolder, e.g. "F:\CPOI\x\b.caldarel" becomes
					// "SD\CPOI\x\b.caldarel"; a missing SD CPOI folder is skipped the same way as
					// on NAND.
					strDestFileName = dirBackupLocation + "\\" + "SD" + "\\" + strFileCALDAREL.Substring((strSDCardDrive + ":\\").Length);
					try
					{
						if(!Directory.Exists(Path.GetDirectoryName(strDestFileName)))
							Directory.CreateDirectory(Path.GetDirectoryName(strDestFileName));
						File.Copy(strFileCALDAREL, strDestFileName, true);
					}
					catch
					{
						return false;
					}
				}
			}
			catch
			{
			}

			// Create the ".bck" file
			try
			{
				if(File.Exists(fileBackupLocation))
				{
					// File.Delete throws on a read-only file, so the attribute is cleared first.
					if((File.GetAttributes(fileBackupLocation) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
						File.SetAttributes(fileBackupLocation, FileAttributes.Normal);
					File.Delete(fileBackupLocation);
				}
			}
			catch
			{
				return false;
			}

			// The marker is written only after every copy above succeeded, and its first line is
			// what the restore checks.
			StreamWriter writer = File.CreateText(fileBackupLocation);
			writer.WriteLine("Backup File");
			writer.Dispose();

			return true;
		}

		/// <summary>
		/// Deletes every .caldarel below directory; a missing directory or an undeletable file is
		/// skipped silently.
		/// </summary>
		private static void DeleteCALDARELFiles(string directory)
		{
			try
			{		
				// Subfolders are searched too; a missing directory makes GetFiles throw and
				// nothing is deleted.
				string [] strFilesCALDAREL = Directory.GetFiles(directory, "*.caldarel", SearchOption.AllDirectories);
				foreach(string strFileCALDAREL in strFilesCALDAREL)
				{
					try
					{
						File.Delete(strFileCALDAREL);
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}

		private static void DeleteCALDARELFiles(MiniULCDevice device)
		{
			// Nothing is deleted unless the user answers Yes.
			DialogResult result = MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringUDSClearWarning, Resources.StringWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(result != DialogResult.Yes)
				return;

			// The wait cursor is set and the main frame repainted before the deletes run on this
			// thread.
			Cursor.Current = Cursors.WaitCursor;
			MainFrame2007.Instance.Update();

			string strSDCardDrive = device.SDCardDriveLetter;
			string strNandFlash   = device.NandDriveLetter;

			// These are the same two folders the backup reads: CPOI at the SD root, and USR\CPOI
			// on NAND.
			DeleteCALDARELFiles(strSDCardDrive + ":\\CPOI");
			DeleteCALDARELFiles(strNandFlash + ":\\USR\\CPOI");

			MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringUDSClearSuccess, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private static void RestoreCALDARELFilesInt(MiniULCDevice device, MapSendContext mapsendContext)
		{
			// First we have to find the file that store the backup
			string strGUID = GPSInfoReader.GetSerialNumber(CurrentDevice.DeviceGUID);
			if(strGUID == null || strGUID.Length == 0)
				strGUID = "0000000000000";

			string fileBackupLocation = mapsendContext.BackupsPath + strGUID + ".bck";

			// If not found, then user selects the file manually
			if(!File.Exists(fileBackupLocation))
			{
				System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
				dlg.InitialDirectory = mapsendContext.BackupsPath;
				dlg.RestoreDirectory = true;
				// The dialog opens in BackupsPath with the serial prefilled and lists only .bck
				// files; whichever file is picked replaces the expected path.
				dlg.FileName = strGUID;
				dlg.AddExtension = true;
				dlg.Filter = Resources.stringFileFormatBackup + " (*.bck)|*.bck";
				if(dlg.ShowDialog() != DialogResult.OK)
					return;

				fileBackupLocation = dlg.FileName;
			}

			// Okay, now we have the backup file
			string dirBackupLocation = Path.ChangeExtension(fileBackupLocation, ".files");
			StreamReader reader = null;
			try
			{
				reader = File.OpenText(fileBackupLocation);
				// A wrong first line or a missing .files folder is reported as an incorrect format
				// before the device is touched; the finally closes the reader on every path.
				if(reader.ReadLine() != "Backup File")
					throw new System.Exception();
				if(!Directory.Exists(dirBackupLocation))
					throw new System.Exception();
			}
			catch
			{
				MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringFileFormatErrIncorrect + "\n\n\"" + fileBackupLocation + "\"", Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				if(reader != null)
					reader.Dispose();
			}

			Cursor.Current = Cursors.WaitCursor;
			MainFrame2007.Instance.Update();

			// First, we have to delete caldarel files on the device
			string strSDCardDrive = device.SDCardDriveLetter;
			string strNandFlash   = device.NandDriveLetter;

			// The device folders are cleared before copying, so files absent from the backup are
			// gone afterwards; if a copy later fails, only the files copied so far remain.
			DeleteCALDARELFiles(strSDCardDrive + ":\\CPOI");
			DeleteCALDARELFiles(strNandFlash + ":\\USR\\CPOI");

			// Then we have to copy our files
			string baseNandPath = dirBackupLocation + "\\" + "NAND" + "\\";
			string baseSDCardPath = dirBackupLocation + "\\" + "SD" + "\\";
			string pathFrom;
			string pathTo;
			try
			{
				// The whole .files folder is listed, and the prefix checks below choose the target
				// drive for each file.
				string [] strFilesCALDAREL = Directory.GetFiles(dirBackupLocation, "*.caldarel", SearchOption.AllDirectories);
				foreach(string strFileCALDAREL in strFilesCALDAREL)
				{
					pathFrom = strFileCALDAREL;
					pathTo = null;
					// The names are compared with one kind of separator (a folder can list its
					// files with both).
					string backupFile = strFileCALDAREL.Replace('/', '\\');
					// Compared case-insensitively; "...\NAND\USR\CPOI\a.caldarel" maps to
					// "USR\CPOI\a.caldarel" on the NAND drive. Files under neither prefix are skipped.
					if(backupFile.ToLower().StartsWith(baseNandPath.Replace('/', '\\').ToLower()))
					{
						// Cutting at baseNandPath.Length works because the prefix just matched has
						// that same length after separator replacement and lowering.
						pathTo = strNandFlash + ":\\" + backupFile.Substring(baseNandPath.Length);
					}
					else if(backupFile.ToLower().StartsWith(baseSDCardPath.Replace('/', '\\').ToLower()))
					{
						pathTo = strSDCardDrive + ":\\" + backupFile.Substring(baseSDCardPath.Length);
					}
					else
					{
						continue;
					}

					if(!Directory.Exists(Path.GetDirectoryName(pathTo)))
						Directory.CreateDirectory(Path.GetDirectoryName(pathTo));
					// Existing files are overwritten; any failure while listing, creating or
					// copying ends the loop with an unhandled-error message, and files already
					// copied stay on the device.
					File.Copy(pathFrom, pathTo, true);
				}
			}
			catch
			{
				MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringUDSErrUnhandledEx, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			MessageBoxEx.Show(MainFrame2007.Instance, Resources.stringUDSRestoreSuccess, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void RestoreCALDARELFiles(MapSendContext mapsendContext)
		{
			// Any other device returns silently, without showing the restore dialog.
			MiniULCDevice device = CurrentDevice.Device as MiniULCDevice;
			if(device == null)
				return;

			// Yes restores and Retry clears; any other result does nothing. Both helpers show
			// their own result messages.
			DialogResult result = RestoreTypeForm.Show(MainFrame2007.Instance);
			if(result == DialogResult.Yes)
				RestoreCALDARELFilesInt(device, mapsendContext);

			if(result == DialogResult.Retry)
				DeleteCALDARELFiles(device);
		}
	}
}
