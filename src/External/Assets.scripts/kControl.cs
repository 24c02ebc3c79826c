/*
 * Records the requested full-screen state in kGlobals and does nothing else.
 */
using UnityEngine;

public class kControl : MonoBehaviour
{
	public void SetFullScreen(bool fullScreen)
	{
		kGlobals.fullScreen = fullScreen;
	}
}
