/*
 * Represents a GPX rte element, which the public constructor creates under the document root, with
 * cmt, src and desc children. RoutePoints wraps each rtept child in a new GPXRoutePoint, which
 * classifies itself on construction. New points are added with AddGPXRoutePoint, which appends
 * them after the existing ones.
 */
using System.Collections.Generic;
using System.Xml;

namespace GPXParser
{
  public class GPXRoute : GPXUserObject
  {
    internal GPXRoute(XmlNode xmlNode)
      : base(xmlNode)
    {
    }

    public GPXRoute(XmlDocument xmlDocument)
      : base(xmlDocument, "rte")
    {
    }

    public string Comment
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "cmt");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "cmt", value);
      }
    }

    public string Source
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "src");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "src", value);
      }
    }

    public string Description
    {
      get
      {
        return GPXDocument.GetNodeValueString(xmlNode, "desc");
      }
      set
      {
        GPXDocument.CreateNode(xmlDocument, xmlNode, "desc", value);
      }
    }

    /// <summary>
    /// Rebuilt on every call, in document order; changing the list does not change the route.
    /// </summary>
    public List<GPXRoutePoint> RoutePoints
    {
      get
      {
        List<GPXRoutePoint> gpxRoutePoints = new List<GPXRoutePoint>();
        foreach (XmlNode xnode in xmlNode.ChildNodes)
        {
          if (xnode.Name == "rtept")
            gpxRoutePoints.Add(new GPXRoutePoint(xnode));
        }
        return gpxRoutePoints;
      }
    }

    public void AddGPXRoutePoint(GPXRoutePoint gpxRoutePoint)
    {
      xmlNode.AppendChild(gpxRoutePoint.routePointNode);
    }
  }
}
