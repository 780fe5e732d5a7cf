using UnityEngine;

public class LoginDiario : MonoBehaviour
{
}
