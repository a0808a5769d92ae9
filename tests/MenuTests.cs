using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartFadesTheMusicAndLoadsTheGame()
    {
        Game.Start();
        var black = Play.Get<Image>("BlackScreen");
        Assert.True(Play.Audio("piano").isPlaying);
        Assert.True(black.color.a > 0.9f);
        // Within 1.1 s the black screen fades from nearly opaque to almost clear, while the menu's
        // piano track plays.
        Play.Run("wait 1.1");
        Assert.True(black.color.a < 0.05f);

        // 0.3 s after the click, the screen is partly dark again (alpha 0.2 to 0.4), the piano is
        // below half volume and the game track has already started.
        Play.Run("click StartButton", "wait 0.3");
        Assert.True(Play.Audio("sadday").isPlaying);
        Assert.True(Play.Audio("piano").volume < 0.5f);
        Assert.InRange(black.color.a, 0.2f, 0.4f);
        Play.Run("wait 0.5");
        // By 0.8 s the piano has stopped but the scene is still MainMenu. It only becomes MainGame
        // by 1.3 s, and the game track keeps playing through the load.
        Assert.False(Play.Audio("piano").isPlaying);
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Play.Run("wait 0.5");
        Assert.Equal("MainGame", Engine.ActiveScene);
        Assert.True(Play.Audio("sadday").isPlaying);
    }

    [Fact]
    public void ExitButtonQuits()
    {
        Game.Start();
        Play.Run("click ExitButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SlidersSetTheMusicsOrTheSounds()
    {
        Game.Start();
        var audio = Play.Find<AudioManager>();
        Play.Run("slide MusicSlider 0.2");
        Assert.All(audio.musics, m => Assert.Equal(0.2f, m.volume, 4));
        // The "happy" track carries its own 0.8 factor, so the slider's 0.2 gives it 0.16.
        Assert.Equal(0.2f * 0.8f, Play.Audio("happy").volume, 4);
        // Moving the music slider leaves every sound at 0.5.
        Assert.All(audio.sounds, s => Assert.Equal(0.5f, s.volume));

        Play.Run("slide SoundSlider 0.3");
        // "Stomach" carries a 0.7 factor, so the sound slider's 0.3 gives it 0.21. Music stays at
        // 0.2.
        Assert.Equal(0.3f * 0.7f, Play.Audio("Stomach").volume, 4);
        Assert.Equal(0.2f, audio.musics[0].volume, 4);
    }

    [Fact]
    public void TypedInputAnswersEachCommand()
    {
        Game.Start();
        // A failing command returns a message instead of throwing, and it leaves the scene
        // unchanged.
        Assert.Equal("no such object: Nothing", Play.Run("click Nothing"));
        Assert.Equal("no such key: Banana", Play.Run("press Banana"));
        Assert.Equal("no such key: 1", Play.Run("press 1"));
        Assert.StartsWith("unknown command 'jump'", Play.Run("jump"));
        Assert.Equal("MainMenu", Engine.ActiveScene);
        var show = Play.Run("show");
        Assert.Contains("scene MainMenu", show);
        Assert.Contains("StartButton: button, can be clicked", show);
        Assert.Contains("Music_0_piano: audio piano plays, volume 0.5", show);
        Assert.Contains("volumeMeterName: \"musics\"", Play.Run("inspect MusicSlider"));
    }
}
