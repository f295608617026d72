/*
 * Draws and runs the screenshot overlay. The camera button starts TakeScreenShot, which captures
 * the screen into screenshotImage and then sets canPostImage. While takingScreenshotTime is above
 * zero, ScreenshotUI fans three share or save buttons out from the camera along set angles and
 * shows status panels, with flags that the coroutines and save callbacks set and clear. The file
 * also holds the blur fade, the turntable's drag-driven spin, colour-preserving draw helpers,
 * rectangle maths, the name-to-UV lookup for the button atlas, and the startup texture and
 * material setup.
 */
using System;
using UnityEngine;
using System.Collections;

public partial class DorroTorUI : MonoBehaviour
{
	public virtual void ScreenshotUI()
	{
		// Layout is rebuilt from w and h on every call, so a resolution change takes effect on the
		// next GUI pass. All offsets scale with w, which keeps the camera button square.
		cameraRect = new Rect(w * 0.02f, w * 0.02f, w * 0.06f, w * 0.06f);
		// As takingScreenshotTime goes from 0 to 1, the button slides diagonally by w*0.04. With
		// w=1000 its x moves from 20 to 60, because Mathf.Lerp clamps t to [0,1].
		cameraRect.x = Mathf.Lerp(cameraRect.x, cameraRect.x + w * 0.04f, takingScreenshotTime);
		cameraRect.y = Mathf.Lerp(cameraRect.y, cameraRect.y + w * 0.04f, takingScreenshotTime);
		saveImagePostRect = new Rect(w * 0.26f, h * 0.44f, w * 0.48f, h * 0.12f);
		if(takingScreenshotTime > 0)
		{
			// A full-screen black layer with a slightly inset white one behind it forms a white
			// frame around the captured image, which is inset a little further.
			GUI.DrawTextureWithTexCoords(new Rect(0f, 0f, w, h), buttonTextures, GetCoords("Black"));
			GUI.DrawTextureWithTexCoords(new Rect(w * 0.046f, h * 0.046f, w * 0.908f, h * 0.908f), buttonTextures, GetCoords("White"));
			if(screenshotImage != null)
			{
				GUI.DrawTexture(new Rect(w * 0.05f, h * 0.05f, w * 0.9f, h * 0.9f), screenshotImage);
			}
			screenshotTimeA = takingScreenshotTime;
			// These curves start later than A but still reach 1 when takingScreenshotTime is 1. B
			// is 0 at 0.25 (roughly 1 at 1.0), and C is 0 at 0.5 and 2*(1-0.5)=1 at 1.0.
			screenshotTimeB = (takingScreenshotTime - 0.25f) * 1.333f;
			screenshotTimeC = (takingScreenshotTime - 0.5f) * 2f;
			// Each button or node sits at a radius and angle from the camera's top-left corner,
			// and at t=0 all of them are stacked 1 pixel away at 135°. GUI y grows downward, so at
			// t=1 the 90° ray points straight down, 45° down-right, and 0° right. The buttons end
			// at 1.8 widths along their rays, and the nodes at 0.75 and 1.05 widths form a dotted
			// trail.
			twitterRect = GetRadialFromRect(cameraRect, Mathf.Lerp(1f, cameraRect.width * 1.8f, takingScreenshotTime), Mathf.Lerp(135, 90, takingScreenshotTime));
			facebookRect = GetRadialFromRect(cameraRect, Mathf.Lerp(1f, cameraRect.width * 1.8f, takingScreenshotTime), Mathf.Lerp(135, 45, takingScreenshotTime));
			saveDiskRect = GetRadialFromRect(cameraRect, Mathf.Lerp(1f, cameraRect.width * 1.8f, takingScreenshotTime), Mathf.Lerp(135, 0, takingScreenshotTime));
			screenshotNodeA = GetRadialFromRect(cameraRect, Mathf.Lerp(1f, cameraRect.width * 0.75f, takingScreenshotTime), Mathf.Lerp(135, 90, takingScreenshotTime));
			screenshotNodeB = GetRadialFromRect(cameraRect, Mathf.Lerp(1f, cameraRect.width * 0.75f, takingScreenshotTime), Mathf.Lerp(135, 45, takingScreenshotTime));
			screenshotNodeC = GetRadialFromRect(cameraRect, Mathf.Lerp(1f, cameraRect.width * 0.75f, takingScreenshotTime), Mathf.Lerp(135, 0, takingScreenshotTime));
			screenshotNodeD = GetRadialFromRect(cameraRect, Mathf.Lerp(1f, cameraRect.width * 1.05f, takingScreenshotTime), Mathf.Lerp(135, 90, takingScreenshotTime));
			screenshotNodeE = GetRadialFromRect(cameraRect, Mathf.Lerp(1f, cameraRect.width * 1.05f, takingScreenshotTime), Mathf.Lerp(135, 45, takingScreenshotTime));
			screenshotNodeF = GetRadialFromRect(cameraRect, Mathf.Lerp(1f, cameraRect.width * 1.05f, takingScreenshotTime), Mathf.Lerp(135, 0, takingScreenshotTime));
			// DrawTextureWithTexCoordsColor keeps the current GUI.color alpha, so setting
			// GUI.color here is what draws the nodes at half opacity; full alpha is restored below
			// for the buttons.
			Color color = GUI.color;
			color.a = 0.5f;
			GUI.color = color;
			DrawTextureWithTexCoordsColor(screenshotNodeA, buttonTextures, GetCoords("Node"), Color.white);
			DrawTextureWithTexCoordsColor(screenshotNodeB, buttonTextures, GetCoords("Node"), Color.white);
			DrawTextureWithTexCoordsColor(screenshotNodeC, buttonTextures, GetCoords("Node"), Color.white);
			DrawTextureWithTexCoordsColor(screenshotNodeD, buttonTextures, GetCoords("Node"), Color.white);
			DrawTextureWithTexCoordsColor(screenshotNodeE, buttonTextures, GetCoords("Node"), Color.white);
			DrawTextureWithTexCoordsColor(screenshotNodeF, buttonTextures, GetCoords("Node"), Color.white);
			color = GUI.color;
			color.a = 1f;
			GUI.color = color;
			// The icon is drawn at its real size first. The rect is then doubled about its centre
			// so the invisible button's hit area is larger than the drawn icon.
			DrawTextureWithTexCoordsColor(twitterRect, buttonTextures, GetCoords("ButtonGrey"), Color.white);
			GUI.DrawTextureWithTexCoords(twitterRect, buttonTextures, GetCoords("Twitter"));
			twitterRect = UpsizeRect(twitterRect, 2f);
			if(GUI.Button(twitterRect, string.Empty, invisible))
			{
				buttonSound.Play();
				// The click sound plays either way, but posting is ignored until TakeScreenShot
				// has finished and set canPostImage.
				if(canPostImage)
				{
					StartCoroutine_Auto(TweetImage());
				}
			}
			DrawTextureWithTexCoordsColor(facebookRect, buttonTextures, GetCoords("ButtonGrey"), Color.white);
			GUI.DrawTextureWithTexCoords(facebookRect, buttonTextures, GetCoords("Facebook"));
			facebookRect = UpsizeRect(facebookRect, 2f);
			if(GUI.Button(facebookRect, string.Empty, invisible))
			{
				buttonSound.Play();
				if(canPostImage)
				{
					StartCoroutine_Auto(FacebookImage());
				}
			}
			DrawTextureWithTexCoordsColor(saveDiskRect, buttonTextures, GetCoords("ButtonGrey"), Color.white);
			GUI.DrawTextureWithTexCoords(saveDiskRect, buttonTextures, GetCoords("Disk"));
			saveDiskRect = UpsizeRect(saveDiskRect, 2f);
			if(GUI.Button(saveDiskRect, string.Empty, invisible))
			{
				buttonSound.Play();
				if(canPostImage)
				{
					SaveImage();
				}
			}
			closeSSRect = new Rect(w - (w * 0.08f), w * 0.02f, w * 0.06f, w * 0.06f);
			DrawTextureWithTexCoordsColor(closeSSRect, buttonTextures, GetCoords("ButtonWhite"), Color.white);
			DrawTextureWithTexCoordsColor(closeSSRect, buttonTextures, GetCoords("Close"), Color.black);
			closeSSRect = UpsizeRect(closeSSRect, 2f);
			// Closing clears both capture flags and frees the captured texture, so the next camera
			// press starts a new capture.
			if(GUI.Button(closeSSRect, string.Empty, invisible))
			{
				buttonSound.Play();
				preScreenshot = false;
				takingScreenshot = false;
				if(screenshotImage)
				{
					Destroy(screenshotImage);
				}
			}
			// The status panels all share saveImagePostRect. When several flags are set, the later
			// ones draw on top, and a click on the shared rect can clear each flag whose panel is
			// drawn.
			if(savingImage)
			{
				// When savedImage is set, the panel shows the saved message from
				// saveImagePostContent, and a tap clears both flags. Otherwise it shows a "saving"
				// notice, and a tap hides only that.
				if(savedImage)
				{
					GUI.DrawTextureWithTexCoords(saveImagePostRect, buttonTextures, GetCoords("Panel"));
					// On the first pass the style and content may not yet be built, because they
					// are initialised further down. DrawTextWithColour skips drawing when either
					// is null.
					DrawTextWithColour(saveImagePostRect, saveImagePostContent, saveImagePostStyle, si.white);
					if(GUI.Button(saveImagePostRect, string.Empty, invisible))
					{
						buttonSound.Play();
						savedImage = false;
						savingImage = false;
					}
				}
				else
				{
					GUI.DrawTextureWithTexCoords(saveImagePostRect, buttonTextures, GetCoords("Panel"));
					DrawTextWithColour(saveImagePostRect, new GUIContent("SAVING IMAGE"), saveImagePostStyle, si.white);
					if(GUI.Button(saveImagePostRect, string.Empty, invisible))
					{
						buttonSound.Play();
						savingImage = false;
					}
				}
			}
			if(facebookImage)
			{
				GUI.DrawTextureWithTexCoords(saveImagePostRect, buttonTextures, GetCoords("Panel"));
				DrawTextWithColour(saveImagePostRect, new GUIContent("FACEBOOK UNAVAILABLE"), saveImagePostStyle, si.white);
				if(GUI.Button(saveImagePostRect, string.Empty, invisible))
				{
					buttonSound.Play();
					facebookImage = false;
				}
			}
			if(twitterImage)
			{
				GUI.DrawTextureWithTexCoords(saveImagePostRect, buttonTextures, GetCoords("Panel"));
				DrawTextWithColour(saveImagePostRect, new GUIContent("TWITTER UNAVAILABLE"), saveImagePostStyle, si.white);
				if(GUI.Button(saveImagePostRect, string.Empty, invisible))
				{
					buttonSound.Play();
					twitterImage = false;
				}
			}
			// Styles are built lazily the first time the overlay is visible, and rebuilt after a
			// resolution change. The font size is fitted to the saved message inside
			// saveImagePostRect and then reused for every panel. ResChangeUpdatesMade acknowledges
			// the change so that this runs once per change.
			if(si.resChanged || !initSaveStyles)
			{
				initSaveStyles = true;
				InitSaveStyles();
				saveImagePostFontSize = si.CalculateIdealMaximumFontSize(saveImagePostStyle, saveImagePostContent, saveImagePostRect.width, saveImagePostRect.height, true);
				saveImagePostStyle.fontSize = (int) saveImagePostFontSize;
				si.ResChangeUpdatesMade();
			}
		}
		// The camera button is hidden only while a capture is under way, which is when
		// preScreenshot is set but the image is not yet ready. This keeps it out of the captured
		// frame and blocks a second press mid-capture.
		if(!(preScreenshot && !canPostImage))
		{
			// The two background layers pass ignoreAlpha so their lerped alpha applies,
			// cross-fading grey to white. The icon keeps the current GUI alpha and only shifts its
			// tint from white to black.
			DrawTextureWithTexCoordsColor(cameraRect, buttonTextures, GetCoords("ButtonGrey"), Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), takingScreenshotTime), true);
			DrawTextureWithTexCoordsColor(cameraRect, buttonTextures, GetCoords("ButtonWhite"), Color.Lerp(new Color(1f, 1f, 1f, 0f), Color.white, takingScreenshotTime), true);
			DrawTextureWithTexCoordsColor(cameraRect, buttonTextures, GetCoords("Camera"), Color.Lerp(Color.white, Color.black, takingScreenshotTime));
			if(GUI.Button(cameraRect, string.Empty, invisible))
			{
				buttonSound.Play();
				// While a capture or preview is active, the same button acts as a cancel, and it
				// does the same teardown as the close button.
				if(preScreenshot)
				{
					preScreenshot = false;
					takingScreenshot = false;
					if(screenshotImage)
					{
						Destroy(screenshotImage);
					}
				}
				else
				{
					StartCoroutine_Auto(TakeScreenShot());
				}
			}
		}
	}

	public virtual IEnumerator TakeScreenShot()
	{
		// A preview that is already showing blocks a new capture until it is closed.
		if(takingScreenshot)
		{
			yield break;
		}
		if(screenshotImage)
		{
			Destroy(screenshotImage);
		}
		// These flags are set before waiting so that this frame's GUI pass already hides the
		// camera button.
		canPostImage = false;
		preScreenshot = true;
		// ReadPixels copies from the current render target, so the code waits until rendering for
		// the frame has finished before reading the full screen.
		yield return new WaitForEndOfFrame();
		screenshotImage = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenshotImage.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0, true);
		// Apply uploads the read pixels to the GPU, and the texture is created with mipmaps
		// enabled.
		screenshotImage.Apply();
		yield return new WaitForEndOfFrame();
		ScreenshotManager.SetLastImage(screenshotImage);
		// takingScreenshot is set only after the image has been handed to ScreenshotManager.
		// canPostImage waits one more frame, so share or save presses cannot act on a
		// half-prepared image.
		takingScreenshot = true;
		yield return new WaitForEndOfFrame();
		canPostImage = true;
		yield break;
	}

	public virtual void SaveImage()
	{
		// savingImage both guards against repeated presses and drives the status panel in
		// ScreenshotUI. It stays set until a save callback or a tap on the panel clears it.
		if(savingImage)
		{
			return;
		}
		savingImage = true;
		ScreenshotManager.SetLastImage(screenshotImage);
		StartCoroutine(ScreenshotManager.Save("DorroTor", "P13", true));
	}

	/// <summary>
	/// This is used by the share coroutines and has no re-entry guard. It leaves savingImage alone,
	/// so no panel appears, and it only raises savingImageSilent for those coroutines to wait on.
	/// </summary>
	public virtual void SaveImageSilent()
	{
		savingImageSilent = true;
		ScreenshotManager.SetLastImage(screenshotImage);
		StartCoroutine(ScreenshotManager.Save("DorroTor", "P13", true));
	}

	/// <summary>
	/// Clearing both flags ends the "saving" panel and releases the wait loop in FacebookImage or
	/// TweetImage. ImageAssetSaved does the same thing.
	/// </summary>
	public virtual void ScreenshotSaved()
	{
		Debug.Log(ScreenshotManager.lastImagePath);
		savingImage = false;
		savingImageSilent = false;
	}

	public virtual void ImageAssetSaved()
	{
		Debug.Log(ScreenshotManager.lastImagePath);
		savingImage = false;
		savingImageSilent = false;
	}

	/// <summary>
	/// This saves first, because sharing uses ScreenshotManager.lastImagePath.
	/// </summary>
	public virtual IEnumerator FacebookImage()
	{
		float waitMax = 3f;
		SaveImageSilent();
		// The wait lasts about 3 seconds of frame time, roughly 180 frames at 60 fps. After that
		// the flag is forced off, and the share goes ahead with whatever path lastImagePath holds
		// at that moment.
		while(savingImageSilent)
		{
			yield return new WaitForEndOfFrame();
			waitMax -= Time.deltaTime;
			if(waitMax >= 0)
				continue;
			savingImageSilent = false;
		}
		// Without helperScript, the image is saved but nothing is shared.
		if(helperScript == null)
		{
			yield break;
		}
		helperScript.ShareImage(ScreenshotManager.lastImagePath, "DorroTor P13");
		yield break;
	}

	/// <summary>
	/// This follows the same flow as FacebookImage: a silent save, a wait of up to about 3 seconds,
	/// then ShareImage with the same caption.
	/// </summary>
	public virtual IEnumerator TweetImage()
	{
		float waitMax = 3f;
		SaveImageSilent();
		while(savingImageSilent)
		{
			yield return new WaitForEndOfFrame();
			waitMax -= Time.deltaTime;
			if(waitMax >= 0)
				continue;
			savingImageSilent = false;
		}
		if(helperScript == null)
		{
			yield break;
		}
		helperScript.ShareImage(ScreenshotManager.lastImagePath, "DorroTor P13");
		yield break;
	}

	public virtual void InitSaveStyles()
	{
		// The skin's "Title" style is copied, so the padding and alignment changes here do not
		// alter the shared skin. ScreenshotUI later replaces the font size with a fitted one.
		saveImagePostStyle = new GUIStyle(guiSkin.GetStyle("Title"));
		saveImagePostStyle.padding = new RectOffset(20, 25, 20, 20);
		saveImagePostStyle.alignment = TextAnchor.MiddleCenter;
		saveImagePostFontSize = saveImagePostStyle.fontSize;
		saveImagePostContent = new GUIContent("  THE IMAGE HAS BEEN SAVED TO YOUR GALLERY.   ");
	}

	public virtual void DoBlur()
	{
		// An open menu overrides the request, so the blur fades out while the menu is shown.
		bool doBlur = this.doBlur;
		if(dorrotorMenuShow)
		{
			doBlur = false;
		}
		if(doBlur)
		{
			// blurTime moves at 2 per second, so a full fade takes 0.5 s. Both the image-effect
			// blur (0–7) and the cheap overlay's _BumpAmt (0–45) follow it.
			blurTime = Mathf.Clamp(blurTime + Time.deltaTime * 2f, 0f, 1f);
			blur.blurSize = Mathf.Lerp(0f, 7f, blurTime);
			cheapBlur.renderer.material.SetFloat("_BumpAmt", Mathf.Lerp(0f, 45f, blurTime));
			if(blurTime > 0)
			{
				cheapBlur.SetActive(true);
			}
		}
		else
		{
			blurTime = Mathf.Clamp(blurTime - Time.deltaTime * 2f, 0f, 1f);
			blur.blurSize = Mathf.Lerp(0f, 7f, blurTime);
			cheapBlur.renderer.material.SetFloat("_BumpAmt", Mathf.Lerp(0f, 45f, blurTime));
			// The cheap overlay is turned off only once the fade reaches 0, so it stays visible
			// during the fade-out.
			if(!(blurTime > 0))
			{
				cheapBlur.SetActive(false);
			}
		}
	}

	public virtual void Turntable()
	{
		// Discover mode ignores input and turns the table back to its rest rotation at 180° per
		// second.
		if(dorrotorMenuMode == DorrotorMenuMode.Discover)
		{
			turnTable.transform.rotation = Quaternion.RotateTowards(turnTable.transform.rotation, Quaternion.identity, 180 * Time.deltaTime);
			return;
		}
		// Momentum decays toward zero at 5 per second, and the clamp stops it from overshooting
		// past zero into the opposite direction.
		if(turntable_momentum > 0)
		{
			turntable_momentum = Mathf.Clamp(turntable_momentum - Time.deltaTime * 5f, 0f, 3f);
		}
		else if(turntable_momentum < 0)
		{
			turntable_momentum = Mathf.Clamp(turntable_momentum + Time.deltaTime * 5f, -3f, 0f);
		}
		// In the editor the mouse stands in for touch, and the same 6%-of-width dead zone applies.
		if(Application.isEditor)
		{
			if(Input.GetMouseButtonDown(0))
			{
				turntable_lasttouch = Input.mousePosition;
				turntable_startTouch = true;
			}
			else if(Input.GetMouseButton(0))
			{
				if(turntable_startTouch)
				{
					// Spin is added only once the pointer is more than w*0.06 from where the press
					// began, which is 60 px when w=1000. Taps and small movements therefore do not
					// turn the table.
					if(Input.mousePosition.x - turntable_lasttouch.x > w * 0.06f || turntable_lasttouch.x - Input.mousePosition.x > w * 0.06f)
					{
						turntable_momentum = Mathf.Clamp(turntable_momentum - Input.GetAxis("Mouse X") * 3.5f, -3f, 3f);
					}
				}
			}
			else
			{
				turntable_startTouch = false;
			}
		}
		else if(Input.touchCount >= 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				turntable_lasttouch = Input.GetTouch(0).position;
				turntable_startTouch = true;
			}
			if(turntable_startTouch)
			{
				if(Input.GetTouch(0).position.x - turntable_lasttouch.x > w * 0.06f || turntable_lasttouch.x - Input.GetTouch(0).position.x > w * 0.06f)
				{
					// Touch uses the raw pixel delta times 3.5, so even a 1-pixel move (3.5) hits
					// the ±3 clamp.
					turntable_momentum = Mathf.Clamp(turntable_momentum - Input.GetTouch(0).deltaPosition.x * 3.5f, -3f, 3f);
				}
			}
		}
		Vector3 localEulerAngles = turnTable.transform.localEulerAngles;
		// Momentum is added to the Y angle in degrees once per call, so the spin speed depends on
		// frame rate.
		localEulerAngles.y = ClampRangeFloat(localEulerAngles.y + turntable_momentum, 0f, 360f);
		turnTable.transform.localEulerAngles = localEulerAngles;
	}

	public virtual void DrawTextureWithTexCoordsColor(Rect rect, Texture2D texture, Rect coords, Color color)
	{
		DrawTextureWithTexCoordsColor(rect, texture, coords, color, false);
	}

	/// <summary>
	/// The RGB comes from color. Unless ignoreAlpha is true, the alpha stays at that of the
	/// surrounding GUI.color, so callers can fade groups by setting GUI.color. GUI.color is always
	/// restored afterwards.
	/// </summary>
	public virtual void DrawTextureWithTexCoordsColor(Rect rect, Texture2D texture, Rect coords, Color color, bool ignoreAlpha)
	{
		Color oldColor = GUI.color;
		GUI.color = color;
		if(!ignoreAlpha)
		{
			Color newColor = GUI.color;
			newColor.a = oldColor.a;
			GUI.color = newColor;
		}
		GUI.DrawTextureWithTexCoords(rect, texture, coords);
		GUI.color = oldColor;
	}

	/// <summary>
	/// This uses the same tint rule as DrawTextureWithTexCoordsColor: colour from the argument and
	/// alpha from the current GUI.color, restored after drawing.
	/// </summary>
	public virtual void DrawBoxWithColour(Rect rect, GUIStyle style, Color color)
	{
		Color oldColor = GUI.color;
		GUI.color = color;
		Color newColor = GUI.color;
		newColor.a = oldColor.a;
		GUI.color = newColor;
		GUI.Box(rect, string.Empty, style);
		GUI.color = oldColor;
	}

	public virtual void DrawTextWithColour(Rect rect, GUIContent content, GUIStyle style, Color color)
	{
		// Null content or a null style draws nothing, which covers styles that have not yet been
		// built.
		if(content == null || style == null)
		{
			return;
		}
		Color oldColor = GUI.color;
		GUI.color = color;
		Color newColor = GUI.color;
		newColor.a = oldColor.a;
		GUI.color = newColor;
		GUI.Label(rect, content, style);
		GUI.color = oldColor;
	}

	/// <summary>
	/// Each field is interpolated separately, and Mathf.Lerp clamps t to [0,1].
	/// </summary>
	public virtual Rect LerpRect(Rect a, Rect b, float t)
	{
		return new Rect(){x=Mathf.Lerp(a.x, b.x, t), y=Mathf.Lerp(a.y, b.y, t), width=Mathf.Lerp(a.width, b.width, t), height=Mathf.Lerp(a.height, b.height, t)};
	}

	public virtual Rect UpsizeRect(Rect rect, float scale)
	{
		// The rect grows about its centre. For (100,100,60,60) with scale 2, x = 100 - 60 + 30 =
		// 70 and the width becomes 120, so the centre stays at 130.
		rect = new Rect(rect.x - (rect.width * (scale / 2f)) + rect.width / 2f, rect.y - (rect.height * (scale / 2f)) + rect.height / 2f, rect.width * scale, rect.height * scale);
		return rect;
	}

	/// <summary>
	/// Only the position moves and the size is kept, so the returned rect's top-left corner lies on
	/// the circle.
	/// </summary>
	public virtual Rect GetRadialFromRect(Rect rect, float radius, float angle)
	{
		Vector2 radial = GetRadial(rect.x, rect.y, radius, angle);
		rect.x = radial.x;
		rect.y = radial.y;
		return rect;
	}

	public virtual Vector2 GetRadial(float originX, float originY, float radius, float angle)
	{
		// Angles are in degrees. In GUI space y points down, so for origin (20,20), radius 100 and
		// 90° the result is about (20,120), directly below.
		return new Vector2(radius * Mathf.Cos(angle * Mathf.Deg2Rad) + originX, radius * Mathf.Sin(angle * Mathf.Deg2Rad) + originY);
	}

	public virtual Rect GetCoords(int type)
	{
		// The int is a position in the Button enum's value array, and that value's name is used as
		// the string key. An index outside the array makes GetValue throw
		// IndexOutOfRangeException.
		return GetCoords(Enum.GetValues(typeof(Button)).GetValue(type).ToString());
	}

	public virtual Rect GetCoords(string type)
	{
		// An unknown name logs a message and returns an empty Rect.
		Rect coords = default(Rect);
		switch(type)
		{
			case "ButtonGrey":
				coords = ButtonGreyCoords;
				break;
			case "ButtonWhite":
				coords = ButtonWhiteCoords;
				break;
			case "DorroTor":
				coords = DorroTorCoords;
				break;
			case "Xray":
				coords = XrayCoords;
				break;
			case "Trim":
				coords = TrimCoords;
				break;
			case "Wheels":
				coords = WheelsCoords;
				break;
			case "Calipers":
				coords = CalipersCoords;
				break;
			case "Paint":
				coords = PaintCoords;
				break;
			case "Doors":
				coords = DoorsCoords;
				break;
			case "Airflow":
				coords = AirflowCoords;
				break;
			case "Info":
				coords = InfoCoords;
				break;
			case "TC":
				coords = TCCoords;
				break;
			case "Locator":
				coords = LocatorCoords;
				break;
			case "Register":
				coords = RegisterCoords;
				break;
			case "Com":
				coords = ComCoords;
				break;
			case "Node":
				coords = NodeCoords;
				break;
			case "Logo":
				coords = LogoCoords;
				break;
			case "Colour":
				coords = ColourCoords;
				break;
			case "Wheel1":
				coords = Wheel1Coords;
				break;
			case "Wheel2":
				coords = Wheel2Coords;
				break;
			case "Wheel3":
				coords = Wheel3Coords;
				break;
			case "Hotspot":
				coords = HotspotCoords;
				break;
			case "Panel":
				coords = PanelCoords;
				break;
			case "FlowSelect":
				coords = FlowSelectCoords;
				break;
			case "Minus":
				coords = MinusCoords;
				break;
			case "Plus":
				coords = PlusCoords;
				break;
			case "Camera":
				coords = CameraCoords;
				break;
			case "Configure":
				coords = ConfigureCoords;
				break;
			case "Close":
				coords = CloseCoords;
				break;
			case "Disk":
				coords = DiskCoords;
				break;
			case "Facebook":
				coords = FacebookCoords;
				break;
			case "Twitter":
				coords = TwitterCoords;
				break;
			case "Black":
				coords = BlackCoords;
				break;
			case "White":
				coords = WhiteCoords;
				break;
			case "Silver":
				coords = SilverCoords;
				break;
			case "Stealth":
				coords = StealthCoords;
				break;
			case "Diamond":
				coords = DiamondCoords;
				break;
			case "Camo":
				coords = CamoCoords;
				break;
			case "CarbonIcon":
				coords = CarbonIconCoords;
				break;
			case "Carbon":
				coords = CarbonCoords;
				break;
			case "NoCarbon":
				coords = NoCarbonCoords;
				break;
			case "InteriorBrown":
				coords = InteriorBrownCoords;
				break;
			case "InteriorWhite":
				coords = InteriorWhiteCoords;
				break;
			case "InteriorRed":
				coords = InteriorRedCoords;
				break;
			case "InteriorBlack":
				coords = InteriorBlackCoords;
				break;
			default:
				print("Incorrect coords type.");
				break;
		}
		return coords;
	}

	public virtual void SetupTextures()
	{
		// Wider screens load the full-size atlas, and others load the "_1k" variant. The UV rects
		// below are used for both.
		if(Screen.width > 1136)
		{
			buttonTextures = (Texture2D) Resources.Load("UI_buttons", typeof(Texture2D));
		}
		else
		{
			buttonTextures = (Texture2D) Resources.Load("UI_buttons_1k", typeof(Texture2D));
		}
		// These are normalised UV rects into the button atlas, as used by
		// GUI.DrawTextureWithTexCoords. Button backgrounds take 0.25 squares, most icons take
		// 0.125, and the Disk, Facebook and Twitter icons take 0.0625.
		ButtonGreyCoords = new Rect(0f, 0.75f, 0.25f, 0.25f);
		ButtonWhiteCoords = new Rect(0f, 0.5f, 0.25f, 0.25f);
		DorroTorCoords = new Rect(0.25f, 0.875f, 0.125f, 0.125f);
		XrayCoords = new Rect(0.25f, 0.75f, 0.125f, 0.125f);
		TrimCoords = new Rect(0.25f, 0.625f, 0.125f, 0.125f);
		WheelsCoords = new Rect(0.25f, 0.5f, 0.125f, 0.125f);
		CalipersCoords = new Rect(0.375f, 0.875f, 0.125f, 0.125f);
		PaintCoords = new Rect(0.375f, 0.75f, 0.125f, 0.125f);
		DoorsCoords = new Rect(0.375f, 0.625f, 0.125f, 0.125f);
		AirflowCoords = new Rect(0.375f, 0.5f, 0.125f, 0.125f);
		TCCoords = new Rect(0.5f, 0.875f, 0.125f, 0.125f);
		LocatorCoords = new Rect(0.5f, 0.75f, 0.125f, 0.125f);
		RegisterCoords = new Rect(0.5f, 0.625f, 0.125f, 0.125f);
		ComCoords = new Rect(0.5f, 0.5f, 0.125f, 0.125f);
		InfoCoords = new Rect(0.625f, 0.875f, 0.125f, 0.125f);
		NodeCoords = new Rect(0.625f, 0.75f, 0.125f, 0.125f);
		LogoCoords = new Rect(0f, 0f, 1f, 0.25f);
		ColourCoords = new Rect(0f, 0.25f, 0.25f, 0.25f);
		Wheel1Coords = new Rect(0.25f, 0.375f, 0.125f, 0.125f);
		Wheel2Coords = new Rect(0.375f, 0.375f, 0.125f, 0.125f);
		Wheel3Coords = new Rect(0.5f, 0.375f, 0.125f, 0.125f);
		HotspotCoords = new Rect(0.625f, 0.625f, 0.125f, 0.125f);
		PanelCoords = new Rect(0.626f, 0.501f, 0.124f, 0.124f);
		FlowSelectCoords = new Rect(0.75f, 0.875f, 0.125f, 0.125f);
		MinusCoords = new Rect(0.75f, 0.75f, 0.125f, 0.125f);
		PlusCoords = new Rect(0.75f, 0.625f, 0.125f, 0.125f);
		CameraCoords = new Rect(0.75f, 0.5f, 0.125f, 0.125f);
		ConfigureCoords = new Rect(0.875f, 0.875f, 0.125f, 0.125f);
		CloseCoords = new Rect(0.875f, 0.75f, 0.125f, 0.125f);
		DiskCoords = new Rect(0.9375f, 0.6875f, 0.0625f, 0.0625f);
		FacebookCoords = new Rect(0.875f, 0.625f, 0.0625f, 0.0625f);
		TwitterCoords = new Rect(0.875f, 0.6875f, 0.0625f, 0.0625f);
		BlackCoords = new Rect(0.0625f, 0.8125f, 0.125f, 0.125f);
		WhiteCoords = new Rect(0.0625f, 0.5625f, 0.125f, 0.125f);
		SilverCoords = new Rect(0.25f, 0.25f, 0.125f, 0.125f);
		StealthCoords = new Rect(0.375f, 0.25f, 0.125f, 0.125f);
		DiamondCoords = new Rect(0.5f, 0.25f, 0.125f, 0.125f);
		CamoCoords = new Rect(0.5f, 0.375f, 0.125f, 0.125f);
		CarbonIconCoords = new Rect(0.25f, 0.25f, 0.125f, 0.125f);
		CarbonCoords = new Rect(0.625f, 0.25f, 0.125f, 0.125f);
		NoCarbonCoords = new Rect(0.75f, 0.25f, 0.125f, 0.125f);
		InteriorBrownCoords = new Rect(0.875f, 0.5f, 0.125f, 0.125f);
		InteriorWhiteCoords = new Rect(0.875f, 0.375f, 0.125f, 0.125f);
		InteriorRedCoords = new Rect(0.875f, 0.25f, 0.125f, 0.125f);
		InteriorBlackCoords = new Rect(0.75f, 0.375f, 0.125f, 0.125f);
		DorroTorColours = new DorroTorColour();
		Color[] exteriorColours = DorroTorColours.ExteriorColours();
		// There is one material per exterior colour. Each copies DorroTorPaint's properties and
		// then overrides only _Color with the matching entry.
		DorroTorColours.ExteriorColourChanges = new Material[exteriorColours.Length];
		Material[] exteriorColourChanges = DorroTorColours.ExteriorColourChanges;
		for(int i = 0; i < exteriorColourChanges.Length; i++)
		{
			// A new material is built from DorroTorPaint's shader, so changing _Color on one entry
			// does not affect DorroTorPaint or the other entries.
			exteriorColourChanges[i] = new Material(DorroTorPaint.shader);
			exteriorColourChanges[i].CopyPropertiesFromMaterial(DorroTorPaint);
			exteriorColourChanges[i].SetColor("_Color", exteriorColours[i]);
		}
		// These are the starting selections and the initial paint blend, set up once the colour
		// materials exist.
		discoverModePaintSelected = 5;
		discoverModeCaliperSelected = 1;
		DorroTorPaint.mainTexture = PaintAO;
		StartCoroutine_Auto(SetCarpaintColour(9, true, false));
		ChangeWheels(1);
		ChangeWheelMaterials(2);
		// Optional scene objects start hidden, and each one is touched only if it is assigned.
		if(techObjects)
		{
			techObjects.SetActive(false);
		}
		if(backgroundGradient)
		{
			backgroundGradient.SetActive(false);
		}
		if(airflowObject)
		{
			airflowObject.SetActive(false);
		}
		if(airflowObjectGlow)
		{
			airflowObjectGlow.SetActive(false);
		}
		// A model without doors is treated as already open.
		if(!hasDoors)
		{
			openDoors = true;
		}
	}

	public virtual void InitialPaintBlend()
	{
		// This starts the same blend that SetupTextures starts, and then records 9 as the selected
		// paint.
		StartCoroutine_Auto(SetCarpaintColour(9, true, false));
		discoverModePaintSelected = 9;
	}

	public virtual void Main()
	{
	}
}
