// Stand-in for the Supersonic ads SDK: the placement a rewarded video was watched at (never handed out here, since no video plays).
public class SupersonicPlacement
{
}
