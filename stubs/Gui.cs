// Stand-in for the Unity engine: GUI and Graphics calls recorded for the frame, textures, renderers,
// cameras and sounds played (recorded by clip name).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name;
		public GUIStyle(string name) { this.name = name; }
	}

	public class GUISkin : Object
	{
		public List<GUIStyle> customStyles = new List<GUIStyle>();
		public GUIStyle GetStyle(string styleName)
		{
			var style = customStyles.FirstOrDefault(s => s.name == styleName);
			if (style == null) Console.Error.WriteLine("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return style;
		}
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		internal static void Record(string what, Rect rect, string text, string style)
		{
			Engine.drawn.Add(new Drawn { what = what, rect = rect, text = text, style = style });
		}

		public static void Box(Rect position, string text) { Record("box", position, text, null); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("box", position, text, style == null ? null : style.name); }
		public static void Label(Rect position, string text) { Record("label", position, text, null); }
		public static void Label(Rect position, Texture image) { Record("label", position, null, image == null ? null : image.name); }
		public static void DrawTexture(Rect position, Texture image) { Record("texture", position, null, image == null ? null : image.name); }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
		{
			GUI.Record("texture", screenRect, null, texture == null ? null : texture.name);
		}
	}

	public enum EventType { Repaint }

	public class Event
	{
		public static Event current = new Event();
		public EventType type;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture { }
	public class RenderTexture : Texture { }
	public class Material : Object { }

	public class GUITexture : Behaviour { }

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}

		/// <summary>A 60 degree perspective: x, y in pixels from the bottom left, z the depth in front.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			// The field of view is fixed at 60 degrees here; Unity uses the camera's fieldOfView,
			// which only defaults to 60.
			float scale = Screen.height / 2f / (float)Math.Tan(Math.PI / 6) / (local.z == 0 ? 1e-5f : local.z);
			return new Vector3(Screen.width / 2f + local.x * scale, Screen.height / 2f + local.y * scale, local.z);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Engine.played.Add(clip ? clip.name : null);
		}
	}
}
