/*
 * Keeps a list of geocaches around the main map's visible area, fetched from the GroundSpeak live
 * service in pages of 50. DownloadGeocachesByRegion stores the region and restarts a one-second
 * timer. Its tick checks the scale and the access token, drops cached entries outside the new
 * search circle and sends a search. Each completed page is merged into regionalCaches by waypoint
 * code and published to the context, and a full page triggers a request for the next one. A
 * generation counter boxed into userState tags each request, so replies that arrive after a new
 * region or StopDownload are ignored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.ServiceModel;
using DevComponents.DotNetBar;
using UserObjectsBase;
using MapEngine;

namespace MapSend.GroundSpeakAPI
{
    public class GSRegionalCachesManager
    {
        /// <summary>
        /// Resets assign a new empty list rather than clearing this one, while merged pages are
        /// added to the existing list.
        /// </summary>
        List<UserObjectsBase.Geocache> regionalCaches = new List<UserObjectsBase.Geocache>();
        MVisibleRect region;
        int startIndex;
        Timer setPositionTimer = new Timer();
        int stateIndex;
        /// <summary>
        /// Passed as the async user state and compared by reference in the completion handlers;
        /// each assignment from stateIndex makes a new box, so a reply tagged with an older box
        /// never matches.
        /// </summary>
        Object userState = 0;
        MapSendContext mapsendContext;
        /// <summary>
        /// Allows one automatic retry after a communication failure; it is set to true after the
        /// retry starts and reset by every processed response.
        /// </summary>
        bool lastResultIsError = false;

        public GSRegionalCachesManager(MapSendContext mapsendContext)
        {
            this.mapsendContext = mapsendContext;
            // Works as a debounce: DownloadGeocachesByRegion restarts the timer, so a burst of
            // region changes within one second sends a single search after the last change.
            setPositionTimer.Interval = 1000;
            setPositionTimer.Tick += new System.EventHandler(SetPositionTimer_Tick);
            mapsendContext.GroundSpeakAPIWebService.LiveClient.SearchForGeocachesCompleted +=
                new EventHandler<SearchForGeocachesCompletedEventArgs>(OnSearchForGeocachesCompleted);
            mapsendContext.GroundSpeakAPIWebService.LiveClient.GetMoreGeocachesCompleted +=
                new EventHandler<GetMoreGeocachesCompletedEventArgs>(OnGetMoreGeocachesCompleted);
        }

        /// <summary>
        /// All three events are raised with null EventArgs.
        /// </summary>
        public event EventHandler StartDownload;
        public event EventHandler ScaleIsNotValid;
        public event EventHandler EndDownload;

        public List<UserObjectsBase.Geocache> RegionalCaches
        {
            get { return regionalCaches; }
        }

        private void DownloadComplete()
        {
            mapsendContext.UpdateWebGeocaches(regionalCaches);
            mapsendContext.WebChanged();
        }

        private void SetPositionTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                setPositionTimer.Stop();
                // Above a map scale of 50000 no search is sent: the list is emptied and published,
                // and ScaleIsNotValid is raised.
                if (MainFrame2007.Instance.MainWindowControl.MainView.MapView.Scale > 50000)
                {
                    regionalCaches = new List<UserObjectsBase.Geocache>();
                    if (ScaleIsNotValid != null)
                    {
                        ScaleIsNotValid(this, null);
                    }
                    DownloadComplete();
                    return;
                }
                // Without a token, regional mode is switched off and nothing is sent.
                if (mapsendContext.GroundSpeakAPIWebService.AccessToken == null)
                {
                    MainFrame2007.Instance.SetRegionalCachesMode(false, false);
                    return;
                }
                if (StartDownload != null)
                {
                    StartDownload(this, null);
                }
                // Map y holds the negated latitude; RemoveUnnecessaryGeocaches applies the same
                // negation when it measures distances.
                double latitude = -Center.y;
                double longitude = Center.x;
                Int64 distanceInMeters = (Int64)RadiusInMeters;
                var pointRadius = new PointRadiusFilter()
                {
                    Point = new LatLngPoint()
                    {
                        Latitude = latitude,
                        Longitude = longitude
                    },
                    DistanceInMeters = distanceInMeters
                };
                var request = new SearchForGeocachesRequest()
                {
                    PointRadius = pointRadius,
                    MaxPerPage = 50,
                    AccessToken = mapsendContext.GroundSpeakAPIWebService.AccessToken,
                    IsLite = true
                };
                // Entries outside the new circle are dropped and published before the search, so
                // caches still in range stay visible while pages arrive.
                RemoveUnnecessaryGeocaches();
                lastResultIsError = false;
                // Paging restarts at offset 0, but stateIndex is left unchanged, so a retry keeps
                // the current userState.
                startIndex = 0;
                mapsendContext.GroundSpeakAPIWebService.LiveClient.SearchForGeocachesAsync(request, userState);
            }
            catch (WebException)
            {
                return;
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Keeps only entries within RadiusInMeters of the current Center, then publishes the
        /// result; it does nothing before a region is set.
        /// </summary>
        private void RemoveUnnecessaryGeocaches()
        {
            if (region == null)
                return;
            MWorldRect rc = region.GetMaxVisibleArea();
            List<UserObjectsBase.Geocache> newRegionalCaches = new List<UserObjectsBase.Geocache>();
            Int64 maxLengthInMetres = (Int64)RadiusInMeters;
            MPoint center = Center;
            foreach (UserObjectsBase.Geocache webCache in regionalCaches)
            {
                double l = Calculations.GetIntervalLength(webCache.Longitude, webCache.Latitude, center.x, -center.y);
                if (l <= maxLengthInMetres)
                {
                    newRegionalCaches.Add(webCache);
                }
            }
            regionalCaches = newRegionalCaches;
            DownloadComplete();
        }

        /// <summary>
        /// Linear scan by waypoint name, so merging a page costs one pass over the current list per
        /// result.
        /// </summary>
        private bool GeocacheIsExistInRegionalCaches(string code)
        {
            foreach (UserObjectsBase.Geocache webcache in regionalCaches)
            {
                if (webcache.WaypointName == code)
                {
                    return true;
                }
            }
            return false;
        }

        private void ProcessingGeocacheDataResponse(GetGeocacheDataResponse geocacheData)
        {
            lastResultIsError = false;
            // A null response resets the list silently; a non-zero status also shows the service's
            // message and switches regional mode off.
            if (geocacheData == null || geocacheData.Status.StatusCode != 0)
            {
                if (geocacheData != null && geocacheData.Status.StatusCode != 0)
                {
                    MessageBoxEx.Show(MainFrame2007.Instance, geocacheData.Status.StatusMessage,
                            global::MapSend.Properties.Resources.StringError,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    MainFrame2007.Instance.SetRegionalCachesMode(false, false);
                }
                regionalCaches = new List<UserObjectsBase.Geocache>();
                startIndex = 0;
                stateIndex++;
                userState = stateIndex;
                DownloadComplete();
                return;
            }
            List<Geocache> newGeocaches = geocacheData.Geocaches;
            foreach (Geocache geocache in newGeocaches)
            {
                // Codes already present are skipped, so entries kept by RemoveUnnecessaryGeocaches
                // are not duplicated; conversions that return null are dropped.
                if (!GeocacheIsExistInRegionalCaches(geocache.Code))
                {
                    UserObjectsBase.Geocache webCache = GroundSpeakAPIWebService.CreateGeocacheByWebCache(geocache, true);
                    if (webCache != null)
                    {
                        regionalCaches.Add(webCache);
                    }
                }
            }
            // The page size equals MaxPerPage, so a short page is the last one. For example, 120
            // results arrive as 50, 50 and 20, and EndDownload follows the third page.
            if (newGeocaches.Count < 50)  // last request
            {
                if (EndDownload != null)
                {
                    EndDownload(this, null);
                }
            }
            DownloadComplete();
            // download more geocaches
            if (newGeocaches.Count == 50)
            {
                if (mapsendContext.GroundSpeakAPIWebService.AccessToken == null)
                {
                    MainFrame2007.Instance.SetRegionalCachesMode(false, false);
                    return;
                }
                // Passes back the previous response's ExtensionData and sends with the same
                // userState, so the reply passes the handler's generation check.
                var request = new GetMoreGeocachesRequest()
                {
                    ExtensionData = geocacheData.ExtensionData,
                    AccessToken = mapsendContext.GroundSpeakAPIWebService.AccessToken,
                    MaxPerPage = 50,
                    IsLite = true
                };
                startIndex += 50;
                request.StartIndex = startIndex;
                try
                {
                    mapsendContext.GroundSpeakAPIWebService.LiveClient.GetMoreGeocachesAsync(request, userState);
                }
                catch (WebException)
                {
                    return;
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Reading e.Result throws when the call failed, which sends control to the catch; only
        /// replies carrying the current userState box are processed.
        /// </summary>
        private void OnSearchForGeocachesCompleted(object sender, SearchForGeocachesCompletedEventArgs e)
        {
            try
            {
                if (ReferenceEquals(e.UserState, userState))
                {
                    ProcessingGeocacheDataResponse(e.Result);
                }
            }
            catch (Exception ex)
            {
                // A first communication failure restarts the search once. SetPositionTimer_Tick
                // sets lastResultIsError to false, and it becomes true only after that call
                // returns, so a second failure shows the login error and ends regional mode.
                if (ex.InnerException is CommunicationException && !lastResultIsError)
                {
                    SetPositionTimer_Tick(this, null);
                    lastResultIsError = true;
                    return;
                }
                MessageBoxEx.Show(MainFrame2007.Instance, global::MapSend.Properties.Resources.stringGeocachingComLoginError,
                    global::MapSend.Properties.Resources.StringError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                MainFrame2007.Instance.SetRegionalCachesMode(false, false);
            }
        }

        private void OnGetMoreGeocachesCompleted(object sender, GetMoreGeocachesCompletedEventArgs e)
        {
            try
            {
                if (ReferenceEquals(e.UserState, userState))
                {
                    ProcessingGeocacheDataResponse(e.Result);
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException is CommunicationException && !lastResultIsError)
                {
                    SetPositionTimer_Tick(this, null);
                    lastResultIsError = true;
                    return;
                }
                MessageBoxEx.Show(MainFrame2007.Instance, global::MapSend.Properties.Resources.stringGeocachingComLoginError,
                    global::MapSend.Properties.Resources.StringError,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                MainFrame2007.Instance.SetRegionalCachesMode(false, false);
            }
        }

        /// <summary>
        /// Cancels a pending tick, empties and publishes the list, and bumps the generation so
        /// replies still in flight are ignored.
        /// </summary>
        public void StopDownload()
        {
            setPositionTimer.Stop();
            regionalCaches = new List<UserObjectsBase.Geocache>();
            startIndex = 0;
            stateIndex++;
            userState = stateIndex;
            DownloadComplete();
        }

        /// <summary>
        /// An invalid visible area is ignored, and the previous region stays in place.
        /// </summary>
        public void DownloadGeocachesByRegion(MVisibleRect region)
        {
            if (!region.GetMaxVisibleArea().IsValid())
            {
                return;
            }
            this.region = region;
            startIndex = 0;
            stateIndex++;
            userState = stateIndex;
            setPositionTimer.Stop();
            setPositionTimer.Start();
        }

        MPoint Center
        {
            get
            {
                MPoint lb = region.GetLeftBottom();
                MPoint lt = region.GetLeftTop();
                MPoint rb = region.GetRightBottom();
                MPoint rt = region.GetRightTop();
                return new MPoint(
                (lb.x + lt.x + rb.x + rt.x)/ 4,
                (lb.y + lt.y + rb.y + rt.y)/ 4);
            }
        }

        /// <summary>
        /// Half the larger side of the visible area in meters, using 111.1 km per degree and
        /// scaling longitude by the cosine of the mid-latitude. For example, an area 0.1 degrees
        /// tall and 0.2 degrees wide at the equator gives 11.11 and 22.22 km, so the radius is
        /// 11110 m.
        /// </summary>
        double RadiusInMeters
        {
            get
            {
                MWorldRect rc = region.GetMaxVisibleArea();
                double k = Math.PI / 180;
                double minLat = rc.y0 * k;
                double maxLat = rc.y1 * k;
                double minLon = rc.x0 * k;
                double maxLon = rc.x1 * k;
                double cosLat = Math.Cos((minLat + maxLat) / 2);
                double radiusLatGrad = 111.1 * (rc.y1 - rc.y0);
                double radiusLonGrad = 111.1 * (rc.x1 - rc.x0) * cosLat;
                return Math.Max(radiusLatGrad, radiusLonGrad) * 1000 * 0.5;
            }
        }
       
    }
}
