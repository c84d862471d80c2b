/*
 * Number classification with explicit values INT 1, DECIMAL 2 and NOT_A_NUMBER 3, so no member is
 * 0.
 */
namespace ValleRia.Utils.String
{
	public enum NumberType
	{
		INT = 1,
		DECIMAL = 2,
		NOT_A_NUMBER = 3
	}
}
