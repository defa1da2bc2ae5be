// Stand-in for the Unity engine (the host, not rebuilt here): the immediate-mode GUI and screen
// textures, with only the members that src/ and the example call. Each GUI call of a frame is
// recorded for the host, and a control reacts to the frame's click.
namespace UnityEngine {

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;

		public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture { }

	public class GUIStyle {
		public string name;
		public int fontSize;
	}

	public class GUISkin : Object {
		public GUIStyle[] customStyles;
	}

	public static class GUI {
		public static GUISkin skin;

		public static void Box(Rect position, string text, GUIStyle style) => Draw("Box", position, text, style);
		public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", position, text, style);
		public static void DrawTexture(Rect position, Texture image) => Draw("DrawTexture", position, image.name, null);
		public static bool Button(Rect position, string text) => Button(position, text, null);

		/// <summary>True when the frame's click lies in the button and no control before it took the click.</summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			Draw("Button", position, text, style);
			return Clicked(position);
		}

		/// <summary>A click on the slider sets the value where it lies between the ends.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			Draw("HorizontalSlider", position, value.ToString(), null);
			if (!Clicked(position))
				return value;
			return leftValue + (Engine.click.Value.x - position.x) / position.width * (rightValue - leftValue);
		}

		static void Draw(string kind, Rect position, string text, GUIStyle style) => Engine.screen.Add(new GuiCall(kind, position, text, style?.name));

		static bool Clicked(Rect position) {
			if (Engine.clickUsed || Engine.click is not Vector2 point || !position.Contains(point))
				return false;
			return Engine.clickUsed = true;
		}
	}

	/// <summary>A texture on the screen: its transform's position and scale are fractions of the screen, and pixelInset is added in pixels.</summary>
	public class GUITexture : Behaviour {
		public Rect pixelInset;

		public bool HitTest(Vector2 screenPosition) {
			Vector3 place = transform.position, scale = transform.localScale;
			return new Rect(place.x * Screen.width + pixelInset.x, place.y * Screen.height + pixelInset.y,
				scale.x * Screen.width + pixelInset.width, scale.y * Screen.height + pixelInset.height).Contains(screenPosition);
		}
	}
}
