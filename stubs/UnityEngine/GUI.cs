// Stand-in for the Unity engine: the immediate-mode GUI. Buttons answer the host's pointer; labels
// and textures drawn in a frame are kept, with the matrix in force, as that frame's screen.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TextAnchor { UpperLeft, MiddleCenter }

	public enum ScaleMode { StretchToFill }

	public class GUIStyle {
		public TextAnchor alignment;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { alignment = other.alignment; }
	}

	public class GUIText : Component {
		public string text;
	}

	// One label or texture on the screen, in screen points.
	public class GUIDrawing {
		public Rect rect;
		public string text;
		public Texture image;
		public Matrix4x4 matrix;
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static List<GUIDrawing> screen = new List<GUIDrawing>();
		static Stack<Vector2> groups = new Stack<Vector2>();

		internal static void BeginFrame() {
			screen = new List<GUIDrawing>();
			matrix = Matrix4x4.identity;
			groups.Clear();
		}

		static Rect OnScreen(Rect r) {
			foreach (Vector2 g in groups) { r.x += g.x; r.y += g.y; }
			return r;
		}

		static void Draw(Rect r, string text, Texture image) {
			screen.Add(new GUIDrawing { rect = OnScreen(r), text = text, image = image, matrix = matrix });
		}

		// True in the frame of a click inside it; the first button to take a click uses it up.
		public static bool Button(Rect r, string text, GUIStyle style) {
			if (!Input.clicked || !OnScreen(r).Contains(Input.pointer)) return false;
			Input.clicked = false;
			return true;
		}
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Button(r, string.Empty, style); }
		// True while a press is held inside it.
		public static bool RepeatButton(Rect r, Texture image, GUIStyle style) {
			return Input.pressed && OnScreen(r).Contains(Input.pointer);
		}

		public static void Label(Rect r, string text, GUIStyle style) { Draw(r, text, null); }
		public static void Box(Rect r, string text) { Draw(r, text, null); }
		public static void DrawTexture(Rect r, Texture image) { Draw(r, null, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { Draw(r, null, image); }

		public static void BeginGroup(Rect r) { groups.Push(new Vector2(r.x, r.y)); }
		public static void EndGroup() { groups.Pop(); }
	}

	public static class GUILayout {
		public static void Label(string text, GUIStyle style) { GUI.Label(new Rect(0, 0, Screen.width, 30), text, style); }
	}

	public static class GUIUtility {
		// Turns the GUI matrix by angle degrees about the pivot, in screen points.
		public static void RotateAroundPivot(float angle, Vector2 pivot) {
			float c = (float)System.Math.Cos(angle * Mathf.Deg2Rad), s = (float)System.Math.Sin(angle * Mathf.Deg2Rad);
			Matrix4x4 m = Matrix4x4.identity;
			m[0, 0] = c; m[0, 1] = -s; m[0, 3] = pivot.x - c * pivot.x + s * pivot.y;
			m[1, 0] = s; m[1, 1] = c; m[1, 3] = pivot.y - s * pivot.x - c * pivot.y;
			GUI.matrix = m * GUI.matrix;
		}
	}
}
