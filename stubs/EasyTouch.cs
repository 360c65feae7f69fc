// Stand-in for the EasyTouch plug-in: its static gesture events, raised by the host for a tap
// (pickObject is the tapped object) and a swipe (its direction).
using System;
using UnityEngine;

public class EasyTouch
{
	public enum SwipeType { None, Left, Right, Up, Down }

	public static event Action<Gesture> On_SimpleTap;
	public static event Action<Gesture> On_SwipeEnd;
	public static event Action<Gesture> On_PinchIn;

	internal static void Tap(GameObject picked)
	{
		if (On_SimpleTap != null) On_SimpleTap(new Gesture { pickObject = picked });
	}

	internal static void Swipe(SwipeType direction)
	{
		if (On_SwipeEnd != null) On_SwipeEnd(new Gesture { swipe = direction });
	}

	internal static void Clear()
	{
		On_SimpleTap = null;
		On_SwipeEnd = null;
		On_PinchIn = null;
	}
}

public class Gesture
{
	public GameObject pickObject;
	public EasyTouch.SwipeType swipe;
}
