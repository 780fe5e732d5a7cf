/*
 * Hides the mesh until the object first moves along x, then reapplies a fixed rotation every
 * frame: (0,270,90) after a leftward move, (0,90,270) after a rightward one. A y_rotate of -1
 * marks the state where no direction has been chosen yet.
 */
using UnityEngine;

public class FixRotateAxe : MonoBehaviour {


	MeshRenderer _renderer;
	float x_initial_position;
	float y_rotate = -1;
	Vector3 rotation;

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
			transform.eulerAngles = rotation;
		}
		else{
			if(x_initial_position != transform.position.x)
			{
				if(x_initial_position > transform.position.x)
				{
					y_rotate = 0f;
					rotation = new Vector3(0,270,90);

				}
				else
				{
					y_rotate = 180f;
					rotation = new Vector3(0,90,270);
				}

				_renderer.enabled = true;
			}
		}
	}

}
