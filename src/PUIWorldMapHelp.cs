/*
 * Destroys the help object once its tween calls OnTweenEndAnimation.
 */
using UnityEngine;

public class PUIWorldMapHelp : PUIBase
{
	public void OnTweenEndAnimation()
	{
		Destroy( gameObject );
	}
}
