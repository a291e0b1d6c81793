/*
 * Checks the bots of the offline match scene through text commands: "frames N" advances time,
 * "contact A B" reports a touch between two objects given by path, and "press X Name" triggers a
 * named action. Component fields and positions are then read back. xUnit builds a new instance for
 * every test, so each test starts from a freshly loaded scene advanced two frames. Several bot
 * choices are random, so tests either retry a contact through Repeat or assert ranges and counts
 * rather than exact values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BotTests : GameTest
{
    public BotTests()
    {
        Engine.Load("PartidaOffline");
        Do("frames 2");
    }

    static Vector3 Position(string path)
    {
        return Program.Find(path).transform.position;
    }

    static Collider2D Collider(string path)
    {
        return Program.Find(path).GetComponent<Collider2D>();
    }

    // Reports the contact until the bot's random choice lets it through, as a player staying in the area would.
    static bool Repeat(string contact, System.Func<bool> happened)
    {
        // Makes at most 30 tries, each one the contact followed by 31 frames, and stops early once
        // the condition holds. The final check runs after the loop, so a success on the last try
        // still counts, and a condition that is already true sends no contact at all.
        for (int i = 0; i < 30 && !happened(); i++)
        {
            Do(contact, "frames 31");
        }
        return happened();
    }

    [Fact]
    public void BotsGetANameAndAScore()
    {
        for (int i = 1; i < 30; i++)
        {
            var info = Get<BotInfo>("Bot" + i);
            // Accepts "Archer" plus three digits from 000 to 188: 0xx covers 000–099, 1[0-7]x
            // covers 100–179 and 18[0-8] covers 180–188.
            Assert.Matches("^Archer(0[0-9][0-9]|1[0-7][0-9]|18[0-8])$", info.username);
            Assert.Equal(info.username, Get<Player>("Bot" + i).username);
            Assert.InRange(Get<Player>("Bot" + i).score, 0, 1000);
        }
    }

    [Fact]
    public void BotWandersAndTurnsAtRandom()
    {
        Vector3 start = Position("Bot1");
        Quaternion rotation = Program.Find("Bot1").transform.rotation;
        Do("frames 60");
        Assert.InRange((Position("Bot1") - start).magnitude, 0.5f, 5.01f);
        Assert.NotEqual(rotation, Program.Find("Bot1").transform.rotation);
    }

    [Fact]
    public void BotTurnsRoundOnABorder()
    {
        Transform bot = Program.Find("Bot1").transform;
        float angle = bot.eulerAngles.z;
        Do("contact Bot1 BorderTop");
        // The heading flips by 180 degrees, wrapped into 0–360, to two decimals: 270 is expected
        // to become 90, because 450 % 360 = 90.
        Assert.Equal((angle + 180f) % 360f, bot.eulerAngles.z, 2);
        Do("frames 60");
        Assert.Equal((angle + 180f) % 360f, bot.eulerAngles.z, 2);
    }

    [Fact]
    public void PlayerInTheSprintAreaMayMakeTheBotSprintOnStamina()
    {
        var movement = Get<BotMovement>("Bot1");
        Assert.True(Repeat("contact Bot1/SprintArea player", () => movement.sprint));
        Do("frames 1");
        Assert.Equal(8f, movement.moveSpeed);
        Assert.True(Get<TrailRenderer>("Bot1").emitting);
        Assert.True(movement.stamina < 10f);
        Do("frames 181");
        Assert.False(movement.sprint);
        Assert.Equal(5f, movement.moveSpeed);
    }

    [Fact]
    public void BotGoesAfterTheOrbItsAreaPicksUntilItIsCollected()
    {
        Vector3 bot = Position("Bot1");
        GameObject orb = GameObject.FindGameObjectsWithTag("Bola").OrderBy(b => (b.transform.position - bot).magnitude).Last();
        float distance = (orb.transform.position - bot).magnitude;
        Physics2D.Contact(orb.GetComponent<Collider2D>(), Collider("Bot1/OrbArea"));
        Do("frames 30");
        // The gap to the orb must shrink by 3.9 to 4.01 units in 30 frames.
        Assert.InRange(distance - (orb.transform.position - Position("Bot1")).magnitude, 3.9f, 4.01f);

        Physics2D.Contact(orb.GetComponent<Collider2D>(), Collider("Bot1/MagnetInside"));
        Do("frames 1");
        Assert.True(orb == null);
        Assert.False(Get<BotMovement>("Bot1").hasTargetBola);
        bot = Position("Bot1");
        Do("frames 30");
        Assert.InRange((Position("Bot1") - bot).magnitude, 0f, 2.51f);
    }

    [Fact]
    public void BotGoesBackToItsRandomTargetWhenItsOrbIsGone()
    {
        GameObject orb = Program.Find("Bola(Clone)");
        Do("contact Bola(Clone) Bot2/OrbArea", "contact Bola(Clone) player/MagnetInside", "frames 1");
        Assert.True(orb == null && Get<BotMovement>("Bot2").hasTargetBola);
        Vector3 bot = Position("Bot2");
        Do("frames 30");
        Assert.InRange((Position("Bot2") - bot).magnitude, 0.1f, 2.51f);
    }

    [Fact]
    public void PlayerInTheAttackAreaMakesTheBotThrow()
    {
        var arrow = Get<BotAttack>("Bot1/Arrow");
        Assert.True(Repeat("contact Bot1/AttackArea player", () => arrow.isAttack || arrow.isReturn));
    }

    [Fact]
    public void InvincibleBotDoesNotAttack()
    {
        // The ten tries below take 100 frames, which falls inside the 121 frames after which a hit
        // bot is touchable again.
        Do("frames 120", "contact player/Arrow Bot1");
        var arrow = Get<BotAttack>("Bot1/Arrow");
        for (int i = 0; i < 10; i++)
        {
            Do("contact Bot1/AttackArea player", "frames 10");
        }
        Assert.False(arrow.isAttack || arrow.isReturn);
    }

    [Fact]
    public void BotArrowScoresAsThePlayersDoesAndReturnsOnABorder()
    {
        var bot = Get<Player>("Bot1");
        bot.score = 0;
        Get<Player>("Bot2").score = 100;
        Get<Player>("Bot3").score = 420;
        Get<Player>("Bot4").score = 1200;
        // Rewards follow the victim's score as they do for the player: 100 pays 10, 420 pays 21
        // and 1200 pays 50. The three hits therefore give 10 + 21 + 50 = 81 points and 3 kills.
        Do("contact Bot1/Arrow Bot2", "contact Bot1/Arrow Bot3", "contact Bot1/Arrow Bot4");
        Assert.Equal((81, 3), (bot.score, bot.kills));
        var arrow = Get<BotAttack>("Bot1/Arrow");
        Do("press Bot1/Arrow PlayAttack", "frames 5", "contact Bot1/Arrow BorderLeft");
        Assert.True(arrow.isReturn && !arrow.isAttack);
        Do("frames 40");
        Assert.False(arrow.isAttack || arrow.isReturn);
        Assert.Equal(Position("Bot1/ArrowPos").x, Position("Bot1/Arrow").x);
    }

    [Fact]
    public void HitBotLeavesSmokeAndRespawnsFarAwayUntouchable()
    {
        Vector3 death = Position("Bot1");
        Do("contact Bot2/Arrow Bot1");
        Assert.NotNull(Program.Find("Humo(Clone)"));
        Vector3 pos = Position("Bot1");
        // The respawn must be at least 8 units away on both axes and within ±20 of the origin. For
        // example, a death at (3, 4) allows (12, -5) but not (12, 6).
        Assert.True(System.Math.Abs(pos.x - death.x) >= 8f && System.Math.Abs(pos.y - death.y) >= 8f);
        Assert.True(System.Math.Abs(pos.x) <= 20f && System.Math.Abs(pos.y) <= 20f);
        Assert.Equal(0.5f, Get<SpriteRenderer>("Bot1/Arrow").color.a);
        Assert.True(Get<BotDeath>("Bot1").isInvincible);
        // While the bot is untouchable, Physics2D.Contact returns false for a hit; after 121
        // frames the same contact registers.
        Assert.False(Physics2D.Contact(Collider("Bot3/Arrow"), Collider("Bot1")));
        Do("frames 121");
        Assert.Equal(1f, Get<SpriteRenderer>("Bot1").color.a);
        Assert.True(Physics2D.Contact(Collider("Bot3/Arrow"), Collider("Bot1")));
    }

    [Fact]
    public void HitBotsMayLoseTheirScore()
    {
        for (int i = 1; i <= 10; i++)
        {
            Get<Player>("Bot" + i).score = 500;
            Do("contact Bot20/Arrow Bot" + i);
        }
        Do("frames 13");
        int reset = Enumerable.Range(1, 10).Count(i => Get<Player>("Bot" + i).score < 100);
        // Some of the ten bots, but not all of them, must fall below 100. The loss is therefore
        // random per hit, and a run where all ten or none lose their score fails.
        Assert.InRange(reset, 1, 9);
    }

    [Fact]
    public void MoveAreaPicksABotThatEnters()
    {
        var move = Get<BotColliderMove>("Bot1/MoveArea");
        Assert.True(Repeat("contact Bot1/MoveArea Bot2", () => move.otherGameObject != null));
        Assert.Equal("Bot2", move.otherGameObject.name);
    }
}
