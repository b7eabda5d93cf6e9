/*
 * Tests of a played round. Round resets the game through Begin, cuts a mode target and waits for
 * the game scene. EndClassic cuts one bottle and then leaves the rest, so the lives run out and
 * the results panel opens with a known score. The small readers expose the panel's rows, the
 * colour of each life, the shared vignette settings that power-ups change, and the power-up icon.
 * Every wait polls in 0.1 s steps under a time budget, so a timing rule only holds within that
 * budget.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
    /// <summary>
    /// The one-second wait gives the scene change time to take effect before any test reads the
    /// game scene.
    /// </summary>
    static void Round(string mode, params string[] prefs)
    {
        Begin(prefs);
        Run("cut " + mode, "wait 1");
    }

    /// <summary>A Classic round with at least one bottle cut, played to its results.</summary>
    static int EndClassic(params string[] prefs)
    {
        Round("classic", prefs);
        WaitUntil(() => Near("bottle"));
        Run("cut bottle");
        // The score is read straight after the single cut; no later bottle is cut, so the panel's
        // points must equal it.
        int score = gameManager.cuttedVodkas;
        WaitUntil(() => Find("menuPanel") != null);
        return score;
    }

    /// <summary>
    /// Row 0 is the title. In Classic, rows 1 to 3 are time, points and power-ups; in Arcade, row 1
    /// counts rockets.
    /// </summary>
    static string Panel(int child) => Find("menuPanel").transform.GetChild(child).GetComponent<TextMeshProUGUI>().text;
    static Color Life(int i) => Picture("life" + i).color;
    static (float, Color) Vignette => (Scenes.Profile.vignette.settings.intensity, Scenes.Profile.vignette.settings.color);
    /// <summary>
    /// A disabled icon counts as no active power-up.
    /// </summary>
    static Sprite Icon => Picture("puIcon").enabled ? Picture("puIcon").sprite : null;

    [Fact]
    public void Waves()
    {
        Round("arcade");
        WaitUntil(() => Near("bottle") || Near("PU"));
        GameObject[] risen = GameObject.FindGameObjectsWithTag("bottle").Concat(GameObject.FindGameObjectsWithTag("PU")).ToArray();
        // New bottles and power-ups rise from between y -8 and -6, below the visible area.
        Assert.All(risen, g => Assert.InRange(g.transform.position.y, -8, -6));
        // No missile may exist before wave 3; only after that does the next wait expect one.
        WaitUntil(() =>
        {
            Assert.Empty(GameObject.FindGameObjectsWithTag("missile"));
            return VodkaGenerator.currentWave == 3;
        });
        WaitUntil(() => Near("missile"));
    }

    [Fact]
    public void CutABottle()
    {
        Round("classic");
        WaitUntil(() => Near("bottle"));
        Run("cut bottle");
        int gained = gameManager.cuttedVodkas;
        // A single cut is worth either 1 or 5 points, and the popup shows that gain as "+1" or
        // "+5".
        Assert.Contains(gained, new[] { 1, 5 });
        Assert.Equal(gained.ToString(), Tmp("counter"));
        Assert.Equal("+" + gained, Find("getPoint(Clone)").GetComponent<TextMeshPro>().text);
        Assert.NotNull(Find("top(Clone)"));
        Assert.NotNull(Find("bottom(Clone)"));
    }

    [Fact]
    public void MissedBottlesCostLives()
    {
        Round("classic");
        WaitUntil(() => gameManager.lives < 3);
        // Life i turns red exactly when lives has fallen to i or below; with 2 lives left, only
        // life2 is red.
        Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(gameManager.lives <= i, Life(i).Equals(Color.red)));
        Assert.False(gameManager.isLose);
        WaitUntil(() => gameManager.isLose);
        Assert.True(gameManager.lives <= 0);
    }

    [Fact]
    public void LivesAreCountedOnlyInClassic()
    {
        Round("arcade");
        // Twenty seconds of uncut bottles in Arcade leave all 3 lives.
        Run("wait 20");
        Assert.Equal(3, gameManager.lives);
        Assert.False(gameManager.isLose);
    }

    [Fact]
    public void CutARocketInClassic()
    {
        Round("classic");
        // Cutting bottles while waiting keeps the lives up, so the round is still running when a
        // missile comes.
        WaitUntil(() => Near("missile"), 60, cutBottles: true);
        Run("cut missile");
        Assert.Equal("explodeScreen", Find("explodeScreen").GetComponent<Animator>().state);
        Run("wait 1");
        Assert.True(gameManager.isLose);
        Assert.NotNull(Find("menuPanel"));
    }

    [Fact]
    public void Results()
    {
        // With a record of 0, any score of at least 1 becomes the new record.
        int score = EndClassic("record=0");
        Assert.Matches(@"^time :  \d:\d\d$", Panel(1));
        Assert.Equal("points :  " + score, Panel(2));
        Assert.Equal("Power Ups Collected :  0", Panel(3));
        Assert.Equal(score, Pref("record"));
        Assert.Equal("TO BEAT " + score, Tmp("record"));

        // A round past a minute: every bottle cut for 62 s, then the lives run out.
        Round("classic");
        int steps = 0;
        // Each step is 0.1 s, so 620 steps keep bottles cut for 62 s; the 63 s budget lets that
        // finish before the assert fires, and the panel's time then reads 1:xx.
        WaitUntil(() => ++steps > 620, 63, cutBottles: true);
        WaitUntil(() => Find("menuPanel") != null);
        Assert.Matches(@"^time :  1:[0-5]\d$", Panel(1));
    }

    [Fact]
    public void Rewards()
    {
        // With 2995 xp, the page opens at level 3 and 0/1000xp. After two seconds the label must
        // agree with the stored xp; for example, 3020 xp gives level 3, "20/1000xp" and a fill of
        // 0.02.
        EndClassic("money=40", "xp=2995");
        Run("click gameManager nextPage");
        int gained = Pref("money") - 40;
        Assert.True(gained > 0);
        Assert.Equal("Vodka Points (40) +" + gained, Label("vodkaPoints").text);
        Assert.Equal(("3", "0/1000xp"), (Label("levelNumber").text, Label("xp").text));
        Run("wait 2");
        int xp = Pref("xp");
        Assert.Equal(0, xp % 5);
        Assert.Equal((xp / 1000).ToString(), Label("levelNumber").text);
        Assert.Equal(xp % 1000 + "/1000xp", Label("xp").text);
        Assert.Equal(xp % 1000 / 1000f, Picture("levelFill").fillAmount, 3);
    }

    [Fact]
    public void DoublePoints()
    {
        EndClassic("money=40");
        Run("click gameManager nextPage");
        int gained = Pref("money") - 40;
        // The ad stub reports Finished at once, so the reward is paid again; for example, a gain
        // of 7 leaves 40 + 14 = 54.
        Run("click gameManager DoublePoints");
        Assert.Contains("ad shown: rewardedVideo", output.ToString());
        Assert.Equal(40 + 2 * gained, Pref("money"));
        Assert.Equal("You get " + gained + " extra Vodka Points!", Label("message").text);
        Run("click gameManager Continue");
        Assert.Null(Find("popUp"));
        Assert.NotNull(Find("menuPanel"));
    }

    [Fact]
    public void Restart()
    {
        EndClassic();
        Run("click gameManager Restart");
        Assert.Equal("0", Tmp("counter"));
        Assert.Equal(3, gameManager.lives);
        // Life images go back to grey 195/255, compared as a Color.
        Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(new Color32(195, 195, 195, 255), Life(i)));
        Run("wait 1");
        Assert.Null(Find("menuPanel"));
        WaitUntil(() => Near("bottle"));
    }

    [Fact]
    public void BackToMenu()
    {
        EndClassic();
        Run("click gameManager BackToMenu", "wait 0.1");
        // Going back to the menu shows the "video" placement, unlike the rewarded one used for
        // double points.
        Assert.Contains("ad shown: video", output.ToString());
        Assert.Equal("menu", Engine.Scene);
        Assert.Equal(0, gameManager.cuttedVodkas);
    }

    [Fact]
    public void ArcadeClock()
    {
        Round("arcade");
        // The 95 s budget covers the 01:30 arcade clock. At the end state every bottle is removed
        // and a barrel spawns.
        WaitUntil(() => gameManager.isEndState, 95);
        Run("wait 0.1");
        Assert.Empty(GameObject.FindGameObjectsWithTag("bottle"));
        Assert.NotNull(Find("barrel(Clone)"));
        WaitUntil(() => Find("menuPanel") != null, 5);
        Assert.Equal(("Time's up!", "Rockets cutted :  0"), (Panel(0), Panel(1)));
    }

    [Fact]
    public void CutARocketInArcade()
    {
        Round("arcade");
        WaitUntil(() => gameManager.cuttedVodkas >= 10 && Near("missile"), 90, cutBottles: true);
        int score = gameManager.cuttedVodkas;
        Run("cut missile");
        // In Arcade a rocket costs 10 points instead of ending the round; 14 points become 4.
        Assert.Equal(score - 10, gameManager.cuttedVodkas);
        Assert.Equal((score - 10).ToString(), Tmp("counter"));
        Assert.Equal(1, gameManager.cuttedRockets);
        Assert.False(gameManager.isLose);
    }

    [Fact]
    public void RocketPenaltyNeverGoesBelowZero()
    {
        Round("arcade");
        WaitUntil(() => Near("missile"));
        Run("cut missile");
        // Cutting a rocket with no points leaves 0, not -10.
        Assert.Equal(0, gameManager.cuttedVodkas);
    }

    [Fact]
    public void Barrel()
    {
        Round("arcade");
        WaitUntil(() => Near("barrel"), 95);
        // Each cut of the same barrel adds a point, shown as "+3" after three cuts. The barrel is
        // still there 2.8 s later and gone by 3.0 s.
        Run("cut barrel", "cut barrel", "cut barrel");
        Assert.Equal(3, gameManager.cuttedVodkas);
        Assert.Equal("+3", Find("extraCounter").GetComponent<TextMeshPro>().text);
        Run("wait 2.8");
        Assert.NotNull(Find("barrel(Clone)"));
        Run("wait 0.2");
        Assert.Null(Find("barrel(Clone)"));
    }

    [Fact]
    public void ClockPowerUp()
    {
        Round("arcade");
        WaitUntil(() => Near("clock"));
        Run("cut clock");
        // The clock slows time to 0.4 and sets a yellow vignette at 0.6. Both return to 1 and to
        // black at 0.4 within 13 s.
        Assert.Equal(0.4f, Time.timeScale);
        Assert.Equal((0.6f, Color.yellow), Vignette);
        Assert.Equal("clockIcon", Icon.name);
        Assert.Equal(100, gameManager.entireTime);
        WaitUntil(() => Time.timeScale == 1, 13);
        Assert.Equal((0.4f, Color.black), Vignette);
        Assert.Null(Icon);
    }

    [Fact]
    public void UshankaPowerUp()
    {
        Round("arcade");
        WaitUntil(() => Near("ushanka"));
        Run("cut ushanka");
        Assert.Equal((2, 1.1f), (gameManager.multiplier, Time.timeScale));
        Assert.Equal((0.8f, Color.cyan), Vignette);
        Assert.Equal("ushankaIcon", Icon.name);
        WaitUntil(() => Near("bottle"));
        Run("cut bottle");
        // The doubled multiplier turns a 1- or 5-point cut into 2 or 10.
        Assert.Contains(gameManager.cuttedVodkas, new[] { 2, 10 });
        WaitUntil(() => gameManager.multiplier == 1, 10);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal((0.4f, Color.black), Vignette);
        Assert.Null(Icon);
    }

    [Fact]
    public void DefensePowerUp()
    {
        Round("arcade");
        WaitUntil(() => Near("defenseSystem") && Near("missile"), 120);
        Run("cut defenseSystem");
        // Picking up the defense clears every missile on screen at once.
        Assert.Empty(GameObject.FindGameObjectsWithTag("missile"));
        Assert.Equal((0.6f, Color.red), Vignette);
        Assert.Equal("defenseIcon", Icon.name);
        // Rockets queued before the pickup explode in their first frame, below the screen.
        WaitUntil(() =>
        {
            Assert.All(GameObject.FindGameObjectsWithTag("missile"), m => Assert.True(m.transform.position.y < -7.5f));
            return !gameManager.isDefense;
        }, 15.2f);
        Assert.Null(Icon);
    }

    [Fact]
    public void WaveDelayShrinksToAFloor()
    {
        Round("arcade");
        WaitUntil(() => VodkaGenerator.currentWave == 4);
        // The wave delay is 2.5 s by wave 4 and 1.5 s by wave 12.
        Assert.Equal(2.5f, VodkaGenerator.waveDelay);
        WaitUntil(() => VodkaGenerator.currentWave == 12, 40);
        Assert.Equal(1.5f, VodkaGenerator.waveDelay);
    }
}
