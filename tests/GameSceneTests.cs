using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest
{
    public GameSceneTests()
    {
        Engine.Load("PartidaOffline");
    }

    [Fact]
    public void BotsGetANameAndAScore()
    {
        Do("frames 1");
        for (int i = 1; i < 30; i++)
        {
            var player = Get<Player>("Bot" + i);
            Assert.Matches("^Archer(0[0-9][0-9]|1[0-7][0-9]|18[0-8])$", player.username);
            Assert.InRange(player.score, 0, 999);
        }
    }

    [Fact]
    public void FinishedSmokeIsDestroyedOrOnlyDeactivated()
    {
        Do("frames 1", "contact Bot1/Arrow Bot2", "contact Bot3/Arrow Bot4", "frames 1");
        var smokes = Engine.All().Where(g => g.name == "Humo(Clone)").ToArray();
        Assert.Equal(2, smokes.Length);
        smokes[1].GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        Do("frames 90");
        Assert.True(smokes[0] == null);
        Assert.False(smokes[1] == null);
        Assert.False(smokes[1].activeSelf);
    }
}
