/*
 * Describes an IMGUI button whose position and size are percentages of the screen and whose
 * textures are loaded from Resources by path. The constructors build the GUIStyle first, then
 * compute and cache a pixel Rect. Sizes are scaled by the screen width for both axes, which keeps
 * the button's aspect ratio. Changing Image or ImagePressed rebuilds the style. Percent changes do
 * not touch the cached Rect until getButtonRect is called again and its result assigned.
 */
using UnityEngine;

public class TODUIButton {
	
	private GUIStyle _GUIStyle;
	private GUIContent _GUIContent;
	
	// Config
	private string _Image;
	private string _ImagePressed;
	private string _ImageHover;
	private Vector3 _Position_Percent;
	private Vector3 _Size_Percent;
	
	// Cache
	private Rect _Rect;
	
	public TODUIButton(Vector3 positionPercent, Vector3 sizePercent, string image, string imagePressed, float screenWidth, float screenHeight)
	{
		this._Image = image;
		this._ImagePressed = imagePressed;
		// The style must exist before the size is worked out, because the second constructor reads
		// the loaded texture.
		this.initButtonStyle();
		this._Position_Percent = positionPercent;
		this._Size_Percent = sizePercent;
		this._Rect = this.getButtonRect(screenWidth, screenHeight);
	}
	
	public TODUIButton(Vector3 positionPercent, string image, string imagePressed, float screenWidth, float screenHeight){
		this._Image = image;
		this._ImagePressed = imagePressed;
		this.initButtonStyle();
		this._Position_Percent = positionPercent;
		
		
		// Both axes are divided by the screen width. A 160 by 80 texture on an 800-wide screen
		// gives 20% and 10%, and getButtonRect scales these back to 160 by 80. The normal texture
		// must load, or reading its width fails.
		Vector3 sizePercent = new Vector3(this.calcRealPercent(this._GUIStyle.normal.background.width, screenWidth),
										  this.calcRealPercent(this._GUIStyle.normal.background.height,screenWidth),
										  0);
		

		this._Size_Percent = sizePercent;
		this._Rect = this.getButtonRect(screenWidth, screenHeight);
	}
		
	public string Image{
		get { return this._Image; }
		set 
		{ 
			this._Image = value;
			// Rebuilding reloads all textures and creates a new GUIStyle and GUIContent, so
			// references taken earlier go stale.
			this.initButtonStyle();
		}
		
	}
	
	public string ImagePressed{
		get { return this._ImagePressed; }
		set { 
			this._ImagePressed = value;
			this.initButtonStyle();
		}
	}
	
	public string ImageHover{
		get { return this._ImageHover; }
		set { 
			// The style is not rebuilt here, so a new hover texture takes effect only on the next
			// Image or ImagePressed change.
			this._ImageHover = value;
		}
	}
	
	public Rect Button_Rect{
		get { return this._Rect; }
		// Assigning a Rect bypasses the percent values, which keep their old numbers.
		set { this._Rect = value; }
	}
	
	public Vector3 getPosition(float screenWidth, float screenHeight)
	{
		return this.getRealPosition(screenWidth, screenHeight);
	}
	
	public Vector3 getSize(float screenWidth, float screenHeight)
	{
		return this.getRealSize(screenWidth, screenHeight);
	}
	
	public Vector3 Position_Percent{
		get { return this._Position_Percent; }
		set { this._Position_Percent = value; }
	}
	
	public Vector3 Size_Percent{
		get { return this._Size_Percent; }
		set { this._Size_Percent = value; }
	}
	
	public GUIStyle GUIStyle{
		get { return this._GUIStyle; }
	}
	
	public GUIContent GUIContent{
		get { return this._GUIContent; }
	}
	
	private Vector3 getRealPosition(float screenWidth, float screenHeight)
	{
		Vector3 size = this.getRealSize(screenWidth, screenWidth);
		
		Vector3 pos = new Vector3();
		// Centre minus half the size gives the top-left corner: 50% of 800 with width 160 gives
		// 400 - 80 = 320. The size is the rect's, both percents of the screen width.
		pos.x = this.calcRealValue(this._Position_Percent.x,screenWidth) - size.x/2;
		pos.y = this.calcRealValue(this._Position_Percent.y, screenHeight) - size.y/2;
		
		return pos;
	}
	
	private Vector3 getRealSize(float screenWidth, float ScreenHeight)
	{
		Vector3 size = new Vector3();
		// Each axis is scaled by the total passed for it: 25% of 800 is 200.
		size.x = this.calcRealValue(this._Size_Percent.x, screenWidth);
		size.y = this.calcRealValue(this._Size_Percent.y, ScreenHeight);
		return size;
		
	}
	
	private void initButtonStyle()
	{
		this._GUIStyle = new GUIStyle();
		this._GUIStyle.stretchWidth = true;
		this._GUIStyle.stretchHeight = true;
		this._GUIStyle.normal = new GUIStyleState();
		// Resources.Load returns null for a missing path, and the as-cast gives null for a
		// non-texture, leaving the state without a background.
		this._GUIStyle.normal.background = Resources.Load(this._Image) as Texture2D;
		
		this._GUIStyle.active = new GUIStyleState();
		this._GUIStyle.active.background = Resources.Load(this._ImagePressed) as Texture2D;
		
		// A hover state is created only when a hover path is set; otherwise the style keeps its
		// default.
		if(!string.IsNullOrEmpty(this._ImageHover))
		{
			this._GUIStyle.hover = new GUIStyleState();
			this._GUIStyle.hover.background = Resources.Load(this._ImageHover) as Texture2D;
		}
		
		this._GUIContent = new GUIContent();
		
	}
	
	public Rect getButtonRect(float screenWidth, float screenHeight)
	{
		Vector3 pos = this.getPosition(screenWidth, screenHeight);
		// The width is passed for both totals, matching the width-based height percent made by the
		// second constructor.
		Vector3 size = this.getSize(screenWidth, screenWidth);
		return new Rect(pos.x, pos.y, size.x, size.y);
	}
	
	public float calcRealValue(float percent, float total){
		// Percent to pixels: 20% of 800 is 160.
		return ((percent/100) * total);
	}
	
	public float calcRealPercent(float unit, float total){
		// Pixels to percent, the inverse of calcRealValue: 160 of 800 is 20.
		return (unit / total) * 100;
	}
	
	
}
