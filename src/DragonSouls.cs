using UnityEngine;

public class DragonSouls : Singletone<DragonSouls>
{
    public int dragonSouls;
}
