// Stand-in for UnityEngine's TextMesh, Font, CharacterInfo and TextAnchor: text and layout values kept, glyph widths from a plain rule, nothing drawn.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft = 0, MiddleCenter = 4 }

	public struct CharacterInfo
	{
		public int index;
		public int size;
		/// <summary>Advance of the glyph in pixels at size.</summary>
		public float width;
	}

	/// <summary>A placeholder font: every printable glyph is half an em wide below U+0100 and a full em wide above (em = the size asked, else fontSize).</summary>
	public class Font : Object
	{
		private static Font sDefault;
		public int fontSize = 16;

		public Font() { }
		public Font(string name) { this.name = name; }

		/// <summary>The built-in font a new TextMesh or Text uses.</summary>
		public static Font Default
		{
			get { if (sDefault == null) sDefault = new Font("Arial"); return sDefault; }
		}

		public bool GetCharacterInfo(char ch, out CharacterInfo info) => GetCharacterInfo(ch, out info, 0);

		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
		{
			int em = size > 0 ? size : fontSize;
			info = new CharacterInfo { index = ch, size = em };
			if (char.IsControl(ch)) return false;
			info.width = ch < 0x100 ? em * 0.5f : em;
			return true;
		}

		/// <summary>Width of the widest line of text, summing the font's glyph widths at size (0 without a font).</summary>
		internal static float WidestLine(Font font, string text, int size)
		{
			float best = 0f;
			foreach (string line in text.Split('\n'))
			{
				float w = 0f;
				foreach (char c in line)
				{
					CharacterInfo info;
					if (font != null && font.GetCharacterInfo(c, out info, size)) w += info.width;
				}
				if (w > best) best = w;
			}
			return best;
		}
	}

	/// <summary>3D text: keeps text, colour and layout. WorldBounds (Renderer.bounds) measures the text with the font.</summary>
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		[SerializeField] private string m_Text = "";
		public Color color = Color.white;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public float characterSize = 1f;
		public int fontSize;
		public Font font = Font.Default;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		/// <summary>The text box in world units (glyph pixels x characterSize x 0.1 x scale), placed around the position by anchor; rotation is not applied.</summary>
		internal Bounds WorldBounds()
		{
			float w = Font.WidestLine(font, m_Text, fontSize);
			float em = fontSize > 0 ? fontSize : (font != null ? font.fontSize : 16);
			Vector3 scale = transform.lossyScale;
			float ww = w * characterSize * 0.1f * scale.x;
			float hh = m_Text.Split('\n').Length * em * characterSize * 0.1f * scale.y;
			int col = (int)anchor % 3, row = (int)anchor / 3;
			Vector3 c0 = transform.position;
			var center = new Vector3(c0.x + (1 - col) * ww * 0.5f, c0.y - (1 - row) * hh * 0.5f, c0.z);
			return new Bounds(center, new Vector3(ww, hh, 0f));
		}
	}
}
