/*
 * Shows the flag only after it first moves on x, and from then on holds x at 270 with y at 90 for
 * leftward or 270 for rightward movement. The exact float comparison means any change at all
 * counts.
 */
using UnityEngine;

public class FixRotateFlag : MonoBehaviour {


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
			transform.eulerAngles = new Vector3(270, y_rotate, 0);
		}
		else{
			if(x_initial_position != transform.position.x)
			{
				if(x_initial_position > transform.position.x)
				{
					y_rotate = 90f;				
				}
				else
				{
					y_rotate = 270f;						
				}
		
				_renderer.enabled = true;
			}
		}
	}

}
