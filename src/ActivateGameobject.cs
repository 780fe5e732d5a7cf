/*
 * Shows the first child of the object tagged "IAPCanvas", found once at Start, and hides this
 * object on request.
 */
using UnityEngine;

public class ActivateGameobject : MonoBehaviour
{

    private GameObject iapCanvas;

    // Use this for initialization
    void Start()
    {
        iapCanvas = GameObject.FindGameObjectWithTag("IAPCanvas");
    }

    public void Activate()
    {
        iapCanvas.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        this.gameObject.SetActive(false);
    }

}
