/*
 * Draws splash images through immediate-mode GUI. The first image is shown oversized and centred.
 * After 2 s it gives way to this object's animation, and SplashAnimationComplete sends
 * HIDE_SPLASH. SHOW_GAME_SPLASH switches to a full-screen image and hides the renderer.
 * splashImages needs at least six entries.
 */
using UnityEngine;

public class SplashScreenBehaviour : MonoBehaviour
{
	public Texture2D[] splashImages;
	
	bool showSplashScreen = false;
	
	int textureToDisplay;
	
	Rect screenDimensions;
	Rect splashScreenDimensions;
	
	bool showZalrizoSplash = true;
	
	void Awake()
	{
		Messenger.AddListener("SHOW_GAME_SPLASH",OnShowGameSplash);
		screenDimensions = new Rect(0, 0, Screen.width, Screen.height);
		splashScreenDimensions = screenDimensions;
		textureToDisplay = 4;
		
		// The width and height are scaled by 1.33 × 0.9605, about 1.28, and centred. A 1000-pixel
		// width gives 1277.5 at x −138.75, so the edges fall off screen.
		float x = Screen.width/2 - (Screen.width*1.33f*.9605f) / 2;
		float y = Screen.height/2 - (Screen.height*1.33f*.9605f) / 2;
		screenDimensions = new Rect(x,y, Screen.width*1.33f *.9605f, Screen.height*1.33f*.9605f);		
		
		Invoke ("HideSplashScreen",2.0f);
	}
		
	void OnGUI()
	{
		if(showZalrizoSplash) {
			// The first splash takes precedence; the game splash draws only after HideSplashScreen
			// clears this flag.
			GUI.DrawTexture(screenDimensions,splashImages[textureToDisplay], ScaleMode.ScaleToFit);
		} else if(showSplashScreen) {
			GUI.DrawTexture(splashScreenDimensions,splashImages[textureToDisplay], ScaleMode.ScaleToFit);
		}
	}
		
	void HideSplashScreen()
	{
		showZalrizoSplash = false;
		animation.Play();
	}
	
	void OnDestroy() {
		Messenger.RemoveListener("SHOW_GAME_SPLASH",OnShowGameSplash);
	}
	
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
	
	void SplashAnimationComplete() {
		Messenger.Broadcast("HIDE_SPLASH",MessengerMode.DONT_REQUIRE_LISTENER);
	}	
	
	void OnShowGameSplash() {
		textureToDisplay = 5;
		showSplashScreen = true;
		renderer.enabled = false;
	}
}
