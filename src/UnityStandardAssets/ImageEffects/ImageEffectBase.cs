using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[RequireComponent (typeof(Camera))]
	[AddComponentMenu ("")]
	public class ImageEffectBase : MonoBehaviour
	{
		public Shader shader;
		private Material m_Material;

		protected virtual void Start ()
		{
			// Disable if we don't support image effects
			if (!SystemInfo.supportsImageEffects) {
				enabled = false;
				return;
			}

			// Disable the image effect if the shader can't
			// run on the users graphics card
			if (!shader || !shader.isSupported)
				enabled = false;
		}

		protected Material material {
			get {
				if (m_Material == null) {
					m_Material = new Material (shader);
					// HideAndDontSave keeps the material out of the hierarchy and saved scenes, so
					// OnDisable destroys it by hand and the next access rebuilds it.
					m_Material.hideFlags = HideFlags.HideAndDontSave;
				}
				return m_Material;
			}
		}

		protected virtual void OnDisable ()
		{
			if (m_Material)
				DestroyImmediate (m_Material);
		}
	}
}
