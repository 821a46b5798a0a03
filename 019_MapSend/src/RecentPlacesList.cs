using System;
using System.Collections.Generic;

using MapEngine;

namespace MapSend
{

    /// <summary>
    /// List of UserObjectDesc
    /// </summary>
    public class RecentPlacesList : List<UserObjectDesc>
    {
        #region Private members

        private MapSendContext mapsendContext;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public RecentPlacesList(MapSendContext context)
        {
            mapsendContext = context;
            mapsendContext.UserDataChanged += OnUserDataChanged;
        }

        /// <summary>
        /// Drops places whose holder is no longer initialized; removal is deferred to a second list
        /// because the first loop enumerates this list.
        /// </summary>
        private void OnUserDataChanged(object sender, UserDataChangedEventArgs e)
        {
            bool is_changed = false;
            List<UserObjectDesc> to_delete_list = new List<UserObjectDesc>();
            foreach (UserObjectDesc o in this)
            {
                MapSend.Utils.UserObjectHolder holder = mapsendContext.GetObjectHolder(o);
                if (!holder.Initialized)
                {
                    to_delete_list.Add(o);
                }
                
            }
            foreach (UserObjectDesc o in to_delete_list)
            {
                Remove(o);
                is_changed = true;
            }

            // The event fires only when something was actually removed.
            if (is_changed && PlacesListChanged != null)
            {
                PlacesListChanged(this, EventArgs.Empty);
            }
   
        }


        /// <summary>
        /// Wrapper for <see cref="List{T}.Add"/>
        /// <para>If obj already exists in list, duplicate is removed and user object added to the start of list</para>
        /// <para>In other cases user object is added to the start of list</para>
        /// </summary>
        /// <param name="obj"></param>
        public new void Add(UserObjectDesc obj)
        {
            // Modifying the list is safe here only because the method returns right after.
            foreach (UserObjectDesc o in this)
            {
                if (o.IsEqual(obj))
                {
                    base.Remove(o);
                    base.Insert(0, obj);
                    return; // we do not want to raise the event here
                }

            }
            base.Insert(0, obj);

            if (PlacesListChanged != null)
            {
                PlacesListChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Event is raised when list changes 
        /// <para>(raised when a new user object is added to the list or objects are removed from it)</para>
        /// </summary>
        public event EventHandler PlacesListChanged;
    }
}
