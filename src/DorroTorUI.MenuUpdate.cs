/*
 * Drives the menu's per-frame animation for a partial UI class. DorroTorMenuUpdate moves a set of
 * timer fields, each clamped to 0..1, toward 0 or 1 at 2.5 per second, based on the menu, mode and
 * toggle flags. It also steps an automatic paint or caliper cycle, spins the selected wheel, and
 * clears one-shot flags once their timers finish. The SetActiveNodes methods fill the first eight
 * entries of activeNodes with which options match the current selections. SetCaliperMaterial swaps
 * one material slot on the caliper renderer.
 */
using UnityEngine;

public partial class DorroTorUI : MonoBehaviour
{
	public void DorroTorMenuUpdate()
	{
		// EXPLORE & DISCOVER

		if (dorrotorMenuShow != true)
		{
			// While the menu is hidden every timer fades to 0; at rate 2.5 a timer sitting at 1
			// reaches 0 after 0.4 seconds.
			dorrotorMenuTime = Mathf.Clamp(dorrotorMenuTime - Time.deltaTime * 2.5f, 0, 1);
			dorrotorMenuExploreTime = Mathf.Clamp(dorrotorMenuExploreTime - Time.deltaTime * 2.5f, 0, 1);
			dorrotorMenuExploreAirflowTime = Mathf.Clamp(dorrotorMenuExploreAirflowTime - Time.deltaTime * 2.5f, 0, 1);
			dorrotorMenuExploreDoorsTime = Mathf.Clamp(dorrotorMenuExploreDoorsTime - Time.deltaTime * 2.5f, 0, 1);
			dorrotorMenuExploreCarbonTime = Mathf.Clamp(dorrotorMenuExploreCarbonTime - Time.deltaTime * 2.5f, 0, 1);
			dorrotorMenuExploreXrayTime = Mathf.Clamp(dorrotorMenuExploreXrayTime - Time.deltaTime * 2.5f, 0, 1);
			dorrotorMenuDiscoverTime = Mathf.Clamp(dorrotorMenuDiscoverTime - Time.deltaTime * 2.5f, 0, 1);

			dorrotorDeepMenuTime = Mathf.Clamp(dorrotorDeepMenuTime - Time.deltaTime * 2.5f, 0, 1);
			
			dorrotorDeepPaintSwitchTime = Mathf.Clamp(dorrotorDeepPaintSwitchTime - Time.deltaTime * 2.5f, 0, 1);
			dorrotorDeepPaintApplyTime = Mathf.Clamp(dorrotorDeepPaintApplyTime - Time.deltaTime * 2.5f, 0, 1);
		
			// The auto-cycle timer is reset outright rather than faded, so the next cycle after
			// reopening starts again from option 0.
			dorrotorDeepPaintSwitchAutoTime = 0;
		
			cameraNavigation.paintSwipeMode = false;

		}
		else if (dorrotorMenuShow == true)
		{
			//deep-menu
			dorrotorMenuTime = Mathf.Clamp(dorrotorMenuTime + Time.deltaTime * 2.5f, 0, 1);
			// In Explore mode the menu timer gets a second increment on top of the one above,
			// rising at 7.5 per second in total and reaching 1 in about 0.13 seconds.
			if (dorrotorMenuMode == DorrotorMenuMode.Explore)
				dorrotorMenuTime = Mathf.Clamp(dorrotorMenuTime + Time.deltaTime * 5, 0, 1);

			// A deep-menu switch first fades dorrotorDeepMenuTime out; the clamp makes it land on
			// exactly 0, and only then are the flag and both sub-modes cleared, so the mode change
			// happens while the deep menu is fully hidden.
			if (dorrotorDeepMenuSwitch == true)
			{
				dorrotorDeepMenuTime = Mathf.Clamp(dorrotorDeepMenuTime - Time.deltaTime * 2.5f, 0, 1);
				if (dorrotorDeepMenuTime == 0)
				{
					dorrotorDeepMenuSwitch = false;
					dorrotorDiscoverMode = DorrotorDiscoverMode.None;
					dorrotorExploreMode = DorrotorExploreMode.None;
				}
			}
			else
			{
				dorrotorDeepMenuTime = Mathf.Clamp(dorrotorDeepMenuTime + Time.deltaTime * 2.5f, 0, 1);
			}
			//explore
			if (dorrotorMenuMode == DorrotorMenuMode.Explore)
			{
				dorrotorMenuExploreTime = Mathf.Clamp(dorrotorMenuExploreTime + Time.deltaTime * 2.5f, 0, 1);
			}
			else
			{
				dorrotorMenuExploreTime = Mathf.Clamp(dorrotorMenuExploreTime - Time.deltaTime * 2.5f, 0, 1);	
			}

			if (dorrotorDiscoverMode != DorrotorDiscoverMode.None)
			{
				dorrotorMenuDiscoverTime = Mathf.Clamp(dorrotorMenuDiscoverTime + Time.deltaTime * 2.5f, 0, 1);
				
				if (dorrotorDiscoverMode == DorrotorDiscoverMode.Paint)
				{
					SwipeToChangePaints();
					if (dorrotorDeepPaintSwitchAuto == true)
					{
						// The auto cycle advances 6 units per second, clamped to 6, so six paint
						// options pass in one second. The integer part picks the option and the
						// fraction is the transition progress; at 2.4, discoverModePaint is 2 and
						// dorrotorDeepPaintSwitchTime is 0.4.
						dorrotorDeepPaintSwitchAutoTime = Mathf.Clamp(dorrotorDeepPaintSwitchAutoTime + Time.deltaTime * 6, 0, 6);
						dorrotorDeepPaintSwitchTime = dorrotorDeepPaintSwitchAutoTime - Mathf.FloorToInt(dorrotorDeepPaintSwitchAutoTime);
						discoverModePaint = Mathf.FloorToInt(dorrotorDeepPaintSwitchAutoTime);

						// Exact equality holds because Mathf.Clamp returns the bound itself once
						// the sum passes 6; the cycle then resets and stops.
						if (dorrotorDeepPaintSwitchAutoTime == 6)
						{	
							dorrotorDeepPaintSwitchAutoTime = 0;
							dorrotorDeepPaintSwitchTime = 0;
							dorrotorDeepPaintSwitchAuto = false;
						}
					}

					if (dorrotorDeepPaintApply == true)
					{

						// Applying paint is one-shot: the timer rises to 1 over 0.4 seconds, then
						// both the timer and the flag reset.
						dorrotorDeepPaintApplyTime = Mathf.Clamp(dorrotorDeepPaintApplyTime + Time.deltaTime * 2.5f, 0, 1);
						if (dorrotorDeepPaintApplyTime == 1)
						{
							dorrotorDeepPaintApplyTime = 0;
							dorrotorDeepPaintApply = false;
						}
					}
				}
				else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Calipers)
				{
					SwipeToChangePaints();
					if (dorrotorDeepPaintSwitchAuto == true)
					{
						// Same scheme as the paint cycle, but the step rate equals caliperCount,
						// so the whole caliper cycle also lasts one second whatever the count.
						dorrotorDeepPaintSwitchAutoTime = Mathf.Clamp(dorrotorDeepPaintSwitchAutoTime + Time.deltaTime * DorroTorColours.caliperCount, 0, DorroTorColours.caliperCount);
						dorrotorDeepPaintSwitchTime = dorrotorDeepPaintSwitchAutoTime - Mathf.FloorToInt(dorrotorDeepPaintSwitchAutoTime);
						discoverModeCaliper = Mathf.FloorToInt(dorrotorDeepPaintSwitchAutoTime);

						if (dorrotorDeepPaintSwitchAutoTime == DorroTorColours.caliperCount)
						{	
							dorrotorDeepPaintSwitchAutoTime = 0;
							dorrotorDeepPaintSwitchTime = 0;
							dorrotorDeepPaintSwitchAuto = false;
						}
					}
				}
				else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Wheels)
				{
					// The wheel angle grows by 60 per second and is never wrapped or clamped here.
					selectedWheelRotate = selectedWheelRotate + Time.deltaTime * 60;

				}
			}
			else
			{
				// Leaving discover mode snaps the switch progress to 0 at once, while the discover
				// timer fades out.
				dorrotorDeepPaintSwitchTime = 0;
				dorrotorMenuDiscoverTime = Mathf.Clamp(dorrotorMenuDiscoverTime - Time.deltaTime * 2.5f, 0, 1);
			}

			//AIRFLOW
			if (airflowModeOn == true)
				dorrotorMenuExploreAirflowTime = Mathf.Clamp(dorrotorMenuExploreAirflowTime + Time.deltaTime * 2.5f, 0, 1);
			else
				dorrotorMenuExploreAirflowTime = Mathf.Clamp(dorrotorMenuExploreAirflowTime - Time.deltaTime * 2.5f, 0, 1);

			//DOORS
			if (openDoors == true)
				dorrotorMenuExploreDoorsTime = Mathf.Clamp(dorrotorMenuExploreDoorsTime + Time.deltaTime * 2.5f, 0, 1);
			else
				dorrotorMenuExploreDoorsTime = Mathf.Clamp(dorrotorMenuExploreDoorsTime - Time.deltaTime * 2.5f, 0, 1);

			//XRAY
			if (xrayModeOn == true)
				dorrotorMenuExploreXrayTime = Mathf.Clamp(dorrotorMenuExploreXrayTime + Time.deltaTime * 2.5f, 0, 1);
			else
				dorrotorMenuExploreXrayTime = Mathf.Clamp(dorrotorMenuExploreXrayTime - Time.deltaTime * 2.5f, 0, 1);

			//CARBON
			if (carbonMode == true)
				dorrotorMenuExploreCarbonTime = Mathf.Clamp(dorrotorMenuExploreCarbonTime + Time.deltaTime * 2.5f, 0, 1);
			else
				dorrotorMenuExploreCarbonTime = Mathf.Clamp(dorrotorMenuExploreCarbonTime - Time.deltaTime * 2.5f, 0, 1);
		}



	}







    public void SetCaliperMaterial(int id)
    {
        // Renderer.materials returns a copy of the array, so the changed array must be assigned
        // back for the swap to take effect. caliperMaterialID picks the slot and id indexes
        // caliperMaterials.
        Material[] materials = caliper.GetComponent<Renderer>().materials;
        materials[caliperMaterialID] = caliperMaterials[id];
        caliper.GetComponent<Renderer>().materials = materials;
    }



    public void SetActiveNodes()
	{
		// The first three nodes mirror the airflow, doors and x-ray toggles, and the rest are
		// cleared. activeNodes needs at least eight entries.
		activeNodes[0] = airflowModeOn == true ? activeNodes[0] = true : activeNodes[0] = false;
		activeNodes[1] = openDoors == true ? activeNodes[1] = true : activeNodes[1] = false;
		activeNodes[2] = xrayModeOn == true ? activeNodes[2] = true : activeNodes[2] = false;
		activeNodes[3] = false;
		activeNodes[4] = false;
		activeNodes[5] = false;
		activeNodes[6] = false;
		activeNodes[7] = false;
	}


	public void SetActiveNodesPaint(int a, int b, int c, int d, int e, int f, int g)
	{
		// Each argument is an option id, and a node is set only when its id equals
		// discoverModePaintSelected. With arguments 0 to 6 and selection 3, only node 3 is true.
		// If an id is repeated, several nodes can be true.
		activeNodes[0] = (a == discoverModePaintSelected) ? activeNodes[0] = true : activeNodes[0] = false;
		activeNodes[1] = (b == discoverModePaintSelected) ? activeNodes[1] = true : activeNodes[1] = false;
		activeNodes[2] = (c == discoverModePaintSelected) ? activeNodes[2] = true : activeNodes[2] = false;
		activeNodes[3] = (d == discoverModePaintSelected) ? activeNodes[3] = true : activeNodes[3] = false;
		activeNodes[4] = (e == discoverModePaintSelected) ? activeNodes[4] = true : activeNodes[4] = false;
		activeNodes[5] = (f == discoverModePaintSelected) ? activeNodes[5] = true : activeNodes[5] = false;
		activeNodes[6] = (g == discoverModePaintSelected) ? activeNodes[6] = true : activeNodes[6] = false;
		activeNodes[7] = false;
	}

	public void SetActiveNodesCaliper(int a, int b, int c, int d, int e)
	{
		// Same matching against discoverModeCaliperSelected, but for five caliper options; nodes 5
		// to 7 are always cleared.
		activeNodes[0] = (a == discoverModeCaliperSelected) ? activeNodes[0] = true : activeNodes[0] = false;
		activeNodes[1] = (b == discoverModeCaliperSelected) ? activeNodes[1] = true : activeNodes[1] = false;
		activeNodes[2] = (c == discoverModeCaliperSelected) ? activeNodes[2] = true : activeNodes[2] = false;
		activeNodes[3] = (d == discoverModeCaliperSelected) ? activeNodes[3] = true : activeNodes[3] = false;
		activeNodes[4] = (e == discoverModeCaliperSelected) ? activeNodes[4] = true : activeNodes[4] = false;
		activeNodes[5] = false;
		activeNodes[6] = false;
		activeNodes[7] = false;
	}

	public void SetActiveNodesWheels()
	{
		// Nodes 0 to 2 reflect wheelOption values 1 to 3, and nodes 3 to 5 reflect
		// wheelMaterialOption values 1 to 3. Any other value leaves every node in that group
		// false.
		activeNodes[0] = (wheelOption == 1) ? activeNodes[0] = true : activeNodes[0] = false;
		activeNodes[1] = (wheelOption == 2) ? activeNodes[1] = true : activeNodes[1] = false;
		activeNodes[2] = (wheelOption == 3) ? activeNodes[2] = true : activeNodes[2] = false;
		activeNodes[3] = (wheelMaterialOption == 1) ? activeNodes[3] = true : activeNodes[3] = false;
		activeNodes[4] = (wheelMaterialOption == 2) ? activeNodes[4] = true : activeNodes[4] = false;
		activeNodes[5] = (wheelMaterialOption == 3) ? activeNodes[5] = true : activeNodes[5] = false;
		activeNodes[6] = false;
		activeNodes[7] = false;
	}
}
