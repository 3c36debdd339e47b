using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Reset();
		Scenes.Start("Menu");
		Host.Steps(3);
	}
}
