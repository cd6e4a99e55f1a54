// Stand-in for UnityEngine's Material: keeps its colour and named properties; draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private Dictionary<string, float> mFloats = new Dictionary<string, float>();
		private Dictionary<string, Color> mColors = new Dictionary<string, Color>();

		public Material() { }

		/// <summary>A copy of source with its values, named "<source> (Instance)" as Renderer.material names it.</summary>
		public Material(Material source)
		{
			name = source.name + " (Instance)";
			mFloats = new Dictionary<string, float>(source.mFloats);
			mColors = new Dictionary<string, Color>(source.mColors);
		}

		/// <summary>The "_Color" property (white until set).</summary>
		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetFloat(string name, float value) { mFloats[name] = value; }
		public float GetFloat(string name) { float v; return mFloats.TryGetValue(name, out v) ? v : 0f; }
		public void SetColor(string name, Color value) { mColors[name] = value; }
		public Color GetColor(string name) { Color v; return mColors.TryGetValue(name, out v) ? v : Color.white; }
	}
}
