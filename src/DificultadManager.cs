/*
 * Sets both fighters' life points from their level gap. Player 1's level comes from the matching
 * CharacterManager entry. Player 2 starts at 3 and rises with game mode and difficulty.
 * calcularVidas then maps the gap to a life pair and adds bonus points to player 1 for
 * difficulties 0 and 1. ajustarVidas writes through UFE.GetPlayer1 and GetPlayer2, so both players
 * must already be chosen when it runs.
 */
using UnityEngine;
public class DificultadManager : Singletone<DificultadManager> {
    public int dificultad = 2; //0 = hardcore = solo para endGame modo vsmode, 1 = normal = solo para endgame vs mode, 2 = Dificil, 3 = Normal, 4 = Fácil

    public int p1Level;
    public int p2Level;

    int vidaP1;
    int vidaP2;
  
    public void ajustarVidas()
    {
       // Finds player 1's slot by matching the config entry; if none matches, p1Level keeps its
       // previous value.
       for( int i = 0; i< UFE.config.characters.Length; i ++)
        {
            if(UFE.GetPlayer1() == UFE.config.characters[i])
            {
                p1Level = Singletone<CharacterManager>.instance.personajes[i].level;
            }

        }
        // The opponent starts at 3 and a higher difficulty value adds more levels; for example,
        // story stage 10 at difficulty 3 gives 3 + 3 = 6.
        p2Level = 3;
        if (UFE.gameMode == GameMode.StoryMode)
        {
            int stage = Singletone<AnaliticsStoryMode>.instance.stage;
            switch (dificultad)
            {
                case 2:
                    // Integer Random.Range excludes its upper bound, so (0, 2) adds 0 or 1; stages
                    // up to 6 add nothing at difficulty 2.
                    if (stage > 6 && stage < 13) { p2Level += Random.Range(0, 2); } // add random 0 to 1
                    if (stage >= 13) { p2Level += 1; }
                    break;
                case 3:
                    if (stage < 9) { p2Level += Random.Range(1, 3); } // add random 1 to 2
                    if (stage >= 9) { p2Level += 3; }
                    break;
                case 4:
                    if (stage < 9) { p2Level += Random.Range(3, 5); } // add random 3 to 4
                    if (stage >= 9) { p2Level += 5; }
                    break;
                default:
                    break;
            }
        }

        if(UFE.gameMode == GameMode.VersusMode)
        {
            // Versus mode uses the fixed top values of story mode: +1, +3 or +5.
            switch (dificultad)
            {
                case 2:
                    p2Level += 1;
                    break;
                case 3:
                    p2Level += 3;
                    break;
                case 4:
                    p2Level += 5;
                    break;
                default:
                    break;
            }
        }




        // Every branch of calcularVidas sets both vida fields before they are copied to the
        // players.
        calcularVidas();

        UFE.GetPlayer1().lifePoints = vidaP1;
        
        UFE.GetPlayer2().lifePoints = vidaP2;




    }

    /// <summary>
    /// The level gap p1Level - p2Level maps to a life pair, mirrored for negative gaps; e.g. 4 vs 7
    /// gives a gap of -3, so 600 vs 1200. Gaps beyond 5 count as 5.
    /// </summary>
    void calcularVidas()
    {
        int dif = p1Level - p2Level;

        if(dif == 0)
        {
            vidaP1 = 1000;
            vidaP2 = 1000;
        }
        else if( dif > 0)
        {
            switch (dif)
            {
                case 1:
                    vidaP1 = 1000;
                    vidaP2 = 800;
                    break;
                case 2:
                    vidaP1 = 1200;
                    vidaP2 = 800;
                    break;
                case 3:
                    vidaP1 = 1200;
                    vidaP2 = 600;
                    break;
                case 4:
                    vidaP1 = 1400;
                    vidaP2 = 600;
                    break;
                case 5:
                default:
                    vidaP1 = 1500;
                    vidaP2 = 500;
                    break;
            }
        }
        else
        {
            dif = dif * (-1);
            switch (dif)
            {
                case 1:
                    vidaP1 = 800;
                    vidaP2 = 1000;
                    break;
                case 2:
                    vidaP1 = 800;
                    vidaP2 = 1200;
                    break;
                case 3:
                    vidaP1 = 600;
                    vidaP2 = 1200;
                    break;
                case 4:
                    vidaP1 = 600;
                    vidaP2 = 1400;
                    break;
                case 5:
                default:
                    vidaP1 = 500;
                    vidaP2 = 1500;
                    break;
            }

        }


        // Difficulty 0 adds 3000 and difficulty 1 adds 1000 to player 1 only, on top of the gap
        // value; for example, equal levels at difficulty 0 give 4000 against 1000.
        if(dificultad == 0)
        {
            vidaP1 += 3000;
        }
        if (dificultad == 1)
        { vidaP1 += 1000; }


    }


}
