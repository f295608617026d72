using System;

/// <summary>
/// Top level of the radial menu.
/// </summary>
public enum DorrotorMenuMode
{
	Discover,
	Explore
}
