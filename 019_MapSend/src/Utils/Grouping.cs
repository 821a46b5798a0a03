/*
 * Sorts timestamps and distances into localized group labels and compares them. GetGroupNumber
 * maps a time to an index from 0 to 7 into timeGroups, and the time names and time comparison
 * share that index. The distance methods step through thresholds made from distanceValues times 1,
 * 100 and 10000, which gives 15 thresholds from 1 to 500000 units. The length and distance names
 * return null when the value is at or above the largest threshold.
 */
using System;

using MapEngine;

namespace MapSend.Utils
{
    class Grouping
    {

        /// <summary>
        /// These are multiplied by 1, 100 and 10000 to build the distance thresholds.
        /// </summary>
        static int[] distanceValues = new int[] { 1, 5, 10, 25, 50 };

        /// <summary>
        /// The array order must match GetGroupNumber: 0 is unknown, then very old, this year, this
        /// month, this week, yesterday, today, and 7 is the future.
        /// </summary>
        static string[] timeGroups = new[] {
      Properties.Resources.stringCommonUnknown,
      Properties.Resources.stringGroupingVeryOld,
      Properties.Resources.stringGroupingThisYear,
      Properties.Resources.stringGroupingThisMonth,
      Properties.Resources.stringGroupingThisWeek,
      Properties.Resources.stringGroupingYesterday,
      Properties.Resources.stringGroupingToday,
      Properties.Resources.stringGroupingInFuture
    };

        /// <summary>
        /// Returns the first date from DateTime.MinValue that falls on the culture's first day of
        /// the week. Counting days from it makes integer division by 7 line up with calendar weeks.
        /// It is recomputed on every call.
        /// </summary>
        static DateTime GetOriginDate()
        {
            var origin = DateTime.MinValue;

            while (true)
            {
                if (origin.DayOfWeek == System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek)
                {
                    return origin;
                }

                origin = origin.Add(TimeSpan.FromDays(1));
            }
        }

        /// <summary>
        /// The checks run from the most specific group down. A time from this week but last month
        /// gives 4, not 3. Because of the Date comparison, a later time today counts as today (6),
        /// not the future.
        /// </summary>
        static int GetGroupNumber(DateTime timeStamp)
        {
            if (timeStamp == DateTime.MinValue)
                return 0;

            var now = DateTime.Now;

            if (timeStamp.Date > now.Date)
            {
                return 7;
            };

            var originDate = GetOriginDate();

            var daysAgo = (int)Math.Floor((timeStamp - originDate).TotalDays);
            // These are whole days since the origin. For example, with weeks starting Monday and
            // today a Wednesday, a Monday time gives daysAgo/7 equal to today/7, so it returns 4.
            var today = (int)Math.Floor((now - originDate).TotalDays);

            if (daysAgo == today) return 6;
            if (daysAgo + 1 == today) return 5;
            if ((daysAgo) / 7 == today / 7) return 4;
            if (timeStamp.Year == now.Year && timeStamp.Month == now.Month) return 3;
            if (timeStamp.Year == now.Year) return 2;

            return 1;

        }
        public static string GetGroupName(DateTime timeStamp)
        {
            return timeGroups[GetGroupNumber(timeStamp)];
        }

        /// <summary>
        /// Groups 0 and 1 get found-specific wording, and the rest use the shared labels.
        /// </summary>
        public static string GetGroupNameForLastFound(DateTime timeStamp)
        {
            int groupNumber = GetGroupNumber(timeStamp);
            if (groupNumber == 0)
                return Properties.Resources.stringUDSGeocacheNotFound;
            if (groupNumber == 1)
                return Properties.Resources.stringUDSGeocacheFoundLongAgo;
            return timeGroups[groupNumber];
        }

        /// <summary>
        /// A higher number is more recent, so unknown sorts lowest and future times sort highest.
        /// </summary>
        public static int CompareGroups(DateTime time1, DateTime time2)
        {
            int timeNumber1 = GetGroupNumber(time1);
            int timeNumber2 = GetGroupNumber(time2);
            return timeNumber1.CompareTo(timeNumber2);
        }

        /// <summary>
        /// Each threshold is converted from current units to km before the comparison, and the
        /// first threshold above length is named. A length of 7 units gives "less than 10 units" in
        /// the resource's wording.
        /// </summary>
        public static string GetLengthGroupName(double length)
        {
            for (int i = 1; i <= 10000; i *= 100)
            {
                foreach (int per in distanceValues)
                {
                    double distance = MeasureSystem.CurrentToKmUnits(per * i);
                    if (length < distance)
                        return Properties.Resources.stringGroupingLess + " " + MeasureSystem.GetDistanceString(distance);
                }
            }
            return null;
        }

        public static string GetDistanceGroupName(double distance)
        {
            for (int i = 1; i <= 10000; i *= 100)
            {
                foreach (int per in distanceValues)
                {
                    double dist = MeasureSystem.CurrentToKmUnits(per * i);
                    if (distance < dist)
                        return MeasureSystem.GetDistanceString(dist) + " " + Properties.Resources.stringGroupingAway;
                }
            }
            return null;
        }

        /// <summary>
        /// Both values become current large units, and then each threshold is tried until either
        /// value falls below it. For d1=3 and d2=7, threshold 1 gives 3 and 7, and threshold 5
        /// gives 0 and 1, so the result is 1.CompareTo(0)=1. Two values below the same threshold
        /// compare as 0.
        /// </summary>
        public static int CompareGroups(double distance1, double distance2)
        {
            // we'll use meters as 'universal' measurement
            distance1 = MeasureSystem.MetersToCurrentLargeUnits(distance1);
            distance2 = MeasureSystem.MetersToCurrentLargeUnits(distance2);

            for (int i = 1; i <= 10000; i *= 100)
            {
                foreach (int per in distanceValues)
                {
                    int distNumber1 = (int)Math.Floor(distance1 / (per * i));
                    int distNumber2 = (int)Math.Floor(distance2 / (per * i));
                    if (distNumber1 == 0 || distNumber2 == 0)
                        return distNumber2.CompareTo(distNumber1);
                }
            }
            return 0;
        }

        /// <summary>
        /// UserDataType values not listed here get the unknown label.
        /// </summary>
        public static string GetGroupName(UserDataType dataType)
        {
            switch (dataType)
            {
                case UserDataType.Geocache:
                    return Properties.Resources.stringUDSGeocaches;
                case UserDataType.Waypoint:
                    return Properties.Resources.stringUDSWaypoints;
                case UserDataType.UserPOI:
                    return Properties.Resources.stringUDSUserPOIs;
                case UserDataType.Route:
                    return Properties.Resources.stringUDSRoutes;
                case UserDataType.Track:
                    return Properties.Resources.stringUDSTracks;
                case UserDataType.Media:
                    return Properties.Resources.stringUDSMultimedia;
            }
            return Properties.Resources.stringCommonUnknown;
        }
    }
}
