// Stand-in for NGUI's UIButton and EventDelegate: a button's click list of (target behaviour, method name); no input handling.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public string normalSprite = string.Empty;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>
	/// An NGUI click on iObject: runs the click list of every enabled UIButton on it.
	/// False when the object is not active or has no enabled UIButton.
	/// </summary>
	public static bool Click(GameObject iObject)
	{
		if (iObject == null || !iObject.activeInHierarchy)
		{
			return false;
		}
		bool lClicked = false;
		foreach (UIButton lButton in iObject.GetComponents<UIButton>())
		{
			if (!lButton.enabled)
			{
				continue;
			}
			lClicked = true;
			foreach (EventDelegate lDelegate in new List<EventDelegate>(lButton.onClick))
			{
				lDelegate.Execute();
			}
		}
		return lClicked;
	}
}

public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour iTarget, string iMethodName)
	{
		target = iTarget;
		methodName = iMethodName;
	}

	/// <summary>
	/// Calls the target's public parameterless method by name; false when there is none.
	/// </summary>
	public bool Execute()
	{
		if (target == null)
		{
			return false;
		}
		MethodInfo lMethod = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
		if (lMethod == null)
		{
			return false;
		}
		lMethod.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		return true;
	}
}
