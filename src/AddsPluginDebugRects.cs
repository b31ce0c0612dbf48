/*
 * Holds the rectangles, in GUI pixel coordinates as x, y, width and height, where the ad debug
 * panel draws its buttons and label.
 */
using UnityEngine;

public class AddsPluginDebugRects
{
	public Rect hideAdmob =new Rect(32,172, 100, 48);
	public Rect loadButton =new Rect(32,232, 100, 48);
	public Rect exitButton =new Rect(32+1*100+8,232, 100, 48);

	public Rect showButton =new Rect(32,288, 100, 48);
	public Rect hideButton =new Rect(32+1*100+8,288, 100, 48);

	public Rect CBCacheBtn =new Rect(250,288, 100, 48);

    public Rect CBShowBtn = new Rect(250, 232, 100, 48);

	/// <summary>
	/// Screen.width is read once when the object is built, so the label does not move if the screen
	/// size changes later.
	/// </summary>
	public Rect DebugLable =new Rect(Screen.width/2,200, 200, 200);

	public Rect horizontalPositionButton =new Rect(176,232, 240, 48);
	public Rect verticalPositionButton =new Rect(176,288, 240, 48);
	public Rect orientationButton =new Rect(176,144, 240, 48);

	public Rect genderButton =new Rect(32, 144, 136, 48);
	public Rect sizeButton =new Rect(176, 200, 240, 50);



	public Rect lastErrorRectButton =new Rect(32, 256, 384, 50);
	public Rect receivedLabel =new Rect(32, 256, 384, 50);
}
