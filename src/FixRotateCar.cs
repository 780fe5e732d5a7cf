/*
 * Hides the mesh until the first change in x, then holds euler angles (-90, 0, 0) after a leftward
 * move or (-90, 180, 0) after a rightward one. A y_rotate of -1 means no direction has been chosen
 * yet.
 */
using UnityEngine;

public class FixRotateCar : MonoBehaviour {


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
			transform.eulerAngles = new Vector3(-90, y_rotate, 0);
		}
		else{
			if(x_initial_position != transform.position.x)
			{
				if(x_initial_position > transform.position.x)
				{
					y_rotate = 0f;				
				}
				else
				{
					y_rotate = 180f;						
				}
		
				_renderer.enabled = true;
			}
		}
	}

}
