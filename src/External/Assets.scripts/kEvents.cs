using System;
using UnityEngine;

[Serializable]
public class TemplateEvent
{
	public GameObject target;
	public string function;
	public string[] parameters = new string[0];

	// Sends the function to the target with the given parameters, or else with its own.
	public void StartEvent(object[] _params)
	{
		// Only a null _params falls back to the stored strings; an empty array is sent as it is.
		k.events.SendMsg(target, function, _params != null ? _params : parameters);
	}
}

public class kEvents : MonoBehaviour
{
	public void SendMsg(GameObject target, string function, object[] _params)
	{
		// This uses Unity's default of requiring a receiver, so a target without the method logs
		// an error.
		target.SendMessage(function, _params);
	}

	// Sends the message to every object of the scene.
	public void Broadcast(string message, object[] _params)
	{
		// FindObjectsOfType returns only active objects, so inactive ones miss the broadcast.
		foreach (GameObject gameObject in FindObjectsOfType(typeof(GameObject)))
			gameObject.SendMessage(message, _params, SendMessageOptions.DontRequireReceiver);
	}

	public void DoAnimationPlayerPlay(AnimationListItem item)
	{
		Broadcast("OnAnimationPlayerPlay", new object[] { item });
	}

	public void DoAnimationPlayerPause(AnimationListItem item)
	{
		Broadcast("OnAnimationPlayerPause", new object[] { item });
	}
}
