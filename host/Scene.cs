// The scene that Unity would load, built in code: objects, names, tags, children, colliders,
// text meshes, the game's components with their public fields, placeholder prefabs and blank
// audio clips. Positions and sizes are this file's own choice (world units, 100 pixels each).
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    /// <summary>An object at x, y (from its parent); a text makes it a text mesh, a button gets a collider.</summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null, string text = null, bool button = false, float width = 2, float height = 0.8f, bool prefab = false)
    {
        // A prefab is taken back out of Engine.objects, so it gets no Start or Update and Find
        // misses it; scripts copy it into the scene with Instantiate.
        GameObject go = prefab ? Engine.Prefab(name) : new GameObject(name);
        // The parent is set before the local position, so x and y count from the parent: howTo at
        // 0, 4.2 under lostWindow sits 4.2 above it.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y);
        if (text != null)
        {
            go.AddComponent<TextMesh>().text = text;
            go.AddComponent<MeshRenderer>();
        }
        if (button)
        {
            go.transform.localScale = new Vector3(width, height, 1);
            // The collider makes it a button: Host's tap finds buttons by name among colliders,
            // and its screen listing marks them.
            go.AddComponent<Collider>();
        }
        return go;
    }

    static GameObject Prefab(string name, float width, float height, string tag = "Untagged", GameObject parent = null)
    {
        GameObject go = Make(name, 0, 0, parent, prefab: true);
        go.tag = tag;
        // The scale is also the hit box: topBallScript.touches compares half the summed scales, so
        // a 0.5 ball and a 1 by 1 spike touch once their centres are closer than 0.75 on both
        // axes.
        go.transform.localScale = new Vector3(width, height, 1);
        // Components added to a prefab get no Awake or OnEnable, because AddComponent sends these
        // only for objects in the scene; Instantiate sends them to the copy.
        go.AddComponent<MeshRenderer>();
        return go;
    }

    static GameObject Spike(string name, float width, float height)
    {
        GameObject spike = Prefab(name, width, height, "spike");
        spike.AddComponent<spikeScript>();
        spike.AddComponent<Collider>();
        return spike;
    }

    static GameObject Ball<T>(string name) where T : topBallScript
    {
        GameObject ball = Prefab(name, 0.5f, 0.5f);
        ball.AddComponent<T>();
        Prefab("trail", 0.5f, 0.5f, parent: ball);
        return ball;
    }

    static GameObject Hidden(GameObject go)
    {
        // Inactive objects get no Start or Update, and Find, tap and the screen listing skip them
        // until a script turns them on.
        go.SetActive(false);
        return go;
    }

    public static gameManager Build()
    {
        GameObject camera = Make("Main Camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);

        GameObject sound = Make("SoundController", 0, 0);
        SoundController soundController = sound.AddComponent<SoundController>();
        sound.AddComponent<keepThroughLevels>();
        // Blank clips: one second of silence each.
        foreach (FieldInfo clip in typeof(SoundController).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(soundController, new AudioClip(clip.Name) { length = 1 });

        GameObject manager = Make("gameManager", 0, 0);
        // Any Awake or OnEnable of gameManager runs here, before the fields below are set; its
        // Start waits for the first frame, after Build returns.
        gameManager gm = manager.AddComponent<gameManager>();
        gm.toggleFadeScript = manager.AddComponent<toggleFade>();
        gm.shareScr = manager.AddComponent<shareTextScript>();
        gm.Cam = camera.AddComponent<Camera>();
        gm.SCScript = soundController;
        gm.gamecenterScript = gm.guiAndroidGameCenterScript = Make("gameCenterObj", 0, 0).AddComponent<gameCenter>();
        gm.adScript = Make("AdMobManager", 0, 0).AddComponent<myAdsScript>();
        gm.iapPurchaeScr = Make("StoreEvents", 0, 0).AddComponent<Purchaser>();

        // The balls rest and spawn at x -5, the top one at height 3 and the bottom one at -3, with
        // centerPos between; spikeScript counts a spike as passed once its x drops below
        // topBallSpawnPos's -5.
        gm.topPos = Make("topPos", -5, 3);
        gm.centerPos = Make("centerPos", -5, 0);
        gm.bottomPos = Make("bottomPos", -5, -3);
        gm.topBallSpawnPos = Make("topBallSpawnPos", -5, 3);
        gm.bottomBallSpawnPos = Make("bottomBallSpawnPos", -5, -3);
        // Spikes spawn at x 12 on the same three heights, plus two halfway heights at 1.5 and
        // -1.5, and move left toward the balls.
        gm.spikeSpawnPos = Make("spikeSpawnPos", 12, 3);
        gm.bottomSpikeSpawnPos = Make("bottomSpikeSpawnPos", 12, -3);
        gm.centerSpikeSpawnPos = Make("centerSpikeSpawnPos", 12, 0);
        gm.topMiddlePos = Make("topMiddlePos", 12, 1.5f);
        gm.bottomMiddlePos = Make("bottomMiddlePos", 12, -1.5f);
        gm.topTutSpawnPos = Make("topTutSpawnPos", 0, 3);
        gm.centerTutSpawnPos = Make("centerTutSpawnPos", 0, 0);
        gm.bottomTutSpawnPos = Make("bottomTutSpawnPos", 0, -3);
        gm.firePos = Make("firePos", 0, -20);
        gm.fire = Hidden(Make("fire", 0, -20));
        gm.fire.AddComponent<ParticleRenderer>();
        gm.bg1 = Make("bg1", 0, 0);
        gm.bg1.AddComponent<MeshRenderer>();
        gm.bg3 = Make("bg3", 0, -5);
        gm.bg3.AddComponent<MeshRenderer>();

        // The script type picks the ball's rest point: bottomBallScript rests at bottomPos and
        // respawns through spawnBallBottom.
        gm.topBallPrefab = Ball<topBallScript>("topBall");
        gm.bottomBallPrefab = Ball<bottomBallScript>("bottomBall");
        gm.spikePrefab = Spike("spike", 1, 1);
        gm.spikeB = Spike("spikeB", 1, 1);
        gm.spikeLongPrefab = Spike("spikeLong", 1, 2.4f);
        gm.spikeTopBigPrefab = Spike("spikeTopBig", 1.5f, 1.5f);
        gm.spikeBottomBigPrefab = Spike("spikeBottomBig", 1.5f, 1.5f);
        gm.spike2BigPrefab = Spike("spike2Big", 2, 2);
        // The milestone is tagged milestone, not spike, so the balls never hit it; when it passes
        // them, spikeScript calls levelPassed instead of addScore.
        gm.milestonePrefab = Prefab("milestone", 0.5f, 10, "milestone");
        gm.milestonePrefab.AddComponent<spikeScript>();
        Prefab("milestoneMesh", 0.5f, 10, parent: gm.milestonePrefab);
        Prefab("particles", 1, 1, parent: Make("milestoneParticles", 0, 0, gm.milestonePrefab, prefab: true)).AddComponent<ParticleRenderer>();
        gm.tutText = Make("tutText", 0, 0, text: "tap upper side", prefab: true);
        gm.startGamePrefab = Make("startGame", 0, 0, prefab: true);
        Make("startBG", 0, 0, gm.startGamePrefab, "Start", true, 3, 1, true);
        gm.spawnScoreVal = Make("scorePopup", 0, 0, text: "", prefab: true);

        GameObject menu = gm.lostWindow = Make("lostWindow", 0, 0);
        Make("startBG", 0, 0.5f, menu, "Play", true, 3, 1);
        // Hidden until turned on, as myAdsScript.checkIfRewardedVidoeIsAvailable does; its child
        // continueBg is the part tap can press.
        gm.showVideoBtn = Hidden(Make("showVideoBtn", 0, -1.5f, menu));
        Make("continueBg", 0, 0, gm.showVideoBtn, "Continue: watch a video", true, 4);
        gm.noads = Make("noads", -6, -1.5f, menu, "No ads");
        // The No ads label has no collider; the button is this separate noAdsBG at the same point.
        gm.noadsBG = Make("noAdsBG", -6, -1.5f, menu, null, true);
        Make("restoreBG", 6, -1.5f, menu, "Restore", true);
        Make("rankBG", -6, -3.5f, menu, "Leaderboard", true);
        Make("achiBG", -3.6f, -3.5f, menu, "Achievements", true);
        Make("shieldBG", -1.2f, -3.5f, menu, "Shield", true);
        Make("shareBG", 1.2f, -3.5f, menu, "Share", true);
        Make("rateBG", 3.6f, -3.5f, menu, "Rate", true);
        Make("creditsBG", 6, -3.5f, menu, "Credits", true);
        gm.scoreValue = Make("scoreValue", -3, 2.5f, menu, "0");
        gm.bestScoreLab = Make("bestScoreLab", 3, 3.2f, menu, "Best");
        gm.bestScoreValue = Make("bestScoreValue", 3, 2.5f, menu, "0");
        gm.howToObject = Make("howTo", 0, 4.2f, menu, "Tap the upper or lower side to jump, hold both to meet");
        gm.howToBGObject = Make("howToBG", 0, 4.2f, menu);

        gm.creditsWindow = Hidden(Make("creditsWindow", 0, 0, text: "Credits: the game's makers"));
        Make("xBG", 8, 4.5f, gm.creditsWindow, "X", true, 1, 1);
        gm.storeWindow = Hidden(Make("storeWindow", 0, 0, text: "Shield store"));
        gm.storeWindow.transform.position = new Vector3(0, 0, -1);
        Make("btn1Store", -5, -1, gm.storeWindow, "One life: watch a video", true, 3);
        Make("btn2Store", 0, -1, gm.storeWindow, "Full lives", true, 3);
        Make("btn3Store", 5, -1, gm.storeWindow, "Shield forever", true, 3);
        Make("xStoreBG", 8, 4.5f, gm.storeWindow, "X", true, 1, 1);

        gm.sceneScoreValueScript = Make("sceneScoreValue", -8, 4.8f, text: "0").AddComponent<changeLabel>();
        gm.sceneScoreTextValueScript = Make("sceneScoreText", -4, 4.8f, text: "0").AddComponent<scoreText>();
        gm.bestScoreLabel = Make("bestScoreLabel", 2.5f, 4.8f, text: "best");
        gm.bestScoreValueLabelScript = gm.bestScoreLabel.AddComponent<sceneBetScoreLabelScript>();
        gm.sceneBestScoreValueScript = Make("sceneBestScore", 4, 4.8f, text: "0").AddComponent<bestScoreText>();
        // shieldNumText sits under shieldCounter, at 8.8, 3.8 in the world;
        // shieldLivesScript.updateState shows or hides shieldCounter, so the label and the number
        // go together.
        gm.shieldNumText = Make("shieldNumText", 0.8f, 0, Make("shieldCounter", 8, 3.8f, text: "shields"), "0");
        // The empty text is filled on the first frame, when shieldLivesScript's Start writes the
        // count from PlayerPrefs.
        gm.shieldLivesScr = Make("shieldLives", 6, -4.8f, text: "").AddComponent<shieldLivesScript>();
        gm.winText = Make("winText", 0, 2, text: "");
        gm.nextLevelBtn = Make("nextLevelBtn", 0, -1, null, "Next level", true, 3, 1);
        Make("nextLevelBg", 0, 0, gm.nextLevelBtn).AddComponent<MeshRenderer>();
        // otchetScript is added after the object is hidden, so it gets Awake now but no OnEnable.
        gm.otchet = Hidden(Make("otchet", 0, 0, text: ""));
        gm.otchet.AddComponent<otchetScript>();
        return gm;
    }
}
