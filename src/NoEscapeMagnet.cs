/// <summary>
/// No-escape mission with the magnet: like NoescapeMain, but 2 to crash.
/// </summary>
public class NoEscapeMagnet : NoescapeMain
{
	protected override int nbToCrash
	{
		get { return 2; }
	}
}
