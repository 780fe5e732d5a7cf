using UnityEngine;

public class TestStringCAPI : MonoBehaviour {

    // Use this for initialization
    void Start () {

        // Logs ten draws, each expected to be 0, 2, 3 or 4.
        for(int i =0; i< 10; i ++)
        {
            Debug.Log(StringCAPI.getRandomIndexWithValue("010001", "0"));
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
