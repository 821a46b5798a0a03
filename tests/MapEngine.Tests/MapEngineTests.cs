using System;
using System.Collections.Generic;
using System.IO;
using MapEngine;
using Xunit;

namespace MapEngine.Tests
{
    public class MapsContainerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "MapEngineTests" + Guid.NewGuid().ToString("N"));

        public MapsContainerTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string MakeMap(string name, string product)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, "product=" + product + "\r\nBBOX=5,45,15,55\r\nCOPYRIGHT=(c) Test\r\nIMG_DATE=01/02/2010\r\n");
            return path;
        }

        [Fact]
        public void MapFromDescriptionSwitchesAndSurvivesSaveAndLoad()
        {
            MapsContainer maps = new MapsContainer();
            MapInfo europe = maps.AddMap(new MapInfo(MakeMap("Europe.imi", "EU"), true));
            MapInfo alps = maps.AddMap(new MapInfo(MakeMap("Alps.imi", "AL"), false));
            Assert.Equal(MapType.Detailed, europe.map_type);
            Assert.Equal("EU", europe.Product);
            Assert.Equal("(c) Test", europe.copyright);
            Assert.Equal(-45.0, europe.map_bbox.y1);

            // A detailed map of another product switches the first one off.
            Assert.True(maps.ChangeMapState(alps, true));
            Assert.True(alps.active);
            Assert.False(europe.active);

            string file = Path.Combine(folder, "maps.xml");
            Assert.True(maps.Save(file));
            MapsContainer loaded = new MapsContainer();
            Assert.True(loaded.Load(file, "Basemap"));
            Assert.True(loaded.FindByPath(alps.map_path).active);
            Assert.False(loaded.FindByPath(europe.map_path).active);
            Assert.Equal("AL", loaded.FindByPath(alps.map_path).Product);
            Assert.Equal(-55.0, loaded.FindByPath(alps.map_path).map_bbox.y0);
        }
    }

    public class MeasureSystemTests
    {
        static MeasureSystemTests()
        {
            MeasureSystem.ArrMeasureUnit = new MeasureUnit[]
            {
                new MeasureUnit("m", "km", "km/h", "m2", "km2"),
                new MeasureUnit("ft", "mi", "mph", "ft2", "mi2"),
                new MeasureUnit("m", "nm", "kn", "m2", "nm2"),
                new MeasureUnit("ft", "nm", "kn", "ft2", "nm2"),
            };
        }

        [Fact]
        public void DistanceAndSpeedFollowTheUnits()
        {
            MeasureSystem.CurrentMeasureSystem = MeasureEnum.METRIC;
            Assert.Equal(500.ToString() + " m", MeasureSystem.GetDistanceString(500));
            Assert.Equal(2.5.ToString() + " km", MeasureSystem.GetDistanceString(2500));
            Assert.Equal(100.ToString() + " km/h", MeasureSystem.GetSpeedString(100, true));

            MeasureSystem.CurrentMeasureSystem = MeasureEnum.US;
            Assert.Equal(328.ToString() + " ft", MeasureSystem.GetDistanceString(100));
            Assert.Equal(1.0.ToString() + " mi", MeasureSystem.GetDistanceString(1609.3));
            Assert.Equal(62.ToString() + " mph", MeasureSystem.GetSpeedString(100, true));
        }
    }

    public class CoordinateTests
    {
        [Theory]
        [InlineData(GeographicCoordinatesFormat.DegMinSec)]
        [InlineData(GeographicCoordinatesFormat.DegMin)]
        [InlineData(GeographicCoordinatesFormat.Deg)]
        public void GeographicTextReadsBack(GeographicCoordinatesFormat format)
        {
            GeographicCoordinateTransform ct = new GeographicCoordinateTransform();
            ct.format = format;
            string text = ct.GetCoordinatesString(-122.41942, 37.77493);
            double x = 0, y = 0;
            Assert.Equal(CoordinatesError.OK, ct.ParseCoordinates(text, ref x, ref y));
            Assert.Equal(-122.41942, x, 4);
            Assert.Equal(37.77493, y, 4);
        }

        [Fact]
        public void GeographicRejectsOutOfRangeLatitude()
        {
            GeographicCoordinateTransform ct = new GeographicCoordinateTransform();
            double x = 0, y = 0;
            Assert.Equal(CoordinatesError.LatitudeError, ct.ParseCoordinates("15.5", "91", ref x, ref y));
        }

        [Fact]
        public void UtmTextReadsBack()
        {
            UTMCoordinateTransform ct = new UTMCoordinateTransform();
            // 15E 50N: the map gives latitudes negated.
            List<string> info = ct.GetCoordinatesInfo(15.0, -50.0);
            Assert.Equal(new[] { "500000E", "5538631N", "33U" }, info.ToArray());
            double x = 0, y = 0;
            Assert.Equal(CoordinatesError.OK, ct.ParseCoordinates(ct.GetCoordinatesString(15.0, -50.0), ref x, ref y));
            Assert.Equal(15.0, x, 4);
            Assert.Equal(-50.0, y, 4);
            Assert.Equal(CoordinatesError.UTMZoneError, ct.ParseCoordinates("99Z 500000E 5538631N", ref x, ref y));
        }
    }

    public class CalculationsTests
    {
        [Fact]
        public void IntervalLengthParisToLondon()
        {
            double length = Calculations.GetIntervalLength(2.3522, 48.8566, -0.1276, 51.5072);
            Assert.InRange(length, 343000.0, 344000.0);
        }
    }
}
