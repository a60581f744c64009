/*
 * Drives the game through the Play helper to check its side features: continuing a lost run, the
 * level milestone, invincibility and shield lives, the shield and no-ads store, sharing, rating
 * and the leaderboard, credits, the sound controller, and the kept object. Runs are moved on with
 * Dodge and Until. The tests expect store purchases to fail until InAppPurchasing.MarkPaid marks
 * the product paid, and most assertions read the printed lines that Run returns.
 */
using System.Linq;
using EasyMobile;
using UnityEngine;
using Xunit;

public class GameJobsTests
{
    const string returning = "firstTimeOpenedTheGame";

    /// <summary>
    /// Counts spikes, to see how many a continue clears.
    /// </summary>
    static int Spikes() => GameObject.FindGameObjectsWithTag("spike").Length;

    [Fact]
    public void A_run_lost_after_ten_rows_continues_by_video_or_Z_with_a_countdown()
    {
        gameManager gm = Play.Launch((returning, 1));
        Play.Run("tap startBG");
        // Dodging for 7.5 s passes rows at 0, 0.7 … 7.0 s, eleven in all, so the loss that follows
        // comes after the tenth row and a continue is offered.
        Play.Dodge(7.5f);
        Play.Until(Play.Lost);
        Assert.True(gm.showVideoBtn.activeSelf);
        int spikes = Spikes();
        // The video continue removes two spikes and brings both balls back, then otchet counts 3,
        // 2, 1 and Go! a second apart.
        Assert.Contains("ad: rewarded video completed", Play.Run("tap continueBg"));
        Assert.False(gm.lostWindow.activeSelf);
        Assert.True(gm.topBall && gm.bottomBall);
        Assert.Equal(spikes - 2, Spikes());
        Assert.Equal("3", Play.Text("otchet"));
        Play.Run("wait 1");
        Assert.Equal("2", Play.Text("otchet"));
        Play.Run("wait 1");
        Assert.Equal("1", Play.Text("otchet"));
        Play.Run("wait 1");
        Assert.Equal("Go!", Play.Text("otchet"));
        // The current spikes are kept so the test can show that new ones spawn once the countdown
        // text is hidden.
        GameObject[] before = GameObject.FindGameObjectsWithTag("spike");
        Play.Dodge(2);
        Assert.False(gm.otchet.activeSelf);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("spike").Except(before));
        Play.Until(Play.Lost);
        // A second loss can be continued with Z, which prints no ad line and restarts the
        // countdown at 3.
        Assert.DoesNotContain("ad:", Play.Run("key Z"));
        Assert.False(gm.lostWindow.activeSelf);
        Assert.Equal("3", Play.Text("otchet"));
    }

    [Fact]
    public void A_first_launch_run_lost_before_its_tenth_row_offers_no_continue()
    {
        gameManager gm = Play.Launch();
        // After the tutorial, Start begins a run with no dodging, so the run is lost before its
        // tenth row.
        Play.Run("tap startBG", "wait 1.2", "touch top", "wait 1.2", "touch bottom", "wait 1.2", "touch both 1", "wait 4", "tap startBG");
        Play.Until(Play.Lost);
        Assert.True(Play.Lost());
        Assert.False(gm.showVideoBtn.activeSelf);
    }

    [Fact]
    public void The_milestone_passes_the_level_saves_it_unlocks_the_achievement_and_the_next_level_is_longer()
    {
        // With level count 9 this run is level 10, with a black background; dodging for up to 40 s
        // should reach its milestone.
        gameManager gm = Play.Launch((returning, 1), ("levelCount", 9), ("shieldLives", 2));
        Play.Run("tap startBG");
        Assert.Equal((Color)new Color32(0, 0, 0, 255), gm.bg1.GetComponent<MeshRenderer>().material.color);
        Play.Until(() => gm.winText.activeSelf, 40, dodge: true);
        Assert.Equal("You've passed\n level 10", Play.Text("winText"));
        Assert.True(gm.nextLevelBtn.activeSelf);
        // Passing saves level count 10 and fills newbie to 100; the next level prints
        // levelsToPass=39 and returns to the purple background.
        Assert.Equal(10, PlayerPrefs.GetInt("levelCount"));
        Assert.Equal(100, Social.achievements["newbie"]);
        Assert.Contains("levelsToPass=39", Play.Run("tap nextLevelBtn"));
        Assert.False(gm.winText.activeSelf);
        Assert.True(gm.topBall && gm.bottomBall);
        Assert.Equal((Color)new Color32(89, 74, 180, 255), gm.bg1.GetComponent<MeshRenderer>().material.color);
        Assert.Equal(1, PlayerPrefs.GetInt("shieldLives"));
        Play.Until(Play.Lost);
        Assert.Contains("newbie: 100%", Play.Run("tap achiBG"));
    }

    [Fact]
    public void The_fifth_point_makes_the_balls_invincible_until_a_hit_without_a_shield()
    {
        gameManager gm = Play.Launch((returning, 1));
        Play.Run("tap startBG");
        // Reaching 5 points, with at most 20 s of dodging, turns on invincibility and grows the
        // balls to scale 1.2.
        Play.Until(() => int.Parse(Play.Text("sceneScoreValue")) >= 5, 20, dodge: true);
        Assert.True(gm.invinsible);
        Assert.Equal(1.2f, gm.topBall.transform.localScale.x);
        GameObject top = gm.topBall, bottom = gm.bottomBall;
        // The balls are compared by reference, because a hit while invincible should replace them
        // with new objects instead of losing the run.
        Play.Until(() => gm.topBall != top || gm.bottomBall != bottom || Play.Lost());
        Assert.False(Play.Lost());
        // 0.3 s later the new balls are back to scale 0.5 without invincibility, so the next hit
        // loses.
        Play.Run("wait 0.3");
        Assert.True(gm.topBall && gm.bottomBall);
        Assert.False(gm.invinsible);
        Assert.Equal(0.5f, gm.bottomBall.transform.localScale.x);
        Play.Until(Play.Lost);
        Assert.True(Play.Lost());
    }

    [Fact]
    public void With_a_shield_each_fifth_point_earns_one_and_each_hit_spends_one()
    {
        gameManager gm = Play.Launch((returning, 1), ("shieldLives", 1));
        Play.Run("tap startBG");
        // With one shield life the counter shows 1 at 5 points; the next hit spends it, leaving 0
        // on screen and in shieldCount.
        Play.Until(() => int.Parse(Play.Text("sceneScoreValue")) >= 5, 20, dodge: true);
        Assert.Equal("1", Play.Text("shieldNumText"));
        Assert.True(gm.invinsible);
        GameObject top = gm.topBall, bottom = gm.bottomBall;
        Play.Until(() => gm.topBall != top || gm.bottomBall != bottom || Play.Lost());
        Play.Run("wait 0.3");
        Assert.False(Play.Lost());
        Assert.Equal("0", Play.Text("shieldNumText"));
        Assert.Equal(0, PlayerPrefs.GetInt("shieldCount"));
        Assert.False(gm.invinsible);
    }

    [Fact]
    public void The_shield_store_gives_a_life_for_a_video_and_purchases_only_when_paid()
    {
        gameManager gm = Play.Launch((returning, 1));
        Play.Run("tap shieldBG");
        Assert.True(gm.storeWindow.activeSelf);
        // The video button gives one life; the two paid buttons print failures while unpaid, so
        // the count stays 1.
        Assert.Contains("ad: rewarded video completed", Play.Run("tap btn1Store"));
        Assert.Equal(1, PlayerPrefs.GetInt("shieldLives"));
        Assert.Contains("purchase failed: full_shield_lives", Play.Run("tap btn2Store"));
        Assert.Contains("purchase failed: shield_forever", Play.Run("tap btn3Store"));
        Assert.Equal(1, PlayerPrefs.GetInt("shieldLives"));
        Play.Run("tap xStoreBG");
        Assert.False(gm.storeWindow.activeSelf);
        Assert.True(gm.lostWindow.activeSelf);
        Assert.Equal("shield lives: 1", Play.Text("shieldLives"));
        Assert.NotNull(GameObject.Find("shieldCounter"));

        InAppPurchasing.MarkPaid("full_shield_lives");
        InAppPurchasing.MarkPaid("shield_forever");
        // Once both products are paid, the second button sets 5 lives and the third makes the menu
        // show the shield as forever.
        Play.Run("tap shieldBG", "tap btn2Store");
        Assert.Equal(5, PlayerPrefs.GetInt("shieldLives"));
        Play.Run("tap btn3Store", "tap xStoreBG");
        Assert.Equal("shield: forever", Play.Text("shieldLives"));
    }

    [Fact]
    public void No_ads_fails_unpaid_and_when_paid_hides_the_banner_for_this_and_later_launches()
    {
        gameManager gm = Play.Launch((returning, 1));
        // Unpaid, no-ads prints a failure and restore gives back nothing; once paid, the banner
        // and both no-ads objects are hidden.
        Assert.Contains("purchase failed: muffins_10", Play.Run("tap noAdsBG"));
        Assert.True(gm.noads.activeSelf);
        Assert.Contains("restore gives back 0", Play.Run("tap restoreBG"));
        InAppPurchasing.MarkPaid("muffins_10");
        Assert.Contains("ad: banner hidden", Play.Run("tap noAdsBG"));
        Assert.False(gm.noads.activeSelf || gm.noadsBG.activeSelf);
        Assert.Equal(2, gm.Cam.fieldOfView);
        // A launch with boughtFullScreenMode saved as 1 prints no banner line.
        Play.Launch((returning, 1), ("boughtFullScreenMode", 1));
        Assert.DoesNotContain("ad: banner", Play.Output);
    }

    [Fact]
    public void The_leaderboard_shows_the_reported_best_and_share_and_rate_use_it()
    {
        Play.Launch((returning, 1), ("bestScore", 42));
        // The saved best of 42 appears in the share text and, once reported to the board, on the
        // best_score leaderboard.
        Assert.Contains("share: My best score is 42", Play.Run("tap shareBG"));
        Assert.Contains("open URL: market://", Play.Run("tap rateBG"));
        GameObject.Find("gameCenterObj").SendMessage("reportScoreToBoard");
        Assert.Contains("best_score: 42", Play.Run("tap rankBG"));
    }

    [Fact]
    public void Past_level_11_a_loss_asks_for_a_rating_once()
    {
        Play.Launch((returning, 1), ("levelCount", 12));
        Play.Run("tap startBG");
        // Past level 11 the first loss of a launch shows the alert; answer 1 opens the store page,
        // and a second loss in that launch shows no alert.
        Assert.Contains("alert: Thanks for playing.", Play.Until(Play.Lost));
        Assert.Contains("open URL: market://", Play.Run("alert 1"));
        Play.Run("tap startBG");
        Assert.DoesNotContain("alert:", Play.Until(Play.Lost));

        Play.Launch((returning, 1), ("levelCount", 12));
        Play.Run("tap startBG");
        Play.Until(Play.Lost);
        // In a fresh launch, answer 0 prints the refusal and opens no address.
        string said = Play.Run("alert 0");
        Assert.Contains("no i will NOT rate", said);
        Assert.DoesNotContain("open URL", said);
    }

    [Fact]
    public void Credits_open_over_the_menu_and_close_and_a_tap_off_a_button_does_nothing()
    {
        gameManager gm = Play.Launch((returning, 1));
        Play.Run("tap creditsBG");
        Assert.True(gm.creditsWindow.activeSelf);
        Assert.False(gm.lostWindow.activeSelf);
        Play.Run("tap startBG");
        // While credits cover the menu, a tap on startBG starts no run, so topBall stays null.
        Assert.Null(gm.topBall);
        Play.Run("tap xBG");
        Assert.False(gm.creditsWindow.activeSelf);
        Assert.True(gm.lostWindow.activeSelf);
    }

    /// <summary>
    /// Finds the last source found playing BackgroundMusic; the null-conditional skips sources that
    /// have no clip.
    /// </summary>
    static AudioSource Music() => Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Last(a => a.clip?.name == "BackgroundMusic");

    [Fact]
    public void Sounds_play_on_new_sources_music_stops_the_rest_and_volumes_fade_and_return()
    {
        gameManager gm = Play.Launch((returning, 1));
        SoundController sc = gm.SCScript;
        sc.jumpSound();
        sc.jumpSound();
        // Two jump sounds give two jump sources, one for each call.
        Assert.Equal(2, Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Count(a => a.clip?.name == "jump"));
        string said = Play.Run("tap startBG");
        Assert.True(said.IndexOf("stop BackgroundMusic") < said.IndexOf("play LevelMusic"));
        // Started by hand, the wind fades to at most 0.05 within 1.1 s.
        sc.StartCoroutine(sc.windSound());
        Play.Run("wait 1.1");
        Assert.InRange(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single(a => a.clip?.name == "wind").volume, 0, 0.05f);
        sc.BackgroundMusicSound();
        sc.lowerBGMusic();
        // Music volume goes to 0.1 when lowered, 0.4 when raised, 0 when stopped and back to 0.4
        // when resumed.
        Assert.Equal(0.1f, Music().volume);
        sc.upBGMusic();
        Assert.Equal(0.4f, Music().volume);
        sc.stopBGMusic();
        Assert.Equal(0, Music().volume);
        sc.resumeBGMusic();
        Assert.Equal(0.4f, Music().volume);
    }

    [Fact]
    public void A_second_kept_object_destroys_itself_and_the_first_stays()
    {
        Play.Launch();
        keepThroughLevels first = keepThroughLevels.GetInstance();
        GameObject copy = new GameObject("SoundController");
        copy.AddComponent<keepThroughLevels>();
        // After one frame of about 1/60 s the second copy has destroyed itself, and GetInstance
        // still returns the first.
        Play.Run("wait 0.0167");
        Assert.True(copy == null);
        Assert.True(first);
        Assert.Same(first, keepThroughLevels.GetInstance());
    }
}
