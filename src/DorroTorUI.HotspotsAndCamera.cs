/*
 * Drives a car viewer's immediate-mode GUI: a hotspot info panel, a fading title label, an airflow
 * effect with its speed slider, AR/3D and interior toggles, and the camera moves between those
 * modes. Most features are split into an update method that advances clamped,
 * Time.deltaTime-driven ramps or picks hotspots, and a GUI method that reads those fields to draw.
 * Font sizes are refitted only when si reports a resolution change or a per-panel update flag is
 * set; after that the flag is cleared and si.ResChangeUpdatesMade is called. Camera state moves
 * through arToggle, arToggleStart, arToggleEnd and arToggleInside, and coroutines handle the
 * interior entry and exit steps.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class DorroTorUI : MonoBehaviour
{
	public virtual void HotspotPanel ()
	{
		// Saves the incoming GUI alpha so it can be put back at the end, because the panel changes
		// GUI.color.a several times while drawing.
		float showPanelAlpha = GUI.color.a ;
		
		if(hotspotPanelShow)
		{
			bool landscape = true ;
			// Layout is proportional to screen width w and height h, with the opaque texture on
			// the top half and the translucent one on the bottom; on a 1000x800 screen the title
			// band spans y 456 to 496.
			Rect render_panelbg_rect     = new Rect (0, 0, w, h*0.5f);
			Rect render_panelbg2_rect    = new Rect(0, h * 0.5f, w, h* 0.5f);
			Rect render_title_tyres_rect = new Rect(w * 0.03f, h * 0.53f, w * 0.187f, h * 0.077f);
			Rect render_title_rect       = new Rect(0, h*0.57f, w, h*0.05f);
			Rect render_subtitle_rect    = new Rect(w * 0.11f, h * 0.65f, w * 0.78f, h * 0.15f);
			Rect render_button_rect      = new Rect(w * 0.4325f, h * 0.87f,  w * 0.135f, h * 0.04f);
			
			if(!landscape)
			{
				render_panelbg_rect    = new Rect(0, -(h * 0.25f), w, h * 0.5f);
				render_panelbg2_rect   = new Rect(0, h * 0.25f, w, h * 0.75f);
				render_title_tyres_rect= new Rect(w * 0.03f, h * 0.28f, w * 0.25f, h * 0.102f);
				render_title_rect	   = new Rect    (0, h*0.28f, w, h*0.14f);
				render_subtitle_rect   = new Rect(w * 0.11f, h * 0.45f, w * 0.78f, h * 0.4f);
				render_button_rect     = new Rect(w * 0.4325f, h * 0.86f,  w* 0.2f, h * 0.06f);
			}
			
			float opacity = 1;
			Color panelColor = GUI.color;
			panelColor.a = opacity;
			GUI.color = panelColor;
	        GUI.DrawTexture(render_panelbg_rect, hotspotPanel);
	        GUI.DrawTexture(render_panelbg2_rect, hotspotPanel_trans);
			
			// The title is compared in upper case because HotspotPanelUpdate stores display_title
			// through ToUpper.
			if(display_title == "TYRES") GUI.DrawTexture(render_title_tyres_rect, hotspotPanel_tyres);
			
			// Fonts are fitted only after a resolution change or after a new hotspot sets
			// info_update, not on every GUI pass.
			if(si.resChanged || info_update)
			{
				InitTitleStyles();
				InitInfoStyles();
				InitVideoStyles();				
				// titleContent was just rebuilt from display_title by InitTitleStyles, so the Init
				// calls must run before this fit. The button text below is fitted to half the
				// button height.
				titleFontSize = si.CalculateIdealMaximumFontSize( titleStyle, titleContent, render_title_rect.width, render_title_rect.height, true );				
				titleStyle.fontSize = (int)titleFontSize;
				infoFontSize = si.CalculateIdealMaximumFontSize( infoStyle, new GUIContent(info_text), render_subtitle_rect.width, render_subtitle_rect.height, false );				
				infoStyle.fontSize = (int)infoFontSize;
				videoFontSize = si.CalculateIdealMaximumFontSize( videoStyle, new GUIContent("WATCH VIDEO"), render_button_rect.width, render_button_rect.height*0.5f, true );				
				videoStyle.fontSize = (int)videoFontSize;
				info_update = false;
				si.ResChangeUpdatesMade();					
			}
			
			GUI.Label(render_title_rect, new GUIContent(display_title), titleStyle);
			// The body text is drawn at 80% alpha, and alpha then returns to 1 for the buttons.
			opacity = 0.8f;
			panelColor = GUI.color;
			panelColor.a = opacity;
			GUI.color = panelColor;
			GUI.Label(render_subtitle_rect, new GUIContent(info_text), infoStyle);			
			opacity = 1f;
			panelColor = GUI.color;
			panelColor.a = opacity;
			GUI.color = panelColor;
			
			// Watch Video
			if(info_hs.hasMovie)
			{
				if(GUI.Button( render_button_rect, new GUIContent("WATCH VIDEO"), videoStyle )) Debug.Log("Watch Video");
			}
			
			// Play Audio
			if(display_title == "ENGINE") 
			{
				if(GUI.Button( render_button_rect, new GUIContent("PLAY AUDIO"), videoStyle ))
					engineSound.Play();
				
				if(engineSound.isPlaying)
				{
		            // The fraction of the clip already played scales both the bar width and the
		            // texture's u range, so the texture is cropped rather than squashed. For
		            // example, 3 s into a 12 s clip gives 0.25: a bar a quarter of the button wide
		            // showing the left quarter of video_duration_tex.
		            float engine_time_percent = engineSound.time / engineSound.clip.length;
		            Rect engine_render_rect = render_button_rect;
		            engine_render_rect.width = render_button_rect.width * engine_time_percent;
		            GUI.DrawTextureWithTexCoords( engine_render_rect, video_duration_tex, new Rect(0,0,engine_time_percent,1) );
		        }
			}
			
			// CLOSE BUTTON
			Rect render_close = new Rect(w - (w*0.1f), w*0.03f, w*0.07f, w*0.07f);
			// The close icon is two layers from the buttonTextures atlas: a white button
			// background, then the black Close glyph.
			DrawTextureWithTexCoordsColor(render_close, buttonTextures, GetCoords("ButtonWhite"), Color.white);
			DrawTextureWithTexCoordsColor(render_close, buttonTextures, GetCoords("Close"), Color.black);
			// The invisible hit button uses the rect returned by UpsizeRect, not the drawn rect.
			render_close = UpsizeRect(render_close, 2);
			// Closing also stops engine audio, which may have started when the hotspot was
			// selected.
			if(GUI.Button(render_close, String.Empty, invisible)) { hotspotPanelShow = false; engineSound.Stop(); buttonSound.Play(); }
		}
		
		// Alpha is restored whether or not the panel was drawn.
		float opacityRst = showPanelAlpha;
		Color resetColor = GUI.color;
		resetColor.a = opacityRst;
		GUI.color = resetColor;
	}
	
	// UPDATE HOSTPOT PANEL TIMING
	public virtual void HotspotPanelUpdate ()
	{
		if(!hotspotPanelShow)
		{
			// The pulse advances only while the panel is hidden: PingPong over 0..2, minus 0.3,
			// clamped to 0.2..0.7. At t=0.4 this gives 0.2 (0.1 clamped up), and at t=1.0 it gives
			// 0.7.
			hotspotPulse = Mathf.Clamp(Mathf.PingPong(Time.time, 2) - 0.3f, 0.2f, 0.7f);
			// The panel ramp moves toward 0 or 1 at 2 per second, so a full fade takes half a
			// second.
			hotspotPanelTime = Mathf.Clamp(hotspotPanelTime - (Time.deltaTime*2.0f), 0, 1);
		}
		else hotspotPanelTime = Mathf.Clamp(hotspotPanelTime + (Time.deltaTime*2.0f), 0, 1);
		
		
		if(!hotspotPanelShow)
		{
			// A nonzero hotControl means an IMGUI control is being pressed, so that click belongs
			// to the GUI and no hotspot is picked.
			if(GUIUtility.hotControl != 0) return;

			bool uiRaycast = false;
			Vector3 trackClickPos;
			trackClickPos = Input.mousePosition;
			
			// Press stores the pointer position and camera pose. Release counts as a tap only if
			// the pointer moved less than 2% of screen width (20 px when w is 1000) and the camera
			// pose is exactly unchanged, so a drag that moved the camera opens nothing.
			if(Input.touchCount == 1)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					beginPos = Input.GetTouch(0).position;
					cameraPos = ARCamera.transform.position;
					cameraRot = ARCamera.transform.rotation;
				}
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					trackClickPos = Input.GetTouch(0).position;
					float moveDistTouch = Mathf.Abs(Vector2.Distance(trackClickPos, beginPos));
					if(moveDistTouch < (w * 0.02f) && Vector3.Distance(cameraPos, ARCamera.transform.position) == 0 && Quaternion.Angle(cameraRot, arCamera.transform.rotation) == 0) uiRaycast = true;
				}
			}
			
			if(Input.GetMouseButtonDown(0)) {
				beginPos = Input.mousePosition;
				cameraPos = ARCamera.transform.position;
				cameraRot = ARCamera.transform.rotation;
			}
			if(Input.GetMouseButtonUp(0))
			{
				trackClickPos = Input.mousePosition;
				float moveDist = Mathf.Abs(Vector2.Distance(trackClickPos, beginPos));
				if(moveDist < (w * 0.02f) && Vector3.Distance(cameraPos, ARCamera.transform.position) == 0 && Quaternion.Angle(cameraRot, arCamera.transform.rotation) == 0) uiRaycast = true;
			}
			
			// No hotspot picking while the view is inside the car.
			if(arToggleInside) uiRaycast = false;
	
			// The ray goes up to 1000 units against the layers in mask, and the result is stored
			// in the hit field.
			if (uiRaycast && Physics.Raycast(this.arCamera.ScreenPointToRay(trackClickPos), out this.hit, 1000, this.mask))
			{
				Hotspot currentHotspot = null;
				// Hotspots match by glowCollider name against the hit transform's name. The loop
				// does not break, so if several names match, the last one in the list wins;
				// hotspots with no glowCollider are skipped.
				foreach(Hotspot hotspot in this.hotspots)
	            {
					if(hotspot.glowCollider)
					{
		                if (hit.transform.name == hotspot.glowCollider.name)
		                {
		                    currentHotspot = hotspot;
		                }
					}
	            }
				
	          	if(currentHotspot != null)
	          	{
		            hotspotPanelShow = true;
		            info_hs = currentHotspot;
		            
		            // A language other than en, cn or de leaves display_title and info_text at
		            // their previous values.
		            if(language == Language.en)
		            {
		            	display_title = currentHotspot.name_en.ToUpper();
		            	info_text = currentHotspot.info_en;
		            }
		            else if(language == Language.cn)
		            {
		            	display_title = currentHotspot.name_cn.ToUpper();
		            	info_text = currentHotspot.info_cn;
		            }
		            else if(language == Language.de)
		            {
		            	display_title = currentHotspot.name_de.ToUpper();
		            	info_text = currentHotspot.info_de;
		            }
		                       
			        // Makes HotspotPanel refit its fonts for the new text on the next draw.
			        info_update = true;
		            buttonSound.Play();
		            // The ENGINE hotspot starts its sound as soon as it opens.
		            if(display_title == "ENGINE") engineSound.Play();
		        }
			}
		}
	}
	
	// SET TITLE OF DISPLAY LABEL
	public virtual void SetDisplayTitleFromColour ( int color )
	{
		// color is used directly as an index into the names, so a value outside the array throws.
		string[] colorNames = DorroTorColours.ExteriorColourNames();
		SetDisplayTitle(colorNames[color]);
	}
	
	// SET TITLE OF DISPLAY LABEL
	public virtual void SetDisplayTitleFromCaliperColour ( Color color )
	{
		Color[] colors = DorroTorColours.CaliperColours();
		string[] caliperNames = DorroTorColours.CaliperColourNames();
		
		// Colours are compared for exact equality; if none matches, the title is left unchanged.
		for(int i = 0; i < colors.Length; i++)
		{
			if(colors[i] == color)
			{
				SetDisplayTitle("Caliper: " + caliperNames[i]);
				break;
			}
		}
	}
	
	// SET TITLE OF DISPLAY LABEL		
	public virtual void SetDisplayTitle ( string title ) 
	{
		// Defaults to no delay and normal size.
		SetDisplayTitle(title, 0, false);
	}
	
	// SET TITLE OF DISPLAY LABEL		
	public virtual void SetDisplayTitle ( string title, float newTime, bool large ) 
	{
		display_title = title.ToUpper();
        // display_time counts up from -newTime in DisplayTitleUpdate, and display_time_start keeps
        // that start value. A newTime of 2 begins at -2, so fading in starts from the recorded
        // start.
        display_time=-newTime;
        display_time_start=-newTime;
        display_show = true;
        display_update = true;
        display_large = large;
	}	
	
	// INIT DISPLAY TITLE STYLES FORP GUI LABEL
	public virtual void InitTitleStyles()
	{
		// A new GUIStyle copied from the skin's Title style, so size changes made here leave the
		// skin's own style alone.
		titleStyle = new GUIStyle(guiSkin.GetStyle("Title"));
		// Content is taken from the current display_title, so call this after the title is set.
		titleFontSize = titleStyle.fontSize;
		titleContent = new GUIContent(display_title);
	}
	
	// INIT INFO STYLES FORP GUI LABEL
	public virtual void InitInfoStyles()
	{
		infoStyle = new GUIStyle(guiSkin.GetStyle("Info"));
		infoFontSize = infoStyle.fontSize;
		infoContent = new GUIContent(display_title);
	}
	
	// INIT VIDEO STYLES FORP GUI LABEL
	public virtual void InitVideoStyles()
	{
		videoStyle = new GUIStyle(guiSkin.GetStyle("video"));
		videoFontSize = videoStyle.fontSize;
		videoContent = new GUIContent(display_title);
	}
	
	// DISPLAY DISPLAY TITLE LABEL
	public virtual void DisplayTitle ()
	{
		if (display_show)
	    {
	        Color oldguicolor = GUI.color;
			
			// From 5 to 6, alpha falls as 6.01 - display_time (5.5 gives 0.51). Below 5, alpha is
			// display_time - display_time_start, which grows from 0 as time advances.
			if(display_time >= 5)
			{
				float oldalpha = 6.01f - display_time;
				Color oldguioutcolor = GUI.color;
				oldguioutcolor.a = oldalpha;
				GUI.color = oldguioutcolor;
			}
			else
			{
				float alpha = display_time - display_time_start;
				Color guioutcolor = GUI.color;
				guioutcolor.a = alpha ;
				GUI.color = guioutcolor;
			}
				
			// A band centred vertically, 16% of the screen height tall.
			Rect infoRect = new Rect(0, h * 0.5f - h * 0.08f, w, h * 0.16f);
				
			if(display_large)
			{
				// Large mode draws the panel background across the whole screen instead of just
				// the band.
				GUI.DrawTextureWithTexCoords(new Rect(0,0,w,h), buttonTextures, GetCoords("Panel"));
			}
			else
			{
		    	GUI.DrawTextureWithTexCoords(infoRect, buttonTextures, GetCoords("Panel"));
			}
		    
		    if(si.resChanged || display_update)
			{
				InitTitleStyles();
				
				GUIContent displayContent = new GUIContent(display_title);
				// The font is fitted to 80% of the band height.
				titleFontSize = si.CalculateIdealMaximumFontSize( titleStyle, displayContent, infoRect.width, infoRect.height*0.8f, true );
				titleStyle.fontSize = (int)titleFontSize;
				
				display_update = false;
				si.ResChangeUpdatesMade();				
			}
			
			GUI.Label(infoRect, new GUIContent(display_title), titleStyle);
					
			// Restores the complete previous GUI colour, not only its alpha.
			GUI.color = oldguicolor; 
	    }
	}
	
	// UPDATE DISPLAY TITLE
	public virtual void DisplayTitleUpdate ()
	{
		if (display_show)
	    {
			// Time advances at 2 per second and is clamped to -24..6; the upper clamp lets the ==6
			// test hit exactly. From a start of 0, the label lasts 3 s, with the final half second
			// fading out.
			display_time = Mathf.Clamp(display_time + (Time.deltaTime * 2), -24, 6);
	        if (display_time == 6)
	            display_show = false;
	    }
		else display_time = 0;
	}
	
	// IS AIRFLOW MODE TURNED ON
	public virtual bool IsAirFlowModeOn()
	{
		return airflowModeOn;
	}
	
	// AIRFLOW UPDATE
	public virtual void AirFlowUpdate()
	{
		if(airflowModeOn)
		{
			bool doorIsDown = true;
			// The doors count as down when the doorseal object is inactive or not assigned.
			if(doorseal) doorIsDown = !doorseal.activeSelf;
			if(doorIsDown || !hasDoors)
			{
				// Glass is clear and black when inside and interior_glassTest when outside; in
				// xray mode the materials are not touched.
				if(!xrayModeOn)
				{
					if(arToggleInside)
					{
						if(interiorWindow) interiorWindow.renderer.materials = new Material [] {interior_glassClear, interior_glassBlack};
						if(interiorDoorLWindow) interiorDoorLWindow.renderer.material = interior_glassClear;
						if(interiorDoorRWindow) interiorDoorRWindow.renderer.material = interior_glassClear;
					}
					else
					{
						if(interiorWindow) interiorWindow.renderer.materials = new Material [] {interior_glassTest, interior_glassTest};
						if(interiorDoorLWindow) interiorDoorLWindow.renderer.material = interior_glassTest;
						if(interiorDoorRWindow) interiorDoorRWindow.renderer.material = interior_glassTest;
					}
				}
				
				airflowObject.SetActive(true);
				airflowObjectGlow.SetActive(true);
				
				// airflowTime reaches 1 within half a second; AirFlowUI uses it to fade the nodes.
				airflowTime = Mathf.Clamp(airflowTime + (Time.deltaTime*2.0f), 0, 1);
				
				// Speed 3..24 maps to 0..1 through (speed-3)/21: speed 3 gives scale 10 and scroll
				// 1.2/s, and speed 24 gives scale 3 and 1.5/s. At 13.5 the value is 0.5, giving
				// 6.5 and 1.35. _AlphaOffset is decreased every frame to scroll the effect.
				airflowObject.renderer.material.SetFloat("_AlphaScale", Mathf.Lerp(10, 3, (airflowSpeed-3)/21f));
				airflowObject.renderer.material.SetFloat("_AlphaOffset", airflowObject.renderer.material.GetFloat("_AlphaOffset")- Time.deltaTime * Mathf.Lerp(1.2f, 1.5f, (airflowSpeed-3)/21f));
				
				airflowObjectGlow.renderer.material.SetFloat("_AlphaScale", Mathf.Lerp(10, 3, (airflowSpeed-3)/21f));
				airflowObjectGlow.renderer.material.SetFloat("_AlphaOffset", airflowObjectGlow.renderer.material.GetFloat("_AlphaOffset")- Time.deltaTime * Mathf.Lerp(1.2f, 1.5f, (airflowSpeed-3)/21f));
				
				// airflowPulse swings between 0.5 and 1.2, one second each way. airflowPulse2 goes
				// from 2 down to 1 over five seconds and back.
				airflowPulse = Mathf.Lerp(0.5f, 1.2f, Mathf.PingPong(Time.time, 1.0f) / 1.0f);
				airflowPulse2 = Mathf.Lerp(2, 1, Mathf.PingPong(Time.time, 5.0f) / 5.0f);
				
				airflowObject.renderer.material.SetFloat("_Glow", airflowPulse);
				airflowObjectGlow.renderer.material.SetFloat("_Glow", airflowPulse2);
			}
		}
		else
		{
			if(!xrayModeOn)
			{
				// When airflow is off, normal glass is restored unless xray is on.
				if(interiorWindow) interiorWindow.renderer.materials = new Material [] {interior_glassClear, interior_glassBlack};
				if(interiorDoorLWindow) interiorDoorLWindow.renderer.material = interior_glassClear;
				if(interiorDoorRWindow) interiorDoorRWindow.renderer.material = interior_glassClear;
			}
			
			airflowTime = Mathf.Clamp(airflowTime - (Time.deltaTime*2.0f), 0, 1);
			// The objects are deactivated only if currently active, which avoids repeated
			// SetActive calls.
			if(airflowObject.activeSelf)
			{
				airflowObject.SetActive(false);
				airflowObjectGlow.SetActive(false);
			}
		}
	}
	
	// AIRFLOW UI
	public virtual void AirFlowUI()
	{
		Rect airflowSlider;
		Rect airflowSliderPlus;
		// 22 nodes, one per whole speed from 3 to 24.
		Rect[] airflowSliderNodes = new Rect[22];
		
		// The minus button sits a quarter of the height from the bottom and the plus button a
		// quarter from the top; both are squares sized by width.
		airflowSlider = new Rect(w * 0.82f, h-(h*0.25f), w*0.06f, w*0.06f);
		airflowSliderPlus = new Rect(w * 0.82f, h-(h*0.75f), w*0.06f, w*0.06f);
		
		DrawTextureWithTexCoordsColor(airflowSliderPlus, buttonTextures, GetCoords("ButtonGrey"), new Color(1, 1, 1, 1));
		GUI.DrawTextureWithTexCoords(airflowSliderPlus, buttonTextures, GetCoords("Plus"));
		// Each button clamps the speed to 3..24 and plays the click sound.
		if(GUI.Button(airflowSlider, String.Empty, invisible)) { airflowSpeed = Mathf.Clamp(airflowSpeed-1, 3, 24); buttonSound.Play(); }

		DrawTextureWithTexCoordsColor(airflowSlider, buttonTextures, GetCoords("ButtonGrey"), new Color(1, 1, 1, 1));
		GUI.DrawTextureWithTexCoords(airflowSlider, buttonTextures, GetCoords("Minus"));
		if(GUI.Button(airflowSliderPlus, String.Empty, invisible)) { airflowSpeed = Mathf.Clamp(airflowSpeed+1, 3, 24); buttonSound.Play(); }
		
		float render_flowslider_x = airflowSliderPlus.x;
		float render_flowslider_y = airflowSliderPlus.y + (airflowSliderPlus.height*0.7f);
		float render_flowslider_height = w*0.06f;
		float render_flowslider_width = w*0.06f;
		// Node spacing is the gap from just below plus to the minus top, less half a button,
		// divided by 22. At 1000x800 this is (600-242-30)/22, about 14.9 px.
		float render_flowslider_offset = (airflowSlider.y - render_flowslider_y - (airflowSliderPlus.height/2)) / 22;
		
		// AIRFLOW SPEED INDICATOR NODES
		for(int i = airflowSliderNodes.Length -1; i >= 0 ; i--)
		{
			// i runs from 21 down to 0, so node 21 (speed 24) is placed at the top, matching the
			// slider's top value.
			airflowSliderNodes[i] = new Rect(render_flowslider_x, render_flowslider_y, render_flowslider_height, render_flowslider_width);
			render_flowslider_y += render_flowslider_offset;
			
			// The node for the floored current speed shows FlowSelect. Higher nodes are drawn
			// faded, with alpha up to 0.5 following airflowTime; lower nodes are drawn normally.
			if(Mathf.Floor(airflowSpeed) == i + 3)
			{
				GUI.DrawTextureWithTexCoords(airflowSliderNodes[i], buttonTextures, GetCoords("FlowSelect"));
			}
			else if(i > Mathf.Floor(airflowSpeed - 3))
			{
				DrawTextureWithTexCoordsColor(airflowSliderNodes[i], buttonTextures, GetCoords("Node"), new Color(1, 1, 1, Mathf.Lerp(0, 0.5f, airflowTime)), true);
				airflowSliderNodes[i] = new Rect(render_flowslider_x, render_flowslider_y, render_flowslider_offset, render_flowslider_width);
			}
			else
			{
				GUI.DrawTextureWithTexCoords(airflowSliderNodes[i], buttonTextures, GetCoords("Node"));
				airflowSliderNodes[i] = new Rect(render_flowslider_x, render_flowslider_y, render_flowslider_offset, render_flowslider_width);
			}
		}
		
		// Slider styles are set up once with their backgrounds cleared, so only the node textures
		// show under the slider.
		if(sliderBar == null)
		{
			sliderBar = GUI.skin.verticalSlider;
			sliderBar.normal.background = null;
			
			sliderThumb = GUI.skin.verticalSliderThumb;
			sliderThumb.normal.background = null;
			sliderThumb.hover.background = null;
			sliderThumb.active.background = null;
		}
		
		// The invisible slider covers the node column with the top at 24 and the bottom at 3, so
		// dragging up raises the speed. The value is a float, which is why the nodes use Floor.
		airflowSpeed = GUI.VerticalSlider (new Rect (render_flowslider_x, airflowSliderPlus.y+(airflowSliderPlus.height), render_flowslider_height, render_flowslider_offset * 22), airflowSpeed, 24 ,3, sliderBar, sliderThumb);
	}
					
	// INIT 3D STYLES
	public virtual void InitAR3DStyles()
	{
		ar3DStyle = new GUIStyle(guiSkin.GetStyle("ar3d"));
		ar3DFontSize = ar3DStyle.fontSize;
		ar3DContent = new GUIContent("AR");
	}
	
	// 3D/AR TOGGLE UI
	public virtual void Toggle3DUI() 
	{
		// A toggle 17% of the width, centred at the top (0.415 + 0.085 = 0.5).
		Rect render_track_rect = new Rect(w * 0.415f, h*0.05f, w* 0.17f, h * 0.05f);
		
		if(si.resChanged || ar3D_update)
		{
			InitAR3DStyles();						
			// The font is fitted with the text AR to 60% of the toggle height.
			ar3DFontSize = si.CalculateIdealMaximumFontSize( ar3DStyle, new GUIContent("AR"), render_track_rect.width, render_track_rect.height*0.6f, true);				
			ar3DStyle.fontSize = (int)ar3DFontSize;
			ar3D_update = false;
			si.ResChangeUpdatesMade();			
		}
		
		// The left half is the AR target and the right half is 3D.
		Rect trackAR_rect = new Rect(render_track_rect.x, render_track_rect.y, render_track_rect.width*0.5f , render_track_rect.height );
		Rect track3d_rect = new Rect(render_track_rect.x + render_track_rect.width*0.5f , render_track_rect.y, render_track_rect.width*0.5f, render_track_rect.height );
		
		// When arToggle is false, the texture is mirrored by shifting x by the width and using a
		// negative width, and the two text colours swap.
		if(arToggle)
		{
			GUI.DrawTexture(render_track_rect, mode_toggler);
			DrawTextWithColour(trackAR_rect, new GUIContent("AR"), ar3DStyle, Color.white);
			DrawTextWithColour(track3d_rect, new GUIContent("3D"), ar3DStyle, Color.black);
		}
		else
		{
			render_track_rect.x += render_track_rect.width;
			render_track_rect.width = -render_track_rect.width;
			GUI.DrawTexture(render_track_rect, mode_toggler);
			DrawTextWithColour(trackAR_rect, new GUIContent("AR"), ar3DStyle, Color.black);
			DrawTextWithColour(track3d_rect, new GUIContent("3D"), ar3DStyle, Color.white);
		}
		
		// Only the flags and the title change here; CameraARUpdate performs the camera transition
		// from arToggle. Leaving through AR first resets the interior state.
		if(GUI.Button(trackAR_rect, String.Empty, invisible))
		{
			arToggle = false;
			if(arToggleInside) SwitchBackToARFromInside();
			SetDisplayTitle("Augmented Reality");
			buttonSound.Play();
		}
		
		if(GUI.Button(track3d_rect, String.Empty, invisible))
		{
			arToggle = true;
			SetDisplayTitle("Touch Navigation");
			buttonSound.Play();
		}
	}
	
	// TOGGLE AR INSIDE UI
	public virtual void ToggleInsideViewUI() 
	{
		Rect render_inside_rect = new Rect(w*0.22f, w* 0.02f, w * 0.06f, w * 0.06f);
		DrawTextureWithTexCoordsColor(render_inside_rect, buttonTextures, GetCoords("ButtonGrey"), Color.white);
		if(arToggleInside) DrawTextureWithTexCoordsColor(render_inside_rect, buttonTextures, GetCoords("Minus"), Color.white);
		else DrawTextureWithTexCoordsColor(render_inside_rect, buttonTextures, GetCoords("Plus"), Color.white);
		
		if(GUI.Button(render_inside_rect, String.Empty, invisible ))
		{
			// Entering saves the camera pose as the start point that CameraARUpdate lerps from
			// toward the interior camera.
			arToggleInside = !arToggleInside;
			
			if(arToggleInside)
			{
				arToggleLastPos = ARCamera.transform.position;
				arToggleLastRot = ARCamera.transform.rotation;
				cameraNavigation.EnableLookMode();
				SetDisplayTitle("Interior View");
			}
			else
			{
				cameraNavigation.EnableOrbitMode();
				SetDisplayTitle("Exterior View");
			}
			buttonSound.Play();
		}
	}
	
	// CAMERA AR UPDATE
	public virtual void CameraARUpdate()
	{
		if(arToggle)
		{
			// arToggleTime ramps to 1.2 over 1.2 s. Lerp clamps t at 1, so the camera reaches the
			// fixed 3D pose at 1.0 and holds for 0.2 s before navigation is enabled.
			arToggleTime = Mathf.Clamp(arToggleTime + Time.deltaTime , 0, 1.2f);
		 	// Runs once on entering 3D: records poses, sends DisableQCar to this GameObject's
		 	// components, and switches to a black solid background.
		 	if(!arToggleStart)
			{
				backgroundGradient.SetActive(true);
				
				arToggleLastPos = ARCamera.transform.position;
				arToggleLastRot = ARCamera.transform.rotation;
				arToggleLastARPos = ARCamera.transform.position;
				arToggleLastARRot = ARCamera.transform.rotation;
				
				SendMessage("DisableQCar");
				
				arCamera.clearFlags = CameraClearFlags.SolidColor;
				arCamera.backgroundColor = Color.black;
				
				arToggleStart = true;
				// InitialPaintBlend runs at most once, either here or when tracking is first found
				// in AR mode.
				if(!doneInitialBlend)
				{
					doneInitialBlend = true;
					InitialPaintBlend();
				}
			}
				
			// Exact equality works because Clamp returns the bound 1.2 itself.
			if(arToggleTime == 1.2f)
			{
				if(!arToggleEnd)
				{
					cameraNavigation.enabled = true;
					arToggleEnd = true;
				}
				
				if(allowInside)
				{
					// The delay counts down from 3 after entering or exiting, leaving a gap before
					// the next proximity trigger.
					arToggleInsideDelay = Mathf.Clamp(arToggleInsideDelay-Time.deltaTime, 0, 3);
					
					float distA = Vector3.Distance(ARCamera.transform.position, arToggleInsideEntryA.transform.position);
					float distB = Vector3.Distance(ARCamera.transform.position, arToggleInsideEntryB.transform.position);
					float distC = Vector3.Distance(ARCamera.transform.position, arToggleInsideCamera.transform.position);
					
					if(!arToggleInside)
					{
						// Enters when within 1 unit of either entry marker and either the doors
						// are open or the model has no doors and allows going inside.
						if(arToggleInsideDelay == 0 && (distA < 1 || distB < 1) && (openDoors || (!hasDoors && canGoInside)) ) EnterCar();
					}
					else
					{
						// Exits when within 0.1 units of the interior camera point and dollyOut is
						// set through Dolly.
						if(arToggleInsideDelay == 0 && distC < 0.1f && dollyOut)
						{
							arToggleInsideDelay = 3.0f;
							StartCoroutine(ExitCar());
						}
					}
					
					if(arToggleInside)
					{
						// Inside, the time rises to 1.2 while lerping toward the interior camera.
						// Outside, it falls to -0.2 and lerps back while positive; at or below 0
						// the camera is left to navigation.
						arToggleInsideTime = Mathf.Clamp(arToggleInsideTime + Time.deltaTime , 0, 1.2f);
						if(arToggleInsideTime < 1.2f)
						{
							ARCamera.transform.position = Vector3.Lerp(arToggleLastPos, arToggleInsideCamera.transform.position, arToggleInsideTime);
							ARCamera.transform.rotation = Quaternion.Lerp(arToggleLastRot, arToggleInsideCamera.transform.rotation, arToggleInsideTime);
						}
					}
					else
					{
						arToggleInsideTime = Mathf.Clamp(arToggleInsideTime - Time.deltaTime , -0.2f, 1);
						if(arToggleInsideTime > 0)
						{
							ARCamera.transform.position = Vector3.Lerp(arToggleLastPos, arToggleInsideCamera.transform.position, arToggleInsideTime);
							ARCamera.transform.rotation = Quaternion.Lerp(arToggleLastRot, arToggleInsideCamera.transform.rotation, arToggleInsideTime);
						}
					}
				}
			}
			else
			{
				// Moves from the last AR pose to a fixed 3D viewpoint.
				ARCamera.transform.position = Vector3.Lerp(arToggleLastARPos, new Vector3(3,1,3.5f), arToggleTime);
				ARCamera.transform.rotation = Quaternion.Lerp(arToggleLastARRot, Quaternion.Euler(6.2f, 220.5f, 0), arToggleTime);
			}
		}
		else
		{
			// Runs once on leaving 3D: disables navigation, sends EnableQCar, and clears only
			// depth instead of painting black.
			arToggleTime = Mathf.Clamp(arToggleTime - Time.deltaTime , 0, 1);
			if(arToggleStart)
			{
				backgroundGradient.SetActive(false);
				cameraNavigation.enabled = false;
				SendMessage("EnableQCar");
				arCamera.clearFlags = CameraClearFlags.Depth;
				arToggleStart = false;
				arToggleEnd = false;
			}
			
			bool trackingAvailable = false;
			// If no entry in trackingP13 reports track, the camera is held at a fixed pose.
			foreach(Tracking track in trackingP13)
			{
				if(track.track) trackingAvailable = true;
			}
					
			if(!trackingAvailable)
			{
				ARCamera.transform.position = new Vector3(3,1,3.5f);
				ARCamera.transform.rotation = Quaternion.Euler(0, 45, 0);
			}
			else
			{
				if(!doneInitialBlend)
				{
					doneInitialBlend = true;
					InitialPaintBlend();
				}
			}
		}
	}
	
	// CHANGE BACK TO AR MODE
	public virtual void SwitchBackToARFromInside()
	{
		// arToggleTime 0 makes the next 3D entry replay its transition, and -0.2 stops any
		// interior lerp.
		arToggleTime = 0;
		arToggleInsideTime = -0.2f;
		arToggleInsideDelay = 3;
		
		// Shows the low-detail objects and hides the high-detail ones.
		StartCoroutine(TechObjectsLow(true));
		StartCoroutine(TechObjectsHigh(false));
		arToggleInsideAsk = false;
		arToggleInside = false;
		cameraNavigation.EnableOrbitMode();
	}
	
	// DOLLY OUT BACK TO AR DELAY
	public virtual IEnumerator DollyOutDelay()
	{
		// Keeps dollyOut false for about 0.8 s after entering, so a Dolly(true) in that window is
		// overwritten and cannot trigger an immediate exit.
		yield return new WaitForSeconds(0.2f);
		dollyOut = false;
		yield return new WaitForSeconds(0.2f);
		dollyOut = false;
		yield return new WaitForSeconds(0.2f);
		dollyOut = false;
		yield return new WaitForSeconds(0.2f);
		dollyOut = false;
	}
	
	// ENTER INSIDE OF CAR
	public virtual void EnterCar()
	{  
		dollyOut = false;
		arToggleInsideDelay = 3.0f;
		arToggleInsideAsk = true;
		arToggleInside = true;
		// Stores the camera's unit forward direction. ExitCar subtracts it from the saved pose, so
		// the return lerp ends one unit behind the entry point.
		arToggleLastPosBack = arCamera.transform.TransformDirection(Vector3.forward);
		arToggleLastPos = arCamera.transform.position;
		arToggleLastRot = arCamera.transform.rotation;
		cameraNavigation.EnableLookMode();
		SetDisplayTitle("Interior View");
		StartCoroutine(OpenDoorsDelay(1.0f));
		StartCoroutine(DollyOutDelay());
		StartCoroutine(TechObjectsLow(false));
		StartCoroutine(TechObjectsHigh(true));
	}
	
	// EXIT INSIDE OF CAR
	public virtual IEnumerator ExitCar()
	{
		// Turns off airflow and xray; if the doors are closed, opens them and waits 1.3 s before
		// moving out.
		airflowModeOn = false;
		xrayModeOn = false;
			
		if(!openDoors)
		{
			StartCoroutine(OpenDoors());
			yield return new WaitForSeconds(1.3f);
		}
		
		arToggleLastPos -= arToggleLastPosBack;
		arToggleInside = false;
		arToggleInsideAsk = false;
		cameraNavigation.EnableOrbitMode();
		SetDisplayTitle("Exterior View");
		StartCoroutine(TechObjectsLow(true));
		StartCoroutine(TechObjectsHigh(false));
	}
	
	// TOGGLE LOW RENDERING OBJECTS
	public virtual IEnumerator TechObjectsLow( bool action )
	{
		// Toggles one renderer per frame, yielding until end of frame between objects.
		foreach(GameObject techObject in techObjects_low)
		{
			techObject.renderer.enabled = action;
			yield return new WaitForEndOfFrame();
		}
	}
	
	// TOGGLE HIGH RENDERING OBJECTS
	public virtual IEnumerator TechObjectsHigh( bool action )
	{
		foreach(GameObject techObject in techObjects_high)
		{
			techObject.renderer.enabled = action;
			yield return new WaitForEndOfFrame();
		}
	}
	
	// DOLLY VIEW
	public virtual void Dolly( bool dolly )
	{
		// Sets the flag that CameraARUpdate requires before exiting the interior.
		dollyOut = dolly;
	}
	
	// CAMERA AR LATEUPDATE
	public virtual void CameraARLateUpdate()
	{
		// MATCH ROTATION OF SPHERE TO CAMERA
		if(arToggle)
		{
	        // The background follows only the camera's yaw, then is turned -90 degrees about the
	        // up axis.
	        backgroundGradient.transform.rotation = Quaternion.Euler (0, arCamera.transform.eulerAngles.y, 0);
			backgroundGradient.transform.Rotate (Vector3.up * -90);
		}
	}
	
	// SCREENSHOT SHUTTER UPDATE
	public virtual void ScreenshotUIUpdate()
	{
		// The shutter ramp runs between 0 and 1 at 2.5 per second, 0.4 s each way.
		if(takingScreenshot)
			takingScreenshotTime = Mathf.Clamp(takingScreenshotTime + (Time.deltaTime*2.5f), 0, 1);
		else
			takingScreenshotTime = Mathf.Clamp(takingScreenshotTime - (Time.deltaTime*2.5f), 0, 1);
	}
	
}
