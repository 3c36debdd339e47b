/// <summary>
/// No-escape mission with rockets: like NoescapeMain, 3 to crash. Write names the count
/// "vehicles destroyed" instead of "gangsters crashed" when single is set.
/// </summary>
public class NoEscapeRocket : NoescapeMain
{
	public static bool single = false;
}
