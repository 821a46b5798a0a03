/*
 * Tests the main window's import and export paths end to end: files are read into the user's data
 * by drop, the import wizard and the context's ImportData, and written back out by the export
 * wizard, the save form and ExportUserObjects. Most tests hand a job to InMainWindow, which runs
 * the real window on its own message loop. A 200 ms timer answers the dialogs that come up
 * meanwhile, and a 500 ms one-shot timer runs the job and then closes the window. Each test writes
 * its input files into a fresh temporary folder and appends a random tag to every object name, so
 * assertions match only objects the test itself brought in. Message box texts are collected in a
 * shared list that the assertions inspect after the loop has ended.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Xml;
using ImportExportConverter;
using ImportExportUI;
using MapSend.MyGPS;
using UserObjectsBase;
using Xunit;

namespace MapSend.Tests
{
    /// <summary>
    /// Files read into the user's data (drop, the import wizard) and written from it
    /// (the export wizard, Save).
    /// </summary>
    public class ImportExportTests : IDisposable
    {
        /// <summary>
        /// Each instance gets its own folder name from a new GUID, and xUnit creates one instance
        /// per test, so tests never share or overwrite each other's files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "importexport-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The tag is the first six hex digits of a new GUID, in upper case. It is appended to
        /// names so objects already present in the user's data cannot satisfy an assertion.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();

        /// <summary>Texts of the message boxes closed meanwhile.</summary>
        private readonly List<string> messages = new List<string>();

        public ImportExportTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes the exported files the tests wrote next
            // to their inputs.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes the file into the test folder, replacing any file of the same name, and returns
        /// the full path for the calls under test.
        /// </summary>
        private string Write(string name, string text)
        {
            string file = Path.Combine(dir, name);
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Searches all descendants, not just direct children. Assert.Single fails when no control
        /// or more than one control has the name, and the cast throws if the control found is of
        /// another type.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)Assert.Single(parent.Controls.Find(name, true));
        }

        /// <summary>
        /// Opens the main window and runs the job once it is up, then closes it. Meanwhile the text
        /// import wizard is filled in (semicolons, one line skipped, columns name, lat, lon) and
        /// message boxes are closed (their texts kept); the progress dialogs close themselves.
        /// </summary>
        private void InMainWindow(Action<MainFrame2007> job)
        {
            MainFrame2007 frame = new MainFrame2007();
            // Set on the profile before Application.Run, so the value is already in place when the
            // window loads.
            frame.MapsendContext.MyProfile.WelcomeWindow = false;
            ExceptionDispatchInfo failure = null;
            // Guards against re-entry. Clicking Finish or closing a form can pump messages, and a
            // tick arriving while an earlier one is still working returns at once instead of
            // handling the same forms twice.
            bool answering = false;
            Timer dialogs = new Timer() { Interval = 200 };
            dialogs.Tick += delegate
            {
                if (answering)
                    return;
                answering = true;
                // The open forms are copied first because closing one changes
                // Application.OpenForms while it is being enumerated.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is TextImportForm && form.Visible)
                        FillTextImport((TextImportForm)form);
                    else if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                    {
                        // The text is read from the form's private field msgbox_text by
                        // reflection, and it is kept even though the box is closed without any
                        // button being pressed.
                        messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        form.Close();
                    }
                }
                answering = false;
            };
            // Starting the job 500 ms after Load gives the window time to finish showing. The
            // handler stops this timer first, so the job runs exactly once.
            Timer start = new Timer() { Interval = 500 };
            start.Tick += delegate
            {
                start.Stop();
                try
                {
                    job(frame);
                }
                catch (Exception e)
                {
                    // Exceptions are captured rather than let out of the tick, where they would
                    // surface through the message loop. Throw after Run rethrows them with their
                    // original stack trace.
                    failure = ExceptionDispatchInfo.Capture(e);
                }
                // The window is closed whether the job passed or failed; closing it ends
                // Application.Run.
                frame.Close();
            };
            // Both timers start from Load, so neither fires before the window exists.
            frame.Load += delegate { dialogs.Start(); start.Start(); };
            Application.Run(frame);
            dialogs.Stop();
            if (failure != null)
                failure.Throw();
        }

        private static void FillTextImport(TextImportForm form)
        {
            // Column choices are looked up in the UI assembly's own resources, so the values put
            // in the grid are exactly the strings the wizard offers, in whatever language it is
            // running.
            ResourceManager texts = new ResourceManager("ImportExportUI.Properties.Resources", typeof(TextImportForm).Assembly);
            Find<RadioButton>(form, "m_rbSemicolon").Checked = true;
            // The first line is set to 1. In the CSV case this leaves out the X line, which the
            // last check of EachFormatComesInAndGoesOutAgain confirms.
            Find<NumericUpDown>(form, "m_nudFirstLine").Value = 1;
            Find<Button>(form, "m_btnWizardNext").PerformClick();
            DataGridView grid = Find<DataGridView>(form, "m_dgvField");
            string[] choices = { "RESSTR_FIELD_ITEM_NAME", "RESSTR_FIELD_ITEM_LAT", "RESSTR_FIELD_ITEM_LON" };
            // Cells 0, 1 and 2 of the first row become name, latitude and longitude, matching the
            // column order of a line such as C;47.5;8.25.
            for (int i = 0; i < choices.Length; i++)
                grid.Rows[0].Cells[i].Value = texts.GetString(choices[i]);
            Find<Button>(form, "m_btnWizardFinish").PerformClick();
        }

        private static Waypoint NewWaypoint(string name, double lat, double lon)
        {
            Waypoint waypoint = new Waypoint();
            waypoint.Name = name;
            waypoint.Latitude = lat;
            waypoint.Longitude = lon;
            return waypoint;
        }

        /// <summary>
        /// Every call writes the same file, tag.gpx, replacing the previous one. The file holds one
        /// waypoint at 47.5, 8.25 and one track of two points.
        /// </summary>
        private string Gpx(string waypoint, string track)
        {
            return Write(tag + ".gpx", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<gpx xmlns=\"http://www.topografix.com/GPX/1/0\" version=\"1.0\" creator=\"test\">" +
                "<wpt lat=\"47.5\" lon=\"8.25\"><name>" + waypoint + "</name><sym>Flag Orange</sym></wpt>" +
                "<trk><name>" + track + "</name><trkseg><trkpt lat=\"47.5\" lon=\"8.25\"/><trkpt lat=\"47.6\" lon=\"8.3\"/></trkseg></trk></gpx>");
        }

        /// <summary>
        /// A KML file dropped on the main window comes into the user's data (its point as a
        /// waypoint, its line as a route); a file of unknown format is refused with the window's
        /// message.
        /// </summary>
        [Fact]
        public void DroppedKmlFileComesInAndUnknownFileIsRefused()
        {
            // KML gives coordinates as longitude, latitude, altitude, so 8.25,47.5,410 is the
            // point the assertion later expects: latitude 47.5, longitude 8.25.
            string kml = Write(tag + ".kml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                "<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document>" +
                "<Placemark><name>P" + tag + "</name><Point><coordinates>8.25,47.5,410</coordinates></Point></Placemark>" +
                "<Placemark><name>L" + tag + "</name><LineString><coordinates>8.25,47.5,0 8.3,47.6,0</coordinates></LineString></Placemark>" +
                "</Document></kml>");
            string unknown = Write(tag + ".dat", "no format at all\r\n");
            UserObjectsManager userData = null;
            InMainWindow(frame =>
            {
                userData = frame.MapsendContext.UserObjectsManager;
                // The window's private drop handler is called directly by reflection, with a
                // FileDrop data object listing both files in one drop.
                MethodInfo drop = typeof(MainFrame2007).GetMethod("MainFrame2007_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
                drop.Invoke(frame, new object[] { frame, new DragEventArgs(new DataObject(DataFormats.FileDrop, new string[] { kml, unknown }),
                                                                          0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
            });

            Assert.Contains(userData.Waypoints, w => w.Name == "P" + tag && w.Latitude == 47.5 && w.Longitude == 8.25);
            Assert.Contains(userData.Routes, r => r.Name == "L" + tag && r.RoutePoints.Count == 2);
            // The message must hold both the unknown-format text and the refused file's path, so
            // it is tied to this file.
            Assert.Contains(messages, m => m.Contains(Properties.Resources.stringMainFrameOpenFormatUnknown) && m.Contains(unknown));
        }

        /// <summary>
        /// The import wizard takes the file (its format recognised), then the kinds of objects
        /// chosen: without tracks, only the waypoint comes in, and the summary counts it. A file
        /// of unknown format is refused on the first page.
        /// </summary>
        [Fact]
        public void ImportWizardReadsTheChosenKinds()
        {
            string gpx = Gpx("W" + tag, "T" + tag);
            string unknown = Write(tag + ".dat", "no format at all\r\n");
            UserObjectsManager userData = null;
            string summary = null;
            InMainWindow(frame =>
            {
                userData = frame.MapsendContext.UserObjectsManager;
                using (ImportWizard wizard = new ImportWizard(frame.MapsendContext))
                {
                    wizard.Show(frame);
                    Application.DoEvents();
                    // The unknown file is tried first. Its refusal appears as a message box, which
                    // the dialog timer closes and records.
                    Find<TextBox>(wizard, "textBoxFile").Text = unknown;
                    Find<Button>(wizard, "m_btnWizardNext").PerformClick();
                    // Finding the file box again shows the wizard stayed on its first page after
                    // Next.
                    Assert.NotNull(Find<TextBox>(wizard, "textBoxFile"));

                    Find<TextBox>(wizard, "textBoxFile").Text = gpx;
                    // Typing the path alone has already set the format combo to GPX, before Next
                    // is clicked.
                    Assert.Equal(Properties.Resources.stringFileFormatGPX, Find<ComboBox>(wizard, "comboBoxFormat").Text);
                    Find<Button>(wizard, "m_btnWizardNext").PerformClick();
                    // Tracks are switched off on the kinds page, so only the waypoint should come
                    // in.
                    Find<CheckBox>(wizard, "checkBoxTracks").Checked = false;
                    Find<Button>(wizard, "m_btnWizardNext").PerformClick();
                    summary = Find<Label>(wizard, "labelImported").Text;
                    Find<Button>(wizard, "m_btnWizardFinish").PerformClick();
                }
            });

            Assert.Contains(messages, m => m.Contains(Properties.Resources.stringMainFrameOpenFormatUnknown) && m.Contains(unknown));
            Assert.Contains(userData.Waypoints, w => w.Name == "W" + tag);
            Assert.DoesNotContain(userData.Tracks, t => t.Name == "T" + tag);
            // The summary must start with the imported text followed by the count 1, the single
            // waypoint.
            Assert.StartsWith(Properties.Resources.stringImportWizImported + " 1", summary);
        }

        /// <summary>
        /// Each format comes into the user's data: GPX, KML, LOC and the unit's geocache file as
        /// they are, a text file through the text import wizard, an OziExplorer file through
        /// GPSBabel. Each is written again (GPX, KML, LOC, CSV) and the written file holds it.
        /// </summary>
        [Fact]
        public void EachFormatComesInAndGoesOutAgain()
        {
            // Each entry pairs the name expected after import with its file, input format and
            // output format. The geocache line gives degrees and minutes, so 4730.000,N and
            // 00815.000,E are 47°30' and 8°15', that is 47.5 and 8.25.
            var files = new[]
            {
                new { Name = "G" + tag, File = Gpx("G" + tag, "GT" + tag), Format = EInputFormat.IF_GPX_XML_W_R_T, Out = ExportWizard.formatType.ftGpx },
                new { Name = "K" + tag, File = Write(tag + ".kml", "<?xml version=\"1.0\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\"><Placemark><name>K" + tag +
                                                                   "</name><Point><coordinates>8.25,47.5,0</coordinates></Point></Placemark></kml>"),
                      Format = EInputFormat.IF_GOOGLE_KML_W_R_T, Out = ExportWizard.formatType.ftKml },
                new { Name = "GCL" + tag, File = Write(tag + ".loc", "<?xml version=\"1.0\"?><loc version=\"1.0\"><waypoint><name id=\"GCL" + tag +
                                                                     "\">Loc cache</name><coord lat=\"47.5\" lon=\"8.25\"/></waypoint></loc>"),
                      Format = EInputFormat.IF_GEOCACHING_LOC_W, Out = ExportWizard.formatType.ftLoc },
                new { Name = "GCS" + tag, File = Write(tag + ".gs", "$PMGNGEO,4730.000,N,00815.000,E,0410,M,GCS" + tag +
                                                                    ",Stone,Someone,under it,Traditional Cache,1506108,,2,1.5*00\r\n"),
                      Format = EInputFormat.IF_GEOCACHE_GS, Out = ExportWizard.formatType.ftGpx },
                new { Name = "C" + tag, File = Write(tag + ".csv", "X" + tag + ";47.4;8.2\r\nC" + tag + ";47.5;8.25\r\n"),
                      Format = EInputFormat.IF_ASCII_CSV_W, Out = ExportWizard.formatType.ftCsv },
                new { Name = "O" + tag, File = Write(tag + ".wpt", "OziExplorer Waypoint File Version 1.1\r\nWGS 84\r\nReserved 2\r\nReserved 3\r\n" +
                                                                   "1,O" + tag + ",47.5,8.25,,0,1,3,0,65535,,0,0,0,-777,6,0,17\r\n"),
                      Format = EInputFormat.IF_OZI_EXPLORER_W_R_T, Out = ExportWizard.formatType.ftGpx },
            };
            List<string> written = new List<string>();
            UserObjectsManager userData = null;
            InMainWindow(frame =>
            {
                MapSendContext context = frame.MapsendContext;
                userData = context.UserObjectsManager;
                foreach (var file in files)
                {
                    // The entry's name is passed as the assertion message, so a failing import
                    // names its format.
                    Assert.True(context.ImportData(file.File, file.Format, null), file.Name);
                    // Both waypoints and geocaches are searched. A geocache also matches by
                    // WaypointName, since the LOC file gives its code only in the id attribute and
                    // uses "Loc cache" as the name text. Single fails on no match or on several.
                    UserObject obj = context.UserObjectsManager.Waypoints.Cast<UserObject>()
                        .Concat(context.UserObjectsManager.Geocaches.Cast<UserObject>())
                        .Single(o => o.Name == file.Name || (o is Geocache && ((Geocache)o).WaypointName == file.Name));
                    // The output path has no extension, and the written file is read back at
                    // exactly that path.
                    string output = Path.Combine(dir, "out-" + file.Name);
                    using (UserDataSaveForm save = new UserDataSaveForm(new List<UserObject>() { obj }, context.UserObjectsManager, output, file.Out, true))
                    {
                        // The save form runs modally. ExportedCount then tells how many objects it
                        // wrote, and it must be exactly the one passed in.
                        save.ShowDialog(frame);
                        Assert.Equal(1, save.ExportedCount);
                    }
                    written.Add(File.ReadAllText(output));
                }
            });

            // written was filled in the same order as files, so index i pairs each input with its
            // own output.
            for (int i = 0; i < files.Length; i++)
                Assert.Contains(files[i].Name, written[i]);
            // The line the text import wizard skipped stays out.
            Assert.DoesNotContain(userData.Waypoints, w => w.Name == "X" + tag);
            // No message box at all may have appeared during any of the imports or exports.
            Assert.Empty(messages);
        }

        /// <summary>
        /// The export wizard writes the chosen objects in the chosen format (KML) and sums up.
        /// </summary>
        [Fact]
        public void ExportWizardWritesTheChosenObjects()
        {
            string kml = Path.Combine(dir, "out.kml");
            string summary = null;
            InMainWindow(frame =>
            {
                // Duplicate is passed so the waypoint is added even if an equal object already
                // exists.
                frame.MapsendContext.UserObjectsManager.AddUserObject(NewWaypoint("E" + tag, 47.5, 8.25), OperationsForEqualObjects.Duplicate);
                using (ExportWizard wizard = new ExportWizard(frame.MapsendContext))
                {
                    wizard.Show(frame);
                    Application.DoEvents();
                    TreeView tree = Find<TreeView>(wizard, "treeViewUserObjects");
                    // All groups are unchecked first, so the tree's default selection cannot add
                    // other objects. Then exactly one child node, the one showing the new name, is
                    // checked.
                    foreach (TreeNode group in tree.Nodes)
                        group.Checked = false;
                    tree.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).Single(n => n.Text.Contains("E" + tag)).Checked = true;
                    Find<Button>(wizard, "m_btnWizardNext").PerformClick();
                    // Index 1 of the format list is chosen; the test's summary calls this format
                    // KML, and the file is then read back as XML.
                    Find<ComboBox>(wizard, "comboBoxFormat").SelectedIndex = 1;
                    Find<TextBox>(wizard, "textBoxFile").Text = kml;
                    Find<Button>(wizard, "m_btnWizardNext").PerformClick();
                    summary = Find<Label>(wizard, "labelExported").Text;
                    Find<Button>(wizard, "m_btnWizardFinish").PerformClick();
                }
            });

            Assert.Equal(Properties.Resources.stringExportWizExported + " 1", summary);
            XmlDocument doc = new XmlDocument();
            doc.Load(kml);
            // Only name elements ending in the tag are compared, which filters out document and
            // folder names. The result must be exactly the one waypoint.
            Assert.Equal(new[] { "E" + tag }, doc.GetElementsByTagName("name").Cast<XmlNode>().Select(n => n.InnerText).Where(n => n.EndsWith(tag)));
        }

        /// <summary>
        /// Save writes the chosen routes and tracks as GPX (the main window's ExportUserObjects,
        /// after its object and file dialogs); the file reads back with them.
        /// </summary>
        [Fact]
        public void SaveWritesTheChosenObjectsAsGpx()
        {
            string gpx = Gpx("W" + tag, "T" + tag);
            string saved = Path.Combine(dir, "saved.gpx");
            InMainWindow(frame =>
            {
                UserObjectsManager userData = frame.MapsendContext.UserObjectsManager;
                Assert.True(frame.MapsendContext.ImportData(gpx, EInputFormat.IF_GPX_XML_W_R_T, null));
                List<UserObject> chosen = new List<UserObject>() { userData.Tracks.Single(t => t.Name == "T" + tag) };
                // ExportUserObjects is called directly with a path, a format and the chosen
                // objects, skipping its dialogs, and must return true.
                MethodInfo save = typeof(MainFrame2007).GetMethod("ExportUserObjects", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.True((bool)save.Invoke(frame, new object[] { saved, ExportWizard.formatType.ftGpx, chosen }));
            });

            // A new manager, separate from the window, reads the file back so the check depends
            // only on what was written.
            UserObjectsManager back = new UserObjectsManager();
            Assert.True(back.Import(saved, ImportDirection.FromGPXFile, false, true, true, true, true));
            Assert.Equal(new[] { "T" + tag }, back.Tracks.Select(t => t.Name));
            // The imported waypoint was not chosen, so the file must hold no waypoints.
            Assert.Empty(back.Waypoints);
            Assert.Empty(messages);
        }

        /// <summary>
        /// Save of routes alone offers GPX, the format they are written in: a name typed without
        /// an extension gets .gpx, and the file reads back with the route.
        /// </summary>
        [Fact]
        public void SaveOfRoutesAloneWritesAGpxFile()
        {
            // This test drives the save through the MyItemsTests helpers and their dialog script
            // instead of InMainWindow; the route it checks is named after the value returned here.
            string myItems = MyItemsTests.NewTag();
            string saved = Path.Combine(dir, "routes");
            // The script lets the save form appear, then answers the object selection form, then a
            // file dialog form, in that order.
            DialogScript script = new DialogScript();
            script.Allow<UserDataSaveForm>();
            script.Expect<MapSend.CommonControls.SelectUserObjectsForm>(form =>
            {
                foreach (TreeNode group in Find<TreeView>(form, "treeViewUserObjects").Nodes)
                    group.Checked = (MapEngine.UserDataType)group.Tag == MapEngine.UserDataType.Route;
                form.DialogResult = DialogResult.OK;
            });
            script.Expect<Form>(form =>
            {
                // The form's owner field is read to reach the file dialog and its name box.
                FileDialog dialog = MyItemsTests.Get<FileDialog>(form, "owner");
                // The name is typed without an extension, so the dialog has to add one.
                MyItemsTests.Get<ComboBox>(dialog, "fileNameComboBox").Text = saved;
                MyItemsTests.Get<Button>(dialog, "openSaveButton").PerformClick();
            });
            MyItemsTests.Run(myItems, script, frame => MyItemsTests.Click(frame, "buttonItemSave_Click"));

            UserObjectsManager back = new UserObjectsManager();
            // The file is read at saved + ".gpx", so the import succeeds only if .gpx was added to
            // the typed name.
            Assert.True(back.Import(saved + ".gpx", ImportDirection.FromGPXFile, false, true, true, true, true));
            Assert.Contains(back.Routes, r => r.Name == myItems + " Route");
        }
    }
}
