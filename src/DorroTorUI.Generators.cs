/*
 * Coroutines that DorroTorUI runs for paint changes, delayed door opening, the web view, leaving
 * the car and image sharing. Each one pairs a generator that stores its arguments with an
 * Enumerator. The Enumerator is a state machine: MoveNext switches on _state, and Yield(state,
 * value) sets where the next frame resumes. Each Enumerator ends by calling YieldDefault(1) and
 * returning false, and state 1 falls through to the default case, so a finished coroutine stays
 * finished. The paint coroutine fades material properties frame by frame. Overlapping paint
 * requests coordinate through the owner's setPaintSettings and skipPaintSettings flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class DorroTorUI : MonoBehaviour
{
	/// <summary>
	/// Moves the owner's car paint material from a start paint to entry paintColourID of
	/// ExteriorPaints(), then sets the interior trim to match.
	/// </summary>
	[System.Serializable]
	internal sealed class SetCarpaintColourGenerator : Boo.Lang.GenericGenerator<WaitForEndOfFrame>
	{
		/// <summary>
		/// Used as an index into ExteriorPaints() and to choose the interior colours, so it must be
		/// a valid index into that array or the lookup throws.
		/// </summary>
		internal int paintColourID;
		/// <summary>
		/// When true, the target paint is written at once and no fade frames run.
		/// </summary>
		internal bool skip;
		/// <summary>
		/// When true, the fade starts from the material's live values rather than from the stored
		/// paint entry.
		/// </summary>
		internal bool carryOn;
		internal DorroTorUI owner;
		/// <summary>
		/// This holds the arguments; each GetEnumerator call builds a new Enumerator from them, so
		/// every enumeration starts fresh.
		/// </summary>
		public SetCarpaintColourGenerator(int paintColourID, bool skip, bool carryOn, DorroTorUI owner)
		{
			this.paintColourID = paintColourID;
			this.skip = skip;
			this.carryOn = carryOn;
			this.owner = owner;
		}

		public override IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new Enumerator(paintColourID, skip, carryOn, owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			internal CarPaintSettings[] paints;
			internal CarPaintSettings startPaint;
			internal CarPaintSettings targetPaint;
			/// <summary>
			/// Goes from 0 to 1 within one stage and is reset to 0 between the colour and surface
			/// stages.
			/// </summary>
			internal float fadeProgress;
			/// <summary>
			/// Splits the fade into a colour stage followed by a surface stage; otherwise a single
			/// stage fades everything together.
			/// </summary>
			internal bool twoStageFade;
			internal int paintColourID;
			internal bool skip;
			internal bool carryOn;
			internal DorroTorUI owner;
			public Enumerator(int paintColourID, bool skip, bool carryOn, DorroTorUI owner)
			{
				this.paintColourID = paintColourID;
				this.skip = skip;
				this.carryOn = carryOn;
				this.owner = owner;
			}
			public override bool MoveNext()
			{
				// States 2, 3 and 4 resume the stage that yielded last frame.
				switch (_state)
				{
					case 0:
						return BeginPaintChange();
					case 2:
						return FadeColours();
					case 3:
						return FadeSurface();
					case 4:
						return FadeAll();
					default:
						return false;
				}
			}
			private bool BeginPaintChange()
			{
				// Inside the car the change is never animated: it starts from the live material
				// and jumps straight to the target.
				if (owner.arToggleInside)
				{
					carryOn = true;
					skip = true;
				}
				// A change that starts while another is still running marks the running one to
				// stop on its next frame and skip the interior update.
				if (owner.setPaintSettings)
					owner.skipPaintSettings = true;
				owner.setPaintSettings = true;
				paints = owner.DorroTorColours.ExteriorPaints();
				startPaint = null;
				// Reading the live material lets a new fade continue from a half-finished earlier
				// one instead of snapping back to a stored paint first.
				if (carryOn)
					startPaint = new CarPaintSettings(owner.DorroTorPaint.GetColor("_Color"), owner.DorroTorPaint.GetColor("_SpecColor"), owner.DorroTorPaint.GetColor("_paintColor2"), owner.DorroTorPaint.GetFloat("_Shininess"), owner.DorroTorPaint.GetFloat("_Gloss"), owner.DorroTorPaint.GetFloat("_Reflection"), owner.DorroTorPaint.GetFloat("_FrezPow"), owner.DorroTorPaint.GetFloat("_FrezFalloff"), owner.DorroTorPaint.GetFloat("_MainBlend"));
				else
					startPaint = paints[owner.discoverModePaintSelected];
				targetPaint = paints[paintColourID];
				if (skip)
				{
					ApplyTargetPaint();
					return FinishPaintChange();
				}
				fadeProgress = 0;
				twoStageFade = false;
				// For example, if the previous selection is 10, the colours fade over about one
				// second and then the surface values over another second; any other index fades
				// everything in one pass.
				if (owner.discoverModePaintSelected == 10)
					twoStageFade = true;
				if (!twoStageFade)
					return FadeAll();
				return FadeColours();
			}
			// A fade that has begun stops on its next frame once a newer request is raised.
			private bool FadeColours()
			{
				// The fadeProgress == 0 test lets the first step run even though this same run may
				// just have raised skipPaintSettings to stop an older run.
				if (fadeProgress < 1 && (fadeProgress == 0 || !owner.skipPaintSettings))
				{
					// Progress follows real time, not frame count: at 60 fps, deltaTime is about
					// 0.0167, so a stage takes about 60 frames. A last step such as 0.99 + 0.0167
					// is clamped to exactly 1, so that frame writes the target values.
					fadeProgress = Mathf.Clamp(fadeProgress + Time.deltaTime, 0f, 1f);
					owner.DorroTorPaint.SetColor("_Color", Color.Lerp(startPaint.diffuse, targetPaint.diffuse, fadeProgress));
					owner.DorroTorPaint.SetColor("_SpecColor", Color.Lerp(startPaint.spec, targetPaint.spec, fadeProgress));
					owner.DorroTorPaint.SetColor("_paintColor2", Color.Lerp(startPaint.flake, targetPaint.flake, fadeProgress));
					return Yield(2, new WaitForEndOfFrame());
				}
				// FadeSurface starts its first step within this same MoveNext call, so no frame
				// passes between the two stages.
				fadeProgress = 0;
				// A newer request has taken over, so the surface stage is dropped and the paint is
				// left to that request.
				if (owner.skipPaintSettings)
				{
					ApplyTargetPaint();
					return FinishPaintChange();
				}
				return FadeSurface();
			}
			private bool FadeSurface()
			{
				if (fadeProgress < 1 && (fadeProgress == 0 || !owner.skipPaintSettings))
				{
					fadeProgress = Mathf.Clamp(fadeProgress + Time.deltaTime, 0f, 1f);
					owner.DorroTorPaint.SetFloat("_Shininess", Mathf.Lerp(startPaint.shininess, targetPaint.shininess, fadeProgress));
					owner.DorroTorPaint.SetFloat("_Gloss", Mathf.Lerp(startPaint.gloss, targetPaint.gloss, fadeProgress));
					owner.DorroTorPaint.SetFloat("_Reflection", Mathf.Lerp(startPaint.reflpow, targetPaint.reflpow, fadeProgress));
					owner.DorroTorPaint.SetFloat("_FrezPow", Mathf.Lerp(startPaint.frezpow, targetPaint.frezpow, fadeProgress));
					owner.DorroTorPaint.SetFloat("_FrezFalloff", Mathf.Lerp(startPaint.frezfall, targetPaint.frezfall, fadeProgress));
					owner.DorroTorPaint.SetFloat("_MainBlend", Mathf.Lerp(startPaint.blend, targetPaint.blend, fadeProgress));
					return Yield(3, new WaitForEndOfFrame());
				}
				// Lerp ends on the target already, but the explicit write keeps the end state
				// identical on every path that runs to its end, including the skip one.
				ApplyTargetPaint();
				return FinishPaintChange();
			}
			private bool FadeAll()
			{
				// Runs both stages' properties together on one shared progress value and resumes
				// as state 4.
				if (fadeProgress < 1 && (fadeProgress == 0 || !owner.skipPaintSettings))
				{
					fadeProgress = Mathf.Clamp(fadeProgress + Time.deltaTime, 0f, 1f);
					owner.DorroTorPaint.SetColor("_Color", Color.Lerp(startPaint.diffuse, targetPaint.diffuse, fadeProgress));
					owner.DorroTorPaint.SetColor("_SpecColor", Color.Lerp(startPaint.spec, targetPaint.spec, fadeProgress));
					owner.DorroTorPaint.SetColor("_paintColor2", Color.Lerp(startPaint.flake, targetPaint.flake, fadeProgress));
					owner.DorroTorPaint.SetFloat("_Shininess", Mathf.Lerp(startPaint.shininess, targetPaint.shininess, fadeProgress));
					owner.DorroTorPaint.SetFloat("_Gloss", Mathf.Lerp(startPaint.gloss, targetPaint.gloss, fadeProgress));
					owner.DorroTorPaint.SetFloat("_Reflection", Mathf.Lerp(startPaint.reflpow, targetPaint.reflpow, fadeProgress));
					owner.DorroTorPaint.SetFloat("_FrezPow", Mathf.Lerp(startPaint.frezpow, targetPaint.frezpow, fadeProgress));
					owner.DorroTorPaint.SetFloat("_FrezFalloff", Mathf.Lerp(startPaint.frezfall, targetPaint.frezfall, fadeProgress));
					owner.DorroTorPaint.SetFloat("_MainBlend", Mathf.Lerp(startPaint.blend, targetPaint.blend, fadeProgress));
					return Yield(4, new WaitForEndOfFrame());
				}
				ApplyTargetPaint();
				return FinishPaintChange();
			}
			/// <summary>
			/// On the skip path this is the only write to the material, because no fade frames ran.
			/// </summary>
			private void ApplyTargetPaint()
			{
				// A fade cut short by a newer request leaves the paint to that request.
				if (!skip && owner.skipPaintSettings)
					return;
				owner.DorroTorPaint.SetColor("_Color", targetPaint.diffuse);
				owner.DorroTorPaint.SetColor("_SpecColor", targetPaint.spec);
				owner.DorroTorPaint.SetColor("_paintColor2", targetPaint.flake);
				owner.DorroTorPaint.SetFloat("_Shininess", targetPaint.shininess);
				owner.DorroTorPaint.SetFloat("_Gloss", targetPaint.gloss);
				owner.DorroTorPaint.SetFloat("_Reflection", targetPaint.reflpow);
				owner.DorroTorPaint.SetFloat("_FrezPow", targetPaint.frezpow);
				owner.DorroTorPaint.SetFloat("_FrezFalloff", targetPaint.frezfall);
				owner.DorroTorPaint.SetFloat("_MainBlend", targetPaint.blend);
			}
			private bool FinishPaintChange()
			{
				// Only the latest request touches the interior, so a change replaced partway
				// through never leaves its trim colours behind. A skip request ends before any
				// yield, so it is never replaced.
				if (skip || !owner.skipPaintSettings)
				{
					owner.SetInteriorTextures(paintColourID);
					// Multiplying a Color by 0.5 scales all four channels. A diffuse of (0.8, 0.2,
					// 0.2, 1) gives (0.4, 0.1, 0.1, 0.5), so the alpha is halved as well.
					owner.mirror.SetColor("_ReflectColor", targetPaint.diffuse * 0.5f);
					// An ID that matches none of these branches leaves the liner colour as it was.
					if (paintColourID == 0 || paintColourID == 1 || paintColourID == 2 || paintColourID == 4 || paintColourID == 7 || paintColourID == 8 || paintColourID == 9 || paintColourID == 10)
						owner.interiorLiner.color = new Color(0.11f, 0.11f, 0.11f, 1f);
					else if (paintColourID == 3 || paintColourID == 6)
						owner.interiorLiner.color = new Color(0.66f, 0.48f, 0.32f, 1f);
					else if (paintColourID == 5)
						owner.interiorLiner.color = new Color(0.18f, 0.18f, 0.18f, 1f);
					owner.interiorRear.color = owner.InteriorRearColours(paintColourID);
					System.GC.Collect();
				}
				// setPaintSettings stays set when this run was replaced, so the newer run still
				// sees a change in progress; skipPaintSettings is cleared so the next run starts
				// clean, except by a skip request, which leaves it for the fade it replaced.
				if (skip || !owner.skipPaintSettings)
					owner.setPaintSettings = false;
				if (!skip)
					owner.skipPaintSettings = false;
				// Moving to state 1 makes any later MoveNext fall to the default case and return
				// false.
				YieldDefault(1);
				return false;
			}
		}
	}
	/// <summary>
	/// Waits the given number of seconds, then starts the owner's OpenDoors coroutine.
	/// </summary>
	[System.Serializable]
	internal sealed class OpenDoorsDelayGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal float delay;
		internal DorroTorUI owner;
		public OpenDoorsDelayGenerator(float delay, DorroTorUI owner)
		{
			this.delay = delay;
			this.owner = owner;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(delay, owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal float delay;
			internal DorroTorUI owner;
			public Enumerator(float delay, DorroTorUI owner)
			{
				this.delay = delay;
				this.owner = owner;
			}
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						return Yield(2, new WaitForSeconds(delay));
					case 2:
						// OpenDoors is started on the owner as a separate coroutine, so this one
						// ends at once without waiting for the doors to finish.
						owner.StartCoroutine_Auto(owner.OpenDoors());
						YieldDefault(1);
						return false;
					default:
						return false;
				}
			}
		}
	}
	/// <summary>
	/// Opens the web view on the given url, then checks for a working internet connection and
	/// closes the view again if the check fails.
	/// </summary>
	[System.Serializable]
	internal sealed class ShowWebViewGenerator : Boo.Lang.GenericGenerator<WWW>
	{
		internal string url;
		internal DorroTorUI owner;
		public ShowWebViewGenerator(string url, DorroTorUI owner)
		{
			this.url = url;
			this.owner = owner;
		}
		public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
		{
			return new Enumerator(url, owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
		{
			internal WWW connectionCheck;
			internal string url;
			internal DorroTorUI owner;
			public Enumerator(string url, DorroTorUI owner)
			{
				this.url = url;
				this.owner = owner;
			}
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						owner.showWebView = true;
						// The component is reused when the GameObject already has one.
						owner._webView = (UniWebView)owner.GetComponent(typeof(UniWebView));
						if (owner._webView == null)
						{
							owner._webView = (UniWebView)owner.gameObject.AddComponent(typeof(UniWebView));
							// Handlers are attached only when the component is added here. If they
							// were attached on every call, each event would run each handler once
							// per subscription.
							owner._webView.OnReceivedMessage += new UniWebView.ReceivedMessageDelegate(owner.OnReceivedMessage);
							owner._webView.OnLoadComplete += new UniWebView.LoadCompleteDelegate(owner.OnLoadComplete);
							owner._webView.OnWebViewShouldClose += new UniWebView.WebViewShouldCloseDelegate(owner.OnWebViewShouldClose);
							owner._webView.OnEvalJavaScriptFinished += new UniWebView.EvalJavaScriptFinishedDelegate(owner.OnEvalJavaScriptFinished);
							owner._webView.InsetsForScreenOreitation += new UniWebView.InsetsForScreenOreitationDelegate(owner.InsetsForScreenOreitation);
						}
						owner._webView.url = url;
						// With auto-show off, loading the page does not display the view by
						// itself.
						owner._webView.autoShowWhenLoadComplete = false;
						owner._webView.Load();
						owner._errorMessage = null;
						if (owner._webView.toolBarShow)
							owner._webView.HideToolBar(true);
						// Yielding the WWW makes the coroutine resume only after the request has
						// finished. Any error in the result is treated as no connection, and the
						// view opened above is then closed.
						connectionCheck = new WWW("http://google.com");
						return Yield(2, connectionCheck);
					case 2:
						if (connectionCheck.error != null)
						{
							owner.SetDisplayTitle("INTERNET CONNECTION REQUIRED", 3f, true);
							owner.showWebView = false;
							owner.CloseWebView();
						}
						YieldDefault(1);
						return false;
					default:
						return false;
				}
			}
		}
	}
	/// <summary>
	/// Leaves the interior view: turns off the airflow and x-ray modes, opens the doors if they are
	/// shut, then switches the camera to orbiting the exterior.
	/// </summary>
	[System.Serializable]
	internal sealed class ExitCarGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal DorroTorUI owner;
		public ExitCarGenerator(DorroTorUI owner)
		{
			this.owner = owner;
		}
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal DorroTorUI owner;
			public Enumerator(DorroTorUI owner)
			{
				this.owner = owner;
			}
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						owner.airflowModeOn = false;
						owner.xrayModeOn = false;
						// When the doors are already open, the break skips the 1.3 second wait and
						// the exit steps below run in this same call.
						if (!owner.openDoors)
						{
							owner.StartCoroutine_Auto(owner.OpenDoors());
							return Yield(2, new WaitForSeconds(1.3f));
						}
						break;
					case 2:
						break;
					default:
						return false;
				}
				// Both the resumed state 2 and the doors-open path reach this point, so the exit
				// steps run exactly once per run.
				owner.arToggleLastPos = owner.arToggleLastPos - owner.arToggleLastPosBack;
				owner.arToggleInside = false;
				owner.arToggleInsideAsk = false;
				owner.cameraNavigation.EnableOrbitMode();
				owner.SetDisplayTitle("Exterior View");
				owner.StartCoroutine_Auto(owner.TechObjectsLow(true));
				owner.StartCoroutine_Auto(owner.TechObjectsHigh(false));
				YieldDefault(1);
				return false;
			}
		}
	}
	/// <summary>
	/// Saves a screenshot silently, waits until the save clears savingImageSilent or three seconds
	/// pass, then shares the last saved image.
	/// </summary>
	[System.Serializable]
	internal sealed class FacebookImageGenerator : Boo.Lang.GenericGenerator<WaitForEndOfFrame>
	{
		internal DorroTorUI owner;
		public FacebookImageGenerator(DorroTorUI owner)
		{
			this.owner = owner;
		}
		public override System.Collections.Generic.IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new Enumerator(owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			internal float timeout;
			internal DorroTorUI owner;
			public Enumerator(DorroTorUI owner)
			{
				this.owner = owner;
			}
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						// The timeout stops the coroutine from waiting forever if
						// savingImageSilent is never cleared.
						timeout = 3f;
						owner.SaveImageSilent();
						break;
					case 2:
						timeout -= Time.deltaTime;
						// Time is subtracted once per frame. At 30 fps, about 0.033 per frame, the
						// timeout goes below zero after about 91 frames, and then the flag is
						// cleared by force.
						if (timeout < 0)
							owner.savingImageSilent = false;
						break;
					default:
						return false;
				}
				// If SaveImageSilent has already cleared the flag, the share happens in the first
				// call without yielding.
				if (owner.savingImageSilent)
					return Yield(2, new WaitForEndOfFrame());
				// With no helperScript, nothing is shared but the coroutine still ends normally.
				if (DorroTorUI.helperScript != null)
					DorroTorUI.helperScript.ShareImage(ScreenshotManager.lastImagePath, "DorroTor P13");
				YieldDefault(1);
				return false;
			}
		}
	}
	/// <summary>
	/// Follows the same flow as FacebookImageGenerator: a silent save, a wait of up to three
	/// seconds, then sharing ScreenshotManager.lastImagePath with the same caption.
	/// </summary>
	[System.Serializable]
	internal sealed class TweetImageGenerator : Boo.Lang.GenericGenerator<WaitForEndOfFrame>
	{
		internal DorroTorUI owner;
		public TweetImageGenerator(DorroTorUI owner)
		{
			this.owner = owner;
		}
		public override System.Collections.Generic.IEnumerator<WaitForEndOfFrame> GetEnumerator()
		{
			return new Enumerator(owner);
		}
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForEndOfFrame>, System.Collections.IEnumerator
		{
			internal float timeout;
			internal DorroTorUI owner;
			public Enumerator(DorroTorUI owner)
			{
				this.owner = owner;
			}
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						timeout = 3f;
						owner.SaveImageSilent();
						break;
					case 2:
						timeout -= Time.deltaTime;
						if (timeout < 0)
							owner.savingImageSilent = false;
						break;
					default:
						return false;
				}
				if (owner.savingImageSilent)
					return Yield(2, new WaitForEndOfFrame());
				if (DorroTorUI.helperScript != null)
					DorroTorUI.helperScript.ShareImage(ScreenshotManager.lastImagePath, "DorroTor P13");
				YieldDefault(1);
				return false;
			}
		}
	}
}
