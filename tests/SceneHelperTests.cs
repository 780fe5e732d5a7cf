/*
 * Covers small scene helpers, one test each: camera far plane, IAP panel toggling, delayed
 * activation, the FixRotate props, language selection and StringCAPI's random index draw. Each
 * test builds objects inside Engine.Load and advances engine time with Step or Run, so start-up,
 * per-frame and delayed work happen before the checks.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneHelperTests : SceneTest
{
    [Fact]
    public void CamaraFarPlaneSetsTheMainCameraFarPlaneOnStart()
    {
        Camera camera = null;
        Engine.Load(() =>
        {
            GameObject main = Engine.Create("Main Camera");
            main.tag = "MainCamera";
            camera = main.AddComponent<Camera>();
            // Starts at 300, so reading 1000 after Step shows start-up changed it.
            camera.farClipPlane = 300;
            main.AddComponent<CamaraFarPlane>();
        });
        Engine.Step();
        Assert.Equal(1000f, camera.farClipPlane);
    }

    [Fact]
    public void ActivateGameobjectShowsTheIAPPanelAndHidesItsOwnButton()
    {
        ActivateGameobject button = null;
        Engine.Load(() =>
        {
            Engine.Create("IAPCanvas").tag = "IAPCanvas";
            // Shop is created inactive, so finding it after Activate shows that Activate turned it
            // on.
            Engine.Create("IAPCanvas/Shop").SetActive(false);
            button = Engine.Create("ShopButton").AddComponent<ActivateGameobject>();
        });
        Engine.Step();
        button.Activate();
        button.Deactivate();
        Assert.NotNull(GameObject.Find("IAPCanvas/Shop"));
        Assert.False(button.gameObject.activeSelf);
    }

    [Fact]
    public void ActivatewithDelayActivatesTheListOnlyAfterTheDelay()
    {
        GameObject banner = null;
        Engine.Load(() =>
        {
            banner = Engine.Create("Banner");
            banner.SetActive(false);
            ActivatewithDelay delayed = Engine.Create("Delayed").AddComponent<ActivatewithDelay>();
            delayed.delay = 2;
            delayed.toActivate = new[] { banner }.ToList();
        });
        // With a delay of 2, the banner is still off at 1.9 seconds and on once 2.1 have passed.
        Engine.Run(1.9f);
        Assert.False(banner.activeSelf);
        Engine.Run(0.2f);
        Assert.True(banner.activeSelf);
    }

    [Fact]
    public void FixRotateStaysHiddenUntilXChangesThenKeepsTheFacingOfThatDirection()
    {
        // Each row adds a renderer and one FixRotate component, then gives the Euler angles
        // expected after moving toward higher x (first) and toward lower x (second).
        var facings = new (Action<GameObject> add, Vector3 lower, Vector3 higher)[]
        {
            (g => { g.AddComponent<MeshRenderer>(); g.AddComponent<FixRotateAxe>(); }, new Vector3(0, 270, 90), new Vector3(0, 90, 270)),
            (g => { g.AddComponent<MeshRenderer>(); g.AddComponent<FixRotateCar>(); }, new Vector3(-90, 0, 0), new Vector3(-90, 180, 0)),
            (g => { g.AddComponent<SkinnedMeshRenderer>(); g.AddComponent<FixRotateCharacter>(); }, new Vector3(-90, 0, 0), new Vector3(-90, 180, 0)),
            (g => { g.AddComponent<MeshRenderer>(); g.AddComponent<FixRotateCohete>(); }, new Vector3(0, 270, 0), new Vector3(0, 90, 0)),
            (g => { g.AddComponent<MeshRenderer>(); g.AddComponent<FixRotateFlag>(); }, new Vector3(270, 90, 0), new Vector3(270, 270, 0)),
        };
        // Two props per row; i / 2 below maps props 2k and 2k+1 back to row k.
        var props = facings.SelectMany(f => new[] { (g: new GameObject(), x: -1f, facing: f.lower), (g: new GameObject(), x: 1f, facing: f.higher) }).ToArray();
        Engine.Load(() =>
        {
            for (int i = 0; i < props.Length; i++) facings[i / 2].add(props[i].g);
        });
        Engine.Step();
        // Nothing has moved yet, so no component is enabled.
        Assert.All(props, p => Assert.False(p.g.GetComponent<Behaviour>().enabled));

        // Set to x, step, then set to -x: a prop with x = -1 ends up having moved toward higher x
        // and must show its row's first facing, the other prop the second.
        foreach (var p in props) p.g.transform.position = new Vector3(p.x, 0, 0);
        Engine.Step();
        foreach (var p in props) p.g.transform.position = new Vector3(-p.x, 0, 0);
        Engine.Run(0.2f);
        Assert.All(props, p => Assert.True(p.g.GetComponent<Behaviour>().enabled));
        Assert.All(props, p => Assert.Equal(p.facing, p.g.transform.eulerAngles));
    }

    [Fact]
    public void MultilenguajeTranslatesInTheSavedLanguageAndOffersTheChoiceWhenAsked()
    {
        Multilenguaje languages = null;
        Engine.Load(() =>
        {
            languages = Engine.Create("Languages").AddComponent<Multilenguaje>();
            languages.UI_idioma = Engine.Create("Languages/Choice");
            languages.UI_idioma.SetActive(false);
        });
        // Before start-up, index 0 reads Jugar.
        Assert.Equal("Jugar", languages.getTraduccion(0));

        PlayerPrefs.SetInt("key_idioma", 1);
        PlayerPrefs.SetString("FIRST_RUN", "no");
        // With language 1 saved and FIRST_RUN set to no, start-up makes index 1 read Options,
        // shows UI_idioma and loads the Start level.
        Engine.Step();
        Assert.Equal("Options", languages.getTraduccion(1));
        Assert.True(languages.UI_idioma.activeSelf);
        Assert.Equal("Start", Application.loadedLevelName);
    }

    [Fact]
    public void StringCAPIDrawsEveryIndexOfTheValueAndOnlyThose()
    {
        string log = Logged(() =>
        {
            Engine.Load(() => Engine.Create("Draws").AddComponent<TestStringCAPI>());
            Engine.Step();
        });
        // TestStringCAPI writes one draw per log line: ten lines, each an index from 0, 2, 3 and
        // 4.
        string[] draws = log.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(10, draws.Length);
        Assert.All(draws, d => Assert.Contains(d, new[] { "0", "2", "3", "4" }));

        // In 010001 the character 0 sits at indices 0, 2, 3 and 4, so 200 draws must reach all
        // four and never 1 or 5. A value absent from the string gives -1.
        int[] many = Enumerable.Range(0, 200).Select(i => StringCAPI.getRandomIndexWithValue("010001", "0")).Distinct().OrderBy(i => i).ToArray();
        Assert.Equal(new[] { 0, 2, 3, 4 }, many);
        Assert.Equal(-1, StringCAPI.getRandomIndexWithValue("010001", "2"));
    }
}
