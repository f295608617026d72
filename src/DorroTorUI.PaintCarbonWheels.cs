/*
 * Draws a strip of node pairs and buttons for a window of slots, turns mouse or touch drags into
 * paint and caliper colour steps, and swaps carbon parts, wheel models and wheel materials on the
 * car. SwipeToChangePaints writes progress and direction into fields every frame and calls
 * UpdatePaintColour each time a drag passes one step; that method wraps the paint or caliper index
 * through its colour list. GetCarbonModel gathers the carbon-related objects into one array, and
 * UpdateCarbonMode flips the car between its carbon and non-carbon looks on each call.
 * ChangeWheels and ChangeWheelMaterials both read their option as a 1-based index into
 * wheelOptions, so one number picks both the visible wheel set and the set that gets materials.
 */
using UnityEngine;

public partial class DorroTorUI : MonoBehaviour
{
	public virtual void DorroTorBaseDeepBaseNodes(bool fadeA, bool fadeG, float fadeTime)
	{
		// Last visible slot, 1-based. Slot k is drawn only when nodeStart <= k <= nodeCounter. For
		// example, nodeStart 2 and nodeCount 3 give nodeCounter 4, so slots 2 to 4 are drawn and
		// slot 1 is skipped.
		int nodeCounter = (nodeCount + (nodeStart - 1));
		if (nodeCounter >= 1 && nodeStart < 2)
		{
			// Only slots 1 and 7 can fade, each under its own flag. The rest always use the plain
			// alpha path.
			if (fadeA)
			{
				if (activeNodes[0])
				{
					// Lerping from white toward transparent by fadeTime means fadeTime 0 draws
					// fully opaque and 1 draws invisible. An active node at fadeTime 0.5 ends up
					// at alpha 0.5.
					DrawTextureWithTexCoordsColor(dorrotorNodeA, buttonTextures, GetCoords("Node"), Color.Lerp(Color.white, new Color(1, 1, 1, 0), fadeTime), true);
					DrawTextureWithTexCoordsColor(dorrotorNodeB, buttonTextures, GetCoords("Node"), Color.Lerp(Color.white, new Color(1, 1, 1, 0), fadeTime), true);
				}
				else
				{
					// An inactive node starts at half alpha and fades from there, so fadeTime 0.5
					// gives alpha 0.25.
					DrawTextureWithTexCoordsColor(dorrotorNodeA, buttonTextures, GetCoords("Node"), Color.Lerp(new Color(1, 1, 1, 0.5f), new Color(1, 1, 1, 0), fadeTime), true);
					DrawTextureWithTexCoordsColor(dorrotorNodeB, buttonTextures, GetCoords("Node"), Color.Lerp(new Color(1, 1, 1, 0.5f), new Color(1, 1, 1, 0), fadeTime), true);
				}
			}
			else
			{
				if (activeNodes[0])
				{
					// GUI.color stays set for every later IMGUI draw, so each slot sets its own
					// alpha before it draws. Active nodes draw opaque and inactive ones at 0.5.
					var colour = GUI.color;
					colour.a = 1f;
					GUI.color = colour;
				}
				else
				{
					var colour = GUI.color;
					colour.a = 0.5f;
					GUI.color = colour;
				}
				GUI.DrawTextureWithTexCoords(dorrotorNodeA, buttonTextures, GetCoords("Node"));
				GUI.DrawTextureWithTexCoords(dorrotorNodeB, buttonTextures, GetCoords("Node"));
			}
		}

		if (nodeCounter >= 2 && nodeStart < 3)
		{
			if (activeNodes[1])
			{
				var colour = GUI.color;
				colour.a = 1f;
				GUI.color = colour;
			}
			else
			{
				var colour = GUI.color;
				colour.a = 0.5f;
				GUI.color = colour;
			}
			GUI.DrawTextureWithTexCoords(dorrotorNodeC, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(dorrotorNodeD, buttonTextures, GetCoords("Node"));
		}

		if (nodeCounter >= 3 && nodeStart < 4)
		{
			if (activeNodes[2])
			{
				var colour = GUI.color;
				colour.a = 1f;
				GUI.color = colour;
			}
			else
			{
				var colour = GUI.color;
				colour.a = 0.5f;
				GUI.color = colour;
			}
			GUI.DrawTextureWithTexCoords(dorrotorNodeE, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(dorrotorNodeF, buttonTextures, GetCoords("Node"));
		}

		if (nodeCounter >= 4 && nodeStart < 5)
		{
			if (activeNodes[3])
			{
				var colour = GUI.color;
				colour.a = 1f;
				GUI.color = colour;
			}
			else
			{
				var colour = GUI.color;
				colour.a = 0.5f;
				GUI.color = colour;
			}
			GUI.DrawTextureWithTexCoords(dorrotorNodeG, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(dorrotorNodeH, buttonTextures, GetCoords("Node"));
		}

		if (nodeCounter >= 5 && nodeStart < 6)
		{
			if (activeNodes[4])
			{
				var colour = GUI.color;
				colour.a = 1f;
				GUI.color = colour;
			}
			else
			{
				var colour = GUI.color;
				colour.a = 0.5f;
				GUI.color = colour;
			}
			GUI.DrawTextureWithTexCoords(dorrotorNodeI, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(dorrotorNodeJ, buttonTextures, GetCoords("Node"));
		}

		if (nodeCounter >= 6 && nodeStart < 7)
		{
			if (activeNodes[5])
			{
				var colour = GUI.color;
				colour.a = 1f;
				GUI.color = colour;
			}
			else
			{
				var colour = GUI.color;
				colour.a = 0.5f;
				GUI.color = colour;
			}
			GUI.DrawTextureWithTexCoords(dorrotorNodeK, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(dorrotorNodeL, buttonTextures, GetCoords("Node"));
		}

		if (nodeCounter >= 7 && nodeStart < 8)
		{
			if (fadeG)
			{
				if (activeNodes[6])
				{
					DrawTextureWithTexCoordsColor(dorrotorNodeM, buttonTextures, GetCoords("Node"), Color.Lerp(Color.white, new Color(1, 1, 1, 0), fadeTime), true);
					DrawTextureWithTexCoordsColor(dorrotorNodeN, buttonTextures, GetCoords("Node"), Color.Lerp(Color.white, new Color(1, 1, 1, 0), fadeTime), true);
				}
				else
				{
					DrawTextureWithTexCoordsColor(dorrotorNodeM, buttonTextures, GetCoords("Node"), Color.Lerp(new Color(1, 1, 1, 0.5f), new Color(1, 1, 1, 0), fadeTime), true);
					DrawTextureWithTexCoordsColor(dorrotorNodeN, buttonTextures, GetCoords("Node"), Color.Lerp(new Color(1, 1, 1, 0.5f), new Color(1, 1, 1, 0), fadeTime), true);
				}
			}
			else
			{
				if (activeNodes[6])
				{
					var colour = GUI.color;
					colour.a = 1f;
					GUI.color = colour;
				}
				else
				{
					var colour = GUI.color;
					colour.a = 0.5f;
					GUI.color = colour;
				}
				GUI.DrawTextureWithTexCoords(dorrotorNodeM, buttonTextures, GetCoords("Node"));
				GUI.DrawTextureWithTexCoords(dorrotorNodeN, buttonTextures, GetCoords("Node"));
			}
		}

		if (nodeCounter >= 8 && nodeStart < 9)
		{
			if (activeNodes[7])
			{
				var colour = GUI.color;
				colour.a = 1f;
				GUI.color = colour;
			}
			else
			{
				var colour = GUI.color;
				colour.a = 0.5f;
				GUI.color = colour;
			}
			GUI.DrawTextureWithTexCoords(dorrotorNodeO, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(dorrotorNodeP, buttonTextures, GetCoords("Node"));
		}

		// Puts alpha back to 1 so the buttons below, and any GUI drawn after this method, are not
		// left at an inactive node's half alpha.
		var resetColour = GUI.color;
		resetColour.a = 1f;
		GUI.color = resetColour;

		// Buttons go through the same slot window as the nodes. They are drawn afterwards, so they
		// sit on top of the node textures.
		if (nodeCounter >= 1 && nodeStart < 2)
		{
			if (fadeA)
				DrawTextureWithTexCoordsColor(dorrotorButtonA, buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(Color.white, new Color(1, 1, 1, 0), fadeTime), true);
			else
				GUI.DrawTextureWithTexCoords(dorrotorButtonA, buttonTextures, GetCoords("ButtonGrey"));
		}
		if (nodeCounter >= 2 && nodeStart < 3)
			GUI.DrawTextureWithTexCoords(dorrotorButtonB, buttonTextures, GetCoords("ButtonGrey"));
		if (nodeCounter >= 3 && nodeStart < 4)
			GUI.DrawTextureWithTexCoords(dorrotorButtonC, buttonTextures, GetCoords("ButtonGrey"));
		if (nodeCounter >= 4 && nodeStart < 5)
			GUI.DrawTextureWithTexCoords(dorrotorButtonD, buttonTextures, GetCoords("ButtonGrey"));
		if (nodeCounter >= 5 && nodeStart < 6)
			GUI.DrawTextureWithTexCoords(dorrotorButtonE, buttonTextures, GetCoords("ButtonGrey"));
		if (nodeCounter >= 6 && nodeStart < 7)
			GUI.DrawTextureWithTexCoords(dorrotorButtonF, buttonTextures, GetCoords("ButtonGrey"));
		if (nodeCounter >= 7 && nodeStart < 8)
		{
			if (fadeG)
				DrawTextureWithTexCoordsColor(dorrotorButtonG, buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(Color.white, new Color(1, 1, 1, 0), fadeTime), true);
			else
				GUI.DrawTextureWithTexCoords(dorrotorButtonG, buttonTextures, GetCoords("ButtonGrey"));
		}
		if (nodeCounter >= 8 && nodeStart < 9)
			GUI.DrawTextureWithTexCoords(dorrotorButtonH, buttonTextures, GetCoords("ButtonGrey"));
	}

	/// <summary>
	/// Handles a one-finger or mouse drag that steps the paint or caliper colour. Progress is kept
	/// in dorrotorDeepPaintSwitchTime from 0 to 1.
	/// </summary>
	public virtual void SwipeToChangePaints()
	{
		// One colour step takes a drag of 10% of the screen height. For example, when h is 1000 a
		// step is 100 px.
		float swipePower = (h * .1f);

		// In the editor the mouse stands in for a finger. On device the first touch drives the
		// same steps.
		if (Application.isEditor)
		{
			if (Input.GetMouseButtonDown(0))
			{
				lastTouch = Input.mousePosition;
				// A drag counts only if it starts inside the rectangle from the origin to 40% of
				// the width and 50% of the height. For Input.mousePosition the origin is the
				// bottom-left corner.
				if (new Rect(0, 0, w * .4f, h * .5f).Contains(lastTouch))
				{
					// paintSwipeMode stays true for as long as a counted drag runs, and is cleared
					// on release.
					cameraNavigation.paintSwipeMode = true;
					startTouch = true;
					lastTouchDir = 0;
				}
				else
				{
					startTouch = false;
					lastTouchDir = 0;
				}
			}
			else
			{
				// This branch is skipped on the frame the button goes down, so tracking begins on
				// the next frame.
				if (Input.GetMouseButton(0))
				{
					if (startTouch)
					{
						// dorrotorDeepPaintSwitch is set here but never cleared in this method.
						dorrotorDeepPaintSwitch = true;

						// Locks the drag to one axis once it moves more than 1% of h from the
						// anchor: 1 is vertical and 2 is horizontal. Vertical is tested first, so
						// a diagonal start locks vertical.
						if (lastTouchDir == 0)
							if (!(Input.mousePosition.y <= lastTouch.y + (h * .01f)))
								lastTouchDir = 1;
							else if (!(Input.mousePosition.y >= lastTouch.y - (h * .01f)))
								lastTouchDir = 1;
							else if (!(Input.mousePosition.x <= lastTouch.x + (h * .01f)))
								lastTouchDir = 2;
							else if (!(Input.mousePosition.x >= lastTouch.x - (h * .01f)))
								lastTouchDir = 2;

						// Up and left set DirectionUp true, while down and right set it false.
						// Mathf.Lerp clamps its t, so progress is distance / swipePower held
						// within 0 to 1. For example, 40 px up with h 1000 gives 0.4.
						if (Input.mousePosition.y > lastTouch.y && lastTouchDir == 1)
						{
							dorrotorDeepPaintSwitchDirectionUp = true;
							dorrotorDeepPaintSwitchTime = Mathf.Lerp(0, 1, (Input.mousePosition.y - lastTouch.y) / swipePower);
						}
						else if (Input.mousePosition.y < lastTouch.y && lastTouchDir == 1)
						{
							dorrotorDeepPaintSwitchDirectionUp = false;
							dorrotorDeepPaintSwitchTime = Mathf.Lerp(0, 1, (lastTouch.y - Input.mousePosition.y) / swipePower);
						}
						else if (Input.mousePosition.x > lastTouch.x && lastTouchDir == 2)
						{
							dorrotorDeepPaintSwitchDirectionUp = false;
							dorrotorDeepPaintSwitchTime = Mathf.Lerp(0, 1, (Input.mousePosition.x - lastTouch.x) / swipePower);
						}
						else if (Input.mousePosition.x < lastTouch.x && lastTouchDir == 2)
						{
							dorrotorDeepPaintSwitchDirectionUp = true;
							dorrotorDeepPaintSwitchTime = Mathf.Lerp(0, 1, (lastTouch.x - Input.mousePosition.x) / swipePower);
						}

						// Once the drag goes past one step (h * .1, the same as swipePower),
						// progress resets and the anchor moves to the current pointer. A long drag
						// therefore steps one colour per 10% of height it covers.
						if (lastTouchDir == 1)
						{
							if (!(Input.mousePosition.y <= lastTouch.y + (h * .1f)))
							{
								dorrotorDeepPaintSwitchTime = 0;
								lastTouch = Input.mousePosition;
								UpdatePaintColour();
							}
							else if (!(Input.mousePosition.y >= lastTouch.y - (h * .1f)))
							{
								dorrotorDeepPaintSwitchTime = 0;
								lastTouch = Input.mousePosition;
								UpdatePaintColour();
							}
						}
						else if (lastTouchDir == 2)
							if (!(Input.mousePosition.x <= lastTouch.x + (h * .1f)))
							{
								dorrotorDeepPaintSwitchTime = 0;
								lastTouch = Input.mousePosition;
								UpdatePaintColour();
							}
							else if (!(Input.mousePosition.x >= lastTouch.x - (h * .1f)))
							{
								dorrotorDeepPaintSwitchTime = 0;
								lastTouch = Input.mousePosition;
								UpdatePaintColour();
							}
					}
				}
				else
				{
					// On release, progress decays by elapsed time and is clamped at 0, so a full
					// bar empties in about one second. The axis lock is also cleared.
					dorrotorDeepPaintSwitchTime = Mathf.Clamp(dorrotorDeepPaintSwitchTime - Time.deltaTime, 0, 1);
					startTouch = false;
					lastTouchDir = 0;
					cameraNavigation.paintSwipeMode = false;
				}
			}
		}
		else
		{
			// With no touches, the else branch below runs the same release handling as the
			// mouse-up case.
			if (Input.touchCount >= 1)
			{
				// The Began phase sets the anchor and decides whether this drag counts. The
				// tracking below still runs on that same frame.
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					lastTouch = Input.GetTouch(0).position;
					if (new Rect(0, 0, w * .4f, h * .5f).Contains(lastTouch))
					{
						cameraNavigation.paintSwipeMode = true;
						startTouch = true;
						lastTouchDir = 0;
					}
					else
					{
						startTouch = false;
						lastTouchDir = 0;
					}
				}
				if (startTouch)
				{
					dorrotorDeepPaintSwitch = true;

					if (lastTouchDir == 0)
						if (!(Input.mousePosition.y <= lastTouch.y + (h * .01f)))
							lastTouchDir = 1;
						else if (!(Input.mousePosition.y >= lastTouch.y - (h * .01f)))
							lastTouchDir = 1;
						else if (!(Input.mousePosition.x <= lastTouch.x + (h * .01f)))
							lastTouchDir = 2;
						else if (!(Input.mousePosition.x >= lastTouch.x - (h * .01f)))
							lastTouchDir = 2;

					if (Input.mousePosition.y > lastTouch.y && lastTouchDir == 1)
					{
						dorrotorDeepPaintSwitchDirectionUp = true;
						dorrotorDeepPaintSwitchTime = Mathf.Lerp(0, 1, (Input.GetTouch(0).position.y - lastTouch.y) / swipePower);
					}
					else if (Input.mousePosition.y < lastTouch.y && lastTouchDir == 1)
					{
						dorrotorDeepPaintSwitchDirectionUp = false;
						dorrotorDeepPaintSwitchTime = Mathf.Lerp(0, 1, (lastTouch.y - Input.GetTouch(0).position.y) / swipePower);
					}
					else if (Input.mousePosition.x > lastTouch.x && lastTouchDir == 2)
					{
						dorrotorDeepPaintSwitchDirectionUp = false;
						dorrotorDeepPaintSwitchTime = Mathf.Lerp(0, 1, (Input.GetTouch(0).position.x - lastTouch.x) / swipePower);
					}
					else if (Input.mousePosition.x < lastTouch.x && lastTouchDir == 2)
					{
						dorrotorDeepPaintSwitchDirectionUp = true;
						dorrotorDeepPaintSwitchTime = Mathf.Lerp(0, 1, (lastTouch.x - Input.GetTouch(0).position.x) / swipePower);
					}

					if (lastTouchDir == 1)
					{
						if (!(Input.GetTouch(0).position.y <= lastTouch.y + (h * .1f)))
						{
							dorrotorDeepPaintSwitchTime = 0;
							lastTouch = Input.mousePosition;
							UpdatePaintColour();
						}
						else if (!(Input.GetTouch(0).position.y >= lastTouch.y - (h * .1f)))
						{
							dorrotorDeepPaintSwitchTime = 0;
							lastTouch = Input.mousePosition;
							UpdatePaintColour();
						}
					}
					else if (lastTouchDir == 2)
						if (!(Input.GetTouch(0).position.x <= lastTouch.x + (h * .1f)))
						{
							dorrotorDeepPaintSwitchTime = 0;
							lastTouch = Input.mousePosition;
							UpdatePaintColour();
						}
						else if (!(Input.GetTouch(0).position.x >= lastTouch.x - (h * .1f)))
						{
							dorrotorDeepPaintSwitchTime = 0;
							lastTouch = Input.mousePosition;
							UpdatePaintColour();
						}
				}
			}
			else
			{
				dorrotorDeepPaintSwitchTime = Mathf.Clamp(dorrotorDeepPaintSwitchTime - Time.deltaTime, 0, 1);
				startTouch = false;
				lastTouchDir = 0;
				cameraNavigation.paintSwipeMode = false;
			}
		}
	}

	/// <summary>
	/// Moves the selected index one place in the direction the swipe last set, wrapping at both
	/// ends. The colour array is fetched only for its length. For example, with 8 colours, index 7
	/// going up wraps to 0, and index 0 going down wraps to 7.
	/// </summary>
	public virtual void UpdatePaintColour()
	{
		// Any discover mode other than Paint or Calipers leaves both indexes unchanged.
		if (dorrotorDiscoverMode == DorrotorDiscoverMode.Paint)
		{
			Color[] colours = DorroTorColours.ExteriorColours();
			if (dorrotorDeepPaintSwitchDirectionUp)
			{
				if (discoverModePaint + 1 >= colours.Length)
					discoverModePaint = 0;
				else
					discoverModePaint++;
			}
			else
			{
				if (discoverModePaint - 1 < 0)
					discoverModePaint = colours.Length - 1;
				else
					discoverModePaint--;
			}
		}
		else if (dorrotorDiscoverMode == DorrotorDiscoverMode.Calipers)
		{
			Color[] colours = DorroTorColours.CaliperColours();
			if (dorrotorDeepPaintSwitchDirectionUp)
			{
				if (discoverModeCaliper + 1 >= colours.Length)
					discoverModeCaliper = 0;
				else
					discoverModeCaliper++;
			}
			else
			{
				if (discoverModeCaliper - 1 < 0)
					discoverModeCaliper = colours.Length - 1;
				else
					discoverModeCaliper--;
			}
		}
	}

	/// <summary>
	/// Fills carbonExterior with the direct children of carbonModel, then the direct children of
	/// nocarbonModel, then paintCarbons, then palladiumCarbons, in that order. Both models are read
	/// without a null check, so both must be assigned.
	/// </summary>
	public virtual void GetCarbonModel()
	{
		// The array size is the exact total of all four sources, so every slot is filled.
		carbonExterior = new GameObject[carbonModel.transform.childCount + nocarbonModel.transform.childCount + paintCarbons.Length + palladiumCarbons.Length];
		int count = 0;
		foreach (Transform child in carbonModel.transform)
		{
			carbonExterior[count] = child.gameObject;
			count++;
		}
		foreach (Transform child in nocarbonModel.transform)
		{
			carbonExterior[count] = child.gameObject;
			count++;
		}
		foreach (GameObject child in paintCarbons)
		{
			carbonExterior[count] = child;
			count++;
		}
		foreach (GameObject child in palladiumCarbons)
		{
			carbonExterior[count] = child;
			count++;
		}
	}

	/// <summary>
	/// Each call flips carbonMode, so two calls bring back the starting look. Carbon on shows
	/// carbonModel and gives both carbon lists the carbon material. Carbon off shows nocarbonModel
	/// and gives each list its own material.
	/// </summary>
	public virtual void UpdateCarbonMode(bool showDisplay)
	{
		carbonMode = !carbonMode;
		if (carbonMode)
		{
			if (carbonModel)
				carbonModel.SetActive(true);
			if (nocarbonModel)
				nocarbonModel.SetActive(false);

			foreach (GameObject child in paintCarbons)
				child.GetComponent<Renderer>().material = carbonOptonCarbon;
			foreach (GameObject child in palladiumCarbons)
				child.GetComponent<Renderer>().material = carbonOptonCarbon;

			// showDisplay only decides whether a title is shown. The model and material changes
			// happen either way.
			if (showDisplay)
				SetDisplayTitle("CARBON EXTERIOR");
		}
		else
		{
			if (carbonModel)
				carbonModel.SetActive(false);
			if (nocarbonModel)
				nocarbonModel.SetActive(true);

			foreach (GameObject child in paintCarbons)
				child.GetComponent<Renderer>().material = carbonOptonPaint;
			foreach (GameObject child in palladiumCarbons)
				child.GetComponent<Renderer>().material = carbonOptonPalladium;

			if (showDisplay)
				SetDisplayTitle("NO CARBON EXTERIOR");
		}
	}

	/// <summary>
	/// Shows the front and back wheels of entry option-1 in wheelOptions and hides every other
	/// entry. Option 0, or any value past the list, hides all of them.
	/// </summary>
	public virtual void ChangeWheels(int option)
	{
		wheelOption = option;
		// Resets selectedWheelRotate whenever the wheel set changes.
		selectedWheelRotate = 0;

		int optionCounter = 0;
		int optionModel = (option - 1);
		foreach (WheelOption child in wheelOptions)
		{
			if (optionCounter == optionModel)
			{
				if (child.wheelsFront)
					child.wheelsFront.SetActive(true);
				if (child.wheelsBack)
					child.wheelsBack.SetActive(true);
			}
			else
			{
				if (child.wheelsFront)
					child.wheelsFront.SetActive(false);
				if (child.wheelsBack)
					child.wheelsBack.SetActive(false);
			}
			optionCounter++;
		}
	}

	/// <summary>
	/// The option picks the finish and also, through option-1, the wheelOptions entry that receives
	/// it. Only that entry is changed.
	/// </summary>
	public virtual void ChangeWheelMaterials(int option)
	{
		wheelMaterialOption = option;
		
		int optionCounter = 0;
		int optionModel = (option - 1);
		Material[] wheelMaterials = new Material[]
		{
			wheelMaterial_Silver, wheelMaterial_Stealth, wheelMaterial_DiamondA, wheelMaterial_DiamondB
		};

		Material wheelMaterialA = null;
		Material wheelMaterialB = null;
		Texture2D wheelTextureHub = null;

		// Material A is always silver. B is DiamondB for 1, Stealth for 2 and DiamondA for 3 and
		// 4. Options 3 and 4 differ only in the hub texture, which is the stealth hub just for
		// option 3.
		if (option == 1)
		{
			wheelMaterialA = wheelMaterials[0];
			wheelMaterialB = wheelMaterials[3];
			wheelTextureHub = wheelTextureHub_other;
		}
		else if (option == 2)
		{
			wheelMaterialA = wheelMaterials[0];
			wheelMaterialB = wheelMaterials[1];
			wheelTextureHub = wheelTextureHub_other;
		}
		else if (option == 3)
		{
			wheelMaterialA = wheelMaterials[0];
			wheelMaterialB = wheelMaterials[2];
			wheelTextureHub = wheelTextureHub_stealth;
		}
		else if (option == 4)
		{
			wheelMaterialA = wheelMaterials[0];
			wheelMaterialB = wheelMaterials[2];
			wheelTextureHub = wheelTextureHub_other;
		}

		foreach (WheelOption child in wheelOptions)
		{
			if (optionCounter == optionModel)
			{
				if (child.wheelsFront)
				{
					// Renderer.materials hands back an array. Slots are changed in that array, and
					// it is assigned back to the renderer below so the changes take effect.
					Material[] front = child.wheelsFront.GetComponent<Renderer>().materials;
					// A negative slot ID means that material slot is left untouched.
					if (child.wheelsFrontAID >= 0)
					{
						front[child.wheelsFrontAID] = wheelMaterialA;
						// mainTexture is written on the Material object just placed in the slot.
						// Anything else using that same material picks up the AO texture too.
						if (child.wheelsAO)
							front[child.wheelsFrontAID].mainTexture = child.wheelsAO;
					}
					if (child.wheelsFrontBID >= 0)
					{
						front[child.wheelsFrontBID] = wheelMaterialB;
						if (child.wheelsAO)
							front[child.wheelsFrontBID].mainTexture = child.wheelsAO;
					}
					// If there is a separate hub renderer, the hub texture goes on that renderer's
					// material; otherwise it goes on the hub slot of the wheel renderer.
					if (child.wheelsFrontHubID >= 0)
					{
						if (child.wheelsHubFront)
							child.wheelsHubFront.GetComponent<Renderer>().material.mainTexture = wheelTextureHub;
						else
							front[child.wheelsFrontHubID].mainTexture = wheelTextureHub;
					}
					child.wheelsFront.GetComponent<Renderer>().materials = front;
				}
				// The back wheels follow the same slot rules as the front, using their own IDs.
				if (child.wheelsBack)
				{
					Material[] back = child.wheelsBack.GetComponent<Renderer>().materials;
					if (child.wheelsBackAID >= 0)
					{
						back[child.wheelsBackAID] = wheelMaterialA;
						if (child.wheelsAO)
							back[child.wheelsBackAID].mainTexture = child.wheelsAO;
					}
					if (child.wheelsBackBID >= 0)
					{
						back[child.wheelsBackBID] = wheelMaterialB;
						if (child.wheelsAO)
							back[child.wheelsBackBID].mainTexture = child.wheelsAO;
					}
					if (child.wheelsBackHubID >= 0)
					{
						if (child.wheelsHubBack)
							child.wheelsHubBack.GetComponent<Renderer>().material.mainTexture = wheelTextureHub;
						else
							back[child.wheelsBackHubID].mainTexture = wheelTextureHub;
					}
					child.wheelsBack.GetComponent<Renderer>().materials = back;
				}
			}
			optionCounter++;
		}
	}

	/// <summary>
	/// Both overloads start the three-argument SetCarpaintColour as a coroutine and always pass
	/// true as its last argument. The one-argument form passes false for skip.
	/// </summary>
	public virtual void SetCarpaintColour(int paintColourID) => StartCoroutine_Auto(SetCarpaintColour(paintColourID, false, true));
	public virtual void SetCarpaintColour(int paintColourID, bool skip) => StartCoroutine_Auto(SetCarpaintColour(paintColourID, skip, true));
}
