/*
 * Draws and animates a glow over the hotspot nearest this object, skipping drawing while air-flow
 * mode is on. PostRenderUpdate picks the nearest hotspot that has a glow and starts its glow when
 * the nearest one changes. It then moves the glow through a fade in, a pulse and a fade out.
 * OnPostRender draws each hotspot whose closestTime is above zero, tinted by that value.
 */
using UnityEngine;
using System;

[Serializable]
public class PostRenderGlow : MonoBehaviour {
	
	public DorroTorUI dorroTorUI;
	[Header("Post")]
	public Material postGlow;
	private float scale;
	
	// -1 is no hotspot, so the nearest one at start glows even when it is the first.
	private int lastTriggerID = -1;
	
	
	public void OnPostRender() {

		if(dorroTorUI.IsAirFlowModeOn()){
			return;
		}
		
		Component[] c = null;
		foreach(Hotspot h in dorroTorUI.hotspots){
			
			if(h.glow==null){continue;}
			if ( h.closestTime > 0 ) {
				c = h.glow.GetComponentsInChildren(typeof(MeshFilter));
				// Tint runs from black at 0 to pale cyan at 1; closestTime 0.5 gives about (0.405,
				// 0.5, 0.5).
				postGlow.color = Color.Lerp( new Color( 0,0,0,1.0f), new Color( 0.81f,1.0f,1.0f,1.0f), h.closestTime );
				foreach(MeshFilter mf in c)
				{
					if( mf.gameObject.activeSelf )
					{
						postGlow.SetPass( 0 );
						if( h.scale )
						{
							// closestTime 0.5 gives scale 1.05.
							scale = Mathf.Lerp( 1.0f, 1.1f, h.closestTime );
							Graphics.DrawMeshNow( mf.sharedMesh, mf.transform.localToWorldMatrix * Matrix4x4.Scale( new Vector3( scale, scale, scale )));
						}
						else
						{
							Graphics.DrawMeshNow( mf.sharedMesh, mf.transform.localToWorldMatrix );
						}
					}
				}
			}
		}
	}
	
	public void PostRenderUpdate() {

		
		float closestDistance = Mathf.Infinity;
		float currentDistance;
		int i=0;
		int triggerID = -1;
		foreach( Hotspot h in dorroTorUI.hotspots ){
			if( h.go ){
				currentDistance = Vector3.Distance( transform.position, h.go.transform.position );
				// Strict less-than keeps the earlier hotspot on a tie.
				if( currentDistance < closestDistance && h.glow ){
					closestDistance = currentDistance;
					triggerID = i;
				}
			}
			i++;
		}
			
		
		
		i = 0;
		foreach( Hotspot h in dorroTorUI.hotspots ){
			// Restarts only when the nearest hotspot changes and more than 2 real seconds have
			// passed since its last glow.
			if( i == triggerID && triggerID != lastTriggerID && (Time.realtimeSinceStartup - h.lastGlowTime > 2.0f))
			{
				if( h.canTrigger == false )
				{
					h.canTrigger = true;
					h.closest = true;
					h.closestTime = 0;
					h.closestPulse = false;
					h.closestPulseTime = 0;
					h.lastGlowTime = Time.realtimeSinceStartup;
				}
			}
			else
			{
				h.canTrigger = false;
			}
			i++;
		}
		
		lastTriggerID = triggerID;
		
		foreach( Hotspot h in dorroTorUI.hotspots ){
			if(h.closest)
			{
				if( h.closestPulse )
				{
					if( h.closestPulseTime == 1 )
					{
						// Fade in takes 0.4 s at rate 2.5, the pulse 0.1 s, then this fade out 1
						// s.
						h.closestTime= Mathf.Clamp( h.closestTime - Time.deltaTime, 0f, 1.0f );
						if(h.closestTime == 0)
							h.closest = false;
					}
					else 
						h.closestPulseTime= Mathf.Clamp( h.closestPulseTime+Time.deltaTime* 10f, 0f, 1.0f );
				}
				else
				{
					h.closestTime = Mathf.Clamp( h.closestTime + Time.deltaTime * 2.5f, 0.0f, 1.0f );
					if( h.closestTime == 1)
					{
						h.closestPulse = true;
						h.closestPulseTime = 0;
					}
				}
			}
		}
	}
}
