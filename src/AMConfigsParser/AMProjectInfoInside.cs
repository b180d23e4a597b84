/*
 * Shared static project settings: languages, resolutions, banner method, string banner
 * coordinates, orientation, and a _loaded flag starting false.
 */
namespace AMConfigsParser {
	internal static class AMProjectInfoInside{
		public static string[] availableLanguages;
		public static string[] resolutions;
		public static string bannerMethod;
		// Структура, содержащая координаты баннера
		public struct banPos {
			public string x;
			public string y;
		}
		public static banPos bannerPosition;
		public static string orientation;
		public static bool _loaded = false;
	}
}
