/*
 * Passes the text to SpeechOutput.Say to be spoken.
 */
using UnityEngine;

public class kTextToSpeech : MonoBehaviour
{
	public void GetSpeechByType(string text, string type)
	{
		SpeechOutput.Say(text);
	}
}
