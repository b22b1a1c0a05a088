// Stand-in for the engine's standard-assets ImageEffectBase: a behaviour with a shader and the
// material made from it on first use.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material madeMaterial;

	protected Material material
	{
		get
		{
			if (madeMaterial == null) madeMaterial = new Material(shader);
			return madeMaterial;
		}
	}
}
