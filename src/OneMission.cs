/// <summary>
/// One entry of Config.AllMissions. star2 and star3 are the goals for two and three stars; the
/// star texts build LoadingMissionGui's goal lines (starmsg starsigne star starunite).
/// </summary>
public class OneMission
{
	public int Id;
	public int Type;

	public float opt1;
	public float opt2;

	public float star2;
	public float star3;

	public string starmsg;
	public string starsigne2;
	public string starsigne3;
	public string starunite;

	// Shows the second button (rockets, magnet...) during the mission.
	public bool HasSB;
}
