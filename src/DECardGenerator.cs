using UnityEngine;

public class DECardGenerator : MonoBehaviour
{
    public static bool onceController;
}
