using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class CleaningTests
{
    static void ToCleaning()
    {
        Play.MainGame();
        Play.Enter("CleaningPoint");
    }

    [Fact]
    public void LoadFadesInAndSpreadsTrashAndSplashes()
    {
        ToCleaning();
        Assert.Equal("CleaningMiniGame", Engine.ActiveScene);
        Assert.InRange(Play.Find<Resources>().fadeValue, -19.9f, -0.1f);
        Assert.StartsWith("Valitse hiirellä", Play.Any("InstructionText").GetComponent<TMP_Text>().text);
        var trash = Engine.Named("Trash(Clone)").ToList();
        Assert.Equal(6, trash.Count);
        Assert.All(trash, t =>
        {
            Assert.Contains(t.GetComponent<SpriteRenderer>().sprite.name, new[] { "can", "paper", "bottle" });
            Assert.InRange(t.transform.localScale.x, 0.5f, 1f);
            Assert.InRange(t.transform.position.x, -6f, 6f);
            Assert.InRange(t.transform.position.y, -3f, 3f);
        });
        var splashes = Engine.Named("WaterSplash(Clone)").Select(s => s.GetComponent<ParticleSystem>()).ToList();
        Assert.Equal(4, splashes.Count);
        Assert.All(splashes, s =>
        {
            Assert.Contains(s.shape.sprite.name, new[] { "splash1", "splash2" });
            Assert.InRange(s.shape.scale.x, 1f, 3f);
            Assert.Equal((int)(40 * s.shape.scale.x), s.main.maxParticles);
        });
        Play.Run("wait 3");
        Assert.Equal(0f, Play.Find<Resources>().fadeValue);
    }

    [Fact]
    public void ToolsPlayTheirSoundsAndFollowTheMouse()
    {
        ToCleaning();
        var mop = Play.Obj("Mop");
        Play.Run("click MopButton", "mouse 1800 100", "wait 0.5");
        Assert.True(Play.Audio("Swab").isPlaying);
        Assert.True(Cursor.visible);
        Assert.True(mop.transform.position.x > -5.9f);

        Play.Run("click VacuumButton", "wait 0.1");
        Assert.True(Play.Audio("Vacuum").isPlaying);
        Assert.False(Play.Audio("Swab").isPlaying);
        Assert.False(Cursor.visible);
        Assert.Equal(new Vector3(-6, 4, 0), mop.transform.position);
        Assert.Equal(Play.World(1800, 100).x, Play.Obj("Vacuum").transform.position.x, 3);

        Play.Run("click HandButton", "wait 0.1");
        Assert.False(Play.Audio("Vacuum").isPlaying);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void HandCarriesTrashIntoTheBin()
    {
        ToCleaning();
        var trash = Play.Obj("Trash(Clone)");
        // With no tool chosen a click on trash does nothing, and no script error is printed.
        var stdout = System.Console.Out;
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Play.Run("down Trash(Clone)", "up Trash(Clone)");
        System.Console.SetOut(stdout);
        Assert.DoesNotContain("error", log.ToString());
        Play.Run("click HandButton", "mouse 1700 200", "down Trash(Clone)", "wait 0.1");
        Assert.Equal(Play.World(1700, 200).x, trash.transform.position.x, 3);
        Play.Run("up Trash(Clone)", "touch Trash(Clone) Trashbin", "wait 0.1");
        Assert.True(trash == null);
        Assert.Equal(5, Play.Obj("TrashHolder").transform.childCount);
    }

    [Fact]
    public void QuitScoresWhatWasLeftAndGoesBack()
    {
        ToCleaning();
        Play.Run("click VacuumButton", "click HandButton");
        for (int i = 0; i < 6; i++) Play.Run("down Trash(Clone)", "up Trash(Clone)", "touch Trash(Clone) Trashbin", "wait 0.05");
        var splashes = Engine.Named("WaterSplash(Clone)").Select(s => s.GetComponent<ParticleSystem>()).ToList();
        int max = splashes.Sum(s => s.particleCount);
        Play.Run("clear Dust", "clear WaterSplash(Clone)", "clear WaterSplash(Clone)#2");
        float water = splashes.Sum(s => s.particleCount) * 100 / max;
        float expected = 100 - water * 100 / 300;

        var score = Play.Find<ScoreCounter>();
        float before = score.score;
        Play.Run("click QuitButton");
        Assert.Equal(before + expected, score.score, 3);
        Assert.True(Cursor.visible);
        Assert.False(Play.Audio("Vacuum").isPlaying);
        Play.Run("wait 3");
        Assert.Equal("MainGame", Engine.ActiveScene);
    }

    [Fact]
    public void PoorCleaningLosesScoreWithinTheFloor()
    {
        ToCleaning();
        var score = Play.Find<ScoreCounter>();
        Play.Run("type idkfa", "wait 0.1", "click QuitButton");
        Assert.Equal(-1100f, score.score);
        Play.Run("wait 0.1");
        Assert.Equal(-1000f, score.score);
    }
}
