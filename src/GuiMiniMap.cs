using UnityEngine;

public class GuiMiniMap : MonoBehaviour
{
	public UnityEngine.RenderTexture miniMapTexture;
	public UnityEngine.Material miniMapMaterial;
	public UnityEngine.Texture miniMapRadar;
	private float offset;

	private void Awake()
	{
		this.offset = 10f;
	}

	private void OnGUI()
	{
		// OnGUI runs several times per frame. Drawing only on Repaint avoids extra draws during
		// layout and input events.
		if (UnityEngine.Event.current.type == UnityEngine.EventType.Repaint)
		{
			UnityEngine.Graphics.DrawTexture(new UnityEngine.Rect((float) (UnityEngine.Screen.width / 2 - 400), this.offset, 158f, 158f), this.miniMapTexture, this.miniMapMaterial);
			
		}
		// The 176 px radar frame sits over the 158 px map, 5 px left of it and 10 px above.
		GUI.Label (new Rect (Screen.width / 2 - 405, 0, 176, 176), miniMapRadar);
	}
}
