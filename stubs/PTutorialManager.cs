// Stand-in for the tutorial overlays (PTutorialManager): it keeps the last step asked for and draws nothing.
using UnityEngine;

public class PTutorialManager : MonoBehaviour
{
	public string lastShown;

	public void Show(int step, string name)
	{
		lastShown = name + " " + step;
	}
}
