using System;

/// <summary>
/// Category open in the Discover menu.
/// </summary>
public enum DorrotorDiscoverMode
{
	None,
	Paint,
	Calipers,
	Wheels,
	Trim,
	Doors,
	Airflow,
	Xray
}
