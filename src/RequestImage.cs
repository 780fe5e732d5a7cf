using UnityEngine;
using UnityEngine.UI;

public class RequestImage : Singletone<RequestImage>
{
    public Image image;

    public void LoadImage(Texture2D portrait)
    {
        // The sprite covers the whole texture with a centered pivot, as AssetBundleAdapter makes them.
        image.sprite = Sprite.Create(portrait, new Rect(0.0f, 0.0f, portrait.width, portrait.height), new Vector2(0.5f, 0.5f));
    }
}
