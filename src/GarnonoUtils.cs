using UnityEngine;

public static class GarnonoUtils
{
	/// <summary>
	/// Index in Config.AllMissions of the mission with this Id, or -1 if there is none.
	/// </summary>
	public static int MissionGetPosFromId(int id)
	{
		for(int i = 0; i < Config.AllMissions.Count; i++)
		{
			if(Config.AllMissions[i].Id == id)
			{
				return i;
			}
		}
		return -1;
	}

	public static float DistanceFast(Vector3 a, Vector3 b)
	{
		return Vector3.Distance(a, b);
	}

	/// <summary>
	/// Picks the low, medium or high value for Config.Quality -1, 0 or 1; any other value gives the
	/// high one.
	/// </summary>
	public static float QualityToV3(Vector3 v)
	{
		if(Config.Quality == -1)
		{
			return v.x;
		}
		if(Config.Quality == 0)
		{
			return v.y;
		}
		return v.z;
	}

	/// <summary>
	/// Wraps an angle in degrees to -180..180, e.g. 350 gives -10.
	/// </summary>
	public static float Angle180(float a)
	{
		a = a % 360f;
		if(a > 180f)
		{
			a -= 360f;
		}
		else if(a < -180f)
		{
			a += 360f;
		}
		return a;
	}

	/// <summary>
	/// A random index from 0 to n-1.
	/// </summary>
	public static int nbRandom(int n)
	{
		return Random.Range(0, n);
	}

	public static void Log(string msg)
	{
		Debug.Log(msg);
	}

	/// <summary>
	/// 1st, 2nd, 3rd, 4th... with 11th, 12th and 13th (and 111th...) taking "th".
	/// </summary>
	public static string NbToPos(int n)
	{
		int lastTwo = n % 100;
		if(lastTwo >= 11 && lastTwo <= 13)
		{
			return n + "th";
		}

		switch(n % 10)
		{
		case 1:
			return n + "st";
		case 2:
			return n + "nd";
		case 3:
			return n + "rd";
		default:
			return n + "th";
		}
	}
}
