using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PortraitTests : SceneTest
{
    /// <summary>
    /// Folder under the per-test persistent path where downloaded portraits are written as
    /// index.png and read back on later starts. It is recomputed on every read, so it follows
    /// Application.persistentDataPath.
    /// </summary>
    string Cache { get { return Path.Combine(Application.persistentDataPath, "DownloadedImages"); } }

    /// <summary>
    /// Builds a roster with one character per entry of levels, the cards (returning the detail
    /// card), a daily event, a Request object whose RequestImage targets its child Image, the
    /// StoryBefore screen, and a DownloadImage fed the URL list. One Step then runs their start-up
    /// code.
    /// </summary>
    static Card Portraits(string[] url, params int[] levels)
    {
        Card detail = null;
        Engine.Load(() =>
        {
            Scene.Roster(levels);
            detail = Scene.Cards(levels.Length);
            Scene.Daily();
            Engine.Create("Request").AddComponent<RequestImage>().image = Engine.Create("Request/Image").AddComponent<Image>();
            Engine.Create("CanvasGroup/Canvas/StoryBefore").AddComponent<StoryModeTextureScreen>();
            Engine.Create("CanvasGroup/Canvas/StoryBefore/Portraits").AddComponent<DownloadImage>().url = url;
        });
        Engine.Step();
        return detail;
    }

    /// <summary>
    /// Returns 0 when the character has no portrait, so one number tells both whether a portrait
    /// was applied and which PNG it came from.
    /// </summary>
    static int Width(int character)
    {
        Sprite portrait = Singletone<CharacterManager>.instance.personajes[character].Portraits;
        return portrait == null ? 0 : portrait.texture.width;
    }

    [Fact]
    public void FirstLaunchDownloadsUnlockedPortraitsAndLaterStartsApplyTheCache()
    {
        // The assertions read URL i back as an image i + 1 pixels wide, so a width of 3 identifies
        // the image meant for character 2.
        string[] url = Enumerable.Range(0, 4).Select(i => Scene.Png(folder, i.ToString(), i + 1, 2)).ToArray();
        Portraits(url, 3, 1, 5, 0);
        // Right after start the loading panel's first child is shown while downloads run; half a
        // second later the panel is gone.
        Assert.True(GameObject.Find("Canvas/LoadingPanel(Clone)").transform.GetChild(0).gameObject.activeSelf);
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("LoadingPanel(Clone)"));
        // Only characters 0 and 2, at levels 3 and 5, are downloaded and cached; those at levels 1
        // and 0 are skipped.
        Assert.Equal(new[] { "0.png", "2.png" }, Directory.GetFiles(Cache).Select(Path.GetFileName).OrderBy(f => f));
        // Widths 1 and 3 match URLs 0 and 2; 0 marks the characters left without a portrait.
        Assert.Equal(new[] { 1, 0, 3, 0 }, Enumerable.Range(0, 4).Select(Width));
        Assert.Equal(3, UFE.config.characters[2].profilePictureBig.width);
        Assert.True(PlayerPrefs.HasKey("FirstLoad"));

        // Second start in the same test: FirstLoad is set and no URLs are given, so the widths
        // below can only come from the files cached above.
        Engine.Reset();
        PlayerPrefs.SetInt("FirstLoad", 1);
        Portraits(new string[0], 3, 1, 5, 0);
        Engine.Run(0.5f);
        Assert.Equal(new[] { 1, 0, 3, 0 }, Enumerable.Range(0, 4).Select(Width));
    }

    [Theory]
    [InlineData(0, "PanelDetalleCarta/ImagenGrande/Card3/Mascara/Ilustracion")]
    [InlineData(1, "Request/Image")]
    [InlineData(2, "CardHero(Clone)/FrontCard/Mask/Illustration")]
    public void BeginDownloadSavesThePortraitHandsItOnAndThenLetsTheBeforeScreenBeSkipped(int receiver, string image)
    {
        PlayerPrefs.SetInt("FirstLoad", 1);
        // URL 0 is empty and unused; index 1 points at a 6-pixel-wide PNG, and detail.index is set
        // to 1 so the detail card refers to the character being downloaded.
        Card detail = Portraits(new[] { "", Scene.Png(folder, "web", 6, 2) }, 1, 1);
        detail.index = 1;
        StoryModeTextureScreen before = GameObject.Find("StoryBefore").GetComponent<StoryModeTextureScreen>();
        DownloadImage download = Singletone<DownloadImage>.instance;
        // receiver picks where the portrait goes, as the InlineData paths show. Skip straight
        // after starting must leave the screen up, because the download has not finished yet.
        download.StartCoroutine(download.BeginDownload(1, receiver));
        before.Skip();
        Assert.True(before.gameObject.activeSelf);
        Assert.False(GameObject.Find("Canvas/LoadingPanel(Clone)").transform.GetChild(0).gameObject.activeSelf);

        Engine.Step();
        Image shown = GameObject.Find(image).GetComponent<Image>();
        Assert.True(File.Exists(Path.Combine(Cache, "1.png")));
        Assert.True(shown.enabled);
        Assert.Equal(6, shown.sprite.texture.width);
        // Only receiver 0, the detail card, raises the character from level 1 to 2.
        Assert.Equal(receiver == 0 ? 2 : 1, Singletone<CharacterManager>.instance.personajes[1].level);
        // Once the download is done, the same Skip call hides the screen.
        before.Skip();
        Assert.False(before.gameObject.activeSelf);
    }

    [Fact]
    public void BeginDownloadHandsACachedPortraitToTheDailyCardWhileOneIsShownElseToTheBoughtCard()
    {
        // No URLs are given: the portrait comes from a 5-pixel-wide 1.png written straight into
        // the cache.
        Card detail = Portraits(new string[0], 1, 1);
        Scene.Png(Cache, "1", 5, 2);
        DownloadImage download = Singletone<DownloadImage>.instance;
        // While the Daily Event object is active, the cached portrait goes to the daily card (its
        // name reads Hero 1) and the detail illustration stays empty. Both are checked without
        // stepping the engine.
        download.StartCoroutine(download.BeginDownload(1, 1));
        Assert.Equal("Hero 1", GameObject.Find("txtName").GetComponent<Text>().text);
        Assert.Null(detail.ilustracion.sprite);

        Assert.True(GameObject.Find("StoryBefore").GetComponent<StoryModeTextureScreen>().skippable);

        // With the daily event hidden, the same call hands the portrait to the detail card
        // instead.
        GameObject.Find("Daily Event").SetActive(false);
        download.StartCoroutine(download.BeginDownload(1, 1));
        Assert.Equal(5, detail.ilustracion.sprite.texture.width);
    }

    [Fact]
    public void FailedDownloadsSaveNothingLeaveFirstLoadUnsetAndLetTheBeforeScreenBeSkipped()
    {
        // A file URL to a file that does not exist, so every download fails.
        string missing = "file://" + folder + "/missing.png";
        Portraits(new[] { missing, missing }, 3, 1);
        Engine.Run(0.5f);
        Assert.False(PlayerPrefs.HasKey("FirstLoad"));

        PlayerPrefs.SetInt("FirstLoad", 1);
        DownloadImage download = Singletone<DownloadImage>.instance;
        // A single failing download must still clear the loading panel, write no file, leave the
        // receiver's sprite empty and let StoryBefore be skipped.
        download.StartCoroutine(download.BeginDownload(1, 1));
        Engine.Step();
        Assert.Empty(Directory.GetFiles(Cache));
        Assert.Null(GameObject.Find("LoadingPanel(Clone)"));
        Assert.Null(GameObject.Find("Request/Image").GetComponent<Image>().sprite);
        Assert.True(GameObject.Find("StoryBefore").GetComponent<StoryModeTextureScreen>().skippable);
    }

    /// <summary>
    /// Packs the named assets into bundle.zip in the folder and returns what Scene.Bundle gives
    /// back, which the callers use as the bundle URL.
    /// </summary>
    static string Bundle(string folder, params (string name, byte[] data)[] assets)
    {
        return Scene.Bundle(Path.Combine(folder, "bundle.zip"), assets);
    }

    /// <summary>
    /// Builds 33 level-1 characters and 33 cards with the detail card on index 32, then an
    /// AssetBundleLoader for url; image and names choose whether a portrait is taken and which
    /// assets are read. Run(0.2f) gives the download time to finish.
    /// </summary>
    static Card Loader(string url, bool image, params string[] names)
    {
        Card detail = null;
        Engine.Load(() =>
        {
            Scene.Roster(Enumerable.Repeat(1, 33).ToArray());
            detail = Scene.Cards(33);
            detail.index = 32;
            AssetBundleLoader loader = Engine.Create("Loader").AddComponent<AssetBundleLoader>();
            loader.BundleURL = url;
            loader.image = image;
            loader.prefab = true;
            loader.AssetName = names;
        });
        Engine.Run(0.2f);
        return detail;
    }

    [Fact]
    public void AssetBundleLoaderGivesCharacter32ItsBoughtPortraitAndPrefab()
    {
        // An 8x4 PNG, so width 8 identifies the bought portrait wherever it lands.
        string url = Bundle(folder, ("Hero.prefab", Encoding.UTF8.GetBytes("Body")), ("Portrait.png", new Texture2D(8, 4).EncodeToPNG()));
        Card detail = Loader(url, true, "Hero", "Portrait");
        CharacterInfo hero = UFE.config.characters[32];
        Assert.Equal(8, hero.profilePictureBig.width);
        Assert.Equal(8, Width(32));
        // The same texture object is shown on the detail card and on card 32, and character 32
        // goes from level 1 to 2.
        Assert.Same(hero.profilePictureBig, detail.ilustracion.sprite.texture);
        Assert.Same(hero.profilePictureBig, GameObject.Find("Image 32/Card3/Mascara/Ilustracion").GetComponent<Image>().sprite.texture);
        Assert.Equal(2, Singletone<CharacterManager>.instance.personajes[32].level);
        // The prefab asset's bytes, Body, come back as the name of its first child.
        Assert.Equal("Body", hero.characterPrefab.transform.GetChild(0).gameObject.name);
    }

    [Fact]
    public void AssetBundleLoaderWithoutAnAssetNameInstantiatesTheMainAsset()
    {
        // An empty asset name with image off instantiates the bundle's only asset, so its Roof
        // child appears under Tower(Clone).
        Loader(Bundle(folder, ("Tower.prefab", Encoding.UTF8.GetBytes("Roof"))), false, "");
        Assert.NotNull(GameObject.Find("Tower(Clone)/Roof"));
    }

    [Fact]
    public void AssetBundleLoaderLogsAFailedDownloadAndChangesNothing()
    {
        // Logged captures the console, where the failed download's error is written; nothing about
        // character 32 changes.
        string log = Logged(() => Loader("file://" + folder + "/missing.zip", true, "Hero", "Portrait"));
        Assert.Contains("WWW download had an error", log);
        Assert.Null(UFE.config.characters[32].profilePictureBig);
        Assert.Null(UFE.config.characters[32].characterPrefab);
        Assert.Equal(1, Singletone<CharacterManager>.instance.personajes[32].level);
    }

    [Fact]
    public void ChangeCharacterInfoTakesTheBundlesCharacterInfoElseEmptiesTheSlot()
    {
        string url = Bundle(folder, ("Info.json", Encoding.UTF8.GetBytes("{\"type\":\"CharacterInfo\",\"characterName\":\"Rook\"}")),
            ("Picture.png", new Texture2D(2, 2).EncodeToPNG()));
        Engine.Load(() => Scene.Roster(1, 1));
        AssetBundle bundle = new WWW(url).assetBundle;
        // Slot 0 takes the CharacterInfo read from the Info asset; Picture is a texture, not a
        // CharacterInfo, so slot 1 becomes null.
        Singletone<AssetBundleAdapter>.instance.ChangeCharacterInfo(0, bundle, "Info");
        Singletone<AssetBundleAdapter>.instance.ChangeCharacterInfo(1, bundle, "Picture");
        Assert.Equal("Rook", UFE.config.characters[0].characterName);
        Assert.Null(UFE.config.characters[1]);
    }

    [Fact]
    public void DetailViewShowsTheChosenCard()
    {
        Card detail = null;
        Engine.Load(() => detail = Scene.Cards(3));
        Card chosen = GameObject.Find("Image 2").GetComponent<Card>();
        chosen.ilustracion.sprite = new Sprite();
        // Taking card 2 sets the detail card's index to 2 and makes it share card 2's sprite
        // object.
        Singletone<AssetBundleAdapter>.instance.ChangePortraitFromVistaDetallada(chosen);
        Assert.Equal(2, detail.index);
        Assert.Same(chosen.ilustracion.sprite, detail.ilustracion.sprite);
    }

    [Fact]
    public void GetSiluetaPicksTheShadowOfTheIndexedCharacter()
    {
        CardConstructorManager cards = Singletone<CardConstructorManager>.instance;
        cards.CharactersShadows = new[] { new Sprite(), new Sprite() }.ToList();
        cards.Indexes = new[] { 1, 0 }.ToList();
        // Indexes[1] is 0, so getSilueta(1) returns shadow 0, not shadow 1.
        Assert.Same(cards.CharactersShadows[0], cards.getSilueta(1));
    }
}
