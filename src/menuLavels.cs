/*
 * Each instance acts as a menu button whose flags pick what a click does. Start hides icons
 * Mlavel02 to Mlavel10. Every frame, Update reads the stored NextLavel value and shows the icons
 * it unlocks. A click stores a value under Lavel and loads a scene, or the exit flag loads scene
 * 0.
 */
using UnityEngine;

public class menuLavels : MonoBehaviour {

	/// <summary>
	/// These flags select OnMouseUp actions; if several are set, each matching action runs in
	/// order.
	/// </summary>
	public bool isGamePlayButton01;
	public bool isGamePlayButton02;
	public bool isGamePlayButton03;
	public bool isGamePlayButton04;
	public bool isGamePlayButton05;
	public bool isGamePlayButton06;
	public bool isGamePlayButton07;
	public bool isGamePlayButton08;
	public bool isGamePlayButton09;
	public bool isGamePlayButton10;
	public bool isGameExitButton;
	/// <summary>
	/// Each of these transforms needs a GUITexture component, since its guiTexture is toggled.
	/// Mlavel01 is never touched, so it stays as set in the scene.
	/// </summary>
	public Transform Mlavel01;
	public Transform Mlavel02;
	public Transform Mlavel03;
	public Transform Mlavel04;
	public Transform Mlavel05;
	public Transform Mlavel06;
	public Transform Mlavel07;
	public Transform Mlavel08;
	public Transform Mlavel09;
	public Transform Mlavel10;
	public Transform MexitLavel;
	public Camera camera03;
	public int NextLavel;


	// Use this for initialization
	void Start () {
		// Hides every icon except the first, so only Update's unlock checks can reveal them.
		Mlavel02.guiTexture.enabled=false;
		Mlavel03.guiTexture.enabled=false;
		Mlavel04.guiTexture.enabled=false;
		Mlavel05.guiTexture.enabled=false;
		Mlavel06.guiTexture.enabled=false;
		Mlavel07.guiTexture.enabled=false;
		Mlavel08.guiTexture.enabled=false;
		Mlavel09.guiTexture.enabled=false;
		Mlavel10.guiTexture.enabled=false;
	}
	
	// Update is called once per frame
	void Update () {

		// A stored value of n shows icons 02 up to n−1, so 3 shows only Mlavel02. Values below 3,
		// including the unset default 0, and values above 12 leave Start's state. Update only ever
		// enables icons and never hides them again.
		if (PlayerPrefs.GetInt ("NextLavel")==3) {Mlavel02.guiTexture.enabled=true;}
		
		if (PlayerPrefs.GetInt ("NextLavel")==4) {Mlavel02.guiTexture.enabled=true;
			Mlavel03.guiTexture.enabled=true;}
		
		if (PlayerPrefs.GetInt ("NextLavel")==5) {Mlavel02.guiTexture.enabled=true;
			Mlavel03.guiTexture.enabled=true;
			Mlavel04.guiTexture.enabled=true;}
		
		if (PlayerPrefs.GetInt ("NextLavel")==6) {Mlavel02.guiTexture.enabled=true;
			Mlavel03.guiTexture.enabled=true;
			Mlavel04.guiTexture.enabled=true;
			Mlavel05.guiTexture.enabled=true;}
		
		if (PlayerPrefs.GetInt ("NextLavel")==7) {Mlavel02.guiTexture.enabled=true;
			Mlavel03.guiTexture.enabled=true;
			Mlavel04.guiTexture.enabled=true;
			Mlavel05.guiTexture.enabled=true;
			Mlavel06.guiTexture.enabled=true;}
		
		if (PlayerPrefs.GetInt ("NextLavel")==8) {Mlavel02.guiTexture.enabled=true;
			Mlavel03.guiTexture.enabled=true;
			Mlavel04.guiTexture.enabled=true;
			Mlavel05.guiTexture.enabled=true;
			Mlavel06.guiTexture.enabled=true;
			Mlavel07.guiTexture.enabled=true;}
		
		if (PlayerPrefs.GetInt ("NextLavel")==9) {Mlavel02.guiTexture.enabled=true;
			Mlavel03.guiTexture.enabled=true;
			Mlavel04.guiTexture.enabled=true;
			Mlavel05.guiTexture.enabled=true;
			Mlavel06.guiTexture.enabled=true;
			Mlavel07.guiTexture.enabled=true;
			Mlavel08.guiTexture.enabled=true;}
		
		if (PlayerPrefs.GetInt ("NextLavel")==10) {Mlavel02.guiTexture.enabled=true;
			Mlavel03.guiTexture.enabled=true;
			Mlavel04.guiTexture.enabled=true;
			Mlavel05.guiTexture.enabled=true;
			Mlavel06.guiTexture.enabled=true;
			Mlavel07.guiTexture.enabled=true;
			Mlavel08.guiTexture.enabled=true;
			Mlavel09.guiTexture.enabled=true;}
		
		// Both 11 and 12 show all nine icons, so the branch for 12 adds nothing beyond 11.
		if (PlayerPrefs.GetInt ("NextLavel")==11) {Mlavel02.guiTexture.enabled=true;
			Mlavel03.guiTexture.enabled=true;
			Mlavel04.guiTexture.enabled=true;
			Mlavel05.guiTexture.enabled=true;
			Mlavel06.guiTexture.enabled=true;
			Mlavel07.guiTexture.enabled=true;
			Mlavel08.guiTexture.enabled=true;
			Mlavel09.guiTexture.enabled=true;
			Mlavel10.guiTexture.enabled=true;}
		
		if (PlayerPrefs.GetInt ("NextLavel")==12) {Mlavel02.guiTexture.enabled=true;
			Mlavel03.guiTexture.enabled=true;
			Mlavel04.guiTexture.enabled=true;
			Mlavel05.guiTexture.enabled=true;
			Mlavel06.guiTexture.enabled=true;
			Mlavel07.guiTexture.enabled=true;
			Mlavel08.guiTexture.enabled=true;
			Mlavel09.guiTexture.enabled=true;
			Mlavel10.guiTexture.enabled=true;}
	}
	
	/// <summary>
	/// Button k stores k+2 under Lavel and loads scene 2k+3. For example, button 4 stores 6 and
	/// loads scene 11. The stored values, 3 to 12, cover the range Update checks for NextLavel.
	/// </summary>
	void OnMouseUp (){
		
		if(isGamePlayButton01){PlayerPrefs.SetInt ("Lavel",3);Application.LoadLevel(5);}
		if(isGamePlayButton02){PlayerPrefs.SetInt ("Lavel",4);Application.LoadLevel(7);}	
		if(isGamePlayButton03){PlayerPrefs.SetInt ("Lavel",5);Application.LoadLevel(9);}
		if(isGamePlayButton04){PlayerPrefs.SetInt ("Lavel",6);Application.LoadLevel(11);}
		if(isGamePlayButton05){PlayerPrefs.SetInt ("Lavel",7);Application.LoadLevel(13);}
		if(isGamePlayButton06){PlayerPrefs.SetInt ("Lavel",8);Application.LoadLevel(15);}
		if(isGamePlayButton07){PlayerPrefs.SetInt ("Lavel",9);Application.LoadLevel(17);}
		if(isGamePlayButton08){PlayerPrefs.SetInt ("Lavel",10);Application.LoadLevel(19);}
		if(isGamePlayButton09){PlayerPrefs.SetInt ("Lavel",11);Application.LoadLevel(21);}
		if(isGamePlayButton10){PlayerPrefs.SetInt ("Lavel",12);Application.LoadLevel(23);}

		// The exit button writes nothing to PlayerPrefs before loading scene 0.
		if(isGameExitButton){Application.LoadLevel(0);}
	}

}
