using UnityEngine;

public class CamaraFarPlane : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Camera.main needs a camera tagged MainCamera; this is set once and not reapplied.
		Camera.main.farClipPlane = 1000f;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
