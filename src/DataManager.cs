using UnityEngine;
public class DataManager
{
	// Unlocks level buttons 1 to reachedLevelNumber; a button's lock is its second child.
	public static void OnStart(int reachedLevelNumber)
	{
		GameObject[] levels = UIManager.instance.Levels;
		for (int i = 0; i < reachedLevelNumber && i < levels.Length; i++)
		{
			levels[i].transform.GetChild(1).gameObject.SetActive(false);
		}
	}

	// A level passed with stars opens the one after it ("Level7" gives 8); returns the level reached.
	public static int OnLevelComplete(int reachedLevelNumber, string levelName, int stars)
	{
		int nextLevel = int.Parse(levelName.Substring(5)) + 1;
		if (stars > 0 && nextLevel > reachedLevelNumber)
		{
			reachedLevelNumber = nextLevel;
			OnStart(reachedLevelNumber);
		}
		return reachedLevelNumber;
	}
}
