/*
 * Draws AimTexture at its own size, centred on the screen each GUI pass.
 */
using UnityEngine;

public class Pricel : MonoBehaviour {

	public Texture2D AimTexture;
	public void Update()
	{
		
	}
	public void OnGUI()
	{
		// These are integer divisions, so odd gaps round down: screen 801 and texture 64 give 368.
		float xMin = (Screen.width - AimTexture.width) / 2;
		float yMin = (Screen.height - AimTexture.height) / 2;
		GUI.DrawTexture(new Rect(xMin, yMin, AimTexture.width, AimTexture.height), AimTexture);
	}
}
