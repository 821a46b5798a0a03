namespace MapEngine
{
    /// <summary> 
    /// The point representation for Managed mode. 
    /// Invalid MPoint could be get by MPoint.Invalid 
    /// </summary>  
    public struct MPoint 
    {
        public double x, y;
        public static MPoint Invalid;

        /// <summary> 
        /// Constructor
        /// </summary>
        public MPoint(double x, double y) 
        {
            this.x = x;
            this.y = y;
        }

        /// <summary> 
        /// Check validity of  point, such as (-1000,-1000)
        /// </summary>
        public bool IsValid()  
        {
            // Accepts longitude in [-180, 180] and latitude in [-90, 90], both ends inclusive; NaN
            // fails every comparison and so is invalid.
            return x >= -180 && x <= 180 && y >= -90 && y <= 90;
        }
        /// <summary> 
        /// Mark point as invalid
        /// </summary>
        public void Invalidate() 
        {
            // Uses float.MaxValue rather than the -1000 of Invalid, so an invalidated point does
            // not equal MPoint.Invalid although both fail IsValid.
            x = float.MaxValue;
            y = float.MaxValue;
        }

        /// <summary> 
        /// Static invalid point: Invalid = -1000
        /// </summary>
        static MPoint() 
        {
            // Runs once before first use of the type; (-1000, -1000) lies outside both ranges.
            Invalid = new MPoint(-1000.0, -1000.0);
        }

    };
}
