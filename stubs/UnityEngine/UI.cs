// Stand-in for Unity's UI components (UnityEngine.UI.Text and Image): they hold what the
// game sets; nothing is drawn.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
		public int fontSize;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}
}
