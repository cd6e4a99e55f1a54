// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Text, Image and RawImage: they keep colour, text, sprite and texture, and draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		/// <summary>The RectTransform of this object (its transform, as on every UI object).</summary>
		public RectTransform rectTransform => transform as RectTransform;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] private string m_Text = "";
		public Font font = Font.Default;
		public int fontSize = 14;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		/// <summary>Width of the longest line, summing the font's glyph widths at fontSize.</summary>
		public float preferredWidth => Font.WidestLine(font, m_Text, fontSize);
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}
}
