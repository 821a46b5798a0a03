/*
 * Writes a GPX file of two geocaches under a fresh id, imports it into a main window, opens the
 * geocaches list and hands window, list and id to each test's job. Tests queue their expected
 * dialogs on a DialogScript before calling a handler, and the script answers them as they open.
 * After the job, every waypoint or geocache whose name contains the id is deleted and the GPX file
 * is removed, so runs sharing the user's data don't see each other's objects. A job's exception is
 * held until the window has closed, then rethrown; the script is checked only after a job that did
 * not throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapSend.Geocaches;
using MapSend.Utils;
using UserObjectsBase;
using Xunit;
using static MapSend.Tests.MyItemsTests;

namespace MapSend.Tests
{
    /// <summary>
    /// The geocache tools of the geocaches list (local filter, logs, travel bugs,
    /// trackables, photos, child waypoints, date found) on a GPX file of geocaches with logs, a
    /// travel bug and child waypoints, driven through the controls' own handlers.
    /// </summary>
    public class GeocachesTests
    {
        /// <summary>
        /// Cache 1 (difficulty 1.5, a travel bug, logs by Alice and Bob, child waypoints PK and S1)
        /// and cache 2 (difficulty 3, nothing else), their codes "GC" + id + "1" / "2".
        /// </summary>
        private static string WriteData(string id)
        {
            // The file name carries the id, so parallel or leftover files of other runs are not
            // overwritten.
            string gpx = Path.Combine(Path.GetTempPath(), "Geocaches" + id + ".gpx");
            // With id "AB12CD34" the file holds GCAB12CD341 and GCAB12CD342 and the child
            // waypoints PKAB12CD341 and S1AB12CD341, which take the cache's code without its "GC"
            // and lie 0.001 and 0.002 degrees north of cache 1. The groundspeak prefix is declared
            // on each cache element, and the logs and travel bug are placed inside it, so they
            // resolve against that namespace.
            File.WriteAllText(gpx, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                "<gpx xmlns=\"http://www.topografix.com/GPX/1/0\" version=\"1.0\" creator=\"test\">" +
                Cache(id + "1", "Traditional Cache", "1.5", "47.53",
                    "<groundspeak:logs>" + Log(11, "2011-06-02", "Found it", "Alice", "In the tree") + Log(12, "2011-06-03", "Didn't find it", "Bob", "Too dark") + "</groundspeak:logs>" +
                    "<groundspeak:travelbugs><groundspeak:travelbug id=\"5\" ref=\"TB" + id + "\"><groundspeak:name>Bug " + id + "</groundspeak:name></groundspeak:travelbug></groundspeak:travelbugs>") +
                Cache(id + "2", "Multi-cache", "3", "47.54", "") +
                "<wpt lat=\"47.531\" lon=\"8.25\"><name>PK" + id + "1</name><sym>Parking Area</sym></wpt>" +
                "<wpt lat=\"47.532\" lon=\"8.25\"><name>S1" + id + "1</name><sym>Flag Blue</sym></wpt>" +
                "</gpx>");
            // The caller deletes this file; Run does so in its outer finally.
            return gpx;
        }

        /// <summary>
        /// Every cache gets the same groundspeak id 4711, the same placing time, longitude 8.25,
        /// terrain 1.5 and hint; only the code, type, difficulty, latitude and the extra elements
        /// in more differ. The wpt type is written as "Geocache|" followed by the cache type.
        /// </summary>
        private static string Cache(string code, string type, string difficulty, string lat, string more)
        {
            return "<wpt lat=\"" + lat + "\" lon=\"8.25\"><time>2011-06-01T00:00:00Z</time><name>GC" + code + "</name><type>Geocache|" + type + "</type>" +
                "<groundspeak:cache id=\"4711\" available=\"True\" archived=\"False\" xmlns:groundspeak=\"http://www.groundspeak.com/cache/1/0/1\">" +
                "<groundspeak:name>Cache " + code + "</groundspeak:name><groundspeak:placed_by>Owner</groundspeak:placed_by><groundspeak:type>" + type + "</groundspeak:type>" +
                "<groundspeak:container>Small</groundspeak:container><groundspeak:difficulty>" + difficulty + "</groundspeak:difficulty>" +
                "<groundspeak:terrain>1.5</groundspeak:terrain><groundspeak:encoded_hints>Under the stone</groundspeak:encoded_hints>" + more +
                "</groundspeak:cache></wpt>";
        }

        /// <summary>
        /// The same number serves as the log's id and its finder's id, and the bare date gets a
        /// midnight UTC time appended.
        /// </summary>
        private static string Log(int id, string date, string type, string finder, string text)
        {
            return "<groundspeak:log id=\"" + id + "\"><groundspeak:date>" + date + "T00:00:00Z</groundspeak:date><groundspeak:type>" + type +
                "</groundspeak:type><groundspeak:finder id=\"" + id + "\">" + finder + "</groundspeak:finder><groundspeak:text encoded=\"False\">" +
                text + "</groundspeak:text></groundspeak:log>";
        }

        /// <summary>
        /// Runs job with the geocaches list open on the data of id, answering its dialogs by script;
        /// the objects of id leave the user's data again.
        /// </summary>
        private static void Run(DialogScript script, Action<MainFrame2007, GeocachesControl, string> job)
        {
            // Eight upper-case hex digits; object names are matched against this id by substring,
            // both for cleanup and for the rows the tests look at.
            string id = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string gpx = WriteData(id);
            // The import's progress closes by itself once the file is read.
            script.Allow<MapSend.MyGPS.UDSUploadFile>();
            // Exceptions thrown inside the window's callback are kept here rather than thrown
            // through the window's loop, and rethrown once the window is gone and the file
            // deleted.
            Exception failure = null;
            try
            {
                LiveTests.RunInMainWindow(frame =>
                {
                    try
                    {
                        // The file is imported and the user data refreshed before the list is
                        // opened, so the list is built with the two caches already present.
                        frame.MapsendContext.ImportData(new List<string>() { gpx }, null);
                        frame.MapsendContext.RefreshUserData();
                        job(frame, Open<GeocachesControl>(frame, "buttonItemMyItemsGeocaches_Click"), id);
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                    finally
                    {
                        // Cleanup runs even when the job failed. The matching objects are copied
                        // into a list first, since DeleteUserObject changes the collections being
                        // walked.
                        UserObjectsManager data = frame.MapsendContext.UserObjectsManager;
                        foreach (UserObject o in data.Waypoints.Cast<UserObject>().Concat(data.Geocaches).Where(o => o.Name.Contains(id)).ToList())
                            data.DeleteUserObject(o);
                    }
                }, script.Answer);
            }
            finally
            {
                File.Delete(gpx);
            }
            // Capture keeps the job's original stack trace when it is thrown again here.
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            // Reached only when the job passed, so a failed job reports its own exception rather
            // than unanswered or leftover dialogs.
            script.Check();
        }

        private static Geocache CacheOf(MainFrame2007 frame, string code)
        {
            // Single fails the test if the code is missing or present twice, for instance after an
            // earlier import of the same id.
            return frame.MapsendContext.UserObjectsManager.Geocaches.Single(c => c.WaypointName == "GC" + code);
        }

        private static void SelectCache(GeocachesControl list, string code)
        {
            // The selection is cleared first so that handlers reading the selection see only this
            // cache.
            ListView rows = Get<ListView>(list, "geocachesList");
            foreach (ListViewItem item in rows.SelectedItems.Cast<ListViewItem>().ToList())
                item.Selected = false;
            // Column 2 holds the cache code; Single fails if the row is absent, such as when a
            // filter has hidden it.
            ListViewItem row = rows.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "GC" + code);
            row.Selected = true;
            row.Focused = true;
        }

        /// <summary>
        /// Sets every choice of the local filter to "any".
        /// </summary>
        private static void ClearFilter(GeocachesFilter filter)
        {
            // Index 0 of each combo is the "any" choice, and empty text boxes leave those criteria
            // unset.
            foreach (string combo in new[] { "comboBoxType", "comboBoxDifficulty", "comboBoxTerrain", "comboBoxBugs", "comboBoxStatus", "comboBoxContSize" })
                Get<ComboBox>(filter, combo).SelectedIndex = 0;
            foreach (string box in new[] { "textBoxCountry", "textBoxState", "textBoxContaining", "textBoxDistance" })
                Get<TextBox>(filter, box).Text = "";
            // This date is the filter's default, which LocalFilterRules relies on: a cache without
            // a creation date passes only while this value is kept.
            Get<DateTimePicker>(filter, "dateTimePickerCreatedAfter").Value = new DateTime(2000, 1, 1);
            Get<CheckBox>(filter, "checkBoxAvailOnly").Checked = false;
            Get<CheckBox>(filter, "checkBoxMoveToFolder").Checked = false;
        }

        /// <summary>
        /// The local filter "with travel bugs" leaves only cache 1 in the list and, with a new
        /// folder chosen, moves it there; "any" brings cache 2 back.
        /// </summary>
        [Fact]
        public void LocalFilterShowsMatchesAndMovesThemToAFolder()
        {
            // The three dialogs are expected in the order they open: the filter, then from its
            // Browse the folder picker, then from the picker's Make Folder the folder name form.
            DialogScript script = new DialogScript();
            Run(script, (frame, list, id) =>
            {
                string folder = null;
                script.Expect<GeocachesFilter>(filter =>
                {
                    ClearFilter(filter);
                    ComboBox bugs = Get<ComboBox>(filter, "comboBoxBugs");
                    bugs.SelectedItem = Get<object>(filter, "comboItemBagsYes");
                    Get<CheckBox>(filter, "checkBoxMoveToFolder").Checked = true;
                    // Browse runs while the filter dialog is still open, so the folder dialogs are
                    // answered inside this callback before Apply is clicked.
                    Click(filter, "buttonBrowse_Click");
                    Click(filter, "buttonApply_Click");
                });
                script.Expect<SelectFolderForm>(dialog =>
                {
                    TreeView tree = Get<TreeView>(dialog, "treeViewFolders");
                    tree.SelectedNode = tree.Nodes[0];
                    Click(dialog, "buttonMakeFolder_Click");
                    // Read after Make Folder has returned, when the new folder named by the next
                    // dialog is the picker's selection.
                    folder = dialog.SelectedFodler;
                    Get<Button>(dialog, "buttonOK").PerformClick();
                });
                script.Expect<FolderNameForm>(dialog =>
                {
                    Get<TextBox>(dialog, "textBoxFolderName").Text = "Bugs " + id;
                    Get<Button>(dialog, "buttonOK").PerformClick();
                });
                Click(list, "buttonLocalFilter_Click");

                ListView rows = Get<ListView>(list, "geocachesList");
                // Only rows containing the id are compared, since the user's own geocaches may
                // also be listed.
                Assert.Equal(new[] { "GC" + id + "1" }, rows.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).Where(c => c.Contains(id)));
                Assert.EndsWith("Bugs " + id, folder);
                // The match is moved into the chosen folder, while cache 2 keeps its source and is
                // hidden from the list.
                Assert.Equal(folder, CacheOf(frame, id + "1").Source);
                Assert.NotEqual(folder, CacheOf(frame, id + "2").Source);
                Assert.False(CacheOf(frame, id + "2").Visible);

                // A second pass with every choice at "any" shows cache 2 again.
                script.Expect<GeocachesFilter>(filter =>
                {
                    ClearFilter(filter);
                    Click(filter, "buttonApply_Click");
                });
                Click(list, "buttonLocalFilter_Click");
                Assert.Equal(2, rows.Items.Cast<ListViewItem>().Count(i => i.SubItems[2].Text.Contains(id)));
                Assert.True(CacheOf(frame, id + "2").Visible);
            });
        }

        /// <summary>
        /// The filter's rules: the difficulty bands share their edges (2 is easy and medium), "not
        /// found or not attempted" takes both, "no travel bugs" refuses a cache with one, and a
        /// cache without a creation date passes only while the date is left at its default.
        /// </summary>
        [Fact]
        public void LocalFilterRules()
        {
            DialogScript script = new DialogScript();
            Run(script, (frame, list, id) =>
            {
                // The list's own filter is read after each dialog closes, so IsGeocacheMatch sees
                // the choices last applied.
                GeocachesFilter filter = Get<GeocachesFilter>(list, "filter");
                // The filter takes its choices from its dialog, opened from the list each time.
                Func<Action, Geocache, bool> matches = (choose, cache) =>
                {
                    script.Expect<GeocachesFilter>(dialog =>
                    {
                        ClearFilter(dialog);
                        choose();
                        Click(dialog, "buttonApply_Click");
                    });
                    Click(list, "buttonLocalFilter_Click");
                    return filter.IsGeocacheMatch(cache);
                };
                Action<string, string> pick = (combo, item) => Get<ComboBox>(filter, combo).SelectedItem = Get<object>(filter, item);

                // A bare cache, not taken from the file: difficulty 2 sits on the shared edge of
                // the easy and medium bands, so both accept it and only high refuses it.
                Geocache cache = new Geocache();
                cache.Available = true;
                cache.Difficulty = 2;
                Assert.True(matches(() => pick("comboBoxDifficulty", "comboItemDiffEasy"), cache));
                Assert.True(matches(() => pick("comboBoxDifficulty", "comboItemDiffMid"), cache));
                Assert.False(matches(() => pick("comboBoxDifficulty", "comboItemDiffHigh"), cache));

                // With no found date, then not found, the cache passes "not found or not
                // attempted"; once marked found it fails.
                Assert.True(matches(() => pick("comboBoxStatus", "comboItemStatusNotFoundAndNotAttempted"), cache));
                UDSAccess.SetFoundDate(cache, UDSAccess.FoundStatus.NotFound, DateTime.Now);
                Assert.True(matches(() => pick("comboBoxStatus", "comboItemStatusNotFoundAndNotAttempted"), cache));
                UDSAccess.SetFoundDate(cache, UDSAccess.FoundStatus.Found, DateTime.Now);
                Assert.False(matches(() => pick("comboBoxStatus", "comboItemStatusNotFoundAndNotAttempted"), cache));

                // One travel bug is enough for "with bugs" to accept the cache and for "no bugs"
                // to refuse it.
                cache.AddTravelBug(new GeocacheTravelBug());
                Assert.True(matches(() => pick("comboBoxBugs", "comboItemBagsYes"), cache));
                Assert.False(matches(() => pick("comboBoxBugs", "comboItemBagsNo"), cache));

                // The bare cache has no creation date, so a changed date refuses it, while the
                // default date left by ClearFilter lets it pass.
                Assert.False(matches(() => Get<DateTimePicker>(filter, "dateTimePickerCreatedAfter").Value = new DateTime(2005, 1, 1), cache));
                Assert.True(matches(() => { }, cache));
            });
        }

        /// <summary>
        /// A log is added from the list's menu (not published), then in the logs editor a log
        /// without a reporter is refused, one is added, Alice's is edited and Bob's deleted.
        /// </summary>
        [Fact]
        public void LogIsAddedEditedAndDeleted()
        {
            DialogScript script = new DialogScript();
            Run(script, (frame, list, id) =>
            {
                Geocache cache = CacheOf(frame, id + "1");
                SelectCache(list, id + "1");
                // The context menu's Tag is set to the cache before its item handler is called
                // directly, as no right-click has opened the menu.
                Get<ContextMenuStrip>(list, "contextMenuStrip1").Tag = cache;
                script.Expect<GeocacheLogDetails2>(dialog =>
                {
                    Get<TextBox>(dialog, "textBoxLogText").Text = "Signed " + id;
                    Click(dialog, "buttonSave_Click");
                });
                // The question that follows saving the new log is answered No, so the log is not
                // published.
                script.ExpectMessage(DialogResult.No);
                Click(list, "addLogToolStripMenuItem_Click");
                // A log added this way carries the logID "VPID" and the type "Found it".
                Assert.Single(cache.Logs, l => l.text == "Signed " + id && l.logID == "VPID" && l.Type == "Found it");

                // Add, Edit and the nested detail dialogs run inside the editor's callback; the
                // detail dialogs are answered from the queue in the order they open, Carol's new
                // log before Alice's edit.
                script.Expect<GeocacheLogsEditor>(editor =>
                {
                    ListView logs = Get<ListView>(editor, "logsList");
                    Click(editor, "buttonItemAdd_Click");
                    foreach (ListViewItem item in logs.Items)
                        item.Selected = item.SubItems[1].Text == "Alice";
                    Click(editor, "buttonItemEdit_Click");
                    foreach (ListViewItem item in logs.Items)
                        item.Selected = item.SubItems[1].Text == "Bob";
                    Click(editor, "buttonItemDelete_Click");
                    Click(editor, "buttonOK_Click");
                });
                script.Expect<GeocacheLogDetails>(dialog =>
                {
                    TextBox reporter = Get<TextBox>(dialog, "textBoxReporter");
                    // A reporter of a single space counts as none: Save keeps the dialog open.
                    reporter.Text = " ";
                    Click(dialog, "buttonSave_Click");
                    Assert.False(dialog.IsDisposed);
                    reporter.Text = "Carol";
                    Get<TextBox>(dialog, "textBoxLogText").Text = "Quick find";
                    Click(dialog, "buttonSave_Click");
                });
                script.ExpectMessage(DialogResult.OK);
                script.Expect<GeocacheLogDetails>(dialog =>
                {
                    Get<TextBox>(dialog, "textBoxLogText").Text = "In the old oak";
                    Click(dialog, "buttonSave_Click");
                });
                SelectCache(list, id + "1");
                Call(list, "EditLogs_LinkClicked", null, null);

                // Two messages are answered in the whole test: the No after the first log and the
                // OK during the editor's steps.
                Assert.Equal(2, script.Messages.Count);
                Assert.Single(cache.Logs, l => l.finderText == "Carol" && l.text == "Quick find");
                Assert.Equal("In the old oak", cache.Logs.Single(l => l.finderText == "Alice").text);
                Assert.DoesNotContain(cache.Logs, l => l.finderText == "Bob");
            });
        }

        /// <summary>
        /// A log without a finder, which the logs editor does not list, stays on the cache when the
        /// editor is closed with OK.
        /// </summary>
        [Fact]
        public void UnlistedLogStaysWhenTheLogsEditorCloses()
        {
            DialogScript script = new DialogScript();
            Run(script, (frame, list, id) =>
            {
                Geocache cache = CacheOf(frame, id + "2");
                // A log with no finder, which the editor does not list, added to cache 2 only.
                cache.AddLog(new GeocacheLog() { logID = "13", text = "No name" });
                SelectCache(list, id + "2");
                // The editor is closed with OK at once, without any change to the listed logs.
                script.Expect<GeocacheLogsEditor>(editor => Click(editor, "buttonOK_Click"));
                Call(list, "EditLogs_LinkClicked", null, null);
                Assert.Single(cache.Logs, l => l.text == "No name");
            });
        }

        /// <summary>
        /// A log's plain text with "&" and "<" in it shows as written on the page of the logs.
        /// </summary>
        [Fact]
        public void LogTextIsShownAsWritten()
        {
            Run(new DialogScript(), (frame, list, id) =>
            {
                Geocache cache = CacheOf(frame, id + "1");
                cache.Logs.Single(l => l.finderText == "Alice").text = "Tea & cake <3";
                // The logs page is HTML, so "&" and "<" in plain text come out as entities and
                // show as written.
                Assert.Contains("Tea &amp; cake &lt;3", GeocachesControl.DumpCurrentPointLogs(cache));
            });
        }

        /// <summary>
        /// The travel bugs editor of cache 2 refuses a bug without an ID and adds one, which shows
        /// at once; in cache 1's editor the bug is renamed.
        /// </summary>
        [Fact]
        public void TravelBugIsAddedAndEdited()
        {
            // Cache 2 starts without bugs; the details dialog opens from Add inside the editor's
            // callback.
            DialogScript script = new DialogScript();
            Run(script, (frame, list, id) =>
            {
                SelectCache(list, id + "2");
                script.Expect<TravelBugsEditor>(editor =>
                {
                    Click(editor, "buttonItemAdd_Click");
                    // The new bug is checked in the editor's list right after Add returns, before
                    // OK.
                    Assert.Single(Get<ListView>(editor, "listTravelBugs").Items.Cast<ListViewItem>(), i => i.Text == "TB" + id + "2");
                    Click(editor, "buttonOK_Click");
                });
                script.Expect<TravelBugDetails>(dialog =>
                {
                    TextBox reference = Get<TextBox>(dialog, "textBoxTravelBugID");
                    // An empty ID is refused: Save leaves the dialog open.
                    reference.Text = "";
                    Click(dialog, "buttonSave_Click");
                    Assert.False(dialog.IsDisposed);
                    reference.Text = "TB" + id + "2";
                    Get<TextBox>(dialog, "textBoxName").Text = "Coin " + id;
                    Click(dialog, "buttonSave_Click");
                });
                script.ExpectMessage(DialogResult.OK);
                // The list's handlers are called by name with null sender and arguments.
                Call(list, "TravelBugs_MouseClick", null, null);
                Assert.Equal("Coin " + id, CacheOf(frame, id + "2").TravelBugs.Single().name);

                SelectCache(list, id + "1");
                script.Expect<TravelBugsEditor>(editor =>
                {
                    Get<ListView>(editor, "listTravelBugs").Items[0].Selected = true;
                    Click(editor, "buttonItemEdit_Click");
                    Click(editor, "buttonOK_Click");
                });
                script.Expect<TravelBugDetails>(dialog =>
                {
                    Get<TextBox>(dialog, "textBoxName").Text = "Renamed " + id;
                    Click(dialog, "buttonSave_Click");
                });
                Call(list, "TravelBugs_MouseClick", null, null);
                GeocacheTravelBug bug = CacheOf(frame, id + "1").TravelBugs.Single();
                Assert.Equal("Renamed " + id, bug.name);
                // Renaming keeps the reference the file gave the bug, "TB" plus the id.
                Assert.Equal("TB" + id, bug.travelBugRef);
                // Editing cache 1 did not touch the bug added to cache 2.
                Assert.Single(CacheOf(frame, id + "2").TravelBugs);
            });
        }

        /// <summary>
        /// Cache 1's details, its trackables and its photo are shown.
        /// </summary>
        [Fact]
        public void DetailsTrackablesAndPhotosAreShown()
        {
            // A 40 by 30 PNG in the temp folder, removed in the finally block even when Run
            // throws.
            string photo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(40, 30))
                picture.Save(photo, System.Drawing.Imaging.ImageFormat.Png);
            DialogScript script = new DialogScript();
            try
            {
                Run(script, (frame, list, id) =>
                {
                    Geocache cache = CacheOf(frame, id + "1");
                    Media media = new Media();
                    media.path = photo;
                    media.type = "image/png";
                    // The photo is attached to cache 1 through the user data manager before the
                    // list's menu is used.
                    frame.MapsendContext.UserObjectsManager.AddMediaToUserObject(media, cache);
                    SelectCache(list, id + "1");

                    script.Expect<GeocacheDetails2>(dialog =>
                    {
                        Assert.Contains("Cache " + id + "1", Get<LabelX>(dialog, "labelName").Text);
                        Assert.Contains("Owner", Get<LabelX>(dialog, "labelOwner").Text);
                        Click(dialog, "buttonClose_Click");
                    });
                    Click(list, "Details_Click");

                    script.Expect<TrackableDetails>(dialog =>
                    {
                        // Cache 1's single trackable is the travel bug from the file, listed by
                        // its reference.
                        Assert.Equal(new[] { "TB" + id }, Get<ListView>(dialog, "listTravelBugs").Items.Cast<ListViewItem>().Select(i => i.Text));
                        dialog.Close();
                    });
                    Call(list, "linkLabelTrackableDetails_LinkClicked", null, null);

                    // The context menu's Tag supplies the cache to the photos item, whose handler
                    // is called without opening the menu.
                    Get<ContextMenuStrip>(list, "contextMenuStrip1").Tag = cache;
                    script.Expect<ViewPhotos>(dialog =>
                    {
                        Assert.Equal(1, Get<ItemPanel>(dialog, "itemPanel1").Items.Count);
                        dialog.Close();
                    });
                    Click(list, "viewPhotosToolStripMenuItem_Click");
                });
            }
            finally
            {
                File.Delete(photo);
            }
        }

        /// <summary>
        /// Cache 1's child waypoints (PK.., S1..) are listed, and "Show on map" brings the map
        /// forward.
        /// </summary>
        [Fact]
        public void ChildWaypointsAreShownWithTheirCache()
        {
            DialogScript script = new DialogScript();
            Run(script, (frame, list, id) =>
            {
                SelectCache(list, id + "1");
                script.Expect<ChildWaypointsForm>(dialog =>
                {
                    ListView rows = Get<ListView>(dialog, "listViewWaypoints");
                    // The two names are sorted before comparing, so the dialog's own row order
                    // does not matter.
                    Assert.Equal(new[] { "PK" + id + "1", "S1" + id + "1" }, rows.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                    Click(dialog, "buttonShowOnMap_Click");
                });
                Call(list, "linkLabelWaypoints_MouseClick", null, null);
                // After "Show on map" the main window no longer shows the geocaches list.
                Assert.IsNotType<GeocachesControl>(frame.ActiveMainControl);
            });
        }

        /// <summary>
        /// A waypoint whose whole name is only the end of a cache's code ("2", "A2", ...) is not one
        /// of its child waypoints: cache 2 has none, while cache 1 keeps its own two.
        /// </summary>
        [Fact]
        public void ShortWaypointNamesAreNoChildWaypoints()
        {
            // Every proper tail of cache 2's code is added as a waypoint: with code "AB12CD342"
            // these are "2", "42", "342" and so on up to "B12CD342", eight waypoints in all.
            DialogScript script = new DialogScript();
            Run(script, (frame, list, id) =>
            {
                UserObjectsManager data = frame.MapsendContext.UserObjectsManager;
                string code = id + "2";
                List<Waypoint> shortOnes = new List<Waypoint>();
                for (int i = 1; i < code.Length; i++)
                {
                    Waypoint waypoint = new Waypoint();
                    waypoint.Name = code.Substring(code.Length - i);
                    waypoint.Latitude = 47.6;
                    waypoint.Longitude = 8.3;
                    // Duplicate makes each one a separate object even if a waypoint of that name
                    // already exists.
                    data.AddUserObject(waypoint, OperationsForEqualObjects.Duplicate);
                    shortOnes.Add(waypoint);
                }
                // The short waypoints are deleted in the finally block of this test.
                try
                {
                    ChildWaypointsMan man = frame.MapsendContext.ChildWaypointsManager;
                    // The child waypoints are found again after the short ones were added, so the
                    // checks below see them.
                    man.FindChildWaypoints();
                    Assert.Empty(man.GetChildWaypoints("GC" + code));
                    // Cache 1 still gets exactly its PK and S1 waypoints, resolved to names
                    // through the user data.
                    Assert.Equal(new[] { "PK" + id + "1", "S1" + id + "1" },
                        man.GetChildWaypoints("GC" + id + "1").Select(w => data.GetWaypoint(w).Name).OrderBy(n => n));
                }
                finally
                {
                    foreach (Waypoint waypoint in shortOnes)
                        data.DeleteUserObject(waypoint);
                }
            });
        }

        /// <summary>
        /// "Set date found" marks cache 1 found on the chosen day, and "not found" turns it round.
        /// </summary>
        [Fact]
        public void DateFoundIsSet()
        {
            DialogScript script = new DialogScript();
            Run(script, (frame, list, id) =>
            {
                Geocache cache = CacheOf(frame, id + "1");
                SelectCache(list, id + "1");
                script.Expect<FormDateFound>(dialog =>
                {
                    // The picker is given a midnight date; only the date part of the stored found
                    // date is compared.
                    Get<DateTimePicker>(dialog, "dateTimePickerFound").Value = new DateTime(2012, 3, 4);
                    Click(dialog, "buttonOK_Click");
                });
                Call(list, "SetDateFound_MouseClick", null, null);
                Assert.Equal(UDSAccess.FoundStatus.Found, UDSAccess.GetFoundStatus(cache));
                Assert.Equal(new DateTime(2012, 3, 4), UDSAccess.GetFoundDate(cache).Date);

                // The row is selected again before the second handler is called, which then marks
                // the cache not found.
                SelectCache(list, id + "1");
                Call(list, "SetNotFound_MouseClick", null, null);
                Assert.Equal(UDSAccess.FoundStatus.NotFound, UDSAccess.GetFoundStatus(cache));
            });
        }
    }
}
