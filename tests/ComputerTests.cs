using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Xunit;

public class ComputerTests
{
    static void ToComputer()
    {
        Play.MainGame();
        Play.Enter("ComputerPoint");
    }

    static string Text(string name) => Play.Get<TMP_Text>(name).text;

    [Fact]
    public void MailOpensInTheReader()
    {
        ToComputer();
        var mails = Engine.Named("MailItem(Clone)").ToList();
        Assert.Equal(new[] { "Opintotoimisto", "Äiti", "Kaveri" }, mails.Select(m => m.transform.GetChild(0).GetComponent<TMP_Text>().text));
        Assert.Equal("Mitä kuuluu?", mails[1].transform.GetChild(1).GetComponent<TMP_Text>().text);
        Play.Run("click MailItem(Clone)#2");
        Assert.Equal(("Äiti", "Mitä kuuluu?"), (Text("OpenSender"), Text("OpenSubject")));
        Assert.StartsWith("Hei! Soittele", Text("OpenBody"));
        Assert.Equal(1f, Play.Get<ScrollRect>("BodyScroll").verticalNormalizedPosition);
        Assert.Equal(new Color(0.6f, 0.6f, 0.6f), mails[1].GetComponent<Button>().colors.normalColor);
        Assert.Equal(Color.white, mails[0].GetComponent<Button>().colors.normalColor);
    }

    [Fact]
    public void LightGame()
    {
        ToComputer();
        Assert.True(Play.Obj("StartPanel").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        var spawned = Play.Obj("Spawned").transform;
        Assert.Equal((3, 2), (Engine.Named("Enemy(Clone)").Count(), Engine.Named("Health(Clone)").Count()));
        foreach (Transform t in spawned)
        {
            Assert.InRange(t.position.x, -4f, 4f);
            Assert.InRange(t.position.y, -3f, 3f);
        }

        Play.Run("click StartGameButton", "wait 0.5");
        Assert.False(Play.Any("StartPanel").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Audio("Fly").isPlaying);
        var enemy = Play.Get<Rigidbody2D>("Enemy(Clone)");
        var way = enemy.velocity;
        Assert.Contains(way.x, new[] { -1f, 0f, 1f });
        Play.Run("wait 0.5");
        Assert.Equal(way, enemy.velocity);
        Play.Run("wait 1.5");
        Assert.InRange(Play.Field<float>(enemy.GetComponent<ComputerGame_Enemy>(), "timer"), 0.5f, 2f);

        var light = Play.Obj("Light");
        var rb = light.GetComponent<Rigidbody2D>();
        var glow = light.GetComponent<Light2D>();
        var circle = light.GetComponent<CircleCollider2D>();
        Play.Run("hold D 0.5");
        Assert.True(rb.velocity.x > 0);
        Play.Run("press Space");
        Assert.True(rb.velocity.y > 0);

        Play.Run("touch Light Enemy(Clone)", "wait 0.05");
        Assert.Equal("1", Text("ScoreText"));
        Assert.Equal((0.75f, 0.75f, 0.375f), (glow.intensity, glow.pointLightOuterRadius, circle.radius));
        Assert.Equal(3, Engine.Named("Enemy(Clone)").Count());
        for (int i = 0; i < 6; i++) Play.Run("touch Light Health(Clone)", "wait 0.05");
        Assert.Equal((2f, 2f, 1f), (glow.intensity, glow.pointLightOuterRadius, circle.radius));
        Assert.Equal(2, Engine.Named("Health(Clone)").Count());

        for (int i = 0; i < 8; i++) Play.Run("touch Light Enemy(Clone)", "wait 0.05");
        Assert.True(Play.Obj("DeathPanel").activeSelf);
        Assert.False(Play.Audio("Fly").isPlaying);
        var at = light.transform.position;
        Play.Run("wait 0.5");
        Assert.Equal(at, light.transform.position);

        Play.Run("click EndGameButton", "wait 0.05");
        Assert.True(Play.Obj("StartPanel").activeSelf);
        Assert.Equal("0", Text("ScoreText"));
    }

    [Fact]
    public void ExitLeavesTheComputer()
    {
        // From the start panel after an arrival whose fade has moved, after End, and while playing.
        foreach (var before in new[] { new string[0], new[] { "click StartGameButton", "wait 2", "click EndGameButton" }, new[] { "click StartGameButton", "wait 0.1" } })
        {
            Game.Start();
            Play.Run("click StartButton", "wait 2.0667");
            Play.Enter("ComputerPoint");
            Play.Run(before);
            Play.Run("wait 0.3", "click ExitComputerButton");
            Assert.False(Play.Audio("Fly").isPlaying);
            Play.Run("wait 5");
            Assert.Equal("MainGame", Engine.ActiveScene);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
