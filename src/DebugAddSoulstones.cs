/*
 * Adds 2000 soulstones each time an instance starts.
 */
using UnityEngine;

public class DebugAddSoulstones : MonoBehaviour
{
    void Start()
    {
        Singletone<DragonSouls>.instance.dragonSouls += 2000;
    }
}
