/*
 * Exercises the player side of the offline match scene, the HUD and the saved totals through the
 * same text commands as the bot tests. It adds "drag x y" for the joystick and reads sound, ad,
 * scene-load and "no contact" lines from Output. The constructor only loads the scene, so tests
 * advance frames themselves. PlayerPrefs values set by a test are read by the scene, either at a
 * reload or later in play. Play skips the player's start-up protection before tests whose hits
 * must land.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameSceneTests : GameTest
{
    public GameSceneTests()
    {
        Engine.Load("PartidaOffline");
    }

    static Transform At(string path)
    {
        return Program.Find(path).transform;
    }

    // Past the player's 2 s of invincibility at the start.
    static void Play()
    {
        // This is one frame beyond 120, which is 2 s at 60 frames a second.
        Do("frames 121");
    }

    [Fact]
    public void FinishedSmokeIsDestroyedOrOnlyDeactivatedAndItsPartsMove()
    {
        // Two hits make two smoke clones. The second clone is switched to OnlyDeactivate, so that
        // when the effect ends one is destroyed and the other is only deactivated.
        Do("frames 1", "contact Bot1/Arrow Bot2", "contact Bot3/Arrow Bot4", "frames 1");
        var smokes = Engine.All().Where(g => g.name == "Humo(Clone)").ToArray();
        Assert.Equal(2, smokes.Length);
        smokes[1].GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        Transform smoke = smokes[0].transform;
        Vector3 sparks = smoke.GetChild(0).position, debris = smoke.GetChild(1).position, ring = smoke.GetChild(2).position;
        float angle = smoke.eulerAngles.z;
        // Over 20 frames the smoke turns 30 degrees (350 becomes 20). Two parts move about a third
        // of a unit, and the third moves but stays exactly 1 unit from the smoke's centre.
        Do("frames 20");
        Assert.Equal((angle + 30f) % 360f, smoke.eulerAngles.z, 1);
        Assert.InRange((smoke.GetChild(0).position - sparks).magnitude, 0.05f, 0.34f);
        Assert.InRange((smoke.GetChild(1).position - debris).magnitude, 0.33f, 0.34f);
        Assert.NotEqual(ring, smoke.GetChild(2).position);
        Assert.Equal(1f, (smoke.GetChild(2).position - smoke.position).magnitude, 3);
        Do("frames 70");
        Assert.True(smokes[0] == null);
        Assert.False(smokes[1] == null);
        Assert.False(smokes[1].activeSelf);
    }

    [Fact]
    public void PlayerGetsIdNameAndChosenSkinAndBotsARandomSkin()
    {
        PlayerPrefs.SetString("Username", "Zed");
        PlayerPrefs.SetInt("skinPlayer", 7);
        Engine.Load("PartidaOffline");
        Do("frames 1");
        var player = Get<Player>("player");
        // The player gets id 1, the saved name and the sprite Skin<n> for a saved skinPlayer of n.
        // Among the 29 bots, more than five distinct skins appear and none of them is Skin12.
        Assert.Equal((1, "Zed", "Skin7"), (player.id, player.username, Get<SpriteRenderer>("player").sprite.name));
        Assert.True(Enumerable.Range(1, 29).Select(i => Get<SpriteRenderer>("Bot" + i).sprite.name).Distinct().Count() > 5);
        Assert.All(Enumerable.Range(1, 29), i => Assert.NotEqual("Skin12", Get<SpriteRenderer>("Bot" + i).sprite.name));
    }

    [Fact]
    public void JoystickTurnsAndMovesThePlayerAndTheCameraFollows()
    {
        // "drag 1 0" holds the joystick to the right. After 60 frames the player has moved about 5
        // units along x and faces 270 degrees about z.
        Do("frames 1", "drag 1 0", "frames 60");
        Assert.InRange(At("player").position.x, 4.9f, 5.1f);
        Assert.InRange(At("player").eulerAngles.z, 269f, 271f);
        Do("drag 0 0", "frames 1");
        Assert.Equal(At("player").position.x, At("Main Camera").position.x);
        Assert.Equal(-10f, At("Main Camera").position.z);
    }

    [Fact]
    public void SprintIsFasterWithATrailWhileStaminaLasts()
    {
        var movement = Get<PlayerMovement>("player");
        // While sprinting upward the player covers about 8 units in 60 frames, with the trail on.
        // Stamina is near 6 and the bar's fill near 0.6, roughly one tenth of the stamina.
        Do("frames 1", "drag 0 1", "press player SprintOn", "frames 60");
        Assert.InRange(At("player").position.y, 7.9f, 8.1f);
        Assert.True(Get<TrailRenderer>("player").enabled);
        Assert.InRange(movement.stamina, 5.9f, 6.1f);
        Assert.InRange(Get<Image>("StaminaBar").fillAmount, 0.6f, 0.62f);
        // After 95 more frames stamina has run out, so speed drops to 5 and the trail goes off
        // even though SprintOn was the last press.
        Do("frames 95");
        Assert.Equal(5f, movement.moveSpeed);
        Assert.False(Get<TrailRenderer>("player").enabled);
        // Sixty frames after SprintOff, stamina has refilled to about 1.4.
        Do("press player SprintOff", "frames 60");
        Assert.InRange(movement.stamina, 1.3f, 1.5f);
    }

    [Fact]
    public void ArrowFliesFourUnitsThenReturns()
    {
        var attack = Get<Attack>("player/Arrow");
        // After 30 frames the arrow is still flying, about 4.6 units out along its local y. Two
        // frames later it is returning, and 40 frames after that it rests exactly on ArrowPos.
        Do("frames 1", "press player/Arrow PlayAttack", "frames 30");
        Assert.True(attack.isAttack);
        Assert.InRange(At("player/Arrow").localPosition.y, 4.5f, 4.7f);
        Do("frames 2");
        Assert.True(attack.isReturn);
        Do("frames 40");
        Assert.False(attack.isAttack || attack.isReturn);
        Assert.Equal(At("player/ArrowPos").position, At("player/Arrow").position);
    }

    [Fact]
    public void ArrowReturnsOnASecondPressOrABorder()
    {
        var attack = Get<Attack>("player/Arrow");
        // A second PlayAttack during flight makes the arrow return at once; touching a border
        // during flight does the same.
        Do("frames 1", "press player/Arrow PlayAttack", "frames 5", "press player/Arrow PlayAttack");
        Assert.True(attack.isReturn && !attack.isAttack);
        Do("frames 30", "press player/Arrow PlayAttack", "frames 5");
        Play();
        Do("press player/Arrow PlayAttack", "frames 5", "contact player/Arrow BorderTop");
        Assert.True(attack.isReturn && !attack.isAttack);
    }

    [Theory]
    [InlineData(100, 10)]
    [InlineData(420, 21)]
    [InlineData(1200, 50)]
    public void ArrowHitPaysByTheVictimsScore(int victimScore, int reward)
    {
        // Each case pays the reward for the victim's score and counts one kill. The camera's
        // orthographic size grows by 0.0375 per kill, five times the 0.0075 an orb adds.
        Play();
        var player = Get<Player>("player");
        float size = Camera.main.orthographicSize;
        Get<Player>("Bot1").score = victimScore;
        Do("contact player/Arrow Bot1");
        Assert.Equal((reward, 1), (player.score, player.kills));
        Assert.Contains("Sound: SoundKill", Output);
        Assert.Equal(size + 0.0375f, Camera.main.orthographicSize);
    }

    [Fact]
    public void ArrowGrowsWithTheScoreAndSkipsItsOwnHolder()
    {
        Play();
        Get<Player>("player").score = 200;
        Do("frames 1");
        // A score of 200 scales the arrow to 1.2 on x, and a contact with its own holder is logged
        // as "no contact".
        Assert.Equal(1.2f, At("player/Arrow").localScale.x);
        Do("contact player/Arrow player");
        Assert.Contains("no contact", Output);
    }

    [Fact]
    public void OrbsAreToppedUpPulledAndCollected()
    {
        Do("frames 2");
        // After two frames the scene holds 400 orbs tagged Bola, drawn with exactly three sprites.
        Assert.Equal(400, GameObject.FindGameObjectsWithTag("Bola").Length);
        Assert.True(GameObject.FindGameObjectsWithTag("Bola").Select(b => b.GetComponent<SpriteRenderer>().sprite.name).Distinct().Count() == 3);
        GameObject orb = Program.Find("Bola(Clone)");
        float distance = (orb.transform.position - At("player").position).magnitude;
        // The outer magnet pulls the orb to less than half its distance within two frames. The
        // inner magnet then collects it for 3 points, and the orb count is back at 400 within 60
        // frames.
        Do("contact Bola(Clone) player/Magnet", "frames 2");
        Assert.True((orb.transform.position - At("player").position).magnitude < distance / 2);
        float size = Camera.main.orthographicSize;
        Do("contact Bola(Clone) player/MagnetInside", "frames 1");
        Assert.Equal(3, Get<Player>("player").score);
        Assert.Contains("Sound: Sound Bola", Output);
        Assert.Equal(size + 0.0075f, Camera.main.orthographicSize);
        Assert.True(orb == null);
        Assert.Equal(399, GameObject.FindGameObjectsWithTag("Bola").Length);
        Do("frames 60");
        Assert.Equal(400, GameObject.FindGameObjectsWithTag("Bola").Length);
    }

    [Fact]
    public void OrbsStopCollidingWithPlayersAndArrows()
    {
        Play();
        Do("contact Bola(Clone) Bot1", "contact Bola(Clone) Bot1/Arrow", "contact Bola(Clone) Bot1", "contact Bola(Clone) Bot1/Arrow");
        // Split yields one more piece than there are matches, so this asserts exactly two "no
        // contact" lines for the four reports.
        Assert.Equal(2, Output.Split("no contact").Length - 1);
    }

    [Fact]
    public void DeathLeavesSmokeThenTheExtraLifeRespawnsTheUntouchablePlayer()
    {
        Play();
        Get<Player>("player").score = 37;
        Vector3 deathPos = At("player").position;
        Do("contact Bot1/Arrow player");
        Assert.Contains("Sound: SoundDeath", Output);
        Assert.False(Program.Find("player").activeSelf);
        Assert.NotNull(Program.Find("Humo(Clone)"));
        Assert.True(Program.Find("ExtraLifePanel").activeSelf);
        // An empty NewLife label is the case without RemoveAds, in which taking the extra life
        // shows an ad.
        Assert.Equal(("Kills: 0", "Score: 37"), (Get<Text>("ExtraLifePanel/Kills").text, Get<Text>("ExtraLifePanel/Score").text));
        Assert.Equal("", Get<Text>("ExtraLifePanel/NewLife").text);

        // Taking the extra life reactivates the player at least 8 units from the death spot on
        // both axes. It also puts the arrow back on ArrowPos and leaves the player half
        // transparent and untouchable.
        Do("press player NewLife");
        Assert.Contains("Ad: rewarded video shown", Output);
        Assert.True(Program.Find("player").activeSelf && !Program.Find("ExtraLifePanel").activeSelf);
        Vector3 pos = At("player").position;
        Assert.True(System.Math.Abs(pos.x - deathPos.x) >= 8f && System.Math.Abs(pos.y - deathPos.y) >= 8f);
        Assert.Equal(At("player/ArrowPos").position, At("player/Arrow").position);
        Assert.Equal(0.5f, Get<SpriteRenderer>("player").color.a);
        Do("contact Bot1/Arrow player");
        Assert.Contains("no contact", Output);
        // Once the 121-frame protection ends, a second death opens the restart panel with the
        // score kept.
        Do("frames 121", "contact Bot1/Arrow player");
        Assert.True(Program.Find("RestartPanel").activeSelf);
        Assert.Equal("Score: 37", Get<Text>("RestartPanel/Score").text);
    }

    [Fact]
    public void WithRemoveAdsTheExtraLifeNeedsNoAd()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        Play();
        Do("contact Bot1/Arrow player");
        Assert.Equal("Yes!", Get<Text>("ExtraLifePanel/NewLife").text);
        Do("press player NewLife");
        Assert.DoesNotContain("Ad:", Output);
        Assert.True(Program.Find("player").activeSelf);
        Assert.Equal(0, Get<Death>("player").lifes);
    }

    [Fact]
    public void RestartAddsTheGameToTheTotalsAndKeepsNewTops()
    {
        PlayerPrefs.SetInt("totalGames", 4);
        PlayerPrefs.SetInt("totalScore", 100);
        PlayerPrefs.SetInt("topKills", 2);
        PlayerPrefs.SetInt("topScore", 500);
        Play();
        var player = Get<Player>("player");
        player.kills = 3;
        player.score = 50;
        Do("press player RestartScene");
        // Totals add this game's values: games 4 + 1 = 5, kills 0 + 3 = 3 (GetInt gives 0 for a
        // missing key), and score 100 + 50 = 150. Tops keep the larger value, so topKills becomes
        // 3, topScore stays 500 and NewTop becomes 1.
        Assert.Equal(new[] { 5, 3, 150, 3, 500, 1 }, new[] { "totalGames", "totalKills", "totalScore", "topKills", "topScore", "NewTop" }.Select(PlayerPrefs.GetInt));
        // The reload shows up only after the next frame, when the score is back to 0. Quit leaves
        // NewTop at 0.
        Do("frames 1");
        Assert.Contains("Scene loaded: PartidaOffline", Output);
        Assert.Equal(0, Get<Player>("player").score);
        PlayerPrefs.SetInt("NewTop", 0);
        Do("press player Quit");
        Assert.Equal(0, PlayerPrefs.GetInt("NewTop"));
    }

    [Fact]
    public void HudShowsScoreKillsAndTheTopFive()
    {
        Do("frames 1");
        var player = Get<Player>("player");
        player.score = 5000;
        player.kills = 4;
        Do("frames 1");
        // With 5000 points the player leads: Name1 reads "1. " plus the name, Top shows "1º", the
        // crown is on and only Name1 is tinted. The five Score rows are in descending order.
        Assert.Equal(("5000", "4"), (Get<Text>("Canvas/Score").text, Get<Text>("Canvas/Kills").text));
        Assert.Equal("1. ", Get<Text>("Name1").text.Substring(0, 3));
        Assert.EndsWith(player.username, Get<Text>("Name1").text);
        Assert.Equal("1º", Get<Text>("Top").text);
        Assert.True(player.corona.activeSelf);
        Assert.Equal(new Color(1, 0.78039216f, 0.6901961f), Get<Text>("Name1").color);
        Assert.Equal(Color.white, Get<Text>("Score2").color);
        int[] scores = Enumerable.Range(1, 5).Select(i => int.Parse(Get<Text>("Score" + i).text)).ToArray();
        Assert.Equal(scores.OrderByDescending(s => s), scores);
        player.score = 0;
        Do("frames 1");
        Assert.False(player.corona.activeSelf);
        Assert.NotEqual("1º", Get<Text>("Top").text);
        Assert.Equal(Color.white, Get<Text>("Name1").color);
    }

    [Fact]
    public void RankingBreaksTiesByRaisingTheHigher()
    {
        Do("frames 1");
        for (int i = 1; i < 30; i++)
        {
            // Bot i gets 10 × i, so Bot27 has 270 and Bot29 has 290. Setting Bot28 to 290 makes a
            // tie, and the top three read 291, 290, 270, so one of the tied scores is shown one
            // higher.
            Get<Player>("Bot" + i).score = 10 * i;
        }
        Get<Player>("Bot28").score = 290;
        Do("frames 1");
        Assert.Equal(new[] { "291", "290", "270" }, Enumerable.Range(1, 3).Select(i => Get<Text>("Score" + i).text));
    }

    [Fact]
    public void RankingRunsWithFewerThanThirtyPlayersAndTakesInOneThatComes()
    {
        Program.Find("Bot29").SetActive(false);
        // Runs the frame on another task and fails if it takes over 10 s, so a frame that never
        // finishes while a bot is inactive fails instead of hanging the test run.
        Assert.True(Task.Run(() => Do("frames 1")).Wait(10000));
        Assert.StartsWith("1. ", Get<Text>("Name1").text);
        Program.Find("Bot29").SetActive(true);
        Do("frames 1");
        Get<Player>("Bot29").score = 1000;
        Do("frames 1");
        Assert.EndsWith(Get<Player>("Bot29").username, Get<Text>("Name1").text);
    }
}
