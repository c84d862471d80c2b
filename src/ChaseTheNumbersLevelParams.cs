/// <summary>
/// One ChaseTheNumbers level: a gridRows x gridColumns grid, stored row after row, whose cells hold
/// the numbers 1 .. totalNumbers (0 for an empty cell).
/// </summary>
public class ChaseTheNumbersLevelParams : LevelParams
{
	public int gridRows;
	public int gridColumns;
	public int[] numbers;
	public int totalNumbers;

	public ChaseTheNumbersLevelParams()
	{
	}
}
