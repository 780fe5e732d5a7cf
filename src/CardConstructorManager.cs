using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardConstructorManager : Singletone<CardConstructorManager>
{

    public Sprite Dorso;
    public Sprite Good;
    public Sprite Evil;
    public Sprite Mask;

    public List<Sprite> CharactersShadows;

    public List<int> Indexes;//unicamente para la vista de array de personajes

    /// <summary>
    /// n selects an entry in Indexes, whose value selects the sprite in CharactersShadows.
    /// </summary>
    public Sprite getSilueta(int n)
    {
        return CharactersShadows[Indexes[n]];
    }
    /// <summary>
    /// The detail card "ImagenGrande" takes c's character and illustration.
    /// </summary>
    public void mostrarVistaDetallada(Card c)
    {
        Card vistaDetallada = GameObject.Find("ImagenGrande").GetComponent<Card>();
        vistaDetallada.index = c.index;
        vistaDetallada.ilustracion.sprite = c.ilustracion.sprite;
    }



}
