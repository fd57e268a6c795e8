/*
 * Drives the game as a player would, one behaviour per test. Each test builds a Game in menu or
 * play mode, with choices set in the constructor callback. It then sends button messages, calls
 * scene methods or sets shared flags, and runs frames. It checks named objects, GameManager and
 * MenuScript fields, PlayerPrefs and the captured console lines. Challenge, Slide and Hidden are
 * shared helpers, and the rule tests also use Challenge.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing the gameplay does, reached as the start reaches it.
/// </summary>
public class GameplayTests
{
    /// <summary>
    /// The callback runs before the first frame, so these values are what start-up reads.
    /// </summary>
    [Fact]
    public void StartsInMenuModeWithTheChoicesApplied()
    {
        Game game = new Game(false, () =>
        {
            PlayerPrefs.SetInt("backGround", 2);
            PlayerPrefs.SetInt("isTeam3", 1);
            PlayerPrefs.SetInt("coins", 40);
            MenuScript.countryselect = 3;
            MenuScript.charselection = 5;
            // These are set true here so the last asserts show that start-up clears all three.
            GameManager.Instance.box18 = GameManager.Instance.rightcheck = GameManager.Instance.check18col = true;
        });
        Scene1 scene = game.scene;
        Assert.True(scene.Menu.activeSelf);
        Assert.False(scene.Gameplay.activeSelf);
        foreach (SpriteRenderer bg in new SpriteRenderer[] { scene.bg, scene.bg1, scene.bg2, scene.bg3, scene.bg4 })
        {
            // A saved background of 2 selects bgs[2] on all five renderers, so the saved number is
            // the index itself.
            Assert.Same(scene.bgs[2], bg.sprite);
        }
        // Country 3 with its isTeam3 flag picks teams[2], one below the selection.
        Assert.Same(scene.teams[2], scene.team.sprite);
        for (int i = 0; i < 18; i++)
        {
            // Character 5 leaves only element 4 active, one below the selection.
            Assert.Equal(i == 4, scene.Array_characters[i].activeSelf);
        }
        Assert.Equal("40", Game.Find("coinstext").GetComponent<Text>().text);
        Assert.False(GameManager.Instance.box18 || GameManager.Instance.rightcheck || GameManager.Instance.check18col);
        Assert.Equal(10000, scene.rewardpopupshow.transform.localPosition.x);
    }

    /// <summary>
    /// Reply takes two frames to switch to play. Slots 0 to 17 hold 2, and each of slots 18 to 26
    /// holds a number in its own range; for slot 20 that is low[2] = 5 to high[2] = 9.
    /// </summary>
    [Fact]
    public void ReplyStartsPlayModeWithAFullField()
    {
        Game game = new Game(false);
        game.Send("reply");
        game.Run(2 / 60f);
        Assert.False(game.scene.Menu.activeSelf);
        Assert.True(game.scene.Gameplay.activeSelf);
        int[] low = { 3, 3, 5, 4, 6, 8, 3, 7, 4 }, high = { 7, 9, 9, 9, 8, 8, 9, 9, 8 };
        for (int i = 0; i <= 26; i++)
        {
            Assert.Same(Game.Find("bg1").transform, Game.Find("CreateBox" + i).transform.parent);
            Assert.InRange(Game.Value("CreateBox" + i), i <= 17 ? 2 : low[i - 18], i <= 17 ? 2 : high[i - 18]);
        }
        // The game-over overlay starts hidden: black at alpha 0, popup at scale 0 and all three
        // final buttons disabled.
        Assert.Equal(0, Game.Find("black1").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0, Game.Find("popup1").transform.localScale.x);
        for (int i = 1; i <= 3; i++)
        {
            Assert.False(Game.Find("finalbtn" + i).GetComponent<tk2dButton>().enabled);
        }
        game.Run(1);
        // After one second bg1 sits near y -1, so the field scrolls about one unit a second.
        Assert.InRange(Game.Find("bg1").transform.localPosition.y, -1.05f, -0.95f);
    }

    /// <summary>
    /// The field is three rows of nine slots. After about 26 seconds it rebuilds, and the old top
    /// row's values and hidden slots reappear in the bottom row.
    /// </summary>
    [Fact]
    public void TheFieldRebuildsItselfAfterEachScroll()
    {
        Game game = new Game(true);
        game.Run(0.2f);
        for (int i = 9; i <= 17; i++)
        {
            Assert.NotEqual(0, Game.Find("CreateBox" + i).transform.localScale.x);
        }
        game.Run(0.3f);
        // By half a second slot 12 is moved out to x 1000. At least one of 10 and 11 and one of 16
        // and 17 is hidden, and exactly one of 22 and 23 and one of 24 to 26.
        Assert.InRange(Game.Find("CreateBox12").transform.localPosition.x, 1000, 1001);
        Assert.True(Hidden(10) || Hidden(11));
        Assert.True(Hidden(16) || Hidden(17));
        Assert.True(Hidden(22) ^ Hidden(23));
        Assert.Equal(1, (Hidden(24) ? 1 : 0) + (Hidden(25) ? 1 : 0) + (Hidden(26) ? 1 : 0));
        // Top slot n maps to bottom slot n - 18: a hidden 22 means slot 4, a hidden 25 means slot
        // 7.
        int hiddenMiddle = Hidden(22) ? 4 : 5, hiddenTop = Hidden(24) ? 6 : Hidden(25) ? 7 : 8;
        int[] old = new int[27];
        for (int i = 18; i <= 26; i++)
        {
            old[i] = Game.Value("CreateBox" + i);
        }
        GameObject oldBox = Game.Find("CreateBox18");

        game.Run(25.5f);
        Assert.True(oldBox == null);
        for (int i = 0; i <= 8; i++)
        {
            Assert.Equal(old[i + 18], Game.Value("CreateBox" + i));
        }
        for (int i = 9; i <= 26; i++)
        {
            // The new middle row holds 5 to 9 and the new top row 10 to 19.
            Assert.InRange(Game.Value("CreateBox" + i), i <= 17 ? 5 : 10, i <= 17 ? 9 : 19);
        }
        Assert.True(Hidden(hiddenMiddle) && Hidden(hiddenTop));
        Assert.True(Hidden(22) ^ Hidden(23));
        Assert.True(Game.Find("CreateBox12").transform.localPosition.x < 1000);
        // Boxes in a row are chained: slot 10 hangs under the first child of slot 9, and slot 1
        // under that of slot 0.
        Assert.Same(Game.Find("CreateBox9").transform.GetChild(0), Game.Find("CreateBox10").transform.parent);
        Assert.Same(Game.Find("CreateBox0").transform.GetChild(0), Game.Find("CreateBox1").transform.parent);
        Assert.Same(Game.Find("bg1").transform, Game.Find("power up Power(Clone)").transform.parent);
        Assert.Null(Game.Find("power up shield(Clone)"));

        // With slot 18 destroyed before the next rebuild, slot 0 ends up empty while slot 18 is
        // filled again.
        UnityEngine.Object.Destroy(Game.Find("CreateBox18"));
        game.Run(25.5f);
        Assert.Null(Game.Find("CreateBox0"));
        Assert.NotNull(Game.Find("CreateBox18"));
    }

    /// <summary>
    /// A slot counts as hidden only when its x scale is exactly 0.
    /// </summary>
    static bool Hidden(int slot)
    {
        return Game.Find("CreateBox" + slot).transform.localScale.x == 0;
    }

    /// <summary>
    /// Slots 9, 12 and 15 move right in one second by about 1, 2 and 3 units. Once the three
    /// right-check flags are set, each moves left by the same amount.
    /// </summary>
    [Fact]
    public void LeadBoxesSlideRightUntilAFlagTurnsThem()
    {
        Game game = new Game(true);
        game.Run(0.5f);
        float[] moved = Slide(game, 1);
        Assert.InRange(moved[0], 0.89f, 1.51f);
        Assert.InRange(moved[1], 1.79f, 2.01f);
        Assert.InRange(moved[2], 2.99f, 3.01f);
        GameManager.Instance.rightcheck = GameManager.Instance.rightcheck1 = GameManager.Instance.rightcheck2 = true;
        moved = Slide(game, 1);
        Assert.InRange(moved[0], -1.51f, -0.89f);
        Assert.InRange(moved[1], -2.01f, -1.79f);
        Assert.InRange(moved[2], -3.01f, -2.99f);
    }

    /// <summary>
    /// Returns each box's end x minus its start x: a start of 2 and an end of 3.5 give 1.5.
    /// </summary>
    static float[] Slide(Game game, float seconds)
    {
        float[] x = new float[3];
        for (int i = 0; i < 3; i++)
        {
            x[i] = -Game.Find("CreateBox" + (9 + 3 * i)).transform.localPosition.x;
        }
        game.Run(seconds);
        for (int i = 0; i < 3; i++)
        {
            x[i] += Game.Find("CreateBox" + (9 + 3 * i)).transform.localPosition.x;
        }
        return x;
    }

    /// <summary>
    /// A CountScore of 50 is consumed in one frame and shows exactly one of six praise texts, and
    /// all are off within 0.8 seconds.
    /// </summary>
    [Fact]
    public void FiftyPointsShowOnePraiseTextForAMoment()
    {
        Game game = new Game(true);
        Scene1 scene = game.scene;
        GameObject[] texts = { scene.amazingText, scene.fieryText, scene.awesomeText, scene.greatText, scene.superText, scene.brilliantText };
        Scene1.CountScore = 50;
        game.Run(1 / 60f);
        Assert.Single(texts, t => t.activeSelf && t.GetComponent<Animation>().enabled);
        Assert.Equal(0, Scene1.CountScore);
        game.Run(0.8f);
        Assert.DoesNotContain(texts, t => t.activeSelf);
    }

    /// <summary>
    /// Task 1 is won between 9.9 and 10.1 seconds. The win shows the reward popup at x 0, turns off
    /// dragging and the tank's collider, puts out the fire, and raises coins from 5 to 25.
    /// </summary>
    [Fact]
    public void AChallengeWonPaysItsReward()
    {
        Game game = Challenge(1);
        Assert.Equal(0, Game.Find("coin1").transform.localScale.x);
        game.Run(9.9f);
        Assert.False(GameManager.Instance.win_challenge);
        game.Run(0.2f);
        Assert.True(GameManager.Instance.win_challenge);
        Assert.Equal(0, game.scene.rewardpopupshow.transform.localPosition.x);
        Assert.False(Game.Find("shipdrag").GetComponent<TicketDragHandler>().enabled);
        Assert.False(Game.Find("shipdrag").GetComponent<BoxCollider>().enabled);
        Assert.False(Game.Find("tank").GetComponent<BoxCollider>().enabled);
        Assert.False(Game.Find("tank").GetComponent<destroyship>().enabled);
        Assert.False(game.scene.fire1.activeSelf);
        Assert.Equal(25, PlayerPrefs.GetInt("coins"));
        Assert.Contains("ParticleSystem Fire Stop", game.output.ToString());
        Assert.Contains("AudioSource challengesound Play", game.output.ToString());
    }

    /// <summary>
    /// Starts play mode in the given challenge with 5 coins, so a payout is the saved coins minus
    /// 5, and with BackMusic on.
    /// </summary>
    public static Game Challenge(int task)
    {
        return new Game(true, () =>
        {
            GameManager.Instance.challenges_start = true;
            MenuScript.challenges_task = task;
            PlayerPrefs.SetInt("coins", 5);
            PlayerPrefs.SetString("BackMusic", "on");
        });
    }

    [Fact]
    public void OkLeavesAWonChallengeForTheMenu()
    {
        Game game = Challenge(1);
        game.Run(10.1f);
        game.Send("okbtn");
        game.Run(2 / 60f);
        Assert.True(game.scene.Menu.activeSelf);
        Assert.False(game.scene.Gameplay.activeSelf);
        Assert.True(GameManager.Instance.challenge_check);
        Assert.False(GameManager.Instance.win_challenge);
    }

    /// <summary>
    /// The health number starts opaque. At 0.25 seconds it is partway up and half faded, and by
    /// 0.55 seconds it is back at the player health's height and fully transparent.
    /// </summary>
    [Fact]
    public void HealthChangeRisesFadesAndReturns()
    {
        Game game = new Game(true);
        game.scene.animationstartnumber();
        tk2dTextMesh text = Game.Find("healthanimation").GetComponent<tk2dTextMesh>();
        Assert.InRange(text.color.a, 0.98f, 1);
        game.Run(0.25f);
        Assert.InRange(text.transform.position.y, 4.85f, 4.95f);
        Assert.InRange(text.color.a, 0.5f, 0.9f);
        game.Run(0.3f);
        Assert.Equal(Game.Find("playerhealth").transform.position.y, text.transform.position.y);
        Assert.True(text.color.a <= 0);
    }

    /// <summary>
    /// The score grows to about 1.1 at 0.2 seconds and is back to scale 1 by 0.5 seconds.
    /// </summary>
    [Fact]
    public void ScorePulsesAndSettles()
    {
        Game game = new Game(true);
        game.scene.scorescale();
        game.Run(0.2f);
        Assert.InRange(Game.Find("Score").transform.localScale.x, 1.09f, 1.1f);
        game.Run(0.3f);
        Assert.Equal(1, Game.Find("Score").transform.localScale.y);
    }

    /// <summary>
    /// Ending the run counts one game over, sets the speed to 0 and shows the overlay at once.
    /// About a second later the buttons are enabled, stacked 1.05 apart from y 0. A first game over
    /// makes no game-complete ad call.
    /// </summary>
    [Fact]
    public void DestroyshipEndsTheRun()
    {
        Game game = new Game(true, () => PlayerPrefs.SetString("BackMusic", "on"));
        game.scene.destroyship();
        Assert.Equal(1, Scene1.gameOverCounter);
        Assert.Equal(0, CollisionScript.gamespeed);
        Assert.Equal(1, Game.Find("black1").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(1, Game.Find("popup1").transform.localScale.x);
        game.Run(1.1f);
        for (int i = 1; i <= 3; i++)
        {
            Assert.True(Game.Find("finalbtn" + i).GetComponent<tk2dButton>().enabled);
            Assert.Equal(-1.05f * (i - 1), Game.Find("finalbtn" + i).transform.localPosition.y, 4);
        }
        Assert.NotNull(Game.Find("finalbtn1").GetComponent<LeftArrowEffect>());
        Assert.NotNull(Game.Find("finalbtn2").GetComponent<rightarrow>());
        Assert.NotNull(Game.Find("finalbtn3").GetComponent<LeftArrowEffect>());
        game.Run(1);
        Assert.Equal(-13, Game.Find("tank").transform.localPosition.y);
        Assert.Contains("ParticleSystem Fire Stop", game.output.ToString());
        Assert.Contains("ParticleSystem Sprays_01 Stop", game.output.ToString());
        Assert.Contains("AudioSource taskSound", game.output.ToString());
        Assert.Equal(0, AdsManager.Instance.gameCompleteCalls);
    }

    /// <summary>
    /// The button number picks the action: 2 goes to the menu, 1 starts a full field again and 3
    /// opens the store page.
    /// </summary>
    [Fact]
    public void GameOverButtonsReplayGoToMenuAndOpenTheStore()
    {
        Game game = new Game(true);
        game.Send("finalbtns", 2);
        game.Run(2 / 60f);
        Assert.True(game.scene.Menu.activeSelf);
        game.Send("finalbtns", 1);
        game.Run(2 / 60f);
        Assert.True(game.scene.Gameplay.activeSelf);
        Assert.True(Game.Find("CreateBox26"));
        game.Send("finalbtns", 3);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.Company.ProductName", game.output.ToString());
    }

    /// <summary>
    /// Pausing zeroes timeScale, moves pauseblack2 to x 0, blocks dragging, makes one ad call and
    /// pauses the fire, and bg1 then holds still. Continue undoes each step.
    /// </summary>
    [Fact]
    public void PauseFreezesAndContinueResumes()
    {
        Game game = new Game(true);
        game.Send("Pausebtn");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Game.Find("pauseblack2").transform.localPosition.x);
        Assert.True(GameManager.Instance.checkDrag);
        Assert.Equal(1, AdsManager.Instance.gamePauseCalls);
        Assert.Contains("ParticleSystem Fire Pause", game.output.ToString());
        float y = Game.Find("bg1").transform.localPosition.y;
        game.Run(1);
        Assert.Equal(y, Game.Find("bg1").transform.localPosition.y);
        game.Send("continuegame");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, Game.Find("pauseblack2").transform.localPosition.x);
        Assert.False(GameManager.Instance.checkDrag);
        Assert.Contains("ParticleSystem Fire Play", game.output.ToString());
        game.Run(1);
        Assert.True(Game.Find("bg1").transform.localPosition.y < y - 0.9f);
    }

    /// <summary>
    /// Reply and home each leave the pause with timeScale back at 1.
    /// </summary>
    [Fact]
    public void ReplyAndHomeLeaveThePause()
    {
        Game game = new Game(true);
        game.Send("Pausebtn");
        game.Send("reply");
        game.Run(2 / 60f);
        Assert.True(game.scene.Gameplay.activeSelf);
        Assert.Equal(1, Time.timeScale);
        game.Send("Pausebtn");
        game.Send("home");
        game.Run(2 / 60f);
        Assert.True(game.scene.Menu.activeSelf);
        Assert.False(game.scene.Gameplay.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SocialPanelOpensThePageAndCloses()
    {
        Game game = new Game(true);
        game.Send("GoToFb");
        Assert.Contains("OpenURL https://www.facebook.com/samplestudio.page/", game.output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("clickFB"));
        game.scene.FbPanel.SetActive(true);
        game.Send("crossBtn");
        Assert.False(game.scene.FbPanel.activeSelf);
    }

    /// <summary>
    /// Clearing the writer's buffer leaves only the second send's output to check.
    /// </summary>
    [Fact]
    public void SubscribeChecksOnlyWithoutAPauseHandler()
    {
        Game game = new Game(false);
        game.Send("subscribe");
        Assert.Contains("checkbtn", game.output.ToString());
        DelegatesHandler.MyPauseDelegate = () => { };
        game.output.GetStringBuilder().Clear();
        game.Send("subscribe");
        Assert.DoesNotContain("checkbtn", game.output.ToString());
    }

    /// <summary>
    /// The constructor clears MyButtonDelegate, so these sends set it; calling it writes only
    /// checkbtn, and a third send clears it.
    /// </summary>
    [Fact]
    public void PauseButtonTogglesCheckbtnOnTheButtonDelegate()
    {
        Game game = new Game(false);
        game.Send("checkbtn2");
        Assert.Contains("pausegame", game.output.ToString());
        game.Send("checkbtn2");
        Assert.Contains("resumegame", game.output.ToString());
        game.output.GetStringBuilder().Clear();
        DelegatesHandler.MyButtonDelegate();
        Assert.Equal("checkbtn", game.output.ToString().Trim());
        game.Send("checkbtn2");
        Assert.Null(DelegatesHandler.MyButtonDelegate);
    }
}
