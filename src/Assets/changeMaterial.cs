/*
 * At start, loads a Resources texture and sets it as this renderer's main texture.
 */
using UnityEngine;

public class changeMaterial : MonoBehaviour
{
	void Start ()
	{
		Texture2D t = (Texture2D) Resources.Load ("Textures/planches");
		if (!t)
						Debug.Log ("Pb Texture!");
		renderer.material.SetTexture ("_MainTex", t);
	}
	
	void Update ()
	{
	}
}
