/*
 * Picks a background texture by screen aspect ratio and sizes its GUITexture inset, centred on the
 * origin: 4:3 and 5:4 scale normalImage to the screen width, every other ratio scales wideImage to
 * the screen height.
 */
using UnityEngine;

public class ProportinallyResizeToFitScreen : MonoBehaviour {
	
	public Texture2D normalImage;
	public Texture2D wideImage;
	public Position position;
			
	private ScreenRatio ratio;
	
	private Size normalSize = new Size(2500f, 2000f);
	private Size wideSize = new Size(2600f, 1460f);
	
	public enum Position{
		Middle,
		Buttom,
		Top,
	}
	
	public enum ScreenRatio {
		Other,
		r3_2,
		r4_3,
		r5_4,
		r16_9,
		r16_10
	}
	
	void Awake () {

		int offset = 1;        
        ratio = GetAspectRatio();
        
        if (ratio == ScreenRatio.r4_3 || ratio == ScreenRatio.r5_4) {
        	guiTexture.texture = normalImage;
        	
    		// Screen width as a percentage of the 2500 image width; offset adds one percent more,
    		// so 1250 pixels wide gives 50, height 1020 and inset (-625, -510, 1250, 1020).
    		float width = Screen.width * 100/normalSize.Width;        	
        	float calcHeight = normalSize.Height * (width + offset)/100 ;

        	guiTexture.pixelInset = new Rect(-Screen.width/2, -calcHeight/2, Screen.width, calcHeight);
        }
        else {
        	guiTexture.texture = wideImage;
        	
        	float height = Screen.height * 100/wideSize.Height;        	
        	float calcWidth = wideSize.Width * (height + offset)/100;

        	guiTexture.pixelInset = new Rect(-calcWidth/2, -Screen.height/2, calcWidth, Screen.height);
        }    
	}
	
	void OnGUI() {   	
    	GUI.Box( new Rect(10,10, 200,25), "Resolution:"+Screen.width+"x"+Screen.height );
    	GUI.Box(new Rect(10,40, 200,25), "Aspect ratio:"+ratio.ToString());
	} 
	
	ScreenRatio GetAspectRatio () { 
		float ratioFloat = (float)Screen.width / (float)Screen.height;
		
		// Compares the ratio as rounded text in this order, so 1920x1080 (1.777...) reads 1.8 and
		// gives r16_9.
		if (ratioFloat.ToString("N1") == "1.5")
			return ScreenRatio.r3_2;
				
		if (ratioFloat.ToString("N1") == "1.3")
			return ScreenRatio.r4_3;
	
		if (ratioFloat.ToString("N1") == "1.2")
			return ScreenRatio.r5_4;	
					
		if (ratioFloat.ToString("N1") == "1.8")			
			return ScreenRatio.r16_9;
		
		if (ratioFloat.ToString("N2") == "1.60")
			return ScreenRatio.r16_10;
				
		return ScreenRatio.Other;
	}
}
