using System;

/// <summary>
/// Submode of the Explore menu.
/// </summary>
public enum DorrotorExploreMode
{
	None,
	Doors,
	Airflow,
	Xray
}
