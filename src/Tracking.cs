using UnityEngine;
using System;

/// <summary>
/// State of one AR marker tracker. The tracker sets track while its marker is in view.
/// </summary>
[Serializable]
public class Tracking : MonoBehaviour
{
	public bool track;

//--
	/// <summary>
	/// Sent by DorroTorUI when it leaves the AR view for 3D: the tracker is switched off.
	/// </summary>
	public virtual void DisableQCar ()
	{
		enabled = false;
	}
//--
	/// <summary>
	/// Sent by DorroTorUI when the AR view comes back: the tracker is switched on again.
	/// </summary>
	public virtual void EnableQCar ()
	{
		enabled = true;
	}
}
