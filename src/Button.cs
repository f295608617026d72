using System;

/// <summary>
/// Atlas cells, in the order of the cases of DorroTorUI.GetCoords(string), so GetCoords(int)
/// gives the rect of the cell with that index.
/// </summary>
public enum Button
{
	ButtonGrey,
	ButtonWhite,
	DorroTor,
	Xray,
	Trim,
	Wheels,
	Calipers,
	Paint,
	Doors,
	Airflow,
	Info,
	TC,
	Locator,
	Register,
	Com,
	Node,
	Logo,
	Colour,
	Wheel1,
	Wheel2,
	Wheel3,
	Hotspot,
	Panel,
	FlowSelect,
	Minus,
	Plus,
	Camera,
	Configure,
	Close,
	Disk,
	Facebook,
	Twitter,
	Black,
	White,
	Silver,
	Stealth,
	Diamond,
	Camo,
	CarbonIcon,
	Carbon,
	NoCarbon,
	InteriorBrown,
	InteriorWhite,
	InteriorRed,
	InteriorBlack
}
