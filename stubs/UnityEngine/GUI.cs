// Stand-in for Unity 4's immediate-mode GUI (GUI, GUISkin, GUIStyle, ScaleMode): nothing is drawn,
// each call is recorded for the frame (Engine.screen) and buttons take the host's pending click.
namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUI
	{
		internal static Vector2? click;
		internal static string typed;
		public static GUISkin skin = new GUISkin();

		static void Record(string kind, string text, Rect rect)
		{
			Engine.screen.Add(new Drawn { kind = kind, text = text ?? "", rect = rect });
		}

		static string Name(Texture t) { return t == null ? "" : t.name; }

		static bool Take(Rect rect)
		{
			if (click == null || !rect.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, string text) { Record("button", text, position); return Take(position); }
		public static bool Button(Rect position, Texture image) { Record("button", Name(image), position); return Take(position); }
		public static void Label(Rect position, string text) { Record("label", text, position); }
		public static void Label(Rect position, Texture image) { Record("label", Name(image), position); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", text, position); }
		public static void Box(Rect position, string text) { Record("box", text, position); }

		public static string TextArea(Rect position, string text, int maxLength)
		{
			if (typed != null) text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			typed = null;
			Record("textarea", text, position);
			return text;
		}

		public static void DrawTexture(Rect position, Texture image) { Record("texture", Name(image), position); }
		/// <summary>
		/// scaleMode, alphaBlend and imageAspect are ignored and the texture is recorded at the
		/// whole rect, whereas Unity fits, crops or stretches the image inside it.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }
	}
}
