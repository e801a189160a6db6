/*
 * Before each render the camera clears to a solid color and uses the replacement shader; after
 * rendering, clearing is turned off.
 */
using UnityEngine;

public class cameraYingzi : MonoBehaviour
{
	public Camera currC;
	public Shader shader;
	
	void OnPreRender()
	{
		currC.clearFlags=CameraClearFlags.SolidColor;
        currC.SetReplacementShader(shader,string.Empty);

	}
	void OnPostRender()
	{
		currC.clearFlags=CameraClearFlags.Nothing;
	}
}
