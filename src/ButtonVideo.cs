/*
 * Keeps the button enabled only while an ad video is available, plays the video on click, and
 * grants one soulstone with a reward panel when the video finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonVideo : MonoBehaviour {

    public Button b;
    public GameObject panelReward;
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        b.interactable = Singletone<AdManager>.instance.is_video_available();
    }

    public void show_video()
    {
        Singletone<AdManager>.instance.mostrar_video(false);
    }

    public void eventEndVideo()
    {
        // Only Finished pays out; Failed and Skipped give nothing.
        switch (Singletone<AdManager>.instance.get_video_state())
        {
            case UnityEngine.Advertisements.ShowResult.Failed:
                break;
            case UnityEngine.Advertisements.ShowResult.Finished:
                showReward();
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                break;
        }
    }

    void showReward()
    {
        Singletone<DragonSouls>.instance.dragonSouls += 1;
        panelReward.SetActive(true);
    }

    void OnEnable()
    {
        // Subscribed only while enabled, so a video that ends while this object is disabled grants
        // nothing.
        AdManager.OnVideoEnd += eventEndVideo;
    }

    void OnDisable()
    {
        AdManager.OnVideoEnd -= eventEndVideo;
    }


}
