using UnityEngine;
public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	void Awake()
	{
		instance = this;
	}

	// Brings the player's bike back into play at UIManager's respawn point.
	public void GenrateNewBike()
	{
		BikeController.instance.gameObject.SetActive(true);
		BikeController.instance.transform.localPosition = UIManager.instance.newBikePos;
	}
}
