/*
 * Holds the catalogue of map projections and datums a user can combine into a coordinate system.
 * The parameterless constructor fills five projections and four datums. Each projection has named
 * numeric parameters with default values, and each datum carries a WKT DATUM clause. The copy
 * constructors deep-copy this catalogue down to every Parameter, so a working copy can be edited
 * without touching its source. Parameter checks typed text against its type with ValueIsValid and
 * renders its name and value for display, while the raw name and value are what the dialog writes
 * out as WKT.
 */
using System;
using System.Collections.Generic;
using MapEngine;
using MapSend.Properties;

namespace MapSend
{
    /// <summary>
    /// Manage for Coordinates System
    /// </summary>
    public class CSManager
    {
        /// <summary>
        /// Constructor for CSManager
        /// </summary>
        /// <param name="other">Other manager</param>
        public CSManager(CSManager other)
        {
            // Deep copy: each projection and datum is rebuilt through its own copy constructor.
            // Changing a parameter value in this manager therefore leaves the Parameter objects of
            // other unchanged.
            projections = new List<Projection>();
            datums = new List<CSManager.Datum>();
            foreach(Projection proj in other.projections)
            {
                projections.Add(new Projection(proj));
            }

            foreach (Datum datum in other.datums)
            {
                datums.Add(new Datum(datum));
            }
        }

        /// <summary>
        /// Constructor for CSManager
        /// </summary>
        public CSManager()
        {
            // The order of projections added here is the order offered to the user. Within each
            // projection, the order of parameters is the order of grid rows and of PARAMETER
            // clauses in the generated WKT.
            projections = new List<Projection>();
            
            // The first argument is the name written into the WKT PROJECTION clause; the second is
            // the localised text shown in the list. Each parameter name is also the WKT PARAMETER
            // name, and it gets a localised label only if it matches a case in
            // Parameter.NameForDisplay.
            Projection proj = new Projection("Transverse_Mercator",
                    Resources.StringProjectionTransverseMercator);
            proj.parameters.Add(new Projection.Parameter(
                "latitude_of_origin", 80.0, ParameterType.Latitude));
            proj.parameters.Add(new Projection.Parameter(
                "central_meridian", 0.0, ParameterType.Longitude));
            proj.parameters.Add(new Projection.Parameter(
                "scale_factor", 1.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "false_easting", 0.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "false_northing", 0.0, ParameterType.Double));
            projections.Add(proj);

            proj = new Projection("Lambert_Conformal_Conic_1SP",
                Resources.StringProjectionLambert1SP);
            proj.parameters.Add(new Projection.Parameter(
                "latitude_of_origin", 80.0, ParameterType.Latitude));
            proj.parameters.Add(new Projection.Parameter(
                "central_meridian", 0.0, ParameterType.Longitude));
            proj.parameters.Add(new Projection.Parameter(
                "scale_factor", 1.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "false_easting", 0.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "false_northing", 0.0, ParameterType.Double));
            projections.Add(proj);

            proj = new Projection("Lambert_Conformal_Conic_2SP",
                Resources.StringProjectionLambert2SP);
            proj.parameters.Add(new Projection.Parameter(
                "latitude_of_origin", 80.0, ParameterType.Latitude));
            proj.parameters.Add(new Projection.Parameter(
                "central_meridian", 0.0, ParameterType.Longitude));
            // Standard parallels are typed Double, so ValueIsValid parses them as plain numbers
            // with no degree range check, unlike latitude_of_origin.
            proj.parameters.Add(new Projection.Parameter(
                "standard_parallel_1", 50.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "standard_parallel_2", 40.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "false_easting", 0.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "false_northing", 0.0, ParameterType.Double));
            projections.Add(proj);
            
            proj = new Projection("Oblique_Stereographic",
                Resources.StringProjectionObliqueStereographic);
            proj.parameters.Add(new Projection.Parameter(
                "latitude_of_origin", 80.0, ParameterType.Latitude));
            proj.parameters.Add(new Projection.Parameter(
                "central_meridian", 0.0, ParameterType.Longitude));
            proj.parameters.Add(new Projection.Parameter(
                "scale_factor", 1.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "false_easting", 0.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "false_northing", 0.0, ParameterType.Double));
            projections.Add(proj);
            
            proj = new Projection("Oblique_Mercator",
                Resources.StringProjectionObliqueMercator);
            // This projection names its centre with latitude_of_center and longitude_of_center
            // rather than latitude_of_origin and central_meridian. Its azimuth and
            // rectified_grid_angle are plain Double values with no range check.
            proj.parameters.Add(new Projection.Parameter(
                "latitude_of_center", 80.0, ParameterType.Latitude));
            proj.parameters.Add(new Projection.Parameter(
                "longitude_of_center", 0.0, ParameterType.Longitude));
            proj.parameters.Add(new Projection.Parameter(
                "azimuth", 90.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "rectified_grid_angle", 90.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "scale_factor", 1.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "false_easting", 0.0, ParameterType.Double));
            proj.parameters.Add(new Projection.Parameter(
                "false_northing", 0.0, ParameterType.Double));
            projections.Add(proj);
            
            // Each datum keeps a short name, which goes into the generated coordinate system
            // title, and a complete WKT DATUM clause that is pasted unchanged inside a GEOGCS.
            datums = new List<Datum>();
            datums.Add(new Datum("WGS84",
                "DATUM[\"WGS 84\",SPHEROID[\"WGS 84\",6378137,298.257223563]," +
                    "TOWGS84[0,0,0,0,0,0,0]]"));
            datums.Add(new Datum("NAD83",
                "DATUM[\"NAD83\",SPHEROID[\"GRS 1980\",6378137,298.257222101]," +
                    "TOWGS84[0,0,0,0,0,0,0]]"));
            datums.Add(new Datum("NAD27",
                "DATUM[\"NAD27-NADCON\",SPHEROID[\"Clarke 1866\",6378206.4,294.9786982]," +
                    "TOWGS84[-8,160,176,0,0,0,0]]"));
            // Uses the same spheroid and TOWGS84 values as NAD27 and differs only in its DATUM
            // name. The underscore in this key is replaced by a space only in
            // Datum.NameForDisplay.
            datums.Add(new Datum("NAD27_CONUS",
                "DATUM[\"NAD27\",SPHEROID[\"Clarke 1866\",6378206.4,294.9786982]," +
                    "TOWGS84[-8,160,176,0,0,0,0]]"));
        }

        /// <summary>
        /// Parameter type
        /// </summary>
        public enum ParameterType : int
        {
            /// <summary>
            /// Double parameter
            /// </summary>
            Double,
            /// <summary>
            /// Longitude parameter
            /// </summary>
            Longitude,
            /// <summary>
            /// Latitude parameter
            /// </summary>
            Latitude
        }

        /// <summary>
        /// Projections of Coordinate Systems
        /// </summary>
        public List<Projection> projections;
        /// <summary>
        /// Datum of Coordinate Systems
        /// </summary>
        public List<Datum> datums;

        /// <summary>
        /// A projection of Coordinate Systems
        /// </summary>
        public class Projection
        {
            /// <summary>
            /// Projection name
            /// </summary>
            public string name;
            /// <summary>
            /// Projection name for display to user
            /// </summary>
            public string nameForDisplay;
            /// <summary>
            /// Projection parameters
            /// </summary>
            public List<Parameter> parameters;

            /// <summary>
            /// Constructor for Projection
            /// </summary>
            /// <param name="name">Projection name</param>
            /// <param name="nameForDisplay">Projection name for display to user</param>
            public Projection(string name, string nameForDisplay)
            {
                this.name = name;
                this.nameForDisplay = nameForDisplay;
                // The list starts empty; the CSManager constructor appends the parameters
                // afterwards.
                parameters = new List<Parameter>();
            }

            /// <summary>
            /// Constructor for Projection
            /// </summary>
            /// <param name="other">Other projection</param>
            public Projection(Projection other)
            {
                // The strings are shared, which is harmless since strings are immutable. The
                // parameter list, however, is rebuilt from new Parameter objects so that edits on
                // the copy stay local.
                name = other.name;
                nameForDisplay = other.nameForDisplay;
                parameters = new List<Parameter>();
                foreach (Parameter param in other.parameters)
                {
                    parameters.Add(new Parameter(param));
                }
            }

            /// <summary>
            /// One Parameter for Projection
            /// </summary>
            public class Parameter
            {
                /// <summary>
                /// Constructor for Parameter
                /// </summary>
                /// <param name="name">Parameter's name</param>
                /// <param name="value">Parameter's value</param>
                /// <param name="type">Parameter's type</param>
                public Parameter(string name, double value, ParameterType type)
                {
                    this.name = name;
                    this.value = value;
                    this.type = type;
                }

                /// <summary>
                /// Constructor for Parameter
                /// </summary>
                /// <param name="other">Other parameter</param>
                public Parameter(Parameter other)
                {
                    // Every field is a string, a double or an enum, so the new Parameter shares
                    // nothing that a later edit could change.
                    name = other.name;
                    value = other.value;
                    type = other.type;
                }

                /// <summary>
                /// Verificate value
                /// </summary>
                /// <param name="value">Value</param>
                /// <returns>True if value is real</returns>
                public bool ValueIsValid(string value)
                {
                    // Any exception falls to the catch below and yields false instead of
                    // propagating. This covers a null value reaching value.Length and Double.Parse
                    // failing on malformed text.
                    try
                    {
                        // Empty text is rejected before any parser runs.
                        if (value.Length == 0)
                        {
                            return false;
                        }
                        double val = 0;
                        // The parsed number is only checked here, never stored; CellEndEdit parses
                        // the text again to assign it.
                        switch (type)
                        {
                            case ParameterType.Double:
                                // Double.Parse follows the current culture, so the decimal
                                // separator it expects depends on the user's settings. Malformed
                                // text throws and returns false through the catch.
                                val = Double.Parse(value);
                                // Only scale_factor has a sign rule: 0 or -2 is rejected, while
                                // 0.9996 is accepted. Every other Double parameter accepts any
                                // parsable number.
                                if (name == "scale_factor" && val <= 0)
                                {
                                    return false;
                                }
                                break;
                            case ParameterType.Longitude:
                                // The coordinate parser reports failure through its return code
                                // rather than by throwing. On success it writes the degrees into
                                // val through ref.
                                if (CoordinatesConvertor.ParseLongitude(value, ref val) !=
                                    CoordinatesError.OK)
                                {
                                    return false;
                                }
                                // The range is inclusive: -180 and 180 pass, 180.5 fails.
                                if (val < -180 || val > 180)
                                {
                                    return false;
                                }
                                break;
                            case ParameterType.Latitude:
                                 if (CoordinatesConvertor.ParseLatitude(value, ref val) !=
                                    CoordinatesError.OK)
                                {
                                    return false;
                                }
                                // Latitudes must lie in -90 to 90 inclusive, so 90 passes and
                                // 90.01 fails.
                                if (val < -90 || val > 90)
                                {
                                    return false;
                                }
                                break;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                    // Reached once the text has parsed and passed its type's checks; the switch
                    // has no default, so a type outside the three cases also ends here.
                    return true;
                }

                /// <summary>
                /// Value for display
                /// </summary>
                public string ValueForDisplay
                {
                    get
                    {
                        // Double parameters use plain ToString in the current culture, so 0.9996
                        // shows with the user's decimal separator and no fixed precision.
                        if (type == ParameterType.Double)
                        {
                            return this.value.ToString();
                        }
                        // For angles, the magnitude is formatted and the sign becomes a hemisphere
                        // letter instead of a minus.
                        int sign = 1;
                        if (value < 0)
                        {
                            sign = -1;
                        }
                        // Example: latitude -12.5 gives sign -1, so result is "12.5000" and the
                        // property returns "12.5000S". Longitude 30.25 gives "30.2500E".
                        string result = String.Format("{0:f4}", value * sign);
                        if (type == ParameterType.Longitude)
                        {
                            if (sign == -1 || value == 0)
                            {
                                return result + "W";
                            }
                            else
                            {
                                return result + "E";
                            }
                        }
                        else
                        {
                            // Latitude 0 and positive values get N; only negative values get S.
                            if (sign == -1)
                            {
                                return result + "S";
                            }
                            else
                            {
                                return result + "N";
                            }
                        }
                    }
                }

                /// <summary>
                /// Name for display
                /// </summary>
                public string NameForDisplay
                {
                    get
                    {
                        // Maps the raw WKT parameter names used by CSManager to localised labels;
                        // any unlisted name is shown unchanged.
                        switch (name)
                        {
                            case "latitude_of_origin":
                                return Resources.StringCSParameterLatitudeOfOrigin;
                            case "central_meridian":
                                return Resources.StringCSParameterCentralMeridian;
                            case "scale_factor":
                                return Resources.StringCSParameteScaleFactor;
                            case "false_easting":
                                return Resources.StringCSParameterFalseEasting;
                            case "false_northing":
                                return Resources.StringCSParameterFalseNorthing;
                            case "standard_parallel_1":
                                return Resources.StringCSParameterStandardParallel1;
                            case "standard_parallel_2":
                                return Resources.StringCSParameterStandardParallel2;
                            case "latitude_of_center":
                                return Resources.StringCSParameterLatitudeOfCenter;
                            case "longitude_of_center":
                                return Resources.StringCSParameterLongitudeOfCenter;
                            case "azimuth":
                                return Resources.StringCSParameterAzimuth;
                            case "rectified_grid_angle":
                                return Resources.StringCSParameterRectifiedGridAngle;
                            default:
                                return name;
                        }
                    }
                }
                
                /// <summary>
                /// Parameter type
                /// </summary>
                public ParameterType type;
                /// <summary>
                /// The parameter's name
                /// </summary>
                public string name;
                /// <summary>
                /// The parameter's value
                /// </summary>
                public double value;
            }
        }

        /// <summary>
        /// A datum of Coordinate Systems
        /// </summary>
        public class Datum
        {
            /// <summary>
            /// Datum's name
            /// </summary>
            public string name;
            /// <summary>
            /// String in WKT format which describes the datum
            /// </summary>
            public string wktString;

            /// <summary>
            /// Constructor for Datum
            /// </summary>
            /// <param name="name">Datum's name</param>
            /// <param name="wktString">String in WKT format which describes the datum</param>
            public Datum(string name, string wktString)
            {
                this.name = name;
                this.wktString = wktString;
            }

            /// <summary>
            /// Constructor for Datum
            /// </summary>
            /// <param name="other">Other datum</param>
            public Datum(Datum other)
            {
                // Both fields are strings, so the copy shares nothing mutable with other.
                name = other.name;
                wktString = other.wktString;
            }

            /// <summary>
            /// Name for display
            /// </summary>
            public string NameForDisplay
            {
                get
                {
                    // Only this one key is rewritten for display; every other datum shows its raw
                    // name, as used in the WKT title.
                    if (name == "NAD27_CONUS")
                    {
                        return "NAD27 CONUS";
                    }
                    return name;
                }
            }
        }
   }
}
