/*
 * Erases every saved PlayerPrefs key as soon as this object starts.
 */
using UnityEngine;


public class CleanPlayerPrefs : MonoBehaviour
{

    void Start()
    {

        PlayerPrefs.DeleteAll();



    }

    void Update()
    {

    }

}
