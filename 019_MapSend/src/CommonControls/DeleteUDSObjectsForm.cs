/*
 * Deletes a list of user data objects and then refreshes the map display and raises change
 * notifications. DeleteObjects is the entry point: a single non-geocache object is deleted inline,
 * and anything else goes through a modal progress dialog. The dialog's Shown handler starts a
 * background thread that deletes the objects, and a 200 ms UI timer polls the shared count field
 * to drive the progress bar. The timer closes the form once count reaches the list length, and
 * DeleteObjects reads DeletedObjects only after ShowDialog returns. The worker thread writes count
 * and deletedObjectsDescrs, and the UI thread reads them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using MapEngine;

using MapSend.Utils;

namespace MapSend.CommonControls
{
    public partial class DeleteUDSObjectsForm : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// deletedObjsRet is cleared before anything else, so it comes back empty when descrs is
        /// null or empty. After deletion, one of two display refresh strategies is picked from the
        /// type of the first deleted object and how many were deleted.
        /// </summary>
        public static void DeleteObjects(MapSendContext context, List<UserObjectDesc> descrs, bool deleteChildWaypoints, Control caller, List<UserObjectDesc> deletedObjsRet)
        {
            if (deletedObjsRet != null)
                deletedObjsRet.Clear();
           if (descrs == null || descrs.Count == 0)
                return;

            List<UserObjectDesc> deletedObjs;

            // Geocaches always go through the dialog, even when there is only one, because that
            // path also handles child waypoints and filter removal. On this inline path descrs[0]
            // is reported as deleted whether or not its holder initialized.
            if (descrs.Count == 1 && descrs[0].type != UserDataType.Geocache)
            {
                UserObjectHolder objHolder = new UserObjectHolder(context.UserObjectsManager, descrs[0]);
                if (objHolder.Initialized)
                    objHolder.Delete(context.UserObjectsManager);
                if (deletedObjsRet != null)
                    deletedObjsRet.Add(descrs[0]);
                deletedObjs = descrs;
            } else
            {
                DeleteUDSObjectsForm f = new DeleteUDSObjectsForm(context, descrs, deleteChildWaypoints);
                f.ShowDialog(caller);
                if (deletedObjsRet != null)
                    deletedObjsRet.AddRange(f.DeletedObjects);
                // The form's list is copied, so the refresh below works on its own list. That list
                // may be longer than descrs when child waypoints were removed.
                deletedObjs = new List<UserObjectDesc>(f.DeletedObjects.Count);
                deletedObjs.AddRange(f.DeletedObjects);
            }

            if (deletedObjs.Count == 0)
                return;

            // Only the first item's type chooses the refresh. Types other than these four get no
            // display refresh or event here.
            switch (deletedObjs[0].type)
            {
                case UserDataType.Waypoint:
                case UserDataType.Geocache:
                    // at first we'll try to call UpdateDisplay for each item
                    // but if it's many deleted object we'll force to redraw layer

                    if (deletedObjs.Count < 10)
                    {
                        // Fewer than 10 waypoints or geocaches are updated one by one. For
                        // example, 3 items give 3 display removals and 3 ObjectDeleted events,
                        // while 10 or more give one container update and one FullUpdate event.
                        foreach (UserObjectDesc descr in deletedObjs)
                        {
                            context.DeleteDisplayObject(descr);
                            context.RaiseUserDataChanged(caller, new UserDataChangedEventArgs(UserDataChangedState.ObjectDeleted, descr));
                        }
                    }
                    else
                    {
                        context.UpdateUserDataDisplayContainer(false);
                        context.RaiseUserDataChanged(caller, UserDataChangedEventArgs.FullUpdate);
                    }
                    break;
                case UserDataType.Track:
                case UserDataType.Route:
                    // Tracks and routes switch to the bulk path at 5 items. The per-item path also
                    // clears the tile cache, and the bulk path passes true to the container update
                    // instead.
                    if (deletedObjs.Count < 5)
                    {
                        foreach (UserObjectDesc descr in deletedObjs)
                        {
                            context.DeleteDisplayObject(descr);
                            context.RaiseUserDataChanged(caller, new UserDataChangedEventArgs(UserDataChangedState.ObjectDeleted, descr));
                        }
                        context.MapEngine.ClearTilesCache(true);
                    }
                    else
                    {
                        context.UpdateUserDataDisplayContainer(true);
                        context.RaiseUserDataChanged(caller, UserDataChangedEventArgs.FullUpdate);
                    }
                    break;
            }
        }

        /// <summary>
        /// Filled by the worker thread with every removed object, including child waypoints, so it
        /// can hold more entries than descrs.
        /// </summary>
        private List<UserObjectDesc> deletedObjectsDescrs = new List<UserObjectDesc>();
        private MapSendContext context;
        private List<UserObjectDesc> descrs;
        private bool deleteChildWaypoints;
        /// <summary>
        /// Incremented by the worker once per descriptor, whether or not it was deleted. The timer
        /// compares it with descrs.Count to detect completion.
        /// </summary>
        private int count;
        /// <summary>
        /// A WinForms timer raises Tick on the UI thread, so OnTimerTick can touch controls
        /// directly.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Private, so the dialog is only created through DeleteObjects. The progress maximum
        /// equals descrs.Count, the final value of count.
        /// </summary>
        private DeleteUDSObjectsForm(MapSendContext context, List<UserObjectDesc> descrs, bool deleteChildWaypoints)
        {
            InitializeComponent();

            labelDeleted.Text = string.Format(MapSend.Properties.Resources.stringUDSTransferProgress, 0.ToString(), 0.ToString());
            this.context = context;
            this.descrs = descrs;
            this.deleteChildWaypoints = deleteChildWaypoints;
            timer.Interval = 200;
            timer.Tick += OnTimerTick;
            progressBar.Maximum = descrs.Count;
        }

        public List<UserObjectDesc> DeletedObjects
        {
            get
            { return deletedObjectsDescrs; }
        }

        /// <summary>
        /// Runs on the background thread and holds the manager lock for the whole loop. Each
        /// descriptor whose holder initializes is deleted from storage and from the display, and
        /// then recorded.
        /// </summary>
        void DeletingThreadHandler()
        {
            deletedObjectsDescrs.Clear();

            // The child waypoint index is built first when needed, before DeleteChildWaypoints
            // queries it.
            if (deleteChildWaypoints && !context.ChildWaypointsManager.IsInitialized)
                context.ChildWaypointsManager.FindChildWaypoints();

            context.UserObjectsManager.Lock();

            foreach (UserObjectDesc objDesc in descrs)
            {
                UserObjectHolder objHolder = new UserObjectHolder(context.UserObjectsManager, objDesc);
                if (objHolder.Initialized)
                {
                    // A geocache's children are deleted and the geocache is removed from every
                    // filter before the geocache itself is deleted.
                    if (deleteChildWaypoints && objHolder.Type == UserDataType.Geocache)
                        DeleteChildWaypoints(objHolder);

                    if (objHolder.Type == UserDataType.Geocache)
                    {
                        foreach (GroundSpeakAPI.GSFilter filter in context.GsFiltersManager.Filters)
                            filter.Remove(objHolder.Geocache);
                    }

                    objHolder.Delete(context.UserObjectsManager);
                    context.DeleteDisplayObject(objDesc);
                    deletedObjectsDescrs.Add(objDesc);
                }
                // Counting uninitialized holders too lets count reach descrs.Count, which the
                // dialog needs before it can close.
                count++;
            }
            context.UserObjectsManager.Unlock();
        }

        /// <summary>
        /// Children are looked up by the geocache's WaypointName, and ids that no longer resolve
        /// are skipped. Their descriptors are added to the deleted list, but they are not removed
        /// from the display here.
        /// </summary>
        void DeleteChildWaypoints(UserObjectHolder holder)
        {
            List<uint> childWaypointIds = context.ChildWaypointsManager.GetChildWaypoints(holder.Geocache.WaypointName);
            if (childWaypointIds != null && childWaypointIds.Count > 0)
            {
                foreach (uint childWaypointid in childWaypointIds)
                {
                    UserObjectsBase.Waypoint child = UDSAccess.GetWaypointByID(context.UserObjectsManager, childWaypointid);
                    if (child != null)
                    {
                        UserObjectHolder childHolder = new UserObjectHolder(child);
                        UserObjectDesc childDesc = childHolder.ObjectDesc;
                        childHolder.Delete(context.UserObjectsManager);
                        deletedObjectsDescrs.Add(childDesc);
                    }
                }
            }
        }

        /// <summary>
        /// The thread starts only once the dialog is visible, and the timer then starts polling its
        /// progress.
        /// </summary>
        private void DeleteUDSObjectsForm_Shown(object sender, EventArgs e)
        {
            Thread deletingThread = new Thread(DeletingThreadHandler);
            deletingThread.Start();
            timer.Start();
        }

        /// <summary>
        /// When count reaches the total, the handler unhooks and stops the timer before Close. That
        /// Close passes the FormClosing check because nothing is left to process.
        /// </summary>
        void OnTimerTick(object sender, EventArgs e)
        {
            progressBar.Value = count;
            labelDeleted.Text = string.Format(MapSend.Properties.Resources.stringUDSTransferProgress, count.ToString(), descrs.Count.ToString());

            if (count == descrs.Count)
            {
                timer.Tick -= OnTimerTick;
                timer.Stop();
                Close();
            }
        }

        /// <summary>
        /// Only a user close is refused while deletion is unfinished, and the control box is
        /// already hidden. Closes for any other reason go through.
        /// </summary>
        private void DeleteUDSObjectsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && count < descrs.Count)
                e.Cancel = true;
        }
    }
}
