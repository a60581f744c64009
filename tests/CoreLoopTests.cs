/*
 * Runs whole game sessions through the Play helper to check the core loop: the menu on first and
 * later launches, the tutorial hints, row spawning and level colours, jumping and merging of the
 * two balls, scoring for passed spikes, and losing. Each test calls Launch with starting key and
 * value pairs that the game reads as saved values. Input and time are then driven by command
 * strings passed to Run, and the sound and ad lines that Run returns or that Play.Output holds are
 * searched.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoreLoopTests
{
    /// <summary>
    /// Given to Launch with 1, this key makes the game count as opened before, so a Start tap
    /// begins a real run instead of the tutorial.
    /// </summary>
    const string returning = "firstTimeOpenedTheGame";

    [Fact]
    public void First_launch_shows_the_menu_plays_music_shows_the_banner_and_signs_in()
    {
        gameManager gm = Play.Launch();
        Assert.True(gm.lostWindow.activeSelf);
        Assert.Equal("0", gm.bestScoreValue.GetComponent<TextMesh>().text);
        Assert.Contains("ad: banner shown", Play.Output);
        Assert.Contains("sound: play BackgroundMusic", Play.Output);
        Assert.True(Social.localUser.authenticated);
        // On first launch the how-to, best score and score values should all be outside the active
        // hierarchy, and no in-run score text should exist yet.
        Assert.False(gm.howToObject.activeInHierarchy || gm.bestScoreValue.activeInHierarchy || gm.scoreValue.activeInHierarchy);
        Assert.Null(GameObject.Find("sceneScoreText"));
    }

    [Fact]
    public void A_later_launch_shows_the_saved_best_score_and_the_how_to()
    {
        // The saved best of 7 should reach the menu, and the how-to should show because the game
        // counts as opened before.
        Play.Launch((returning, 1), ("bestScore", 7));
        Assert.Equal("7", Play.Text("bestScoreValue"));
        Assert.NotNull(GameObject.Find("howTo"));
    }

    [Fact]
    public void Tutorial_hints_follow_the_right_touches_then_the_start_button_comes()
    {
        Play.Launch();
        // Each hint answers the touch before it: after the bottom touch the hint asks for the
        // upper side, and top, bottom and a one-second hold of both sides lead through the rest.
        Play.Run("tap startBG", "wait 1.2", "touch bottom", "wait 1");
        Assert.Equal("tap upper side", Play.Text("tutText(Clone)"));
        Play.Run("touch top", "wait 1.2");
        Assert.Equal("tap lower side", Play.Text("tutText(Clone)"));
        Play.Run("touch bottom", "wait 1.2");
        Assert.Equal("tap and hold both sides", Play.Text("tutText(Clone)"));
        Play.Run("touch both 1", "wait 1");
        Assert.Equal("Avoid ice cubes on your way!", Play.Text("tutText(Clone)"));
        // Three seconds after the ice cube warning the hint is gone and the button reads Start, so
        // the next tap begins a run with its first row at once.
        Play.Run("wait 3");
        Assert.Null(GameObject.Find("tutText(Clone)"));
        Assert.Equal("Start", Play.Text("startBG"));
        Play.Run("tap startBG");
        Assert.False(GameObject.Find("lostWindow"));
        Assert.Equal(1, Play.Rows());
    }

    [Fact]
    public void A_run_plays_level_music_and_brings_two_balls_a_row_every_0_7_s_and_the_level_colours()
    {
        gameManager gm = Play.Launch((returning, 1));
        Assert.Contains("sound: play LevelMusic", Play.Run("tap startBG"));
        Assert.False(gm.lostWindow.activeSelf);
        Assert.True(gm.topBall && gm.bottomBall);
        // Rows come every 0.7 s: one at the start, then one at 0.7 s and one at 1.4 s, which makes
        // 3.
        Play.Run("wait 1.4");
        Assert.Equal(3, Play.Rows());
        Assert.Equal((Color)new Color32(89, 74, 180, 255), gm.bg1.GetComponent<MeshRenderer>().material.color);
        Assert.Equal((Color)new Color32(255, 129, 0, 255), gm.topBall.GetComponent<MeshRenderer>().sharedMaterial.color);
    }

    [Fact]
    public void Jumps_go_toward_the_middle_and_fall_back_and_holding_both_meets_there()
    {
        gameManager gm = Play.Launch((returning, 1));
        // W jumps only the top ball: a quarter second later it has left its rest at 3 but not
        // passed 1, while the bottom ball stays at -3.
        Play.Run("tap startBG", "key W", "wait 0.25");
        Assert.InRange(gm.topBall.transform.position.y, 1, 2.5f);
        Assert.Equal(-3, gm.bottomBall.transform.position.y);
        // Holding both for 0.5 s brings the balls within 0.1 of the middle and sets merged; 0.5 s
        // later they are back at 3 and -3.
        Play.Run("wait 0.1", "touch both 0.5");
        Assert.InRange(gm.topBall.transform.position.y, 0, 0.1f);
        Assert.InRange(gm.bottomBall.transform.position.y, -0.1f, 0);
        Assert.True(gm.merged);
        Play.Run("wait 0.5");
        Assert.Equal(3, gm.topBall.transform.position.y);
        Assert.Equal(-3, gm.bottomBall.transform.position.y);
        Play.Run("touch bottom", "wait 0.25");
        Assert.InRange(gm.bottomBall.transform.position.y, -2.5f, -1);
    }

    [Fact]
    public void Each_spike_that_passes_adds_one_plus_the_level_with_a_popup_and_the_best_is_saved()
    {
        // With level count 2, each passed spike is worth 1 + 2 = 3. sceneScoreValue counts the
        // spikes and sceneScoreText shows three times that; with no best saved, that score also
        // becomes the saved best.
        gameManager gm = Play.Launch((returning, 1), ("levelCount", 2));
        Play.Run("tap startBG");
        Play.Dodge(4);
        int points = int.Parse(Play.Text("sceneScoreValue"));
        Assert.True(points > 0);
        Assert.Equal((3 * points).ToString(), Play.Text("sceneScoreText"));
        Assert.Equal("+3", GameObject.Find("scorePopup(Clone)").GetComponent<TextMesh>().text);
        Assert.Equal(3 * points, PlayerPrefs.GetInt("bestScore"));
        Assert.Equal((3 * points).ToString(), gm.bestScoreValue.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void A_spike_on_a_ball_loses_the_run_with_sounds_menu_fire_and_the_best_reported()
    {
        gameManager gm = Play.Launch((returning, 1), ("bestScore", 100));
        Play.Run("tap startBG");
        string said = "";
        // Waits in 0.1 s steps, at most 100 of them (10 s), for a spike to hit a ball without any
        // input, and keeps everything printed meanwhile.
        for (int i = 0; i < 100 && !gm.lostWindow.activeSelf; i++) said += Play.Run("wait 0.1");
        Assert.True(gm.lostWindow.activeSelf);
        Assert.Contains("sound: play lose", said);
        Assert.DoesNotContain("sound: stop lose", said);
        Assert.True(gm.fire.activeSelf);
        // The fire should sit at x = -5, compared to one decimal place.
        Assert.Equal(-5, gm.fire.transform.position.x, 1);
        int rows = Play.Rows();
        // No rows appear in the 2 s after the loss, so spawning has stopped.
        Play.Run("wait 2");
        Assert.Equal(rows, Play.Rows());
        Assert.Equal(100, PlayerPrefs.GetInt("bestScore"));
        Assert.Equal(100, Social.scores["best_score"]);
    }
}
