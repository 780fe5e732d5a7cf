/*
 * After waiting delay seconds from Start, switches on every object in toActivate, in list order,
 * once per instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActivatewithDelay : MonoBehaviour {

    public float delay;
    public List<GameObject> toActivate;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
        foreach(GameObject g in toActivate)
        {
            g.SetActive(true);
        }
    }
}
