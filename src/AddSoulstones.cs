/*
 * On each game end, starts a 30-second ad cooldown, and when player 1 wins grants soulstones by
 * difficulty, at most once per 5 seconds.
 */
using UnityEngine;
using System.Collections;

public class AddSoulstones : MonoBehaviour {

	// Use this for initialization

    bool isWorking;
    string key_time_round_won = "key_round_won_time";

	void Start () {
        UFE.OnGameEnds += OnRoundEnds;
        // Storing -20 lets the first win pass the 5-second gap, since Time.time minus -20 is
        // always at least 20.
        PlayerPrefs.SetFloat(key_time_round_won, -20);
	}
	
	void OnDestroy () {
        UFE.OnGameEnds -= OnRoundEnds;
	}

	// Update is called once per frame
	void Update () {
        
	}

    IEnumerator WaitToNextEnd()
    {
        Singletone<AdManager>.instance.mostrar_video_endgame();
        yield return new WaitForSeconds(30f);
        isWorking = false;
    }

    void OnRoundEnds(CharacterInfo winner, CharacterInfo loser)
    {   if(!isWorking)
        {
            // isWorking blocks a second ad until WaitToNextEnd clears it 30 seconds later.
            isWorking = true;
            StartCoroutine(WaitToNextEnd());
        }
        
        if (winner == UFE.config.player1Character && (Time.time - PlayerPrefs.GetFloat(key_time_round_won))>5)
        {
            PlayerPrefs.SetFloat(key_time_round_won, Time.time);
            print("end round p1 win ");
            // Difficulty 2 gives 2, 3 gives 3 and 4 gives 5; any other difficulty gives nothing.
            if (Singletone<DificultadManager>.instance.dificultad == 2) { Singletone<DragonSouls>.instance.dragonSouls += 2; }
            if (Singletone<DificultadManager>.instance.dificultad == 3) { Singletone<DragonSouls>.instance.dragonSouls += 3; }
            if (Singletone<DificultadManager>.instance.dificultad == 4) { Singletone<DragonSouls>.instance.dragonSouls += 5; }

        }
        else
        {
            print("end round");
        }
    }

}
