// Stand-in for the in-game board (PPlayManager), which this code does not include: it only counts resets.
using UnityEngine;

public class PPlayManager : MonoBehaviour
{
	public int resetCount;

	public void Reset()
	{
		resetCount++;
		Debug.Log("board: reset");
	}
}
