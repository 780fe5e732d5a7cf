using UnityEngine;


public class CheckPlayerPrefs : MonoBehaviour
{

    GameObject temp;

    void Start()
    {

        // Pays 36 once per Rewarded flag and clears it; Close needs the panel found here.
        if (PlayerPrefs.GetInt("Rewarded") == 1)
        {
            temp = GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)/RewardPanel");
            temp.SetActive(true);
            Singletone<DragonSouls>.instance.dragonSouls += 36;
            PlayerPrefs.SetInt("Rewarded", 0);
        }



    }

    public void Close()
    {
        temp.SetActive(false);
    }

}
