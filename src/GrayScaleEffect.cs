/*
 * On start, renders the main camera once into a 256 by 256 render texture, copies it into a new
 * texture, grays it and puts it on this object's material.
 */
using UnityEngine;

public class GrayScaleEffect : MonoBehaviour {

	private static int width = 256;
	private static int height = 256;
	void Start () {
		Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
		Camera camera = Camera.mainCamera;
		RenderTexture RT = new RenderTexture(width, height, 24);
		
		camera.targetTexture = RT;
		camera.Render();
		RenderTexture.active = RT;
		
		// ReadPixels reads from RenderTexture.active, so RT must be active here; both are reset
		// afterwards so the camera draws to the screen again.
		texture.ReadPixels(new Rect(0, 0, width, height), 0, 0); // read from RT
		camera.targetTexture = null;
		RenderTexture.active = null;
		Destroy(RT);
		
		MakeGrayScale(texture);
		
		renderer.material.mainTexture = texture;
	}
	
	public static void MakeGrayScale(Texture2D Tex)
	{
		Color[] texcolors = Tex.GetPixels();
		
		float pixelGS = 0f;
		
		for(int i = 0; i < texcolors.Length; i++)
		{
			pixelGS = texcolors[i].grayscale;
			texcolors[i] = new Color(pixelGS, pixelGS, pixelGS, texcolors[i].a);
		}
		Tex.SetPixels(texcolors);
		
		Tex.Apply();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
