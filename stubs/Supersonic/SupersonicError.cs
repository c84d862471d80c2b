// Stand-in for the Supersonic ads SDK: an error code and its description.
public class SupersonicError
{
	internal const int NoAdsToShow = 509;

	private readonly int code;
	private readonly string description;

	public SupersonicError(int code, string description)
	{
		this.code = code;
		this.description = description;
	}

	public override string ToString()
	{
		return code + " : " + description;
	}
}
