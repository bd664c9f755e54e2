// Stand-in for Unity's uGUI components (UnityEngine.UI): plain stored values, nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
	// In Unity: Graphic : UIBehaviour : MonoBehaviour, so `enabled` comes from Behaviour.
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public bool raycastTarget { get; set; } = true;
		public virtual Texture mainTexture { get { return null; } }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
		public int fontSize { get; set; } = 14;	// Unity's default

		// Settings for TextGenerator: this Text's font size, laid out in the given extents
		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			TextGenerationSettings s = new TextGenerationSettings();
			s.fontSize = fontSize;
			s.generationExtents = extents;
			s.richText = true;
			return s;
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public override Texture mainTexture { get { return sprite == null ? null : sprite.texture; } }
	}

	// In Unity: Button : Selectable : UIBehaviour
	public class Button : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition { get; set; } = 1f;	// 1 = top
	}
}
