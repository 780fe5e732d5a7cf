using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : Singletone<AdManager>
{
    public delegate void VideoEnd();
    public static event VideoEnd OnVideoEnd;

    public string rewardedPlacement = "rewardedVideo";
    public string endGamePlacement = "video";

    private ShowResult videoState;

    public bool is_video_available()
    {
        return Advertisement.IsReady(rewardedPlacement);
    }

    /// <summary>
    /// endGame picks the end-game placement instead of the rewarded one; either video's end is stored
    /// and then raises OnVideoEnd.
    /// </summary>
    public void mostrar_video(bool endGame)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            videoState = result;
            if (OnVideoEnd != null) { OnVideoEnd(); }
        };
        Advertisement.Show(endGame ? endGamePlacement : rewardedPlacement, options);
    }

    public void mostrar_video_endgame()
    {
        mostrar_video(true);
    }

    public ShowResult get_video_state()
    {
        return videoState;
    }
}
