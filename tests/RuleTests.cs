/*
 * Pins single rules behind the gameplay: challenge payouts, when the game-over ad and social panel
 * appear, checks on menu choices, how the field rebuild reacts to box flags and the score, and
 * what a timeScale of 0 stops.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the gameplay rests on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Task 7 is won by 70.1 seconds and coins go from 5 to 85, a reward of 80.
    /// </summary>
    [Fact]
    public void ChallengeTasksSixToNinePayOutsideTheWinBlock()
    {
        Game game = GameplayTests.Challenge(7);
        game.Run(70.1f);
        Assert.True(GameManager.Instance.win_challenge);
        Assert.Equal(85, PlayerPrefs.GetInt("coins"));
    }

    /// <summary>
    /// Losing at 5 seconds, before task 1's goal at about 10, keeps coins at 5 and shows the
    /// game-over popup.
    /// </summary>
    [Fact]
    public void AChallengeLostBeforeItsGoalPaysNothing()
    {
        Game game = GameplayTests.Challenge(1);
        game.Run(5);
        game.scene.destroyship();
        game.Run(10);
        Assert.False(GameManager.Instance.win_challenge);
        Assert.Equal(5, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, Game.Find("popup1").transform.localScale.x);
    }

    /// <summary>
    /// A game over after the win is still counted but leaves the overlay hidden, the buttons off
    /// and the speed at 5.
    /// </summary>
    [Fact]
    public void AWonChallengeSkipsTheGameOverScreen()
    {
        Game game = GameplayTests.Challenge(1);
        game.Run(10.1f);
        game.scene.destroyship();
        game.Run(1.1f);
        Assert.Equal(1, Scene1.gameOverCounter);
        Assert.Equal(0, Game.Find("black1").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0, Game.Find("popup1").transform.localScale.x);
        Assert.False(Game.Find("finalbtn1").GetComponent<tk2dButton>().enabled);
        Assert.Equal(5, CollisionScript.gamespeed);
    }

    /// <summary>
    /// destroyship adds one to the counter: 2 becomes 3 and brings one ad call, while 3 becomes 4
    /// and brings none.
    /// </summary>
    [Theory]
    [InlineData(2, 1)]
    [InlineData(3, 0)]
    public void TheAdComesOnOddGameOversFromThree(int before, int ads)
    {
        Game game = new Game(true);
        Scene1.gameOverCounter = before;
        game.scene.destroyship();
        Assert.Equal(ads, AdsManager.Instance.gameCompleteCalls);
    }

    /// <summary>
    /// Counter 1 becomes 2, and the panel and crossFB follow whether clickFB is 0.
    /// </summary>
    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void TheSocialPanelComesOnlyWhileItsPageIsNotVisited(int clickFB, bool shown)
    {
        Game game = new Game(true, () => PlayerPrefs.SetInt("clickFB", clickFB));
        Scene1.gameOverCounter = 1;
        game.scene.destroyship();
        Assert.Equal(shown, GameManager.Instance.crossFB);
        Assert.Equal(shown, game.scene.FbPanel.activeSelf);
    }

    /// <summary>
    /// Country 3 without its isTeam3 flag leaves the team sprite empty.
    /// </summary>
    [Fact]
    public void ATeamSpriteNeedsItsTeamFlag()
    {
        Game game = new Game(false, () => MenuScript.countryselect = 3);
        Assert.Null(game.scene.team.sprite);
    }

    /// <summary>
    /// 19 is out of range, so only the first character stays active, as the scene was built.
    /// </summary>
    [Fact]
    public void ACharacterOutsideOneToEighteenLeavesTheSceneAsItWas()
    {
        Game game = new Game(false, () => MenuScript.charselection = 19);
        for (int i = 0; i < 18; i++)
        {
            Assert.Equal(i == 0, game.scene.Array_characters[i].activeSelf);
        }
    }

    /// <summary>
    /// box20 and box21 match slots 2 and 3, 18 lower. The next rebuild leaves those slots empty,
    /// keeps their neighbours and clears both flags.
    /// </summary>
    [Fact]
    public void ABoxFlagStopsTheCopyOfItsSlot()
    {
        Game game = new Game(true);
        game.Run(25);
        GameManager.Instance.box20 = true;
        GameManager.Instance.box21 = true;
        game.Run(1);
        Assert.Null(Game.Find("CreateBox2"));
        Assert.Null(Game.Find("CreateBox3"));
        Assert.NotNull(Game.Find("CreateBox1"));
        Assert.NotNull(Game.Find("CreateBox4"));
        Assert.False(GameManager.Instance.box20 || GameManager.Instance.box21);
    }

    /// <summary>
    /// After the rebuild the middle slots take their range from score_counter: 50 and 300 both give
    /// 30 to 49.
    /// </summary>
    [Theory]
    [InlineData(50, 30, 49)]
    [InlineData(300, 30, 49)]
    [InlineData(1000, 50, 69)]
    [InlineData(3000, 80, 99)]
    public void MiddleSlotValuesFollowTheScore(int score, int low, int high)
    {
        Game game = new Game(true);
        Scene1.score_counter = score;
        game.Run(26);
        for (int i = 9; i <= 17; i++)
        {
            Assert.InRange(Game.Value("CreateBox" + i), low, high);
        }
    }

    [Fact]
    public void AScoreFrom201To400BringsRain()
    {
        Game game = new Game(true, () => PlayerPrefs.SetString("BackMusic", "on"));
        Scene1.score_counter = 300;
        game.Run(26);
        Assert.Contains("ParticleSystem rain Play", game.output.ToString());
        // Two parts from the split mean the light sound played exactly once.
        Assert.Equal(2, game.output.ToString().Split("AudioSource lightsound Play").Length);
        Assert.DoesNotContain("rain Stop", game.output.ToString());
    }

    /// <summary>
    /// Pausing at 0.5 seconds, 20 seconds of frames move nothing and don't win. 9.6 seconds after
    /// continuing, 0.5 + 9.6 = 10.1 of unpaused time, the challenge is won.
    /// </summary>
    [Fact]
    public void TimeScaleZeroFreezesTheFieldTheTimerAndTheTweens()
    {
        Game game = GameplayTests.Challenge(1);
        game.Run(0.5f);
        game.Send("Pausebtn");
        game.scene.scorescale();
        float y = Game.Find("bg1").transform.localPosition.y, x = Game.Find("CreateBox9").transform.localPosition.x;
        game.Run(20);
        Assert.Equal(y, Game.Find("bg1").transform.localPosition.y);
        Assert.Equal(x, Game.Find("CreateBox9").transform.localPosition.x);
        Assert.Equal(1, Game.Find("Score").transform.localScale.x);
        Assert.False(GameManager.Instance.win_challenge);
        game.Send("continuegame");
        game.Run(9.6f);
        Assert.True(GameManager.Instance.win_challenge);
    }

    /// <summary>
    /// Replay from a challenge keeps challenges_start, clears general_play and leaves coin1 at
    /// scale 0.
    /// </summary>
    [Fact]
    public void ReplayKeepsAChallenge()
    {
        Game game = GameplayTests.Challenge(1);
        GameManager.Instance.general_play = true;
        game.Send("finalbtns", 1);
        game.Run(2 / 60f);
        Assert.True(GameManager.Instance.challenges_start);
        Assert.False(GameManager.Instance.general_play);
        Assert.Equal(0, Game.Find("coin1").transform.localScale.x);
    }
}
