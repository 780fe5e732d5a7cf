using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: one scene with every component of the game, run for some simulated seconds, then what a
/// player does. The portraits and the bundle it hands on are written to a temporary folder.
/// </summary>
public static class Program
{
    public static void Main()
    {
        string temp = Directory.CreateTempSubdirectory("game").FullName;
        string web = Directory.CreateDirectory(Path.Combine(temp, "web")).FullName;
        Application.persistentDataPath = Path.Combine(temp, "persistent");
        string[] portraits = Enumerable.Range(0, 33).Select(i => Scene.Png(web, i.ToString(), i + 1, 2)).ToArray();
        string bundleUrl = Scene.Bundle(Path.Combine(web, "hero32.zip"),
            ("Hero32Prefab.prefab", Encoding.UTF8.GetBytes("Body\nBody/Sword")),
            ("Hero32Portrait.png", new Texture2D(64, 64).EncodeToPNG()),
            ("Hero32Info.json", Encoding.UTF8.GetBytes("{\"type\":\"CharacterInfo\",\"characterName\":\"Hero 32\",\"lifePoints\":1000}")));
        PlayerPrefs.SetInt("Rewarded", 1);
        PlayerPrefs.SetString("FIRST_RUN", "no");
        PlayerPrefs.SetInt("key_idioma", 1);

        int[] levels = Enumerable.Range(0, 33).Select(i => (i + 3) % 5 + 1).ToArray();
        Card detail = null;
        GameObject[] props = null;
        Engine.Load(() =>
        {
            Scene.Roster(levels);
            detail = Scene.Cards(levels.Length);
            detail.index = 32;
            Scene.Daily();
            Engine.Create("CanvasGroup/Canvas/Daily Event").SetActive(false);

            GameObject camera = Engine.Create("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>().farClipPlane = 300;
            camera.AddComponent<CamaraFarPlane>();

            Engine.Create("IAPCanvas").tag = "IAPCanvas";
            Engine.Create("IAPCanvas/Shop").SetActive(false);
            Engine.Create("CanvasGroup/Canvas/ShopButton").AddComponent<ActivateGameobject>();
            GameObject banner = Engine.Create("CanvasGroup/Canvas/Banner");
            banner.SetActive(false);
            ActivatewithDelay delayed = Engine.Create("Delayed").AddComponent<ActivatewithDelay>();
            delayed.delay = 2;
            delayed.toActivate = new List<GameObject> { banner };

            GameObject managers = Engine.Create("Managers");
            managers.AddComponent<DragonSouls>();
            managers.AddComponent<AdManager>();
            managers.AddComponent<DificultadManager>().dificultad = 3;
            managers.AddComponent<AnaliticsStoryMode>();
            managers.AddComponent<AssetBundleAdapter>();
            managers.AddComponent<DECardGenerator>();
            managers.AddComponent<LoginDiario>();
            CardConstructorManager cards = managers.AddComponent<CardConstructorManager>();
            cards.CharactersShadows = new List<Sprite> { new Sprite { name = "Shadow A" }, new Sprite { name = "Shadow B" } };
            cards.Indexes = new List<int> { 0, 1, 0 };
            Engine.Create("CanvasGroup/Canvas/Languages").SetActive(false);
            managers.AddComponent<Multilenguaje>().UI_idioma = Engine.Create("CanvasGroup/Canvas/Languages");

            GameObject fight = Engine.Create("Fight");
            fight.AddComponent<AddSoulstones>();
            fight.AddComponent<AjustarVida>();
            fight.AddComponent<TestUFE>();
            fight.AddComponent<printHPPlayer>();
            fight.AddComponent<DebugAddSoulstones>();
            fight.AddComponent<CheckPlayerPrefs>();
            fight.AddComponent<TestStringCAPI>();

            ButtonVideo video = Engine.Create(Scene.Credits + "/VideoButton").AddComponent<ButtonVideo>();
            video.b = video.gameObject.AddComponent<Button>();
            video.panelReward = Engine.Create(Scene.Credits + "/VideoReward");
            video.panelReward.SetActive(false);
            Engine.Create(Scene.Credits + "/Request").AddComponent<RequestImage>().image = Engine.Create(Scene.Credits + "/Request/Image").AddComponent<Image>();

            Engine.Create("CanvasGroup/Canvas/StoryBefore").AddComponent<StoryModeTextureScreen>();
            Engine.Create("CanvasGroup/Canvas/StoryBefore/Portraits").AddComponent<DownloadImage>().url = portraits;

            AssetBundleLoader loader = Engine.Create("BundleLoader").AddComponent<AssetBundleLoader>();
            loader.BundleURL = bundleUrl;
            loader.version = 1;
            loader.image = loader.prefab = true;
            loader.AssetName = new[] { "Hero32Prefab", "Hero32Portrait" };

            props = new[] { "Axe", "Car", "Character", "Cohete", "Flag" }.Select(n => Engine.Create("Props/" + n)).ToArray();
            props[0].AddComponent<MeshRenderer>(); props[0].AddComponent<FixRotateAxe>();
            props[1].AddComponent<MeshRenderer>(); props[1].AddComponent<FixRotateCar>();
            props[2].AddComponent<SkinnedMeshRenderer>(); props[2].AddComponent<FixRotateCharacter>();
            props[3].AddComponent<MeshRenderer>(); props[3].AddComponent<FixRotateCohete>();
            props[4].AddComponent<MeshRenderer>(); props[4].AddComponent<FixRotateFlag>();

            Engine.Create("Cleaner").SetActive(false);
            Engine.Create("Cleaner").AddComponent<CleanPlayerPrefs>();
        });

        Say("scene starts, TestStringCAPI draws ten indexes of 0 in 010001; 1 simulated second");
        Engine.Run(1);
        Say("far clip plane 300 -> " + Camera.main.farClipPlane + "; soulstones " + Souls() + " (2000 debug + 36 pending reward); Rewarded " +
            PlayerPrefs.GetInt("Rewarded") + "; RewardPanel shown " + GameObject.Find("RewardPanel").activeSelf);
        Say("lives: player 1 level " + Dificultad().p1Level + " " + UFE.GetPlayer1().lifePoints + ", player 2 level " +
            Dificultad().p2Level + " " + UFE.GetPlayer2().lifePoints);
        Say("translation 0 in language " + Singletone<Multilenguaje>.instance.idioma + ": " + Singletone<Multilenguaje>.instance.getTraduccion(0) +
            "; language panel shown " + GameObject.Find("Languages").activeSelf + "; level loaded " + Application.loadedLevelName);
        Say("banner shown at 1 s: " + (GameObject.Find("Banner") != null));
        Engine.Run(2);
        Say("banner shown at 3 s: " + (GameObject.Find("Banner") != null));
        Say("FirstLoad " + PlayerPrefs.HasKey("FirstLoad") + "; saved " + string.Join(", ", Directory.GetFiles(Path.Combine(Application.persistentDataPath, "DownloadedImages")).Select(Path.GetFileName).OrderBy(f => f.Length).ThenBy(f => f)));
        Say("characters with a portrait: " + Portraits());
        CharacterInfo hero32 = UFE.config.characters[32];
        Say("bundle: character 32 portrait " + hero32.profilePictureBig.name + " " + hero32.profilePictureBig.width + "x" + hero32.profilePictureBig.height +
            ", prefab " + hero32.characterPrefab.name + "; its level " + levels[32] + " -> " + Character(32).level);

        Say("props move");
        float[] moves = { -1, 1, -1, 1, -1 };
        for (int i = 0; i < props.Length; i++)
        {
            props[i].transform.position = new Vector3(moves[i], 0, 0);
        }
        Engine.Run(0.2f);
        foreach (GameObject prop in props)
        {
            Behaviour renderer = (Behaviour)prop.GetComponent<MeshRenderer>() ?? prop.GetComponent<SkinnedMeshRenderer>();
            Vector3 angles = prop.transform.eulerAngles;
            Say(prop.name + ": shown " + renderer.enabled + ", angles (" + angles.x + ", " + angles.y + ", " + angles.z + ")");
        }

        Say("clicks: shop, close shop button, rewarded video, close reward panel");
        ActivateGameobject shop = GameObject.Find("ShopButton").GetComponent<ActivateGameobject>();
        shop.Activate();
        shop.Deactivate();
        Say("shop shown " + GameObject.Find("IAPCanvas/Shop").activeSelf + "; shop button shown " + shop.gameObject.activeSelf);
        ButtonVideo button = GameObject.Find("VideoButton").GetComponent<ButtonVideo>();
        Say("video button interactable " + button.b.interactable + "; soulstones " + Souls());
        button.show_video();
        Say("soulstones " + Souls() + "; video reward shown " + button.panelReward.activeSelf);
        GameObject.Find("Fight").GetComponent<CheckPlayerPrefs>().Close();
        Say("RewardPanel shown " + (GameObject.Find("RewardPanel") != null));

        button.gameObject.SetActive(false);
        Say("video button hidden; round ends at difficulty " + Dificultad().dificultad + ": player 1 wins, wins again at once, then loses");
        int before = Souls();
        UFE.EndGame(UFE.GetPlayer1(), UFE.GetPlayer2());
        Say("soulstones " + before + " -> " + Souls());
        UFE.EndGame(UFE.GetPlayer1(), UFE.GetPlayer2());
        UFE.EndGame(UFE.GetPlayer2(), UFE.GetPlayer1());
        Say("soulstones " + Souls());

        Say("cards: silhouette 1 is " + Singletone<CardConstructorManager>.instance.getSilueta(1).name);
        Card card7 = GameObject.Find("Grid/Image 7").GetComponent<Card>();
        Singletone<AssetBundleAdapter>.instance.ChangePortraitFromVistaDetallada(card7);
        Say("detail card shows character " + detail.index);

        Say("character 7 bought: its portrait downloads; the Before screen's skip waits for it");
        DownloadImage download = Singletone<DownloadImage>.instance;
        StoryModeTextureScreen before7 = GameObject.Find("StoryBefore").GetComponent<StoryModeTextureScreen>();
        before7.Skip();
        Say("skip before the download: screen shown " + before7.gameObject.activeSelf);
        download.StartCoroutine(download.BeginDownload(7, 0));
        Say("loading panel under Canvas: " + (GameObject.Find("Canvas/LoadingPanel(Clone)") != null));
        Engine.Run(0.1f);
        Say("loading panel under Canvas: " + (GameObject.Find("Canvas/LoadingPanel(Clone)") != null) + "; detail card " +
            detail.ilustracion.sprite.texture.width + "x2 portrait; character 7 level " + levels[7] + " -> " + Character(7).level);
        download.StartCoroutine(download.BeginDownload(8, 1));
        Engine.Run(0.1f);
        Say("requested image: " + GameObject.Find("Request/Image").GetComponent<Image>().sprite.texture.width + "x2 portrait");
        Engine.Create("CanvasGroup/Canvas/Daily Event").SetActive(true);
        download.StartCoroutine(download.BeginDownload(12, 2));
        Engine.Run(0.1f);
        Say("daily card: " + GameObject.Find(Scene.DailyCard + "bgName/txtName").GetComponent<Text>().text + ", " +
            GameObject.Find(Scene.DailyCard + "Mask/Illustration").GetComponent<Image>().sprite.texture.width + "x2 portrait");
        before7.Skip();
        Say("skip after the download: screen shown " + before7.gameObject.activeSelf);

        Say("roster slot 31 from the bundle's CharacterInfo");
        Singletone<AssetBundleAdapter>.instance.ChangeCharacterInfo(31, new WWW(bundleUrl).assetBundle, "Hero32Info");
        Say("slot 31: " + UFE.config.characters[31].characterName + ", " + UFE.config.characters[31].lifePoints + " life points");

        Say("saved prefs cleaned: FirstLoad " + PlayerPrefs.HasKey("FirstLoad"));
        Engine.Create("Cleaner").SetActive(true);
        Engine.Step();
        Say("FirstLoad " + PlayerPrefs.HasKey("FirstLoad"));
    }

    static void Say(string line) { System.Console.WriteLine("== " + line); }
    static int Souls() { return Singletone<DragonSouls>.instance.dragonSouls; }
    static DificultadManager Dificultad() { return Singletone<DificultadManager>.instance; }
    static Character Character(int index) { return Singletone<CharacterManager>.instance.personajes[index]; }

    static string Portraits()
    {
        return string.Join(", ", Singletone<CharacterManager>.instance.personajes.Where(c => c.Portraits != null)
            .Select(c => c.index + " (" + c.Portraits.texture.width + "x" + c.Portraits.texture.height + ")"));
    }
}
