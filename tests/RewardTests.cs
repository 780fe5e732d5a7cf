/*
 * Checks the soulstone rewards, life balancing and PlayerPrefs helpers. Each test builds a small
 * scene, lets the engine run start-up code, and reads the DragonSouls total through Souls. Fight
 * puts the difficulty and the AddSoulstones rewarder on one object so that UFE.EndGame calls can
 * be tallied. The ad tests steer Advertisement.nextResult and read back what AdManager last
 * recorded. Every test starts from a reset engine, so payments count up from zero.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class RewardTests : SceneTest
{
    /// <summary>
    /// Two level-1 characters and a Fight object holding the difficulty and the rewarder; Step runs
    /// their start-up code before any EndGame call.
    /// </summary>
    static void Fight(int difficulty)
    {
        Engine.Load(() =>
        {
            Scene.Roster(1, 1);
            GameObject fight = Engine.Create("Fight");
            fight.AddComponent<DificultadManager>().dificultad = difficulty;
            fight.AddComponent<AddSoulstones>();
        });
        Engine.Step();
    }

    /// <summary>
    /// A player-one win pays 0, 2, 3 and 5 soulstones for difficulties 1 to 4.
    /// </summary>
    [Theory]
    [InlineData(1, 0)]
    [InlineData(2, 2)]
    [InlineData(3, 3)]
    [InlineData(4, 5)]
    public void PlayerOneWinPaysByDifficulty(int difficulty, int pay)
    {
        Fight(difficulty);
        UFE.EndGame(UFE.GetPlayer1(), UFE.GetPlayer2());
        Assert.Equal(pay, Souls);
    }

    [Fact]
    public void WinsPayOncePerFiveSecondsLossesNeverAndEndsAskOneVideoPerThirtySeconds()
    {
        Fight(4);
        Advertisement.nextResult = ShowResult.Skipped;
        UFE.EndGame(UFE.GetPlayer1(), UFE.GetPlayer2());
        // A second win one second later pays nothing, and the ad state stays Skipped rather than
        // taking the new Failed result.
        Engine.Run(1);
        Advertisement.nextResult = ShowResult.Failed;
        UFE.EndGame(UFE.GetPlayer1(), UFE.GetPlayer2());
        Assert.Equal(5, Souls);
        Assert.Equal(ShowResult.Skipped, Singletone<AdManager>.instance.get_video_state());

        // Thirty seconds on, a loss pays nothing but the ad state becomes Failed; the win straight
        // after pays 5 more, 10 in all.
        Engine.Run(30);
        UFE.EndGame(UFE.GetPlayer2(), UFE.GetPlayer1());
        Assert.Equal(5, Souls);
        Assert.Equal(ShowResult.Failed, Singletone<AdManager>.instance.get_video_state());
        UFE.EndGame(UFE.GetPlayer1(), UFE.GetPlayer2());
        Assert.Equal(10, Souls);
    }

    [Fact]
    public void ADestroyedRewarderPaysNothing()
    {
        Fight(4);
        // With the object holding AddSoulstones destroyed, a win adds nothing.
        Object.Destroy(GameObject.Find("Fight"));
        UFE.EndGame(UFE.GetPlayer1(), UFE.GetPlayer2());
        Assert.Equal(0, Souls);
    }

    /// <summary>
    /// Player one gets level and player two level 1. Each row pins both life totals for one mode,
    /// difficulty, stage and level; for example, versus at difficulty 0 with player one at level 3
    /// gives 4000 and 1000.
    /// </summary>
    [Theory]
    [InlineData(GameMode.VersusMode, 4, 0, 1, 500, 1500)]
    [InlineData(GameMode.VersusMode, 3, 0, 4, 800, 1200)]
    [InlineData(GameMode.VersusMode, 0, 0, 3, 4000, 1000)]
    [InlineData(GameMode.VersusMode, 1, 0, 5, 2200, 800)]
    [InlineData(GameMode.StoryMode, 4, 10, 5, 600, 1200)]
    [InlineData(GameMode.StoryMode, 2, 13, 7, 1200, 600)]
    public void AjustarVidaSetsLivesByTheLevelGap(GameMode mode, int difficulty, int stage, int level, float life1, float life2)
    {
        Engine.Load(() =>
        {
            Scene.Roster(level, 1);
            UFE.gameMode = mode;
            GameObject fight = Engine.Create("Fight");
            fight.AddComponent<DificultadManager>().dificultad = difficulty;
            fight.AddComponent<AnaliticsStoryMode>().stage = stage;
            fight.AddComponent<AjustarVida>();
        });
        Engine.Step();
        Assert.Equal(life1, UFE.GetPlayer1().lifePoints);
        Assert.Equal(life2, UFE.GetPlayer2().lifePoints);
    }

    [Fact]
    public void ButtonVideoPaysOneForAFinishedVideoWhileEnabled()
    {
        ButtonVideo video = null;
        Engine.Load(() =>
        {
            video = Engine.Create("Video").AddComponent<ButtonVideo>();
            video.b = video.gameObject.AddComponent<Button>();
            // The button starts disabled, so the assertion after Step shows that start-up enabled
            // it.
            video.b.interactable = false;
            video.panelReward = Engine.Create("Reward");
            video.panelReward.SetActive(false);
        });
        Engine.Step();
        Assert.True(video.b.interactable);

        // The first call with a skipped video pays nothing and keeps the panel shut; the next call
        // pays one soulstone and opens it.
        Advertisement.nextResult = ShowResult.Skipped;
        video.show_video();
        Assert.Equal(0, Souls);
        Assert.False(video.panelReward.activeSelf);
        video.show_video();
        Assert.Equal(1, Souls);
        Assert.True(video.panelReward.activeSelf);

        // Once disabled, the component no longer pays.
        video.enabled = false;
        video.show_video();
        Assert.Equal(1, Souls);
    }

    [Fact]
    public void CheckPlayerPrefsPaysAPendingRewardOnceAndClosesItsPanel()
    {
        CheckPlayerPrefs check = null;
        PlayerPrefs.SetInt("Rewarded", 1);
        Engine.Load(() =>
        {
            Scene.Cards(0);
            check = Engine.Create("Check").AddComponent<CheckPlayerPrefs>();
        });
        Engine.Step();
        GameObject panel = GameObject.Find("RewardPanel");
        // Start pays 36 and clears the flag to 0, so the second CheckPlayerPrefs below finds
        // nothing to pay.
        Assert.Equal(36, Souls);
        Assert.Equal(0, PlayerPrefs.GetInt("Rewarded"));
        check.Close();
        Assert.False(panel.activeSelf);

        Engine.Load(() => Engine.Create("Check again").AddComponent<CheckPlayerPrefs>());
        Engine.Step();
        Assert.Equal(36, Souls);
    }

    [Fact]
    public void CleanPlayerPrefsDeletesEveryKeyOnStart()
    {
        // Both keys are set before start and must both be gone after it.
        PlayerPrefs.SetInt("FirstLoad", 1);
        PlayerPrefs.SetString("FIRST_RUN", "no");
        Engine.Load(() => Engine.Create("Clean").AddComponent<CleanPlayerPrefs>());
        Engine.Step();
        Assert.False(PlayerPrefs.HasKey("FirstLoad") || PlayerPrefs.HasKey("FIRST_RUN"));
    }

    [Fact]
    public void DebugAddSoulstonesAdds2000OnStart()
    {
        Engine.Load(() => Engine.Create("Debug").AddComponent<DebugAddSoulstones>());
        Engine.Step();
        Assert.Equal(2000, Souls);
    }
}
