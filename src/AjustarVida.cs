using UnityEngine;

public class AjustarVida : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Rescales both fighters' life points once, when this object starts.
        Singletone<DificultadManager>.instance.ajustarVidas();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
