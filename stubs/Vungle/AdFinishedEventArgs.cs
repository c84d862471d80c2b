// Stand-in for the Vungle ads SDK: how an advert ended (here always unwatched).
public class AdFinishedEventArgs
{
	public bool IsCompletedView { get; set; }
	public double TimeWatched { get; set; }
	public double TotalDuration { get; set; }
}
