/*
 * Hides the mesh until the first change in x, then holds a y rotation of 270 after a leftward move
 * or 90 after a rightward one; the direction is chosen once and never revisited.
 */
using UnityEngine;

public class FixRotateCohete : MonoBehaviour {


	MeshRenderer _renderer;
	float x_initial_position;
	float y_rotate = -1;

	void Awake()
	{
		_renderer = GetComponent<MeshRenderer>();
		_renderer.enabled = false;

		x_initial_position = transform.position.x;
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if(y_rotate != -1){
			transform.eulerAngles = new Vector3(0, y_rotate, 0);
		}
		else{
			if(x_initial_position != transform.position.x)
			{
				if(x_initial_position > transform.position.x)
				{
					y_rotate = 270f;				
				}
				else
				{
					y_rotate = 90f;						
				}
		
				_renderer.enabled = true;
			}
		}
	}

}
