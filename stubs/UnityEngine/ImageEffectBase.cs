// Stand-in for Unity's Standard Assets class ImageEffectBase: only the material made from its shader.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	Material effectMaterial;

	protected Material material { get { return effectMaterial ?? (effectMaterial = new Material(shader)); } }
}
