using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DownloadImage : Singletone<DownloadImage>
{
    [Header("Image URLs")]
    public string[] url = new string[0];
    private Texture2D portrait;
    private string imagePath;
    private GameObject loadingPanel;
    private List<Character> chars;
    private int[] imageCharDownloadedList = new int[0];
    private List<int> unlockedChars = new List<int>();
    private List<Texture2D> unlockedCharsPortraits = new List<Texture2D>();
    private LoginDiario login;

    /// <summary>
    /// Lists cached portraits by png name, starts the first-run download when FirstLoad is unset,
    /// and applies the cached ones.
    /// </summary>
    void Start()
    {
        // Under a Before screen, skipping is blocked until BeginDownload ends.
        if(transform.parent.gameObject.name.Contains("Before"))
            transform.parent.GetComponent<StoryModeTextureScreen>().skippable = false;
        imagePath = Application.persistentDataPath + "/DownloadedImages/";

        // Created before listing so GetFiles works on a fresh install.
        if (!System.IO.Directory.Exists(imagePath)) // Creating Downloaded Image folder directory
        {
            System.IO.Directory.CreateDirectory(imagePath);
        }

        System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(imagePath);
        System.IO.FileInfo[] pngFiles = info.GetFiles("*.png");

        int[] downloadedImages = new int[pngFiles.Length];
        for (int i = 0; i < pngFiles.Length; i++)
        {
            // Names must be plain integers, e.g. 12.png gives 12; any other png makes int.Parse
            // throw.
            downloadedImages[i] = int.Parse(pngFiles[i].Name.Replace(".png", string.Empty));
        }

        portrait = LoadImage(imagePath);

        // On first launch both coroutines run side by side: cached files are applied while
        // unlocked portraits download.
        if (!PlayerPrefs.HasKey("FirstLoad"))
        {
            StartCoroutine(FirstLoad(downloadedImages));
        }

        StartCoroutine(LoadFromDisk(downloadedImages));
    }

    /// <summary>
    /// Restarts the first-run download; FirstLoad builds its own list from the characters.
    /// </summary>
    public void LoadFirstLoad()
    {
        StartCoroutine(FirstLoad(imageCharDownloadedList));
    }
    IEnumerator LoadFromDisk(int[] charIndex)
    {
        Texture2D[] portraits = new Texture2D[charIndex.Length];
        for (int i = 0; i < charIndex.Length; i++)
        {
            string fileUrl = "file://" + imagePath + charIndex[i] + ".png"; //Getting url
            WWW www = new WWW(fileUrl); // Creating WWW for Downloading the new image for our current character
            yield return www;       // Waiting until the download is complete

            // LoadImageIntoTexture resizes to the image, so 4x4 is only the starting size.
            portraits[i] = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            portraits[i].name = charIndex[i].ToString();
            www.LoadImageIntoTexture(portraits[i]);
        }
        Singletone<AssetBundleAdapter>.instance.ChangePortraitsFromDisk(charIndex, portraits);
    }

    /// <summary>
    /// returnImage picks the receiver: 0 the purchase card, 1 RequestImage, 2 the daily event. A
    /// cached file skips the download and chooses by whether a CardHero clone exists instead.
    /// </summary>
    public IEnumerator BeginDownload(int charIndex, int returnImage)
    {
        string filePath = Application.persistentDataPath + "/DownloadedImages/" + charIndex + ".png";

        print(filePath);
        if (System.IO.File.Exists(filePath))
        {
            print("That character illustration already exists.");
            portrait = LoadImage(filePath);

            if (!GameObject.Find("CardHero(Clone)"))
            {
                Singletone<AssetBundleAdapter>.instance.ChangeCharacterPortraitWhenBuy(charIndex, portrait);               
            }
            else
            {
                Singletone<AssetBundleAdapter>.instance.ChangePortraitDailyEvent(charIndex, portrait);
            }
            if (transform.parent.gameObject.name.Contains("Before"))
                transform.parent.GetComponent<StoryModeTextureScreen>().skippable = true;

            yield break;
        }

        ShowLoadingPanel(true); // Showing loadingPanel while waiting image
        print("Downloading...");

        // Only returnImage 0, 1 or 2, or a failed download, leaves this loop.
        while (true)
        {

            WWW www = new WWW(url[charIndex]);
            yield return www; // Waiting until our download is completed
            // A failed download is neither saved nor handed on, so a later call fetches it again.
            if (www.error != null)
            {
                ShowLoadingPanel(false);
                if (transform.parent.gameObject.name.Contains("Before"))
                    transform.parent.GetComponent<StoryModeTextureScreen>().skippable = true;
                yield break;
            }

            portrait = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            www.LoadImageIntoTexture(portrait); // Changing our portrait(Texture2D) with the new character image

            // Saved as charIndex.png so later calls and the cache scan in Start find it.
            byte[] bytes = portrait.EncodeToPNG();
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/DownloadedImages/" + charIndex + ".png", bytes); // Saving the new image in: persistentDataPath/DownloadedImages/ + charIndex + .png
            print("Character " + charIndex + " saved in " + Application.persistentDataPath + "/DownloadedImages/ successfully.");

            // The panel closes and the Before screen unlocks before the portrait is handed on.
            ShowLoadingPanel(false); // Closing loadingPanel
            if (transform.parent.gameObject.name.Contains("Before"))
                transform.parent.GetComponent<StoryModeTextureScreen>().skippable = true;
            if (returnImage == 0)
            {
                Singletone<AssetBundleAdapter>.instance.ChangeCharacterPortraitWhenBuy(charIndex, portrait);
                yield break;
            }
            else if (returnImage == 1)
            {
                Debug.Log("Giving pic");
                Singletone<RequestImage>.instance.LoadImage(portrait);
                yield break;
            }
            else if (returnImage == 2)
            {
                Singletone<AssetBundleAdapter>.instance.ChangePortraitDailyEvent(charIndex, portrait);
                yield break;
            }
        }
    }
    private Texture2D LoadImage(string filePath)     // Function for Loading the image in PNG
    {
        Texture2D tex = null;
        byte[] fileData;
        if (System.IO.File.Exists(filePath))
        {
            fileData = System.IO.File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
        }
        return tex;
    }

    private void ShowLoadingPanel(bool show) // ShowPanel for staying in our DE Screen un position
    {
        // onceController suppresses showing; hiding still destroys the current panel.
        if (DECardGenerator.onceController)
        {
            show = false;
        }
        if (show)
        {
            // Each show makes a new panel and replaces loadingPanel, so shows and hides must
            // alternate.
            loadingPanel =  Instantiate(Resources.Load("LoadingPanel")) as GameObject;
            loadingPanel.transform.parent = GameObject.Find("Canvas").transform;
            // Setting parent keeps the world transform, so local values are reset afterwards.
            loadingPanel.transform.localRotation = Quaternion.identity;
            loadingPanel.transform.localPosition = Vector3.zero;
            loadingPanel.transform.localScale = new Vector3(2, 2, 2);
            // login diario : skipear el loading panel del login diario en la primera carga
            if (!PlayerPrefs.HasKey("FirstLoad") )
            {
                loadingPanel.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                 loadingPanel.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            Destroy(loadingPanel);
        }
    }

    /// <summary>
    /// Downloads portraits for characters at level 3 or above one by one, saves each, then applies
    /// them together.
    /// </summary>
    IEnumerator FirstLoad(int[] imageChar)
    {
        chars = Singletone<CharacterManager>.instance.personajes;
        unlockedChars.Clear();
        unlockedCharsPortraits.Clear();
        for (int i = 0; i < chars.Count; i++)
        {
            if (chars[i].level >= 3)
            {
                // Stores the character's own index, which selects both url and file name.
                unlockedChars.Add(chars[i].index);
            }
        }

        for (int i = 0; i < unlockedChars.Count; i++)
        {
            ShowLoadingPanel(true); // Showing loadingPanel while waiting image
            print("Downloading...");

            WWW www = new WWW(url[unlockedChars[i]]);
            yield return www; // Waiting until our download is completed
            // A failed download ends the first load unsaved and unflagged, so the next launch repeats it.
            if (www.error != null)
            {
                ShowLoadingPanel(false);
                yield break;
            }

            portrait = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            www.LoadImageIntoTexture(portrait); // Changing our portrait(Texture2D) with the new character image
            unlockedCharsPortraits.Add(portrait);

            byte[] bytes = portrait.EncodeToPNG();
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/DownloadedImages/" + unlockedChars[i] + ".png", bytes); // Saving the new image in: persistentDataPath/DownloadedImages/ + charIndex + .png
            print("Character " + unlockedChars[i] + " saved in " + Application.persistentDataPath + "/DownloadedImages/ successfully.");

            ShowLoadingPanel(false); // Closing loadingPanel
        }
        Singletone<AssetBundleAdapter>.instance.ChangePortraitsFromDisk(unlockedChars.ToArray(), unlockedCharsPortraits.ToArray());
        // Set only after all downloads; quitting midway repeats the whole first load next launch.
        PlayerPrefs.SetInt("FirstLoad", 1);
    }
}
