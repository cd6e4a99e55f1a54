// Stand-in for UnityEngine's Renderer, MeshRenderer and SpriteRenderer: they keep enabled and material, and draw nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] private Material m_Material;
		private int mOwnMaterialOf;  // instance id whose own copy m_Material is (an Instantiate copy makes its own)

		/// <summary>Reading gives this renderer its own copy of the shared material (made once); setting shares the given one.</summary>
		public Material material
		{
			get
			{
				if (mOwnMaterialOf != GetInstanceID())
				{
					m_Material = m_Material != null ? new Material(m_Material) : new Material();
					mOwnMaterialOf = GetInstanceID();
				}
				return m_Material;
			}
			set { m_Material = value; mOwnMaterialOf = 0; }
		}

		/// <summary>World bounds: a text mesh's text box, else a unit box scaled by the transform.</summary>
		public Bounds bounds
		{
			get
			{
				var tm = GetComponent<TextMesh>();
				if (tm != null) return tm.WorldBounds();
				return new Bounds(transform.position, transform.lossyScale);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
	}
}
