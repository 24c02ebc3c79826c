/*
 * Exposes the queued draw mode and screenshot flags through plain getters.
 */
using UnityEngine;

public class kDrawTool : MonoBehaviour
{
	public bool queuedDrawMode;
	public bool takingScreenshot;

	public bool GetQueuedDrawMode()
	{
		return queuedDrawMode;
	}

	public bool IsTakingScreenshot()
	{
		return takingScreenshot;
	}
}
