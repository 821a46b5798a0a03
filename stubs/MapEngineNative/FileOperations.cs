// Stands in for the engine's wrappers of Windows shell and window-message routines
// (FileOperationWrapper: SHFileOperation, file times, decoding of WM_DEVICECHANGE and WM_COPYDATA,
// selecting all items of a list view): written over System.IO, Marshal and WinForms.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace MapEngine
{
	public static class FileOperationWrapper
	{
		private const int DBT_DEVTYP_DEVICEINTERFACE = 5;

		/// <summary>
		/// Copies, moves, deletes or renames the files of the list (names separated and ended by
		/// '\0') to the destination list (one name per source, or a folder). The flags are those
		/// of EFileOpControl; no one is asked anything here, and of the flags only
		/// EFOC_RENAME_ON_COLLISION changes what is done. False when a file could not be handled.
		/// </summary>
		public static bool FileOp(IWin32Window owner, EFileOpType type, string from, string to, uint flags, string title, out bool aborted)
		{
			aborted = false;
			string[] sources = SplitList(from);
			string[] targets = SplitList(to);
			try
			{
				for (int i = 0; i < sources.Length; i++)
				{
					string source = sources[i];
					string target = null;
					if (type != EFileOpType.EFOT_DELETE)
					{
						target = targets.Length == sources.Length ? targets[i] : targets[0];
						if (Directory.Exists(target))
							target = Path.Combine(target, Path.GetFileName(source));
						string folder = Path.GetDirectoryName(target);
						if (!string.IsNullOrEmpty(folder))
							Directory.CreateDirectory(folder);
					}
					switch (type)
					{
						case EFileOpType.EFOT_COPY:
							if ((flags & (uint)EFileOpControl.EFOC_RENAME_ON_COLLISION) != 0)
								target = FreeName(target);
							File.Copy(source, target, true);
							break;
						case EFileOpType.EFOT_MOVE:
						case EFileOpType.EFOT_RENAME:
							if (File.Exists(target))
								File.Delete(target);
							File.Move(source, target);
							break;
						case EFileOpType.EFOT_DELETE:
							if (Directory.Exists(source))
								Directory.Delete(source, true);
							else
								File.Delete(source);
							break;
					}
				}
			}
			catch (IOException)
			{
				return false;
			}
			catch (UnauthorizedAccessException)
			{
				return false;
			}
			return true;
		}

		private static string[] SplitList(string list)
		{
			if (list == null)
				return new string[0];
			return list.Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>"name (2).ext" and so on, the first name not taken.</summary>
		private static string FreeName(string path)
		{
			string folder = Path.GetDirectoryName(path);
			string name = Path.GetFileNameWithoutExtension(path);
			string ext = Path.GetExtension(path);
			for (int i = 2; File.Exists(path); i++)
				path = Path.Combine(folder, name + " (" + i + ")" + ext);
			return path;
		}

		public static DateTime GetLastWriteTime(string fileName)
		{
			return File.GetLastWriteTime(fileName);
		}

		public static void SetLastWriteTime(string fileName, DateTime time)
		{
			File.SetLastWriteTime(fileName, time);
		}

		/// <summary>
		/// The interface class of the device a WM_DEVICECHANGE message tells of ("{...}"), or null
		/// when the message is about something else.
		/// </summary>
		public static string GetDeviceGUID(Message m)
		{
			if (m.LParam == IntPtr.Zero)
				return null;
			// DEV_BROADCAST_DEVICEINTERFACE: size, device type, reserved, then the class GUID.
			int deviceType = Marshal.ReadInt32(m.LParam, 4);
			if (deviceType != DBT_DEVTYP_DEVICEINTERFACE)
				return null;
			byte[] guid = new byte[16];
			Marshal.Copy(new IntPtr(m.LParam.ToInt64() + 12), guid, 0, 16);
			return new Guid(guid).ToString("B");
		}

		/// <summary>
		/// The file names a second copy of the program passed in a WM_COPYDATA message: Unicode
		/// text, the names separated by '\0'. Null when there are none.
		/// </summary>
		public static string[] GetFileName(Message m)
		{
			if (m.LParam == IntPtr.Zero)
				return null;
			// COPYDATASTRUCT: dwData, cbData, lpData.
			int offset = IntPtr.Size;
			int count = Marshal.ReadInt32(m.LParam, offset);
			IntPtr data = Marshal.ReadIntPtr(m.LParam, offset * 2);
			if (count <= 0 || data == IntPtr.Zero)
				return null;
			byte[] bytes = new byte[count];
			Marshal.Copy(data, bytes, 0, count);
			string[] names = SplitList(Encoding.Unicode.GetString(bytes));
			return names.Length > 0 ? names : null;
		}

		/// <summary>Selects every item of the list view with that window handle.</summary>
		public static void SelectAllInList(IntPtr handle)
		{
			ListView list = Control.FromHandle(handle) as ListView;
			if (list == null)
				return;
			list.BeginUpdate();
			foreach (ListViewItem item in list.Items)
				item.Selected = true;
			list.EndUpdate();
		}
	}
}
