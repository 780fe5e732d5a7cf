/*
 * When the Rewarded flag is 1, shows the reward panel, adds 36 soulstones and resets the flag, so
 * the grant happens once per setting of the flag.
 */
using UnityEngine;


public class CheckPlayerPrefs : MonoBehaviour
{

    GameObject rewardPanel;

    void Start()
    {

        if (PlayerPrefs.GetInt("Rewarded") == 1)
        {
            rewardPanel = GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)/RewardPanel");
            rewardPanel.SetActive(true);
            Singletone<DragonSouls>.instance.dragonSouls += 36;
            PlayerPrefs.SetInt("Rewarded", 0);
        }



    }

    public void Close()
    {
        rewardPanel.SetActive(false);
    }

}
