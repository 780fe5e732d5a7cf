using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objects and paths that the game's scripts look up, made as the game's scenes hold them, and the
/// files that the start hands to them.
/// </summary>
public static class Scene
{
    public const string Credits = "CanvasGroup/Canvas/CreditsScreen(Clone)";
    public const string DailyCard = "CanvasGroup/Canvas/Daily Event/CardHero(Clone)/FrontCard/";

    /// <summary>
    /// One character a level, "Hero i", in UFE's roster and under CharacterManager; the first two fight.
    /// </summary>
    public static void Roster(params int[] levels)
    {
        CharacterManager manager = Engine.Create("CharacterManager").AddComponent<CharacterManager>();
        UFE.config.characters = new CharacterInfo[levels.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            UFE.config.characters[i] = new CharacterInfo { name = "Hero " + i, characterName = "Hero " + i };
            Character character = Engine.Create("CharacterManager/Hero " + i).AddComponent<Character>();
            character.index = i;
            character.level = levels[i];
            manager.personajes.Add(character);
        }
        UFE.config.player1Character = UFE.config.characters[0];
        UFE.config.player2Character = UFE.config.characters[1];
    }

    /// <summary>
    /// The credits screen: RewardPanel, a grid cell "Image i" a character and the detail card
    /// ImagenGrande, which it returns; each cell is a Card with its illustration.
    /// </summary>
    public static Card Cards(int count)
    {
        Engine.Create(Credits + "/RewardPanel");
        for (int i = 0; i < count; i++)
        {
            Card(Credits + "/ScrollView/Grid/Image " + i, i);
        }
        return Card(Credits + "/PanelDetalleCarta/ImagenGrande", 0);
    }

    static Card Card(string path, int index)
    {
        Card card = Engine.Create(path).AddComponent<Card>();
        card.index = index;
        card.ilustracion = Engine.Create(path + "/Card3/Mascara/Ilustracion").AddComponent<Image>();
        return card;
    }

    /// <summary>The daily event's card, its illustration and name hidden.</summary>
    public static void Daily()
    {
        Engine.Create(DailyCard + "Mask/Illustration").AddComponent<Image>().enabled = false;
        Engine.Create(DailyCard + "bgName/txtName").AddComponent<Text>().enabled = false;
    }

    /// <summary>Writes a blank PNG of that size and gives its file:// URL.</summary>
    public static string Png(string folder, string name, int width, int height)
    {
        string path = Path.Combine(folder, name + ".png");
        File.WriteAllBytes(path, new Texture2D(width, height).EncodeToPNG());
        return "file://" + path;
    }

    /// <summary>Writes an asset bundle, a zip with an entry an asset, and gives its file:// URL.</summary>
    public static string Bundle(string path, params (string name, byte[] data)[] assets)
    {
        using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
        {
            foreach ((string name, byte[] data) in assets)
            {
                using (Stream entry = zip.CreateEntry(name).Open()) { entry.Write(data, 0, data.Length); }
            }
        }
        return "file://" + path;
    }
}
