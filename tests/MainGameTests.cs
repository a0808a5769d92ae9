using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using Xunit;

public class MainGameTests
{
    [Fact]
    public void WalkingAndDoors()
    {
        Play.MainGame();
        var player = Play.Obj("Player");
        var p = player.GetComponent<Player>();
        Play.Run("hold D 1");
        Assert.InRange(player.transform.position.x, 3f, 3.5f);
        Assert.True(p.anim.GetBool("Moving"));
        Play.Run("hold A 0.5");
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Assert.True(p.silhouette.flipX);
        Play.Run("wait 0.1");
        Assert.False(p.anim.GetBool("Moving"));

        Play.Run("touch Player Door1", "press E", "part Player Door1");
        Assert.Equal(40f, player.transform.position.x, 3);
        Assert.Equal(new Vector3(44, 0, -10), Camera.main.transform.position);
        Play.Run("touch Player Door2", "press E", "part Player Door2");
        Assert.Equal(new Vector3(20, 0, -10), Camera.main.transform.position);

        Play.Run("touch Player SideDoorLeft", "hold D 0.1");
        Assert.InRange(player.transform.position.x, 12f, 12.1f);
        Assert.Equal(new Vector3(20, 0, -10), Camera.main.transform.position);
    }

    [Fact]
    public void ClockRunsAndDaysBringMoney()
    {
        Play.MainGame();
        var r = Play.Find<Resources>();
        Assert.Equal("08:00", Play.Get<TMP_Text>("PhoneClock").text);
        Play.Run("wait 150");
        Assert.Equal("09:00", Play.Get<TMP_Text>("PhoneClock").text);
        for (int i = 0; i < 8; i++) Play.Run("click SkipTimeButton", "wait 0.05");
        Assert.Equal(1, r.daysPassed);
        Assert.Equal(70f, r.money);
    }

    [Fact]
    public void NeedsRunDownAndTheShowerCleans()
    {
        Play.MainGame();
        var p = Play.Find<Player>();
        var score = Play.Find<ScoreCounter>();
        for (int i = 0; i < 12; i++) Play.Run("click SkipTimeButton");
        Play.Run("wait 11");
        Assert.True(p.flies.particleCount >= 1 && p.smellLines.particleCount >= 1 && p.snore.particleCount >= 1);
        Assert.True(Play.Audio("Stomach").isPlaying);
        Assert.Equal(new[] { 1.5f, 1.5f, 1.5f }, new[] { score.dirtyFactor, score.tiredFactor, score.hungryFactor });

        Play.Run("touch Player Shower", "wait 151");
        Assert.Equal(0, p.flies.particleCount);
        Assert.Equal(0, p.smellLines.particleCount);
        Assert.True(p.timeUntilDirty > 3500);
        Assert.Equal(1f, score.dirtyFactor);
        float before = score.score;
        Play.Run("wait 0.1", "part Player Shower");
        Assert.Equal(before + 25, score.score);
    }

    [Fact]
    public void BedShiftsEightHoursAndRests()
    {
        Play.MainGame();
        var p = Play.Find<Player>();
        var r = Play.Find<Resources>();
        Play.Run("wait 10", "touch Player Bed", "wait 0.1", "press E", "wait 1");
        Assert.True(r.fadeValue < -5);
        Play.Run("wait 4");
        Assert.StartsWith("16:0", r.TimeOfDay());
        Assert.Equal(0f, r.fadeValue);
        Assert.True(p.timeUntilTired > 2390);
        Assert.True(p.timeUntilHungry < 0);
    }

    [Fact]
    public void ScoreFallsAndDrivesTheMood()
    {
        Play.MainGame();
        var sc = Play.Find<ScoreCounter>();
        var p = Play.Find<Player>();
        sc.GetComponent<Volume>().profile.TryGet(out ColorAdjustments colour);
        float before = sc.score;
        Play.Run("wait 25");
        Assert.InRange(before - sc.score, 4.5f, 5.5f);

        Play.Run("type iddqd", "wait 0.1");
        Assert.Equal(1000f, sc.score);
        Assert.Equal(0f, colour.saturation.value, 3);
        Assert.Equal(0f, p.limbs[0].limits.max, 3);

        Play.Run("type idkfa", "wait 0.1");
        Assert.Equal(-1000f, sc.score);
        Assert.Equal(-100f, colour.saturation.value, 3);
        Assert.Equal(20f, p.limbs[0].limits.max, 3);

        var light = Play.Get<Light2D>("CeilingLight");
        var screen = Play.Get<Light2D>("ComputerScreenLight");
        var seen = new HashSet<float>();
        var pulse = new HashSet<float>();
        for (int i = 0; i < 20; i++)
        {
            Play.Run("wait 0.1");
            seen.Add(light.intensity);
            pulse.Add(screen.intensity);
        }
        Assert.True(seen.Count > 3 && seen.Any(x => x != 1f));
        Assert.True(pulse.Count > 10 && pulse.All(x => x >= 0 && x <= 0.75f));
    }

    [Fact]
    public void PointLoadsItsSceneAndTheExitDoorLeadsBack()
    {
        Play.MainGame();
        var player = Play.Obj("Player");
        Play.Run("touch Player Door1", "press E", "part Player Door1", "touch Player ShopPoint", "wait 0.1");
        Assert.Equal("Mene kauppaan (E)", Play.Get<TMP_Text>("ShopPointText").text);
        Play.Run("press E", "wait 2.7");
        Assert.Equal("ShopMinigame", Engine.ActiveScene);
        Assert.False(player.activeSelf);
        Assert.False(Play.Any("ShopPoint").activeSelf);

        Play.Run("touch ShopPlayer ExitDoor", "wait 6");
        Assert.Equal("MainGame", Engine.ActiveScene);
        Assert.Equal(new Vector3(40, -2, 0), player.transform.position);
        Assert.Equal(new Vector3(44, 0, -10), Camera.main.transform.position);
        Assert.Equal(0f, Play.Find<Resources>().fadeValue);
        foreach (var name in new[] { "Player", "Resources", "ScoreCounter", "SavePosition", "PopUps", "Menu" })
            Assert.Single(Engine.Named(name, true));
    }

    [Fact]
    public void ClosedPointShowsItsSecondText()
    {
        Play.MainGame();
        for (int i = 0; i < 7; i++) Play.Run("click SkipTimeButton");
        Play.Run("touch Player ShopPoint", "wait 0.1", "press E", "wait 3");
        Assert.Equal("Kauppa on kiinni.", Play.Get<TMP_Text>("ShopPointText").text);
        Assert.Equal("MainGame", Engine.ActiveScene);
    }

    [Fact]
    public void PauseMenuStopsTimeAndLeadsToTheMainMenu()
    {
        Play.MainGame();
        var panel = Play.Any("PauseMenu");
        Play.Run("press Escape");
        Assert.True(panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Menu.paused);
        Assert.StartsWith("Liiku huoneistossa", Play.Get<TMP_Text>("InstructionText").text);
        Play.Run("press Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Menu.paused);
        Play.Run("press Escape", "click ReturnButton", "wait 0.1");
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Play.Run("press Escape", "click MainMenuButton", "wait 3");
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.True(Play.Audio("piano").isPlaying);
        Assert.False(Play.Audio("sadday").isPlaying);
        Play.Run("press Escape");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void PauseMenuExitQuits()
    {
        Play.MainGame();
        Play.Run("press Escape", "click MenuExitButton");
        Assert.True(Engine.QuitRequested);
    }
}
