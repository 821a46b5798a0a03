/*
 * Map kinds numbered implicitly in declaration order from Base at zero.
 */
namespace MapEngine
{
	public enum MapType
	{
		Base,
		Detailed,
		POI,
        LightLayer,
		Raster,
        InternetData,
		Unknown,
		Total = 6,
 	}
}
