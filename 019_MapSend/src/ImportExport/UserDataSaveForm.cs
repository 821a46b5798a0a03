using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using ImportExportConverter;
using ImportExportKML;
using UserObjectsBase;

using Resources = MapSend.Properties.Resources;

namespace ImportExportUI
{
	/// <summary>
	/// Progress dialog that writes the given user objects to a file in one format: GPX through the
	/// user-object manager, CSV from that GPX, KML and LOC through their exporters. It starts when
	/// shown and closes itself when done; the counts stay readable afterwards.
	/// </summary>
	public partial class UserDataSaveForm : Office2007Form
	{
		private List<UserObject> objects;
		private UserObjectsManager userObjectsManager;
		private string fileName;
		private ExportWizard.formatType format;
		private bool silent;

		private int exportedCount = 0;
		private int notExportedCount = 0;

		/// <summary>
		/// silent: the caller reports the result itself (the export wizard's summary); otherwise an
		/// error is told in a message box.
		/// </summary>
		public UserDataSaveForm(List<UserObject> objects, UserObjectsManager userObjectsManager, string fileName,
		                        ExportWizard.formatType format, bool silent)
		{
			InitializeComponent();

			this.objects = objects;
			this.userObjectsManager = userObjectsManager;
			this.fileName = fileName;
			this.format = format;
			this.silent = silent;

			Text = Path.GetFileName(fileName);
			progressBarExport.Maximum = Math.Max(objects.Count, 1);
			ShowCounts();
		}

		#region Properties

		public int ExportedCount
		{
			get { return exportedCount; }
		}

		public int NotExportedCount
		{
			get { return notExportedCount; }
		}

		#endregion

		/// <summary>
		/// Writes the file. An object the format can't hold counts as not exported; after an
		/// error nothing counts as exported.
		/// </summary>
		private void Export()
		{
			switch (format)
			{
			case ExportWizard.formatType.ftGpx:
				ExportGpx(fileName, false);
				break;
			case ExportWizard.formatType.ftCsv:
				// CSV holds waypoints only (geocaches go as their waypoints); it is made from a GPX
				// of them.
				string gpxFile = Path.GetTempFileName();
				try
				{
					ExportGpx(gpxFile, true);
					if (exportedCount > 0 && !ImportExport.ExportFile(gpxFile, fileName, EOutputFormat.OF_ASCII_CSV_W))
					{
						notExportedCount += exportedCount;
						exportedCount = 0;
					}
				}
				finally
				{
					File.Delete(gpxFile);
				}
				break;
			case ExportWizard.formatType.ftKml:
				ExportKML.StartExport();
				foreach (UserObject obj in objects)
				{
					bool done = false;
					if (obj is Waypoint)
						done = ExportKML.ExportWayPoint((Waypoint)obj);
					else if (obj is Geocache)
						done = ExportKML.ExportGeoCache((Geocache)obj);
					else if (obj is Route)
						done = ExportKML.ExportRoute((Route)obj);
					else if (obj is Track)
						done = ExportKML.ExportTrack((Track)obj);
					Count(done);
				}
				ExportKML.EndExport(fileName);
				break;
			case ExportWizard.formatType.ftLoc:
				// LOC holds geocaches only.
				ImportExportLOC.ImportExportLOC.StartExport();
				foreach (UserObject obj in objects)
				{
					Count(ImportExportLOC.ImportExportLOC.ExportGeoCache(obj as Geocache));
				}
				ImportExportLOC.ImportExportLOC.EndExport(fileName);
				break;
			}
		}

		/// <param name="onlyPoints">Routes and tracks are left out (and counted as not exported).</param>
		private void ExportGpx(string gpxFile, bool onlyPoints)
		{
			userObjectsManager.StartExport(ExportDirection.ToGPXFile);
			foreach (UserObject obj in objects)
			{
				bool done = !onlyPoints || obj is Waypoint || obj is Geocache;
				if (done)
					userObjectsManager.Export(obj);
				Count(done);
			}
			userObjectsManager.EndExport(gpxFile);
		}

		private void Count(bool exported)
		{
			if (exported)
				exportedCount++;
			else
				notExportedCount++;
			progressBarExport.Value = Math.Min(exportedCount + notExportedCount, progressBarExport.Maximum);
			ShowCounts();
		}

		private void ShowCounts()
		{
			labelExported.Text = Resources.stringExportWizExported + " " + exportedCount;
			labelNotExported.Text = Resources.stringExportWizNotExported + " " + notExportedCount;
			labelExported.Update();
			labelNotExported.Update();
		}

		private void UserDataSaveForm_Shown(object sender, EventArgs e)
		{
			Update();
			try
			{
				Export();
			}
			catch (Exception ex)
			{
				exportedCount = 0;
				notExportedCount = objects.Count;
				if (!silent)
					MessageBoxEx.Show(this, ex.Message, Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			ShowCounts();
			Close();
		}
	}
}
