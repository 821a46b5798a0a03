/*
 * Contract for a coordinate entry control: it can move focus to a field, and its point is read or
 * set as an MPoint.
 */
namespace MapSend.Search
{
    using MapEngine;
    using System.Runtime.CompilerServices;

    public interface ICoordinatesInput
    {
        void FocusOnLatitude();
        void FocusOnLongitude();
        void FocusOnUTMZone();

        MPoint MapPoint { get; set; }
    }
}
