/*
 * Animates a tk2dSprite hint in repeating cycles of timeInterval seconds and picks the motion from
 * the object's name. Arrows slide between fixed local positions and fade out. The icon variants
 * only rotate by up to 35 degrees and do not fade.
 */
using UnityEngine;

public class FadeTk2dSprite : MonoBehaviour {
	public float timeInterval;
	private float elapsedTime;
	tk2dSprite sprite;
	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dSprite>();	
	}
	
	// Update is called once per frame
	void Update () {
		// Once elapsed time passes the interval it resets to 0 and skips one frame, which makes
		// the animation loop.
		if(elapsedTime >timeInterval)
		{
			elapsedTime = 0;
			return;
		}
		else
		{
			elapsedTime+=Time.deltaTime;
			if(this.gameObject.name.Contains("Up_Arrow"))
			{
				transform.localPosition = Vector3.Lerp(new Vector3(0,-120,0),new Vector3(0,500,0),elapsedTime/timeInterval);
			}
			else 
			if(this.gameObject.name.Contains("Down_Arrow"))
			{
				transform.localPosition = Vector3.Lerp(new Vector3(0,500,0),new Vector3(0,-120,0),elapsedTime/timeInterval);
			}
			else 
			if(this.gameObject.name.Contains("Left_Arrow"))
			{
				transform.localPosition = Vector3.Lerp(new Vector3(250,350,0),new Vector3(-250,350,0),elapsedTime/timeInterval);
			}
			else 
			if(this.gameObject.name.Contains("Right_Arrow"))
			{
				transform.localPosition = Vector3.Lerp(new Vector3(-250,350,0),new Vector3(250,350,0),elapsedTime/timeInterval);
			}
			else 
			if(this.gameObject.name.Contains("Right_ico"))
			{
				transform.localEulerAngles = new Vector3(0,0,Mathf.LerpAngle(0,-35,elapsedTime/timeInterval));
				return;
			}
			else 
			if(this.gameObject.name.Contains("Left_ico"))
			{
				transform.localEulerAngles = new Vector3(0,0,Mathf.LerpAngle(0,35,elapsedTime/timeInterval));
				return;
			}
			// Alpha falls linearly with progress, e.g. 0.5 seconds into a 2-second interval gives
			// 1 - 0.25 = 0.75.
			Color oldColor = sprite.color;
			sprite.color = new Color(oldColor.r,oldColor.g,oldColor.b,1-elapsedTime/timeInterval);
		}
	}
}
