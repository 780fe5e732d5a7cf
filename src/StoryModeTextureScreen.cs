using UnityEngine;

public class StoryModeTextureScreen : MonoBehaviour
{
    public bool skippable = true;

    // Called by the screen's skip button; closes it only while skippable.
    public void Skip()
    {
        if (skippable)
        {
            gameObject.SetActive(false);
        }
    }
}
