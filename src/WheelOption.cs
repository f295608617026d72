using System;
using UnityEngine;

[Serializable]
public class WheelOption
{
	public string name;
	public GameObject wheelsFront;
	public GameObject wheelsBack;
	public GameObject wheelsHubFront;
	public GameObject wheelsHubBack;
	public Texture2D wheelsAO;
	/// <summary>
	/// A negative ID, -1 by default, means the wheel has no such material slot.
	/// </summary>
	public int wheelsFrontHubID = -1;
	public int wheelsFrontAID = -1;
	public int wheelsFrontBID = -1;
	public int wheelsBackHubID = -1;
	public int wheelsBackAID = -1;
	public int wheelsBackBID = -1;
	public int wheelCoordID;
	public string title;
}
