/*
 * Models a route as an ordered list of route points plus comment, source and description text, and
 * calls Modified() after each change made through its public setters and point methods. It
 * converts to and from GPX route objects, where the Touch direction stores the comment in the GPX
 * description field and drops the description. Binary serialization treats the three strings as
 * optional but requires the point list. Links from points to user objects can be saved as IDs
 * through UserObjectsInNodes and restored by position with AssignUserObjToPoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Xml;
using System.Collections.ObjectModel;
using GPXParser;

namespace UserObjectsBase
{
[Serializable]
public class Route : UserObject
{
    /// <summary>
    /// These defaults matter: GetObjectData skips any of the three strings that is empty, and the
    /// deserialization constructor keeps the default when a key is absent.
    /// </summary>
    private string comment = "";
    private string source = "";
    private string description = "";

    /// <summary>
    /// List order is the route order, and positions in it are the pointPos values used by
    /// UserObjectsInNodes and AssignUserObjToPoint.
    /// </summary>
    private List<RoutePoint> routePoints = new List<RoutePoint>();

    public Route()
    {

    }

    public Route(Route other)
    {
        Copy(other);
    }

    /// <summary>
    /// Equal means the same name, the same point count, and the first ten points each within
    /// 0.00001 in latitude and longitude; two 50-point routes with the same name that differ only
    /// from point 11 on compare equal.
    /// </summary>
    public override bool Equals(UserObject other)
    {
        Route otherRoute = other as Route;

        if (otherRoute == null)
            return false;

        if (Name != otherRoute.Name || routePoints.Count != otherRoute.RoutePoints.Count)
            return false;

        for (int i = 0; i < routePoints.Count; ++i)
        {
            if (i == 10)        // compare 10 points at the most only
                break;

            RoutePoint ourPoint = routePoints[i];
            RoutePoint theirPoint = otherRoute.routePoints[i];
            if (Math.Abs(ourPoint.Latitude - theirPoint.Latitude) > 0.00001 ||
                Math.Abs(ourPoint.Longitude - theirPoint.Longitude) > 0.00001)
                return false;
        }

        return true;
    }

    public override UserObject Clone()
    {
        return new Route(this);
    }

    public string Comment
    {
        get { return comment; }
        set
        {
            comment = value;
            Modified();
        }
    }

    public string Source
    {
        get { return source; }
        set
        {
            source = value;
            Modified();
        }
    }

    public string Description
    {
        get { return description; }
        set
        {
            description = value;
            Modified();
        }
    }

    public void AddRoutePoint(RoutePoint routePoint)
    {
        // A Geocache takes precedence over a Waypoint, and the chosen object is added to every
        // trip in trips before the point is appended; InsertRoutePoint does no such trip
        // registration.
        UserObject uo = routePoint.Waypoint;

        if (routePoint.Geocache != null)
            uo = routePoint.Geocache;

        if (uo != null)
        {
            foreach (Trip trip in trips)
                trip.AddUserObject(uo);
        }

        routePoints.Add(routePoint);
        Modified();
    }

    public void InsertRoutePoint(int index, RoutePoint routePoint)
    {
        routePoints.Insert(index, routePoint);
        Modified();
    }

    public void DeleteRoutePoint(RoutePoint routePoint)
    {
        // The point is told to delete itself before it leaves the list.
        routePoint.Delete();
        routePoints.Remove(routePoint);
        Modified();
    }

    public void DeleteRoutePoint(int index)
    {
        // Only the upper bound is checked, so an index at or past the end is ignored while a
        // negative index reaches the list indexer.
        if (index >= routePoints.Count)
            return;

        RoutePoint routePoint = (RoutePoint)(routePoints[index]);
        routePoint.Delete();
        routePoints.RemoveAt(index);
        Modified();
    }

    public void ClearRoutePoints()
    {
        foreach (RoutePoint routePoint in routePoints)
            routePoint.Delete();

        routePoints.Clear();
        Modified();
    }

    public ReadOnlyCollection<RoutePoint> RoutePoints
    {
        get { return routePoints.AsReadOnly(); }
    }

    public override uint RelativeWeight
    {
        get { return 20u; }
    }

    /// <summary>
    /// Strings are copied and the point list is rebuilt from new RoutePoint instances built from
    /// each source point, so the two routes hold separate point objects; base.Copy then copies the
    /// inherited state.
    /// </summary>
    internal void Copy(Route other)
    {
        this.comment = other.comment;
        this.source = other.source;
        this.description = other.description;

        this.routePoints.Clear();
        foreach (RoutePoint routePoint in other.routePoints)
            this.routePoints.Add(new RoutePoint(routePoint));

        base.Copy(other);
    }

    /// <summary>
    /// Each point is deleted and the list emptied before the base deletion runs.
    /// </summary>
    override internal void Delete()
    {
        foreach (RoutePoint routePoint in routePoints)
            routePoint.Delete();
        routePoints.Clear();
        base.Delete();
    }

    internal Route(GPXRoute gpxRoute, ImportDirection importDirection)
        : base(gpxRoute, false)
    {
        source = gpxRoute.Source;

        // Importing from Touch takes the comment from the GPX description and leaves description
        // empty; any other direction maps comment and description directly.
        if (importDirection == ImportDirection.FromTouch)
        {
            comment = gpxRoute.Description;
        }
        else
        {
            comment = gpxRoute.Comment;
            description = gpxRoute.Description;
        }

        foreach (GPXRoutePoint gpxRoutePoint in gpxRoute.RoutePoints)
            routePoints.Add(new RoutePoint(gpxRoutePoint, importDirection));
    }

    /// <summary>
    /// Each optional string is read in its own try, so a missing key leaves that field at "";
    /// routePoints is read without a guard and must be present.
    /// </summary>
    private Route(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        try
        {
            comment = info.GetString("comment");
        }
        catch
        {
        }

        try
        {
            source = info.GetString("source");
        }
        catch
        {
        }

        try
        {
            description = info.GetString("description");
        }
        catch
        {
        }

        routePoints = (List<RoutePoint>)info.GetValue("routePoints", typeof(List<RoutePoint>));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);

        // Empty strings are left out of the stream, matching the guarded reads in the
        // deserialization constructor.
        if (comment != "")
            info.AddValue("comment", comment);
        if (source != "")
            info.AddValue("source", source);
        if (description != "")
            info.AddValue("description", description);

        info.AddValue("routePoints", routePoints, typeof(List<RoutePoint>));
    }


    internal override void CreateGPXObject(XmlDocument xmlDocument, ExportDirection exportDirection)
    {
        // The new GPXRoute is assigned before the base call so that the base call and the cast
        // below refer to this route object.
        this.gpxUserObject = new GPXRoute(xmlDocument);
        base.CreateGPXObject(xmlDocument, exportDirection);

        GPXRoute gpxRoute = this.gpxUserObject as GPXRoute;

        gpxRoute.Source = source;

        // Mirrors the import mapping: toward Touch the comment goes into the GPX description and
        // the description is not written.
        if (exportDirection == ExportDirection.ToTouch)
        {
            gpxRoute.Description = comment;
        }
        else
        {
            gpxRoute.Comment = comment;
            gpxRoute.Description = description;
        }

        base.CreateGPXExtensions();

        // Points are appended after the extensions are created, in list order.
        foreach (RoutePoint routePoint in routePoints)
        {
            GPXRoutePoint gpxRoutePoint = routePoint.CreateGPXRoutePoint(xmlDocument, exportDirection);
            gpxRoute.AddGPXRoutePoint(gpxRoutePoint);
        }
    }

    /// <summary>
    /// Records that the point at pointPos in route routeID refers to user object userObjID.
    /// </summary>
    [Serializable]
    internal class RoutePtUserObjInfo : ISerializable
    {
        public int pointPos;                    // point number, numbered 0, 1, ... N-1 (N = number of points)
        public uint routeID = 0xffffffff;
        public uint userObjID = 0xffffffff;

        public RoutePtUserObjInfo(int pointPos, uint routeID, uint userObjID)
        {
            this.pointPos = pointPos;
            this.routeID = routeID;
            this.userObjID = userObjID;
        }

        private RoutePtUserObjInfo(SerializationInfo info, StreamingContext context)
        {
            pointPos = info.GetInt32("pointPos");
            // pointPos is required, while each ID keeps 0xffffffff if its read fails; if routeID
            // is read but userObjID is missing, only userObjID keeps the default.
            try
            {
                routeID = info.GetUInt32("routeID");
                userObjID = info.GetUInt32("userObjID");
            }
            catch
            {
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("pointPos", pointPos);
            info.AddValue("routeID", routeID);
            info.AddValue("userObjID", userObjID);
        }
    }

    /// <summary>
    /// Each point contributes one entry, taking Address first, then Waypoint, then Geocache; points
    /// with none are skipped. For points [waypoint, none, address] the list holds entries with
    /// pointPos 0 and 2.
    /// </summary>
    internal List<RoutePtUserObjInfo> UserObjectsInNodes
    {
        get
        {
            List<RoutePtUserObjInfo> routePtUserObjInfoList = new List<RoutePtUserObjInfo>();
            // Starting at -1 and incrementing before any continue keeps pointNum equal to the list
            // index, skipped points included.
            int pointNum = -1;
            RoutePtUserObjInfo routePtUserObjInfo;
            foreach (RoutePoint routePoint in routePoints)
            {
                ++pointNum; // this is the position of the point in the route
                if (routePoint.Address != null)
                {
                    routePtUserObjInfo = new RoutePtUserObjInfo(pointNum, this.ID, routePoint.Address.ID);
                }
                else if (routePoint.Waypoint != null)
                {
                    routePtUserObjInfo = new RoutePtUserObjInfo(pointNum, this.ID, routePoint.Waypoint.ID);
                }
                else if (routePoint.Geocache != null)
                {
                    routePtUserObjInfo = new RoutePtUserObjInfo(pointNum, this.ID, routePoint.Geocache.ID);
                }
                else
                    continue;

                routePtUserObjInfoList.Add(routePtUserObjInfo);
            }
            return routePtUserObjInfoList;
        }
    }

    /// <summary>
    /// Dispatches on the runtime type of obj; any other type is ignored, and pointPos must be a
    /// valid index into routePoints.
    /// </summary>
    internal void AssignUserObjToPoint(int pointPos, object obj)
    {
        if (obj is Waypoint)
        {
            routePoints[pointPos].AssignWaypoint(obj as Waypoint);
            return;
        }
        if (obj is Geocache)
        {
            routePoints[pointPos].AssignGeocache(obj as Geocache);
            return;
        }
        if (obj is Address)
        {
            routePoints[pointPos].AssignAddress(obj as Address);
            return;
        }
    }
}
}
