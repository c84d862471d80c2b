/*
 * Holiday kinds, with None for no holiday and Christmas as the only holiday.
 */
namespace ZENLALIA 
{
	public enum HolidayType
	{
		None,
		Christmas
	}
}
