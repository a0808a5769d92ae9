// The MainMenu scene, built in code as the editor had it.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class MainMenuScene
{
    public static void Build()
    {
        Camera();
        var audio = Obj("AudioManager", tag: "AudioManager").Add<AudioManager>();
        // Nine sounds are built. Stomach and Grab use a volume factor of 0.7 and the rest use 1.
        // All loop except Grab and Splash.
        audio.sounds = new[] { "Stomach", "Shower", "Swab", "Vacuum", "Grab", "Fly", "Refrigerator", "Splash", "Boil" }
            .Select(n => Sound(n, n == "Stomach" || n == "Grab" ? 0.7f : 1f, n != "Grab" && n != "Splash")).ToArray();
        audio.musics = new[] { Sound("piano", 1f, true), Sound("sadday", 1f, true), Sound("happy", 0.8f, true) };

        var canvas = Ui("MenuCanvas", null).transform;
        Text("Title", canvas, "Arki");
        var handler = Obj("MainMenuHandler").Add<MainMenuHandler>();
        // BlackScreen is a black Image on the menu canvas, handed to MainMenuHandler.
        handler.Set("blackScreen", Ui("BlackScreen", canvas).Add<Image>(i => i.color = Color.black));
        Button("StartButton", canvas, handler, "StartGame");
        Button("ExitButton", canvas, handler, "ExitGame");
        VolumeSlider("MusicSlider", canvas, "musics");
        VolumeSlider("SoundSlider", canvas, "sounds");
    }

    /// <summary>
    /// Each sound gets a new, empty AudioClip named after the sound.
    /// </summary>
    static Sound Sound(string name, float factor, bool loop) =>
        new Sound { name = name, clip = new AudioClip { name = name }, volumeFactor = factor, loop = loop };

    /// <summary>
    /// The slider starts at 0.5 and, when its value changes, calls AudioSlider.Sliding through a
    /// persistent listener. volumeMeterName is "musics" or "sounds", matching the AudioManager
    /// arrays.
    /// </summary>
    static void VolumeSlider(string name, Transform canvas, string meter)
    {
        var go = Ui(name, canvas);
        var slider = go.Add<Slider>(s => s.value = 0.5f);
        var audioSlider = go.Add<AudioSlider>().Set("volumeMeterName", meter);
        slider.onValueChanged.AddPersistentListener(audioSlider, "Sliding");
    }
}
