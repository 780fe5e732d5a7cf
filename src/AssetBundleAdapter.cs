/*
 * Writes downloaded assets into UFE.config.characters and pushes portrait sprites into scene
 * objects found by hierarchy path. Each texture becomes a sprite covering its whole area with a
 * centered pivot. That sprite goes to the matching Character under CharacterManager, looked up by
 * characterName, and to card images on the credits or daily event screens. The named objects must
 * already be in the scene when these methods run.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssetBundleAdapter : Singletone<AssetBundleAdapter>
{
    public string prefabPath = "Assets/PrefabTest/";
    private Texture2D portrait;
    private Character character;
    private Sprite sprite;

    public Image VistaDetalladaImage;
    public Sprite testImage;

    public void ChangeCharacterPrefab(int charIndex, AssetBundle bundle, string assetName)
    {
        // Only the prefab is replaced; the as cast yields null if the asset is not a GameObject.
        UFE.config.characters[charIndex].characterPrefab = bundle.LoadAsset(assetName) as GameObject;
    }

    public void ChangeCharacterInfo(int charIndex, AssetBundle bundle, string assetName)
    {
        print(bundle.LoadAsset(assetName).name);
        // Replaces the whole CharacterInfo entry, so charIndex must already be a valid slot in the
        // array.
        UFE.config.characters[charIndex] = bundle.LoadAsset(assetName) as CharacterInfo;
    }

    public void ChangeCharacterPortraitWhenBuy(int charIndex, Texture2D portrait)
    {
        // The big profile picture is set first, then one sprite is shared by the character, the
        // detail card and the grid card at charIndex.
        UFE.config.characters[charIndex].profilePictureBig = portrait;
        sprite = Sprite.Create(
        portrait,
        new Rect(0.0f,
        0.0f,
        portrait.width,
        portrait.height),
        new Vector2(0.5f, 0.5f));
        GameObject.Find("CharacterManager/" + UFE.config.characters[charIndex].characterName).GetComponent<Character>().Portraits = sprite;
        
        GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)/PanelDetalleCarta/ImagenGrande/Card3/Mascara/Ilustracion").GetComponent<Image>().sprite = sprite;
        GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)/ScrollView/Grid/Image " + charIndex + "/Card3/Mascara/Ilustracion").GetComponent<Image>().sprite = sprite;
        GameObject.Find("ImagenGrande").GetComponent<Card>().upgrade();
    }

    public void ChangePortraitsFromDisk(int[] charIndex, Texture2D[] portraits)
    {
        for (int i = 0; i < charIndex.Length; i++)
        {
            sprite = Sprite.Create(
            portraits[i],
            new Rect(0.0f,
            0.0f,
            portraits[i].width,
            portraits[i].height),
            new Vector2(0.5f, 0.5f));
            GameObject.Find("CharacterManager/" + UFE.config.characters[charIndex[i]].characterName).GetComponent<Character>().Portraits = sprite;
            // charIndex and portraits are paired by position, so portraits needs at least as many
            // entries as charIndex.
            UFE.config.characters[charIndex[i]].profilePictureBig = portraits[i];
        }
    }
    public void ChangePortraitFromVistaDetallada(Card c)
    {
        Singletone<CardConstructorManager>.instance.mostrarVistaDetallada(c);
    }
    public void ChangePortraitDailyEvent(int charIndex, Texture2D portrait)
    {
        sprite = Sprite.Create(
        portrait,
        new Rect(0.0f,
        0.0f,
        portrait.width,
        portrait.height),
        new Vector2(0.5f, 0.5f));
        Image cardDaily = GameObject.Find("Canvas/Daily Event/CardHero(Clone)/FrontCard/Mask/Illustration").GetComponent<Image>();
        cardDaily.sprite = sprite;
        // The image and name are enabled only after they are filled, so the card appears with the
        // new content.
        cardDaily.enabled = true;
        GameObject.Find("CharacterManager/" + UFE.config.characters[charIndex].characterName).GetComponent<Character>().Portraits = sprite;
        Text textDaily = GameObject.Find("Canvas/Daily Event/CardHero(Clone)/FrontCard/bgName/txtName").GetComponent<Text>();
        textDaily.text = UFE.config.characters[charIndex].characterName;
        textDaily.enabled = true;
    }
}
