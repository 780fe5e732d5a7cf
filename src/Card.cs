using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    public int index;
    public Image ilustracion;

    /// <summary>
    /// Raises the level of the card's character, the one DificultadManager and DownloadImage read.
    /// </summary>
    public void upgrade()
    {
        Singletone<CharacterManager>.instance.personajes[index].level += 1;
    }
}
