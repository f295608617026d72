/*
 * Draws and handles a radial menu through Unity's immediate-mode GUI, so it runs inside OnGUI and
 * is re-evaluated on every GUI event. It reads animation times kept in fields: menu, deep-menu,
 * discover, explore and paint-switch times. From them it computes a corner menu button, sixteen
 * node rects and eight radial button rects. Discover mode then binds categories to those button
 * slots and draws either the category buttons or the open category's options: paint swatches,
 * caliper swatches, wheels or interior trims. Clicks change mode fields, car state and titles,
 * which the next pass reads. The corner menu button is drawn last, so it sits over everything
 * drawn before it.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using System;

public partial class DorroTorUI : MonoBehaviour
{
	/// <summary>
	/// OnGUI calls this between the title and the info menu, after setting GUI.color and
	/// GUI.enabled for hotspot-panel dimming. It relies on w and h having been set from Screen
	/// earlier in that same OnGUI call.
	/// </summary>
	public virtual void DorroTorMenu()
	{
		// The rect is rebuilt from scratch on each call, so the Discover shift below never builds
		// up across frames. Size and offsets come from the screen width only, which keeps the
		// button square. With w = 1000 and h = 600 the rect is at x 20, y 520 and is 60 by 60.
		dorrotorButtonRect = new Rect(w * 0.02f, h - w * 0.08f, w * 0.06f, w * 0.06f);
		
		// In Discover mode the button slides 10% of width right and 8% of width up as
		// dorrotorMenuTime goes from 0 to 1. With w = 1000 that is 100 px right and 80 px up.
		// Mathf.Lerp clamps t to 0..1, so the shift never overshoots.
		if (dorrotorMenuMode == DorrotorMenuMode.Discover)
		{
			dorrotorButtonRect.x = Mathf.Lerp(dorrotorButtonRect.x, dorrotorButtonRect.x + (w * 0.1f), dorrotorMenuTime);
			dorrotorButtonRect.y = Mathf.Lerp(dorrotorButtonRect.y, dorrotorButtonRect.y - (w * 0.08f), dorrotorMenuTime);
		}
		
		// Once the deep-menu time is above zero, GetRadialFromRect places every node and button
		// around the menu button, given a radius and an angle in degrees. Radii grow from 1 to
		// 0.75 and 1.05 times the button width for the two node rings and to 1.8 times for the
		// buttons. Angles sweep from 0 to one of eight values 45 degrees apart, from -180 to 135.
		if (dorrotorDeepMenuTime > 0) // Drawing the geometric nodes
		{
			timeA = dorrotorDeepMenuTime;
			// Each later ring starts later and is rescaled so it still reaches 1 when
			// dorrotorDeepMenuTime reaches 1. For example, timeB is (t - 0.125) * 1.143, which
			// maps 0.125..1 onto 0..1 because 1 / 0.875 is about 1.143.
			timeB = (dorrotorDeepMenuTime - 0.125f) * 1.143f;
			// Before its own start point each of these times is negative, and Mathf.Lerp clamps
			// that to 0, so that spoke stays folded at radius 1 and angle 0. At deep time 0.25,
			// for example, timeA is 0.25, timeB is about 0.14 and timeC through timeH are all at
			// or below 0.
			timeC = (dorrotorDeepMenuTime - 0.25f) * 1.333f;
			timeD = (dorrotorDeepMenuTime - 0.375f) * 1.6f;
			timeE = (dorrotorDeepMenuTime - 0.5f) * 2f;
			timeF = (dorrotorDeepMenuTime - 0.625f) * 2.667f;
			timeG = (dorrotorDeepMenuTime - 0.75f) * 4f;
			timeH = (dorrotorDeepMenuTime - 0.875f) * 8f;
			// nodes
			dorrotorNodeA = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 0.75f, timeA ), Mathf.Lerp(0, -180, timeA));
			// Nodes come in pairs on one spoke. The first of each pair sits on the 0.75-width ring
			// and the second on the 1.05-width ring, and both use the same time and angle. Pair
			// A/B uses timeA and -180 degrees, C/D uses timeB and -135, and so on through O/P with
			// timeH and 135.
			dorrotorNodeB = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.05f, timeA), Mathf.Lerp(0, -180, timeA));
			dorrotorNodeC = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 0.75f, timeB), Mathf.Lerp(0, -135, timeB));
			dorrotorNodeD = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.05f, timeB), Mathf.Lerp(0, -135, timeB));
			dorrotorNodeE = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 0.75f, timeC), Mathf.Lerp(0, -90, timeC));
			dorrotorNodeF = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.05f, timeC), Mathf.Lerp(0, -90, timeC));
			dorrotorNodeG = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 0.75f, timeD), Mathf.Lerp(0, -45, timeD));
			dorrotorNodeH = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.05f, timeD), Mathf.Lerp(0, -45, timeD));
			dorrotorNodeI = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 0.75f, timeE), Mathf.Lerp(0, 0, timeE));
			dorrotorNodeJ = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.05f, timeE), Mathf.Lerp(0, 0, timeE));
			dorrotorNodeK = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 0.75f, timeF), Mathf.Lerp(0, 45, timeF));
			dorrotorNodeL = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.05f, timeF), Mathf.Lerp(0, 45, timeF));
			dorrotorNodeM = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 0.75f, timeG), Mathf.Lerp(0, 90, timeG));
			dorrotorNodeN = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.05f, timeG), Mathf.Lerp(0, 90, timeG));
			dorrotorNodeO = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 0.75f, timeH), Mathf.Lerp(0, 135, timeH));
			dorrotorNodeP = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.05f, timeH), Mathf.Lerp(0, 135, timeH));
			// buttons
			dorrotorButtonA = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.8f, timeA ), Mathf.Lerp(0, -180, timeA));
			// Each button shares its spoke's time and angle with one node pair but sits further
			// out, at 1.8 widths. At full deep time, button B lies beyond nodes C and D at -135
			// degrees.
			dorrotorButtonB = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.8f, timeB), Mathf.Lerp(0, -135, timeB));
			dorrotorButtonC = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.8f, timeC), Mathf.Lerp(0, -90, timeC));
			dorrotorButtonD = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.8f, timeD), Mathf.Lerp(0, -45, timeD));
			dorrotorButtonE = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.8f, timeE), Mathf.Lerp(0, 0, timeE));
			dorrotorButtonF = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.8f, timeF), Mathf.Lerp(0, 45, timeF));
			dorrotorButtonG = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.8f, timeG), Mathf.Lerp(0, 90, timeG));
			dorrotorButtonH = GetRadialFromRect(dorrotorButtonRect, Mathf.Lerp(1, dorrotorButtonRect.width * 1.8f, timeH), Mathf.Lerp(0, 135, timeH));
		}
		else // Collapsing all buttons and nodes onto the menu button
		{
			// These fields persist between calls. With deep time at 0, every node and button rect
			// is set to the menu button rect, so the radial layout folds onto that button instead
			// of staying at last frame's positions.
			dorrotorNodeA = dorrotorButtonRect;
			dorrotorNodeB = dorrotorButtonRect;
			dorrotorNodeC = dorrotorButtonRect;
			dorrotorNodeD = dorrotorButtonRect;
			dorrotorNodeE = dorrotorButtonRect;
			dorrotorNodeF = dorrotorButtonRect;
			dorrotorNodeG = dorrotorButtonRect;
			dorrotorNodeH = dorrotorButtonRect;
			dorrotorNodeI = dorrotorButtonRect;
			dorrotorNodeJ = dorrotorButtonRect;
			dorrotorNodeK = dorrotorButtonRect;
			dorrotorNodeL = dorrotorButtonRect;
			dorrotorNodeM = dorrotorButtonRect;
			dorrotorNodeN = dorrotorButtonRect;
			dorrotorNodeO = dorrotorButtonRect;
			dorrotorNodeP = dorrotorButtonRect;
			
			dorrotorButtonA = dorrotorButtonRect;
			dorrotorButtonB = dorrotorButtonRect;
			dorrotorButtonC = dorrotorButtonRect;
			dorrotorButtonD = dorrotorButtonRect;
			dorrotorButtonE = dorrotorButtonRect;
			dorrotorButtonF = dorrotorButtonRect;
			dorrotorButtonG = dorrotorButtonRect;
			dorrotorButtonH = dorrotorButtonRect;
		}
		
		if (dorrotorMenuMode == DorrotorMenuMode.Explore)
		{
			// Explore reuses slot A for the x-ray rect. Every Explore submode in this chain sets
			// the node count to 3 and leaves nodeStart as it was.
			dorrotorXrayRect = dorrotorButtonA;
			
			if (dorrotorExploreMode == DorrotorExploreMode.None)
				nodeCount = 3;
			else if (dorrotorExploreMode == DorrotorExploreMode.Doors)
				nodeCount = 3;
			else if (dorrotorExploreMode == DorrotorExploreMode.Airflow)
				nodeCount = 3;
			else if (dorrotorExploreMode == DorrotorExploreMode.Xray)
				nodeCount = 3;
		}
		
		// This fixes which radial slot each Discover category uses: x-ray is A, paint B, wheels C,
		// calipers D, trim E, carbon F, doors G and airflow H. The drawing and the return
		// animations below read these rects, so changing a slot here moves both the icon and its
		// click area.
		if (dorrotorMenuMode == DorrotorMenuMode.Discover)
		{
			// The category rects are copied from the button slots on every call, so they follow
			// the radial unfolding frame by frame.
			dorrotorPaintRect = dorrotorButtonB;
			dorrotorWheelsRect = dorrotorButtonC;
			dorrotorCalipersRect = dorrotorButtonD;
			dorrotorXrayRect = dorrotorButtonA;
			dorrotorTrimRect = dorrotorButtonE;
			dorrotorCarbonRect = dorrotorButtonF;
			dorrotorDoorsRect = dorrotorButtonG;
			dorrotorAirflowRect = dorrotorButtonH;
			
			// nodeStart is 1 in each of the eight cases. nodeCount matches what the category draws
			// below: 8 category buttons when none is open, 7 paint swatches, 5 caliper swatches,
			// one per wheel option and 4 interior trims.
			if (dorrotorDiscoverMode == DorrotorDiscoverMode.None)
			{
				nodeStart = 1;
				nodeCount = 8;
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Paint)
			{
				nodeStart = 1;
				nodeCount = 7;
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Calipers)
			{
				nodeStart = 1;
				nodeCount = 5;
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Wheels)
			{
				nodeStart = 1;
				// The count follows the wheelOptions array, so it changes with the inspector data.
				// The Wheels page below has only six slots for those options.
				nodeCount = wheelOptions.Length;
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Trim)
			{
				nodeStart = 1;
				nodeCount = 4;
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Doors)
			{
				nodeStart = 1;
				nodeCount = 3;
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Airflow)
			{
				nodeStart = 1;
				nodeCount = 3;
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Xray)
			{
				nodeStart = 1;
				nodeCount = 3;
			}
		}
		
		// The 0.02 threshold keeps the Discover content hidden while dorrotorMenuTime is still
		// near 0 at the start of the opening animation.
		if (dorrotorMenuTime > 0.02f && dorrotorMenuMode == DorrotorMenuMode.Discover)
		{
			// tc is the orange used for selection rings. Rings that fade keep its RGB and only
			// lose alpha.
			Color tc = DorroTorColours.DorroTorOrange;

			if (dorrotorDiscoverMode == DorrotorDiscoverMode.None)
			{
				// SetActiveNodes and the base node drawing run first, so the category icons are
				// drawn over them. Each category is an icon drawn from buttonTextures plus a
				// GUI.Button with empty text and the empty invisible style over the same rect. The
				// texture is the visual, and the button is only the click area.
				SetActiveNodes();
				DorroTorBaseDeepBaseNodes();
				
				GUI.DrawTextureWithTexCoords(dorrotorPaintRect, buttonTextures, GetCoords("Paint"));
				if (GUI.Button(dorrotorPaintRect, "", invisible))
				{
					// Opening Paint starts an automatic page switch in the up direction. It also
					// moves the seven-colour window so it ends on the selected colour. With
					// discoverModePaintSelected = 9, the window starts at 3 and covers 3 to 9,
					// which puts the selection in slot G.
					dorrotorDiscoverMode = DorrotorDiscoverMode.Paint;
					dorrotorDeepPaintSwitchDirectionUp = true;
					dorrotorDeepPaintSwitchAuto = true;
					discoverModePaint = ClampRange(discoverModePaintSelected - 6, 0, DorroTorColours.count - 1);
					SetDisplayTitle("PAINT");
					xrayModeOn = false;
					airflowModeOn = false;
					buttonSound.Play();
				}
				
				GUI.DrawTextureWithTexCoords(dorrotorCalipersRect, buttonTextures, GetCoords("Calipers"));
				if (GUI.Button(dorrotorCalipersRect, "", invisible))
				{
					// Calipers also starts an up-direction switch, but it does not move
					// discoverModeCaliper, so the caliper window stays where it was last left.
					dorrotorDiscoverMode = DorrotorDiscoverMode.Calipers;
					dorrotorDeepPaintSwitchDirectionUp = true;
					dorrotorDeepPaintSwitchAuto = true;
					SetDisplayTitle("CALIPERS");
					xrayModeOn = false;
					airflowModeOn = false;
					buttonSound.Play();
				}
				
				GUI.DrawTextureWithTexCoords(dorrotorWheelsRect, buttonTextures, GetCoords("Wheels"));
				if (GUI.Button(dorrotorWheelsRect, "", invisible))
				{
					// Wheels, like Paint and Calipers, turns x-ray and airflow off as it opens.
					dorrotorDiscoverMode = DorrotorDiscoverMode.Wheels;
					SetDisplayTitle("WHEELS");
					xrayModeOn = false;
					airflowModeOn = false;
					buttonSound.Play();
				}
				
				GUI.DrawTextureWithTexCoords(dorrotorTrimRect, buttonTextures, GetCoords("Trim"));
				if (GUI.Button(dorrotorTrimRect, "", invisible))
				{
					// Unlike Paint, Calipers and Wheels, Trim leaves xrayModeOn and airflowModeOn
					// as they are.
					dorrotorDiscoverMode = DorrotorDiscoverMode.Trim;
					SetDisplayTitle("INTERIOR");
					buttonSound.Play();
				}

				// Both ends of LerpRect are the same rect, so the carbon button keeps its
				// position. Only its colours change with dorrotorMenuExploreCarbonTime: grey fades
				// out, white fades in, and the icon goes from white to black as the time goes from
				// 0 to 1.
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorCarbonRect, dorrotorCarbonRect, dorrotorMenuExploreCarbonTime), buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), (1 - dorrotorMenuExploreCarbonTime)), true);
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorCarbonRect, dorrotorCarbonRect, dorrotorMenuExploreCarbonTime), buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuExploreCarbonTime), true);	
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorCarbonRect, dorrotorCarbonRect, dorrotorMenuExploreCarbonTime), buttonTextures, GetCoords("CarbonIcon"), Color.Lerp(new Color(1, 1, 1, 1), new Color(0, 0, 0, 1), dorrotorMenuExploreCarbonTime));

				if (GUI.Button(LerpRect(dorrotorCarbonRect, dorrotorCarbonRect, dorrotorMenuExploreCarbonTime), "", invisible))
				{
					// UpdateCarbonMode(true) is the carbon toggle. Start calls the same method
					// with false.
					UpdateCarbonMode (true);
					buttonSound.Play();
				}
				
				// X-ray, doors and airflow use the same three-layer button as carbon: grey face,
				// white face and icon. Each one uses its own explore time.
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorXrayRect, dorrotorXrayRect, dorrotorMenuExploreXrayTime), buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), (1 - dorrotorMenuExploreXrayTime)), true);
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorXrayRect, dorrotorXrayRect, dorrotorMenuExploreXrayTime), buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuExploreXrayTime), true);	
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorXrayRect, dorrotorXrayRect, dorrotorMenuExploreXrayTime), buttonTextures, GetCoords("Xray"), Color.Lerp(new Color(1, 1, 1, 1), new Color(0, 0, 0, 1), dorrotorMenuExploreXrayTime));
				
				if (GUI.Button(LerpRect(dorrotorXrayRect, dorrotorXrayRect, dorrotorMenuExploreXrayTime), "", invisible))
				{
					// X-ray is a toggle that sets its title only when it turns on. It always turns
					// airflow off and runs OpenDoors when openDoors is set.
					xrayModeOn = !xrayModeOn;
					if (xrayModeOn)
						SetDisplayTitle("X-RAY");
					airflowModeOn = false;
					if (openDoors)
						StartCoroutine(OpenDoors());
					buttonSound.Play();
				}
				
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorDoorsRect, dorrotorDoorsRect, dorrotorMenuExploreDoorsTime), buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), (1 - dorrotorMenuExploreDoorsTime)), true);
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorDoorsRect, dorrotorDoorsRect, dorrotorMenuExploreDoorsTime), buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuExploreDoorsTime), true);
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorDoorsRect, dorrotorDoorsRect, dorrotorMenuExploreDoorsTime), buttonTextures, GetCoords("Doors"), Color.Lerp(new Color(1, 1, 1, 1), new Color(0, 0, 0, 1), dorrotorMenuExploreDoorsTime));
				
				if (GUI.Button(LerpRect(dorrotorDoorsRect, dorrotorDoorsRect, dorrotorMenuExploreDoorsTime), "", invisible))
				{
					// The doors toggle opens or closes them; it sets no title.
					StartCoroutine(OpenDoors());
					buttonSound.Play();
				}
				
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorAirflowRect, dorrotorAirflowRect, dorrotorMenuExploreAirflowTime), buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), (1 - dorrotorMenuExploreAirflowTime)), true);
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorAirflowRect, dorrotorAirflowRect, dorrotorMenuExploreAirflowTime), buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuExploreAirflowTime), true);
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorAirflowRect, dorrotorAirflowRect, dorrotorMenuExploreAirflowTime), buttonTextures, GetCoords("Airflow"), Color.Lerp(new Color(1, 1, 1, 1), new Color(0, 0, 0, 1), dorrotorMenuExploreAirflowTime));
				
				if (GUI.Button(LerpRect(dorrotorAirflowRect, dorrotorAirflowRect, dorrotorMenuExploreAirflowTime), "", invisible))
				{
					// Airflow is a toggle like x-ray, titled only when it turns on; it turns x-ray
					// off and closes open doors.
					airflowModeOn = !airflowModeOn;
					if (airflowModeOn)
						SetDisplayTitle("AIRFLOW");
					xrayModeOn = false;
					if (openDoors)
						StartCoroutine(OpenDoors());
					buttonSound.Play();
				}
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Paint)
			{
				// While a page switch runs, the GUI matrix is rotated about the menu button centre
				// by up to 45 degrees, the spacing between spokes, so every swatch and its click
				// area turn by up to one slot. The direction flag picks -45 or 45. The rotation
				// stays in force until GUI.matrix is reset below.
				if (dorrotorDeepPaintSwitch || dorrotorDeepPaintSwitchAuto)
				{
					Vector2 pivotPoint = new Vector2(dorrotorButtonRect.x + dorrotorButtonRect.width/2.0f, dorrotorButtonRect.y + dorrotorButtonRect.height/2.0f);
					// The starting value of 45 is overwritten by one of the two branches that
					// follow.
					float rotation = 45;
					if (dorrotorDeepPaintSwitchDirectionUp)
						rotation = -45;
					else
						rotation = 45;
					GUIUtility.RotateAroundPivot(Mathf.Lerp(0, rotation, dorrotorDeepPaintSwitchTime), pivotPoint);
				}
				
				// The page shows seven consecutive exterior colours starting at discoverModePaint,
				// one per slot from A to G. Each index goes through ClampRange with bounds 0 and
				// mcp.Length - 1 before mcp is indexed. With discoverModePaint = 4, the raw
				// indices are 4 to 10.
				Color[] mcp = DorroTorColours.ExteriorColours();
				Color[] col = new Color[7];
				int c;
				c = ClampRange(discoverModePaint + 0,  0, mcp.Length - 1);
				int c2 = ClampRange(discoverModePaint + 1,  0, mcp.Length - 1);
				int c3 = ClampRange(discoverModePaint + 2,  0, mcp.Length - 1);
				int c4 = ClampRange(discoverModePaint + 3,  0, mcp.Length - 1);
				int c5 = ClampRange(discoverModePaint + 4,  0, mcp.Length - 1);
				int c6 = ClampRange(discoverModePaint + 5,  0, mcp.Length - 1);
				int c7 = ClampRange(discoverModePaint + 6,  0, mcp.Length - 1);
				col[0] = mcp[c];
				col[1] = mcp[c2];
				col[2] = mcp[c3];
				col[3] = mcp[c4];
				col[4] = mcp[c5];
				col[5] = mcp[c6];
				col[6] = mcp[c7];
				// SetActiveNodesPaint receives the seven indices in slot order, A first.
				SetActiveNodesPaint(c, c2, c3, c4, c5, c6, c7);

				// The node drawing gets the switch direction as two opposite flags and the switch
				// time doubled.
				if (dorrotorDeepPaintSwitchDirectionUp)
					DorroTorBaseDeepBaseNodes(true, false, dorrotorDeepPaintSwitchTime * 2);
				else
					DorroTorBaseDeepBaseNodes(false, true, dorrotorDeepPaintSwitchTime * 2);
				
				// An orange ring, 5 percent larger than its slot, is drawn behind the swatch whose
				// index equals discoverModePaintSelected. Only the first matching slot in A-to-G
				// order gets it. On an up switch the ring on slot A fades, and on a down switch
				// the ring on slot G fades. Because the time is multiplied by 4, these rings reach
				// zero alpha at switch time 0.25.
				Rect selB = new Rect();
				if (c == discoverModePaintSelected)
				{
					selB = UpsizeRect(dorrotorButtonA, 1.05f);
					if (dorrotorDeepPaintSwitchDirectionUp)
						DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(tc, new Color(tc.r, tc.g, tc.b, 0), dorrotorDeepPaintSwitchTime * 4), true);
					else
						DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), tc);
				}
				else if (c2 == discoverModePaintSelected)
				{
					selB = UpsizeRect(dorrotorButtonB, 1.05f);
					// Slots B to F draw the ring at full orange in either switch direction.
					DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), DorroTorColours.DorroTorOrange);
				}
				else if (c3 == discoverModePaintSelected)
				{
					selB = UpsizeRect(dorrotorButtonC, 1.05f);
					DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), DorroTorColours.DorroTorOrange);
				}
				else if (c4 == discoverModePaintSelected)
				{
					selB = UpsizeRect(dorrotorButtonD, 1.05f);
					DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), DorroTorColours.DorroTorOrange);
				}
				else if (c5 == discoverModePaintSelected)
				{
					selB = UpsizeRect(dorrotorButtonE, 1.05f);
					DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), DorroTorColours.DorroTorOrange);
				}
				else if (c6 == discoverModePaintSelected)
				{
					selB = UpsizeRect(dorrotorButtonF, 1.05f);
					DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), DorroTorColours.DorroTorOrange);
				}
				else if (c7 == discoverModePaintSelected)
				{
					selB = UpsizeRect(dorrotorButtonG, 1.05f);
					if (!dorrotorDeepPaintSwitchDirectionUp)
						DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(tc, new Color(tc.r, tc.g, tc.b, 0), dorrotorDeepPaintSwitchTime * 4), true);
					else
						DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), tc);
				}
				
				// Slot A's swatch fades on an up switch with the time doubled, so it is fully
				// transparent at switch time 0.5. Slot G mirrors this on a down switch. A colour
				// index of 10 is drawn with the Camo texture and a white tint instead of the
				// tinted Colour texture, and every slot repeats this check.
				if (dorrotorDeepPaintSwitchDirectionUp)
					if (c == 10)
						DrawTextureWithTexCoordsColor(dorrotorButtonA, buttonTextures, GetCoords("Camo"), Color.Lerp(Color.white, new Color(1, 1, 1, 0), dorrotorDeepPaintSwitchTime * 2), true);
					else
						DrawTextureWithTexCoordsColor(dorrotorButtonA, buttonTextures, GetCoords("Colour"), Color.Lerp(col[0], new Color(col[0].r, col[0].g, col[0].b, 0), dorrotorDeepPaintSwitchTime * 2), true);
				else
					if (c == 10)
						DrawTextureWithTexCoordsColor(dorrotorButtonA, buttonTextures, GetCoords("Camo"), Color.white);
					else
						DrawTextureWithTexCoordsColor(dorrotorButtonA, buttonTextures, GetCoords("Colour"), col[0]);

				if (c2 == 10)
					DrawTextureWithTexCoordsColor(dorrotorButtonB, buttonTextures, GetCoords("Camo"), Color.white);
				else
					DrawTextureWithTexCoordsColor(dorrotorButtonB, buttonTextures, GetCoords("Colour"), col[1]);

				if (c3 == 10)
					DrawTextureWithTexCoordsColor(dorrotorButtonC, buttonTextures, GetCoords("Camo"), Color.white);
				else
					DrawTextureWithTexCoordsColor(dorrotorButtonC, buttonTextures, GetCoords("Colour"), col[2]);

				if (c4 == 10)
					DrawTextureWithTexCoordsColor(dorrotorButtonD, buttonTextures, GetCoords("Camo"), Color.white);
				else
					DrawTextureWithTexCoordsColor(dorrotorButtonD, buttonTextures, GetCoords("Colour"), col[3]);

				if (c5 == 10)
					DrawTextureWithTexCoordsColor(dorrotorButtonE, buttonTextures, GetCoords("Camo"), Color.white);
				else
					DrawTextureWithTexCoordsColor(dorrotorButtonE, buttonTextures, GetCoords("Colour"), col[4]);

				if (c6 == 10)
					DrawTextureWithTexCoordsColor(dorrotorButtonF, buttonTextures, GetCoords("Camo"), Color.white);
				else
					DrawTextureWithTexCoordsColor(dorrotorButtonF, buttonTextures, GetCoords("Colour"), col[5]);

				if (!dorrotorDeepPaintSwitchDirectionUp)
					if (c7 == 10)
						DrawTextureWithTexCoordsColor(dorrotorButtonG, buttonTextures, GetCoords("Camo"), Color.Lerp(Color.white, new Color(1, 1, 1, 0), dorrotorDeepPaintSwitchTime * 2), true);
					else
						DrawTextureWithTexCoordsColor(dorrotorButtonG, buttonTextures, GetCoords("Colour"), Color.Lerp(col[6], new Color(col[6].r, col[6].g, col[6].b, 0), dorrotorDeepPaintSwitchTime * 2), true);
				else
					if (c7 == 10)
						DrawTextureWithTexCoordsColor(dorrotorButtonG, buttonTextures, GetCoords("Camo"), Color.white);
					else
						DrawTextureWithTexCoordsColor(dorrotorButtonG, buttonTextures, GetCoords("Colour"), col[6]);
				
				// Each swatch click records the slot rect and colour and restarts the apply
				// animation from time 0. It sets the car paint and title from the colour index and
				// stores that index as the selection the ring above follows. Clicks are tested
				// under the rotated matrix, so they land where the swatches appear.
				if (GUI.Button(dorrotorButtonA, "", invisible))
				{
					dorrotorDeepPaintApply = true;
					dorrotorDeepPaintApplyTime = 0;
					dorrotorDeepPaintApplyRect = dorrotorButtonA;
					dorrotorDeepPaintApplyColor = col[0];
					SetCarpaintColour(c);
					SetDisplayTitleFromColour(c);
					discoverModePaintSelected = c;
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonB, "", invisible))
				{
					dorrotorDeepPaintApply = true;
					dorrotorDeepPaintApplyTime = 0;
					dorrotorDeepPaintApplyRect = dorrotorButtonB;
					dorrotorDeepPaintApplyColor = col[1];
					SetCarpaintColour(c2);
					SetDisplayTitleFromColour(c2);
					discoverModePaintSelected = c2;
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonC, "", invisible))
				{
					dorrotorDeepPaintApply = true;
					dorrotorDeepPaintApplyTime = 0;
					dorrotorDeepPaintApplyRect = dorrotorButtonC;
					dorrotorDeepPaintApplyColor = col[2];
					SetCarpaintColour(c3);
					SetDisplayTitleFromColour(c3);
					discoverModePaintSelected = c3;
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonD, "", invisible))
				{
					dorrotorDeepPaintApply = true;
					dorrotorDeepPaintApplyTime = 0;
					dorrotorDeepPaintApplyRect = dorrotorButtonD;
					dorrotorDeepPaintApplyColor = col[3];
					SetCarpaintColour(c4);
					SetDisplayTitleFromColour(c4);
					discoverModePaintSelected = c4;
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonE, "", invisible))
				{
					dorrotorDeepPaintApply = true;
					dorrotorDeepPaintApplyTime = 0;
					dorrotorDeepPaintApplyRect = dorrotorButtonE;
					dorrotorDeepPaintApplyColor = col[4];
					SetCarpaintColour(c5);
					SetDisplayTitleFromColour(c5);
					discoverModePaintSelected = c5;
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonF, "", invisible))
				{
					dorrotorDeepPaintApply = true;
					dorrotorDeepPaintApplyTime = 0;
					dorrotorDeepPaintApplyRect = dorrotorButtonF;
					dorrotorDeepPaintApplyColor = col[5];
					SetCarpaintColour(c6);
					SetDisplayTitleFromColour(c6);
					discoverModePaintSelected = c6;
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonG, "", invisible))
				{
					dorrotorDeepPaintApply = true;
					dorrotorDeepPaintApplyTime = 0;
					dorrotorDeepPaintApplyRect = dorrotorButtonG;
					dorrotorDeepPaintApplyColor = col[6];
					SetCarpaintColour(c7);
					SetDisplayTitleFromColour(c7);
					discoverModePaintSelected = c7;
					buttonSound.Play();
				}
				
				// This resets the rotation so the category button below is neither drawn nor
				// hit-tested rotated. It sets the identity matrix rather than restoring a saved
				// one, so any matrix set before this method is also dropped.
				GUI.matrix = Matrix4x4.identity;
				
				// The slider styles are taken from GUI.skin the first time this page draws with
				// sliderBar still null, and their backgrounds are cleared.
				if (sliderBar == null)
				{
					sliderBar = GUI.skin.verticalSlider;
					sliderBar.normal.background = null;
					sliderThumb = GUI.skin.verticalSliderThumb;
					sliderThumb.normal.background = null;
					sliderThumb.hover.background = null;
					sliderThumb.active.background = null;
				}
				
				// While dorrotorMenuDiscoverTime moves from 0 to 1, the category button moves from
				// its radial slot onto the menu button position. Its face crossfades from grey to
				// white and its icon from transparent to black. The grey layer is skipped once the
				// time is exactly 1.
				if (dorrotorMenuDiscoverTime != 1)
					DrawTextureWithTexCoordsColor(LerpRect(dorrotorPaintRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), (1 - dorrotorMenuDiscoverTime)));
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorPaintRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuDiscoverTime));	
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorPaintRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("Paint"), Color.Lerp(new Color(1, 1, 1, 0), new Color(0, 0, 0, 1), dorrotorMenuDiscoverTime));
				// Clicking the category button sets dorrotorDeepMenuSwitch; no mode is changed
				// here.
				if (GUI.Button(LerpRect(dorrotorPaintRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), "", invisible))
				{
					dorrotorDeepMenuSwitch = true;
					buttonSound.Play();
				}
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Calipers)
			{
				// This is the same switch rotation as on the paint page, with the angle chosen
				// inline.
				if (dorrotorDeepPaintSwitch || dorrotorDeepPaintSwitchAuto)
				{
					Vector2 pivotPoint = new Vector2(dorrotorButtonRect.x + dorrotorButtonRect.width/2.0f, dorrotorButtonRect.y + dorrotorButtonRect.height/2.0f);
					if (dorrotorDeepPaintSwitchDirectionUp)
						GUIUtility.RotateAroundPivot(Mathf.Lerp(0, -45, dorrotorDeepPaintSwitchTime), pivotPoint);
					else
						GUIUtility.RotateAroundPivot(Mathf.Lerp(0, 45, dorrotorDeepPaintSwitchTime), pivotPoint);
				}
				
				// The caliper page uses five slots, A to E, starting from discoverModeCaliper, so
				// the fading ends are slot A on an up switch and slot E on a down switch. Each
				// index is bounded by ClampRange as on the paint page.
				Color[] mcp = DorroTorColours.CaliperColours();
				Color[] col = new Color[5];
				int c = ClampRange(discoverModeCaliper + 0,  0, mcp.Length - 1);
				int c2 = ClampRange(discoverModeCaliper + 1,  0, mcp.Length - 1);
				int c3 = ClampRange(discoverModeCaliper + 2,  0, mcp.Length - 1);
				int c4 = ClampRange(discoverModeCaliper + 3,  0, mcp.Length - 1);
				int c5 = ClampRange(discoverModeCaliper + 4,  0, mcp.Length - 1);
				col[0] = mcp[c];
				col[1] = mcp[c2];
				col[2] = mcp[c3];
				col[3] = mcp[c4];
				col[4] = mcp[c5];
				SetActiveNodesCaliper(c, c2, c3, c4, c5);

				if (dorrotorDeepPaintSwitchDirectionUp)
					DorroTorBaseDeepBaseNodes(true, false, dorrotorDeepPaintSwitchTime * 2);
				else
					DorroTorBaseDeepBaseNodes(false, true, dorrotorDeepPaintSwitchTime * 2);
				
				Rect selB = new Rect();
				// The ring rules match the paint page: only the first matching slot is ringed, and
				// only the ring on an end slot fades.
				if (c == discoverModeCaliperSelected)
				{
					selB = UpsizeRect(dorrotorButtonA, 1.05f);
					if (dorrotorDeepPaintSwitchDirectionUp)
						DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(tc, new Color(tc.r, tc.g, tc.b, 0), dorrotorDeepPaintSwitchTime * 4), true);
					else
						DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), tc);
				}
				else if (c2 == discoverModeCaliperSelected)
				{
					selB = UpsizeRect(dorrotorButtonB, 1.05f);
					DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), DorroTorColours.DorroTorOrange);
				}
				else if (c3 == discoverModeCaliperSelected)
				{
					selB = UpsizeRect(dorrotorButtonC, 1.05f);
					DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), DorroTorColours.DorroTorOrange);
				}
				else if (c4 == discoverModeCaliperSelected)
				{
					selB = UpsizeRect(dorrotorButtonD, 1.05f);
					DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), DorroTorColours.DorroTorOrange);
				}
				else if (c5 == discoverModeCaliperSelected)
				{
					selB = UpsizeRect(dorrotorButtonE, 1.05f);
					if (!dorrotorDeepPaintSwitchDirectionUp)
						DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(tc, new Color(tc.r, tc.g, tc.b, 0), dorrotorDeepPaintSwitchTime * 4), true);
					else
						DrawTextureWithTexCoordsColor(selB, buttonTextures, GetCoords("ButtonWhite"), tc);
				}
				
				if (dorrotorDeepPaintSwitchDirectionUp)
					DrawTextureWithTexCoordsColor(dorrotorButtonA, buttonTextures, GetCoords("Colour"), Color.Lerp(col[0], new Color(col[0].r, col[0].g, col[0].b, 0), dorrotorDeepPaintSwitchTime * 2), true);
				else
					DrawTextureWithTexCoordsColor(dorrotorButtonA, buttonTextures, GetCoords("Colour"), col[0]);

				// Slots B to D keep full colour during a switch; only A and E fade.
				DrawTextureWithTexCoordsColor(dorrotorButtonB, buttonTextures, GetCoords("Colour"), col[1]);

				DrawTextureWithTexCoordsColor(dorrotorButtonC, buttonTextures, GetCoords("Colour"), col[2]);

				DrawTextureWithTexCoordsColor(dorrotorButtonD, buttonTextures, GetCoords("Colour"), col[3]);

				if (!dorrotorDeepPaintSwitchDirectionUp)
					DrawTextureWithTexCoordsColor(dorrotorButtonE, buttonTextures, GetCoords("Colour"), Color.Lerp(col[4], new Color(col[4].r, col[4].g, col[4].b, 0), dorrotorDeepPaintSwitchTime * 2), true);
				else
					DrawTextureWithTexCoordsColor(dorrotorButtonE, buttonTextures, GetCoords("Colour"), col[4]);
				
				if (GUI.Button(dorrotorButtonA, "", invisible))
				{
					// Caliper clicks set the material by index but take the title from the colour
					// value itself. Unlike paint clicks, they start no apply animation.
					SetCaliperMaterial(c);
					SetDisplayTitleFromCaliperColour(col[0]);
					discoverModeCaliperSelected = c;
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonB, "", invisible))
				{
					SetCaliperMaterial(c2);
					SetDisplayTitleFromCaliperColour(col[1]);
					discoverModeCaliperSelected = c2;
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonC, "", invisible))
				{
					SetCaliperMaterial(c3);
					SetDisplayTitleFromCaliperColour(col[2]);
					discoverModeCaliperSelected = c3;
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonD, "", invisible))
				{
					SetCaliperMaterial(c4);
					SetDisplayTitleFromCaliperColour(col[3]);
					discoverModeCaliperSelected = c4;
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonE, "", invisible))
				{
					SetCaliperMaterial(c5);
					SetDisplayTitleFromCaliperColour(col[4]);
					discoverModeCaliperSelected = c5;
					buttonSound.Play();
				}
				
				GUI.matrix = Matrix4x4.identity;
				
				if (dorrotorMenuDiscoverTime != 1)
					DrawTextureWithTexCoordsColor(LerpRect(dorrotorCalipersRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), (1 - dorrotorMenuDiscoverTime)));
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorCalipersRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuDiscoverTime));	
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorCalipersRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("Calipers"), Color.Lerp(new Color(1, 1, 1, 0), new Color(0, 0, 0, 1), dorrotorMenuDiscoverTime));
				// This is the same return button as on the paint page, sliding from the calipers
				// slot onto the menu button.
				if (GUI.Button(LerpRect(dorrotorCalipersRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), "", invisible))
				{
					dorrotorDeepMenuSwitch = true;
					buttonSound.Play();
				}
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Wheels)
			{
				// The Wheels page shows one slot per wheel option in array order, from A up to F,
				// because btns holds six rects. Each option's wheelCoordID picks one of the three
				// icon rects, so it must be 0, 1 or 2.
				SetActiveNodesWheels();
				DorroTorBaseDeepBaseNodes();
				
				Rect[] btns = {dorrotorButtonA, dorrotorButtonB, dorrotorButtonC, dorrotorButtonD, dorrotorButtonE, dorrotorButtonF};
				Rect[] coords = {GetCoords("Wheel1"), GetCoords("Wheel2"), GetCoords("Wheel3")};
				int a = 0;
				// wheelOption is 1-based, as ChangeWheels(a + 1) below shows, so s is the 0-based
				// slot of the current wheel. With wheelOption = 2, slot B gets the backing that is
				// 6 percent larger and orange.
				int s = wheelOption - 1;
				Rect masterButton = new Rect();
				foreach (WheelOption wo in wheelOptions)
				{
					if (a == s)
					{
						masterButton = UpsizeRect(btns[a], 1.06f);
						DrawTextureWithTexCoordsColor(masterButton, buttonTextures, GetCoords("ButtonGrey"), DorroTorColours.DorroTorOrange);
						GUI.DrawTextureWithTexCoords(btns[a], buttonTextures, coords[wo.wheelCoordID]);
					}
					else
						GUI.DrawTextureWithTexCoords(btns[a], buttonTextures, coords[wo.wheelCoordID]);
					
					if (GUI.Button(btns[a], "", invisible))
					{
						SetDisplayTitle(wo.title);
						ChangeWheels(a+1);
						buttonSound.Play();
					}
					// a is advanced after the click check, so the slot rect and the number passed
					// to ChangeWheels stay in step with the option being drawn.
					a++;
				}
				
				if (dorrotorMenuDiscoverTime != 1)
					DrawTextureWithTexCoordsColor(LerpRect(dorrotorWheelsRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), (1 - dorrotorMenuDiscoverTime)));
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorWheelsRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuDiscoverTime));	
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorWheelsRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("Wheels"), Color.Lerp(new Color(1, 1, 1, 0), new Color(0, 0, 0, 1), dorrotorMenuDiscoverTime));
				if (GUI.Button(LerpRect(dorrotorWheelsRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), "", invisible))
				{
					dorrotorDeepMenuSwitch = true;
					buttonSound.Play();
				}
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Trim)
			{
				// The interior page has four fixed swatches in slots A to D. Each sets one
				// interior colour key on interiorColours and a display title. It has no rotation
				// and no sliding window.
				DorroTorBaseDeepBaseNodes();
				
				DrawTextureWithTexCoordsColor(dorrotorButtonA, buttonTextures, GetCoords("InteriorBrown"), Color.white);
				DrawTextureWithTexCoordsColor(dorrotorButtonB, buttonTextures, GetCoords("InteriorWhite"), Color.white);
				DrawTextureWithTexCoordsColor(dorrotorButtonC, buttonTextures, GetCoords("InteriorRed"), Color.white);
				DrawTextureWithTexCoordsColor(dorrotorButtonD, buttonTextures, GetCoords("InteriorBlack"), Color.white);
				
				if (GUI.Button(dorrotorButtonA, "", invisible))
				{
					interiorColours.SetInteriorColour("interiorBrown");
					SetDisplayTitle("Elite Leather - Arabica Brown");
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonB, "", invisible))
				{
					interiorColours.SetInteriorColour("interiorWhite");
					SetDisplayTitle("Full Leather - Almond White");
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonC, "", invisible))
				{
					interiorColours.SetInteriorColour("interiorRed");
					SetDisplayTitle("Leather and Alcantara - Harissa Red");
					buttonSound.Play();
				}
				if (GUI.Button(dorrotorButtonD, "", invisible))
				{
					interiorColours.SetInteriorColour("interiorBlack");
					SetDisplayTitle("Full Alcantara - Carbon Black");
					buttonSound.Play();
				}
				
				if (dorrotorMenuDiscoverTime != 1)
					DrawTextureWithTexCoordsColor(LerpRect(dorrotorTrimRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), (1 - dorrotorMenuDiscoverTime)));
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorTrimRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuDiscoverTime));	
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorTrimRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("Trim"), Color.Lerp(new Color(1, 1, 1, 0), new Color(0, 0, 0, 1), dorrotorMenuDiscoverTime));
				if (GUI.Button(LerpRect(dorrotorTrimRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), "", invisible))
				{
					dorrotorDeepMenuSwitch = true;
					buttonSound.Play();
				}
			}
			else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Xray)
			{
				// The X-ray category shows only its return button, which also turns x-ray off when
				// clicked.
				DorroTorBaseDeepBaseNodes();
				
				if (dorrotorMenuDiscoverTime != 1)
					DrawTextureWithTexCoordsColor(LerpRect(dorrotorXrayRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), (1 - dorrotorMenuDiscoverTime)));
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorXrayRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuDiscoverTime));	
				DrawTextureWithTexCoordsColor(LerpRect(dorrotorXrayRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), buttonTextures, GetCoords("Xray"), Color.Lerp(new Color(1, 1, 1, 0), new Color(0, 0, 0, 1), dorrotorMenuDiscoverTime));
				if (GUI.Button(LerpRect(dorrotorXrayRect, dorrotorButtonRect, dorrotorMenuDiscoverTime), "", invisible))
				{
					dorrotorDeepMenuSwitch = true;
					xrayModeOn = false;
					buttonSound.Play();
				}
			}
		}
		
		// In an Explore submode, the menu button crossfades from white to grey as
		// dorrotorMenuExploreTime goes up.
		if (dorrotorExploreMode != DorrotorExploreMode.None)
		{
			DrawTextureWithTexCoordsColor(dorrotorButtonRect, buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuExploreTime), true);
			DrawTextureWithTexCoordsColor(dorrotorButtonRect, buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), (1 - dorrotorMenuExploreTime)), true);
			GUI.DrawTextureWithTexCoords(dorrotorButtonRect, buttonTextures, GetCoords("DorroTor"));
			// All three corner-button branches handle a click the same way: they toggle
			// dorrotorMenuShow, return both submodes to None and make the blur follow the menu's
			// visibility.
			if (GUI.Button(dorrotorButtonRect, "", invisible))
			{
				dorrotorMenuShow = !dorrotorMenuShow;
				dorrotorDiscoverMode = DorrotorDiscoverMode.None;
				dorrotorExploreMode = DorrotorExploreMode.None;
				doBlur = dorrotorMenuShow;
				buttonSound.Play();
			}
		}
		else if (dorrotorDiscoverMode != DorrotorDiscoverMode.None)
		{
			// This reverses the Discover shift made at the top, as the category opens. At
			// dorrotorMenuDiscoverTime = 1, the button is back at its corner position, where the
			// selected category button then arrives.
			dorrotorButtonRect.x = Mathf.Lerp(dorrotorButtonRect.x, dorrotorButtonRect.x - (w * 0.1f), dorrotorMenuDiscoverTime);
			dorrotorButtonRect.y = Mathf.Lerp(dorrotorButtonRect.y, dorrotorButtonRect.y + (w * 0.08f), dorrotorMenuDiscoverTime);
			// As the category opens, the corner button crossfades from white to grey, the reverse
			// of how the closed menu fades in below.
			DrawTextureWithTexCoordsColor(dorrotorButtonRect, buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuDiscoverTime), true);
			DrawTextureWithTexCoordsColor(dorrotorButtonRect, buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), (1 - dorrotorMenuDiscoverTime)), true);
			GUI.DrawTextureWithTexCoords(dorrotorButtonRect, buttonTextures, GetCoords("DorroTor"));
			if (GUI.Button(dorrotorButtonRect, "", invisible))
			{
				dorrotorMenuShow = !dorrotorMenuShow;
				dorrotorDiscoverMode = DorrotorDiscoverMode.None;
				dorrotorExploreMode = DorrotorExploreMode.None;
				doBlur = dorrotorMenuShow;
				buttonSound.Play();
			}
		}
		else
		{
			// With no submode, the button turns from grey to white as the menu opens. Doubling
			// dorrotorMenuTime finishes the crossfade at 0.5, and Color.Lerp clamps everything
			// beyond that.
			DrawTextureWithTexCoordsColor(dorrotorButtonRect, buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), dorrotorMenuTime * 2), true);
			DrawTextureWithTexCoordsColor(dorrotorButtonRect, buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), dorrotorMenuTime * 2), true);
			GUI.DrawTextureWithTexCoords(dorrotorButtonRect, buttonTextures, GetCoords("DorroTor"));
			if (GUI.Button(dorrotorButtonRect, "", invisible))
			{
				dorrotorMenuShow = !dorrotorMenuShow;
				dorrotorDiscoverMode = DorrotorDiscoverMode.None;
				dorrotorExploreMode = DorrotorExploreMode.None;
				doBlur = dorrotorMenuShow;
				// Only this branch closes the info menu, and only when the click opens the radial
				// menu, so the two are not shown together.
				if (dorrotorMenuShow)
					infoMenuShow = false;
				buttonSound.Play();
			}
		}
	}
}
