/*
 * Draws the minimap render texture left of screen centre and overlays a slightly larger radar
 * frame texture on it.
 */
using UnityEngine;

public class GuiMiniMap : MonoBehaviour
{
	public RenderTexture miniMapTexture;
	public Material miniMapMaterial;
	public Texture miniMapRadar;
	private float offset;

	private void Awake()
	{
		offset = 10f;
	}

	private void OnGUI()
	{
		// Graphics.DrawTexture only draws during the Repaint event.
		if (Event.current.type == EventType.Repaint)
		{
			Graphics.DrawTexture(new Rect(Screen.width / 2 - 400, offset, 158f, 158f), miniMapTexture, miniMapMaterial);
			
		}
		GUI.Label (new Rect (Screen.width / 2 - 405, 0, 176, 176), miniMapRadar);
	}
}
