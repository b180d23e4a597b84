/*
 * Two JSON categories: ProjectInfo is 0, BuildParams is 1.
 */
namespace AMConfigsParser {
	public enum TypeJson{
			ProjectInfo,
			BuildParams
	}
}
