using System.Windows.Forms;

namespace MapSend.Utils
{
    /// <summary>
    /// The mouse pointers of the map tools. The program's own pointer images are not available,
    /// so each is the nearest standard pointer.
    /// </summary>
    public static class CustomCursors
    {
        /// <summary>The hand that drags the map.</summary>
        public static Cursor Paw
        {
            get { return Cursors.Hand; }
        }

        /// <summary>Moving a point or the map in any direction.</summary>
        public static Cursor Move4way
        {
            get { return Cursors.SizeAll; }
        }

        /// <summary>Drawing a selection rectangle.</summary>
        public static Cursor MultipleSelect
        {
            get { return Cursors.Cross; }
        }

        public static Cursor ZoomIn
        {
            get { return Cursors.Cross; }
        }

        public static Cursor ZoomOut
        {
            get { return Cursors.Cross; }
        }

        /// <summary>The distance measuring tool.</summary>
        public static Cursor Measure
        {
            get { return Cursors.Cross; }
        }

        /// <summary>Adding points to a planned route.</summary>
        public static Cursor Route
        {
            get { return Cursors.Cross; }
        }
    }
}
