/*
 * Image effect that copies the inspector texture, power and color into the base class's material,
 * then renders the camera image through it.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Color Effect")]
[ExecuteInEditMode]
public class ColorEffect : ImageEffectBase {
	

	public Texture texture;
	public float power;
	public Color color;
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		material.SetTexture("_ColorTex", this.texture);
		material.SetFloat("_Power", this.power);
		material.SetColor("_Color", this.color);
		Graphics.Blit(source, destination, material);
	}
}
