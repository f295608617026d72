/*
 * Switches the car's exterior paint, with matching interior textures and colours, animates the
 * doors, and draws a radial info menu whose buttons open pages in an in-app web view.
 * SetCarpaintColour blends material values over frames, and the shared flags setPaintSettings and
 * skipPaintSettings let a newer call cut an older blend short. After a blend it calls
 * SetInteriorTextures and InteriorRearColours, which both map the paint id through the same
 * eleven-entry interior table. OpenDoors and InfoMenu are driven by shared progress values
 * (openDoorsTime, infoMenuTime) that run from 0 to 1. ShowWebView registers the web view handlers
 * that CloseWebView and OnReceivedMessage later remove.
 */
using UnityEngine;
using System;
using System.Collections;

public partial class DorroTorUI : MonoBehaviour
{
	//CarPaint
	public virtual IEnumerator SetCarpaintColour(int paintColourID, bool skip, bool carryOn)
	{
		// With arToggleInside set, the change is always instant: skip jumps straight to paintB,
		// and carryOn only shapes paintA, which the skip path never reads.
		if(arToggleInside)
		{
			carryOn = true;
			skip = true;
		}
		
		// A call that starts while another is still blending raises skipPaintSettings, which makes
		// the running blend break out after its next frame and leave the paint to this call.
		if(setPaintSettings)
			skipPaintSettings = true;
		
		// Only a call that finishes, or a skip call, clears this again, so the flag stays raised
		// while any blend is still running.
		setPaintSettings = true;
		
		CarPaintSettings[] paints = DorroTorColours.ExteriorPaints();
		CarPaintSettings paintA = null;
		// carryOn starts the blend from the values now on the material, so a new blend continues
		// smoothly from wherever an interrupted one stopped. Otherwise it starts from the stored
		// preset for the current selection.
		if(carryOn)
			paintA = new CarPaintSettings(DorroTorPaint.GetColor("_Color"),DorroTorPaint.GetColor("_SpecColor"),DorroTorPaint.GetColor("_paintColor2"),DorroTorPaint.GetFloat("_Shininess"),DorroTorPaint.GetFloat("_Gloss"),DorroTorPaint.GetFloat("_Reflection"),DorroTorPaint.GetFloat("_FrezPow"),DorroTorPaint.GetFloat("_FrezFalloff"),DorroTorPaint.GetFloat("_MainBlend"));
		else
			paintA = paints[discoverModePaintSelected];
		
		// paintColourID and discoverModePaintSelected must both be valid indexes into the array
		// from ExteriorPaints; any other value throws before anything is changed.
		CarPaintSettings paintB = paints[paintColourID];
		
		// The skip path writes all nine values with no yield, so the coroutine completes within
		// its first step.
		if (skip)
		{
			DorroTorPaint.SetColor("_Color", paintB.diffuse);
			DorroTorPaint.SetColor("_SpecColor", paintB.spec);
			DorroTorPaint.SetColor("_paintColor2", paintB.flake);
			DorroTorPaint.SetFloat("_Shininess", paintB.shininess);
			DorroTorPaint.SetFloat("_Gloss", paintB.gloss);
			DorroTorPaint.SetFloat("_Reflection", paintB.reflpow);
			DorroTorPaint.SetFloat("_FrezPow", paintB.frezpow);
			DorroTorPaint.SetFloat("_FrezFalloff", paintB.frezfall);
			DorroTorPaint.SetFloat("_MainBlend", paintB.blend);
		}
		else
		{
			// Each loop adds Time.deltaTime and clamps at 1, so one pass takes about a second. At
			// 60 fps the weight grows by roughly 0.0167 per frame, over about 60 frames.
			var blendCamoTime = 0f;
			
			var fromCamo = false;
			// When the current selection is index 10, the blend runs in two passes, colours first
			// and then the surface values, for about two seconds in all.
			if(discoverModePaintSelected == 10) fromCamo = true;
			
			if(fromCamo)
			{
				while(blendCamoTime < 1)
				{
					blendCamoTime = Mathf.Clamp(blendCamoTime + Time.deltaTime, 0, 1);
					DorroTorPaint.SetColor("_Color", Color.Lerp(paintA.diffuse, paintB.diffuse, blendCamoTime));
					DorroTorPaint.SetColor("_SpecColor", Color.Lerp(paintA.spec, paintB.spec, blendCamoTime));
					DorroTorPaint.SetColor("_paintColor2", Color.Lerp(paintA.flake, paintB.flake, blendCamoTime));
					
					yield return new WaitForEndOfFrame();
					// The flag is checked after the yield because a newer call can only raise it
					// during the frame this coroutine was waiting.
					if(skipPaintSettings) break;
				}
				
				// The weight is reset so that the second pass starts again from paintA's surface
				// values.
				blendCamoTime = 0f;
				
				// If the colour pass was cut short, the surface pass is skipped entirely and the
				// newer call takes over.
				if(!skipPaintSettings)
				{
					while(blendCamoTime < 1)
					{
						blendCamoTime = Mathf.Clamp(blendCamoTime + Time.deltaTime, 0, 1);
						DorroTorPaint.SetFloat("_Shininess", Mathf.Lerp(paintA.shininess, paintB.shininess, blendCamoTime));
						DorroTorPaint.SetFloat("_Gloss", Mathf.Lerp(paintA.gloss, paintB.gloss, blendCamoTime));
						DorroTorPaint.SetFloat("_Reflection", Mathf.Lerp(paintA.reflpow, paintB.reflpow, blendCamoTime));
						DorroTorPaint.SetFloat("_FrezPow", Mathf.Lerp(paintA.frezpow, paintB.frezpow, blendCamoTime));
						DorroTorPaint.SetFloat("_FrezFalloff", Mathf.Lerp(paintA.frezfall, paintB.frezfall, blendCamoTime));
						DorroTorPaint.SetFloat("_MainBlend", Mathf.Lerp(paintA.blend, paintB.blend, blendCamoTime));
						
						yield return new WaitForEndOfFrame();
						if(skipPaintSettings) break;
					}
				}
			}
			else
			{
				while(blendCamoTime < 1)
				{
					blendCamoTime = Mathf.Clamp(blendCamoTime + Time.deltaTime, 0, 1);
					DorroTorPaint.SetColor("_Color", Color.Lerp(paintA.diffuse, paintB.diffuse, blendCamoTime));
					DorroTorPaint.SetColor("_SpecColor", Color.Lerp(paintA.spec, paintB.spec, blendCamoTime));
					DorroTorPaint.SetColor("_paintColor2", Color.Lerp(paintA.flake, paintB.flake, blendCamoTime));
					DorroTorPaint.SetFloat("_Shininess", Mathf.Lerp(paintA.shininess, paintB.shininess, blendCamoTime));
					DorroTorPaint.SetFloat("_Gloss", Mathf.Lerp(paintA.gloss, paintB.gloss, blendCamoTime));
					DorroTorPaint.SetFloat("_Reflection", Mathf.Lerp(paintA.reflpow, paintB.reflpow, blendCamoTime));
					DorroTorPaint.SetFloat("_FrezPow", Mathf.Lerp(paintA.frezpow, paintB.frezpow, blendCamoTime));
					DorroTorPaint.SetFloat("_FrezFalloff", Mathf.Lerp(paintA.frezfall, paintB.frezfall, blendCamoTime));
					DorroTorPaint.SetFloat("_MainBlend", Mathf.Lerp(paintA.blend, paintB.blend, blendCamoTime));
					
					yield return new WaitForEndOfFrame();
					if(skipPaintSettings) break;
				}
			}
			// The target values are written again after the loops, so a blend ends exactly on
			// paintB; one cut short leaves the paint to the call that replaced it.
			if(!skipPaintSettings)
			{
				DorroTorPaint.SetColor("_Color", paintB.diffuse);
				DorroTorPaint.SetColor("_SpecColor", paintB.spec);
				DorroTorPaint.SetColor("_paintColor2", paintB.flake);
				DorroTorPaint.SetFloat("_Shininess", paintB.shininess);
				DorroTorPaint.SetFloat("_Gloss", paintB.gloss);
				DorroTorPaint.SetFloat("_Reflection", paintB.reflpow);
				DorroTorPaint.SetFloat("_FrezPow", paintB.frezpow);
				DorroTorPaint.SetFloat("_FrezFalloff", paintB.frezfall);
				DorroTorPaint.SetFloat("_MainBlend", paintB.blend);
			}
		}
		
		// A superseded call skips the interior update, leaving the trim, mirror and liner to the
		// call that replaced it. A skip call ends before any yield, so it is never superseded.
		if(skip || !skipPaintSettings)
		{
			SetInteriorTextures(paintColourID);
			// Multiplying a Color by a float scales all four channels, alpha included. For
			// example, a diffuse of (0.8, 0.2, 0.2, 1) gives (0.4, 0.1, 0.1, 0.5).
			mirror.SetColor("_ReflectColor", paintB.diffuse * 0.5f);
			
			// SetInteriorTextures indexes eleven-entry tables, so only ids 0 to 10 reach this
			// point without an exception, and each id in that range matches exactly one branch.
			if(paintColourID == 0 || paintColourID == 1 || paintColourID == 2 || paintColourID == 4 || paintColourID == 7 || paintColourID == 8 || paintColourID == 9 || paintColourID == 10){
				interiorLiner.color = new Color(0.11f,0.11f,0.11f);
			}else if(paintColourID == 3 || paintColourID == 6){
				interiorLiner.color = new Color(0.66f,0.48f,0.32f);
			}else if(paintColourID == 5){
				interiorLiner.color = new Color(0.18f,0.18f,0.18f);
			}
			interiorRear.color = InteriorRearColours(paintColourID);
			
			// A full garbage collection runs right after the texture swap and asset unload in
			// SetInteriorTextures.
			GC.Collect();
		}
		
		// A superseded call leaves the flag raised, because the call that replaced it is still
		// running and clears it when it ends.
		if(skip || !skipPaintSettings)
			setPaintSettings = false;
		
		// The skip request is consumed here so that the next call starts unskipped. A skip call
		// leaves it for the blend it replaced, which stops on its next frame.
		if(!skip)
			skipPaintSettings = false;
	}
	
	public virtual Color InteriorRearColours(int id)
	{
		// Maps a paint id to an interior number, which then indexes colours. For example, id 3
		// gives interiors[3] = 8 and returns colours[8], while id 4 gives 3 and returns
		// colours[3]. The same table appears in SetInteriorTextures, so the two must change
		// together.
		var interiors = new int[] {1,6,5,8,3,4,8,9,9,2,2};
		var colours = new Color[] {
			new Color(0.18431373f,0.18431373f,0.18431373f),
			new Color(0.07450981f,0.07450981f,0.07450981f),
			new Color(0.1254902f,0.1254902f,0.1254902f),
			new Color(0.14901961f,0.14901961f,0.14901961f),
			new Color(0.101960786f,0.06666667f,0.03137255f),
			new Color(0.07450981f,0.07450981f,0.07450981f),
			new Color(0.14901961f,0.14901961f,0.14901961f),
			new Color(0.58431375f,0.45882353f,0.3137255f),
			new Color(0.58431375f,0.42745098f,0.21176471f),
			new Color(0f,0f,0f,0f)
		};
		return colours[interiors[id]];
	}
	
	public virtual void SetInteriorTextures(int paintColourID)
	{
		var interiors = new int[] {1,6,5,8,3,4,8,9,9,2,2};
		// The reflection names are indexed by paint id directly, not through interiors; ids 7 and
		// 10 share the same cubemap.
		var reflect = new string[] {"red","bourbon","yellow","bladeSilver","mantisGreen","white","grey","onyx","blue","orange","onyx"};
		
		// Resource names are built from the interior number. For example, paint id 3 loads
		// "stitching-dash-8" and the matching trim, seat and wheel textures.
		var txtD = (Texture2D)Resources.Load("stitching-dash-"+interiors[paintColourID], typeof(Texture2D));
		var txtT = (Texture2D)Resources.Load("stitching-doortrim-"+interiors[paintColourID], typeof(Texture2D));
		var txtS = (Texture2D)Resources.Load("stitching-seat-"+interiors[paintColourID], typeof(Texture2D));
		var txtH = (Texture2D)Resources.Load("stitching-steeringhweel-"+interiors[paintColourID], typeof(Texture2D));
		var txtR = (Cubemap)Resources.Load("reflect-etx-1-"+reflect[paintColourID], typeof(Cubemap));
		
		// Each target is skipped if it is missing. Setting the texture on sharedMaterial changes
		// every renderer that shares that material.
		if(DorroTorDash) DorroTorDash.renderer.sharedMaterial.mainTexture = txtD;
		if(DorroTorDoorTrim) DorroTorDoorTrim.renderer.sharedMaterial.mainTexture = txtT;
		if(DorroTorSeat) DorroTorSeat.renderer.sharedMaterial.mainTexture = txtS;
		if(DorroTorSteeringWheel) DorroTorSteeringWheel.renderer.sharedMaterial.mainTexture = txtH;
		if(mirror) mirror.SetTexture("_Cube", txtR);
		
		// When a previous texture is recorded, it is destroyed and the newly loaded one takes its
		// place in the field.
		if(lastDash)
		{
			Destroy(lastDash);
			lastDash = txtD;
		}
		if(lastTrim)
		{
			Destroy(lastTrim);
			lastTrim = txtT;
		}
		if(lastSeat)
		{
			Destroy(lastSeat);
			lastSeat = txtS;
		}
		if(lastSteer)
		{
			Destroy(lastSteer);
			lastSteer = txtH;
		}
		if(lastMirror)
		{
			Destroy(lastMirror);
			lastMirror = txtR;
		}
		
		// UnloadUnusedAssets frees loaded assets that nothing references any longer, such as the
		// textures just replaced.
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	
	public virtual void OnApplicationQuit()
	{
		// A skip call with no yields runs to completion inside StartCoroutine, so the paint is
		// already reset to preset 9 when the next line clears the main texture.
		StartCoroutine(SetCarpaintColour(9,true,false));
		DorroTorPaint.mainTexture = null;
	}
	
	public virtual IEnumerator OpenDoorsDelay(float delay)
	{
		// The delay uses scaled time, and the toggle happens only when OpenDoors starts, not when
		// this coroutine is started.
		yield return new WaitForSeconds(delay);
		StartCoroutine(OpenDoors());
	}
	
	public virtual IEnumerator OpenDoors()
	{
		// Flipping the flag first makes any OpenDoors loop already running in the other direction
		// stop after its next frame, leaving this call to continue from the shared openDoorsTime.
		openDoors = !openDoors;
		
		if(hasDoors)
		{
			// Speed 0 stops the clip from advancing by itself, so normalizedTime can be driven by
			// hand below.
			car.animation["doors"].speed = 0;
			car.animation.Play("doors");
			yield return new WaitForSeconds(0.2f);
			if(openDoors)
			{
				while(openDoorsTime != 1)
				{
					// At 0.33 per second a full swing takes about three seconds; from halfway,
					// 0.5, it reaches 1 in about 1.5 seconds. The blend shape weight follows the
					// same value, scaled to the range 0 to 100.
					openDoorsTime = Mathf.Clamp(openDoorsTime + Time.deltaTime*0.33f, 0 ,1);
					car.animation["doors"].normalizedTime = openDoorsTime;
					doorHinge.SetBlendShapeWeight(0, (openDoorsTime*100f));
					yield return new WaitForEndOfFrame();
					// A reversed loop exits without the final snap, because the newer call now
					// owns the pose.
					if(!openDoors) yield break;
					// The seal is switched on once openDoorsTime is larger than one frame's step,
					// so it appears shortly after opening begins.
					if(openDoorsTime > Time.deltaTime)
						doorseal.SetActive(true);
				}
				
				doorseal.SetActive(true);
				doorHinge.SetBlendShapeWeight(0, 100f);
				car.animation["doors"].normalizedTime = 1;
			}
			else
			{
				// Closing mirrors opening: the seal goes off within one frame's step of fully
				// closed, and the clip is stopped at the end.
				while(openDoorsTime != 0)
				{
					openDoorsTime = Mathf.Clamp(openDoorsTime - Time.deltaTime*0.33f, 0, 1);
					car.animation["doors"].normalizedTime = openDoorsTime;
					doorHinge.SetBlendShapeWeight(0, (openDoorsTime*100f));
					yield return new WaitForEndOfFrame();
					if(openDoors) yield break;
					if(openDoorsTime < Time.deltaTime)
						doorseal.SetActive(false);
				}
				
				doorseal.SetActive(false);
				doorHinge.SetBlendShapeWeight(0, 0);
				car.animation["doors"].normalizedTime = 0;
				car.animation.Stop("doors");
			}
		}
	}
	
	public virtual void InfoMenu()
	{
		// The button sits near the bottom-right corner, with every offset and size taken from w.
		// The Lerps below slide it up and left by another 0.08 w as infoMenuTime goes from 0 to 1.
		infoButtonRect = new Rect(w-w*0.08f, h-w*0.08f, w*0.06f, w*0.06f);
		infoButtonRect.x = Mathf.Lerp (infoButtonRect.x, infoButtonRect.x - w*0.08f, infoMenuTime);
		infoButtonRect.y = Mathf.Lerp (infoButtonRect.y, infoButtonRect.y - w*0.08f, infoMenuTime);
		
		infoTimeA = infoMenuTime;
		// Each stage starts later and is scaled to reach 1 together with infoMenuTime. For
		// example, B gives (1 − 0.125) × 1.143 ≈ 1, and E gives 0.5 × 2 = 1. Mathf.Lerp clamps
		// negative weights, so at infoMenuTime 0.25 B is about 0.14 while C, D and E stay at their
		// start.
		infoTimeB = (infoMenuTime-0.125f)*1.143f;
		infoTimeC = (infoMenuTime-0.25f)*1.333f;
		infoTimeD = (infoMenuTime-0.375f)*(1/0.625f);
		infoTimeE = (infoMenuTime-0.5f)*(1/0.5f);
		
		// Three rings are laid out, at 0.75, 1.05 and 1.80 button widths. Each radius grows from
		// 1, and each angle sweeps from 45 to its final value of 315, 270, 225, 180 or 135, so the
		// items fan out one after another.
		infoNodeA = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*0.75f,infoTimeA),Mathf.Lerp(45,315,infoTimeA));
		infoNodeB = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*0.75f,infoTimeB),Mathf.Lerp(45,270,infoTimeB));
		infoNodeC = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*0.75f,infoTimeC),Mathf.Lerp(45,225,infoTimeC));
		infoNodeD = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*0.75f,infoTimeD),Mathf.Lerp(45,180,infoTimeD));
		infoNodeE = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*0.75f,infoTimeE),Mathf.Lerp(45,135,infoTimeE));
		
		infoNodeF = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*1.05f,infoTimeA),Mathf.Lerp(45,315,infoTimeA));
		infoNodeG = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*1.05f,infoTimeB),Mathf.Lerp(45,270,infoTimeB));
		infoNodeH = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*1.05f,infoTimeC),Mathf.Lerp(45,225,infoTimeC));
		infoNodeI = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*1.05f,infoTimeD),Mathf.Lerp(45,180,infoTimeD));
		infoNodeJ = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*1.05f,infoTimeE),Mathf.Lerp(45,135,infoTimeE));
		
		infoConfigRect = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*1.80f,infoTimeA),Mathf.Lerp(45,315,infoTimeA));
		infoTCRect = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*1.80f,infoTimeB),Mathf.Lerp(45,270,infoTimeB));
		infoLocatorRect = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*1.80f,infoTimeC),Mathf.Lerp(45,225,infoTimeC));
		infoRegisterRect = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*1.80f,infoTimeD),Mathf.Lerp(45,180,infoTimeD));
		infoComRect = GetRadialFromRect(infoButtonRect,Mathf.Lerp(1,infoButtonRect.width*1.80f,infoTimeE),Mathf.Lerp(45,135,infoTimeE));
		
		// Below 0.02 the fan is neither drawn nor clickable; only the main button remains.
		if(infoMenuTime > 0.02f)
		{
			var opacity = 0.5f;
			// GUI.color stays changed after this method; nodes are drawn at half alpha and the
			// buttons at full alpha.
			var guiColor = GUI.color;
			guiColor.a = opacity;
			GUI.color = guiColor;
			GUI.DrawTextureWithTexCoords(infoNodeA, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(infoNodeB, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(infoNodeC, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(infoNodeD, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(infoNodeE, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(infoNodeF, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(infoNodeG, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(infoNodeH, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(infoNodeI, buttonTextures, GetCoords("Node"));
			GUI.DrawTextureWithTexCoords(infoNodeJ, buttonTextures, GetCoords("Node"));
			
			opacity = 1;
			guiColor = GUI.color;
			guiColor.a = opacity;
			GUI.color = guiColor;
			GUI.DrawTextureWithTexCoords(infoConfigRect, buttonTextures, GetCoords("ButtonGrey"));
			GUI.DrawTextureWithTexCoords(infoConfigRect, buttonTextures, GetCoords("Configure"));
			GUI.DrawTextureWithTexCoords(infoTCRect, buttonTextures, GetCoords("ButtonGrey"));
			GUI.DrawTextureWithTexCoords(infoTCRect, buttonTextures, GetCoords("TC"));
			GUI.DrawTextureWithTexCoords(infoLocatorRect, buttonTextures, GetCoords("ButtonGrey"));
			GUI.DrawTextureWithTexCoords(infoLocatorRect, buttonTextures, GetCoords("Locator"));
			GUI.DrawTextureWithTexCoords(infoRegisterRect, buttonTextures, GetCoords("ButtonGrey"));
			GUI.DrawTextureWithTexCoords(infoRegisterRect, buttonTextures, GetCoords("Register"));
			GUI.DrawTextureWithTexCoords(infoComRect, buttonTextures, GetCoords("ButtonGrey"));
			GUI.DrawTextureWithTexCoords(infoComRect, buttonTextures, GetCoords("Com"));
			
			// Each click area is an invisible button laid over the icons drawn above, using the
			// same rect.
			if(GUI.Button(infoConfigRect,string.Empty,invisible))
			{
				buttonSound.Play();
				showStartScene = !showStartScene;
			}
			if(GUI.Button(infoLocatorRect,string.Empty,invisible))
			{
				buttonSound.Play();
				// Each link button shows a loading title and then runs the enumerator from
				// ShowWebViewGenerator with its page address.
				SetDisplayTitle("LOADING...",20,true);
				StartCoroutine(new ShowWebViewGenerator("http://retailers.showroom.example", this).GetEnumerator());
			}
			if(GUI.Button(infoRegisterRect,string.Empty,invisible))
			{
				buttonSound.Play();
				SetDisplayTitle("LOADING...",20,true);
				StartCoroutine(new ShowWebViewGenerator("https://interest.showroom.example/interest_form_a", this).GetEnumerator());
			}
			if(GUI.Button(infoComRect,string.Empty,invisible))
			{
				buttonSound.Play();
				SetDisplayTitle("LOADING...",20,true);
				StartCoroutine(new ShowWebViewGenerator("http://cars.showroom.example", this).GetEnumerator());
			}
			if(GUI.Button(infoTCRect,string.Empty,invisible))
			{
				buttonSound.Play();
				SetDisplayTitle("LOADING...",20,true);
				StartCoroutine(new ShowWebViewGenerator("http://cars.showroom.example/terms-and-conditions.html", this).GetEnumerator());
			}
		}
		
		// As infoMenuTime goes from 0 to 1, the grey face fades out, the white face fades in, and
		// the icon turns from white to black.
		DrawTextureWithTexCoordsColor(infoButtonRect, this.buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1,1,1,1),new Color(1,1,1,0),infoMenuTime),true);
		DrawTextureWithTexCoordsColor(infoButtonRect, this.buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1,1,1,0),new Color(1,1,1,1),infoMenuTime),true);
		DrawTextureWithTexCoordsColor(infoButtonRect, this.buttonTextures, GetCoords("Info"),Color.Lerp(new Color(1,1,1,1), new Color(0,0,0,1), infoMenuTime));
		
		if(GUI.Button(infoButtonRect,string.Empty,invisible))
		{
			// Opening the info menu closes the other menu and resets both modes; doBlur follows
			// the menu state.
			infoMenuShow = !infoMenuShow;
			doBlur = infoMenuShow;
			
			if(infoMenuShow)
			{
				dorrotorMenuShow = false;
				dorrotorDiscoverMode = DorrotorDiscoverMode.None;
				dorrotorExploreMode = DorrotorExploreMode.None;
			}
			
			buttonSound.Play();
		}
	}
	
	public virtual void InfoMenuUpdate()
	{
		// At 2.5 per second, a full open or close takes 0.4 seconds, clamped to the range 0 to 1.
		if(!infoMenuShow)
			infoMenuTime = Mathf.Clamp(infoMenuTime-Time.deltaTime*2.5f,0,1);
		else
			infoMenuTime = Mathf.Clamp(infoMenuTime+Time.deltaTime*2.5f,0,1);
	}
	
	public virtual void WebviewUI()
	{
		// The bar height of 0.06 w matches the 0.06 screen-width inset that
		// InsetsForScreenOreitation gives the web view.
		webviewBarRect = new Rect(0,0,w,w*0.06f);
		
		DrawTextureWithTexCoordsColor(webviewBarRect, buttonTextures, GetCoords("White"),Color.black);
		GUI.DrawTextureWithTexCoords(new Rect(w*0.05f, w*0.01f, w*0.16f, w*0.04f), buttonTextures, GetCoords("Logo"));
		
		Rect closeButtonRect = new Rect(w-w*0.08f, w*0.0025f, w*0.05f, w*0.05f);
		
		DrawTextureWithTexCoordsColor(closeButtonRect, this.buttonTextures, GetCoords("ButtonWhite"),Color.white);
		DrawTextureWithTexCoordsColor(closeButtonRect, this.buttonTextures, GetCoords("Close"),Color.black);
		
		// The click area is enlarged from the drawn button through UpsizeRect with factor 2.
		var clickArea = UpsizeRect(closeButtonRect,2);
		
		if(GUI.Button(clickArea,string.Empty,invisible)){
			display_show = false;
			showWebView = false;
			CloseWebView();
			buttonSound.Play();
		}
	}
	
	public virtual IEnumerator ShowWebView(string url)
	{
		// The loop runs once: showWebView is set once the view is shown, which also draws the close
		// bar.
		showWebView = false;
		_errorMessage = null;
		// Each call creates a new GameObject and overwrites any earlier reference held in
		// _webView.
		_webView = new GameObject("UniWebView").AddComponent<UniWebView>();
		
		while (showWebView != true)
		{
			
			// Because the loop runs once, each handler is attached only once per view;
			// CloseWebView and OnReceivedMessage remove them.
			_webView.OnLoadComplete += OnLoadComplete;
			_webView.OnReceivedMessage += OnReceivedMessage;
			_webView.OnWebViewShouldClose += OnWebViewShouldClose;
			_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
			_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
			
			_webView.url = url;
			
			_webView.verticalScrollBarEnabled = false;
			_webView.horizontalScrollBarEnabled = false;
			
			// The page is shown one frame after its url and scroll settings are set.
			yield return new WaitForEndOfFrame();
			
			_webView.Show();
			showWebView = true;
			
			yield return new WaitForSeconds(0);
		}
	}
	
	public virtual void CloseWebView()
	{
		// _webView must still be set here; OnWebViewShouldClose and a "close" message both set it
		// to null.
		_webView.Hide();
		_webView.OnReceivedMessage -= OnReceivedMessage;
		_webView.OnLoadComplete -= OnLoadComplete;
		_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
		_webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
		_webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
		
		Destroy(_webView);
		_webView = null;
	}
	
	public virtual void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{
		// display_show is cleared whether or not the page loaded.
		display_show = false;
		
		if (success)
		{
			webView.Show();
			return;
		}
		else
		{
			Debug.Log("Something wrong in webview loading: " + errorMessage);
			// The error is kept in _errorMessage, which ShowWebView resets to null on each new
			// view.
			_errorMessage = errorMessage;
		}
	}
	
	public virtual void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		Debug.Log(message.rawMessage);
		
		// A message whose path is "close" tears the view down like CloseWebView does, and also
		// clears showWebView.
		if (String.Equals(message.path, "close"))
		{
			webView.Hide();
			
			Destroy(webView);
			webView.OnReceivedMessage -= OnReceivedMessage;
			webView.OnLoadComplete -= OnLoadComplete;
			webView.OnWebViewShouldClose -= OnWebViewShouldClose;
			webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
			webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
			
			_webView = null;
			showWebView = false;
		}
	}
	
	public virtual void ShowAlertInWebview(float time, bool first)
	{
		if (first)
		{
			// InvariantCulture always writes a dot as the decimal separator, so 1.5 becomes
			// "sample(1.5)" even in locales that use commas.
			_webView.EvaluatingJavaScript("sample(" + time.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
		}
	}
	
	public virtual void OnEvalJavaScriptFinished(UniWebView webView, string result)
	{
		Debug.Log("js result: "+result);
	}
	
	public virtual bool OnWebViewShouldClose(UniWebView webView)
	{
		// Only the view this class tracks may close; its reference is dropped first. Any other
		// view is refused.
		if (webView == _webView)
		{
			_webView = null;
			showWebView = false;
			return true;
		}
		return false;
	}
	
	public virtual UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
	{
		// Both orientations return the same insets, whose first value is 6% of the screen width.
		if (orientation == UniWebViewOrientation.Portrait)
		{
			return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenWidth*0.06f),0,0,0);
		}
		else
		{
			return new UniWebViewEdgeInsets((int)(UniWebViewHelper.screenWidth*0.06f),0,0,0);
		}
	}
}
