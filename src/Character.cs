using UnityEngine;

public class Character : MonoBehaviour
{
    public int level;
    public int index;
    public Sprite Portraits;
}
