using UnityEngine;
public class LevelEditor : MonoBehaviour
{
	// The level button's star sprites, shown for the stars earned.
	public GameObject[] stars;
}
