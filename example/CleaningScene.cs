// The CleaningMiniGame scene, built in code as the editor had it: trash, water splashes, dust, the tools.
using UnityEngine;
using static Build;

/// <summary>
/// Builds the cleaning scene from two prefabs: a Trash object and a WaterSplash particle object.
/// They go into CleaningMinigame together with its counts (6 trash, 4 splashes), two area boxes and
/// holder transforms.
/// </summary>
public static class CleaningScene
{
    public static void Build()
    {
        Camera();
        var prefabs = Prefabs();
        var sprites = new[] { Sprite("can"), Sprite("paper"), Sprite("bottle") };

        // Set assigns a field by its name as a string, so the compiler does not check that Trash
        // still has fields called sprites, openHand, closedHand and scale.
        var trash = Obj("Trash", prefabs);
        trash.Add<SpriteRenderer>();
        trash.Body();
        trash.Box(0.5f, 0.5f);
        trash.Add<Trash>().Set("sprites", sprites).Set("openHand", Sprite("openHand")).Set("closedHand", Sprite("closedHand")).Set("scale", 0.5f);

        var splash = Obj("WaterSplash", prefabs);
        splash.Add<ParticleSystem>(p => p.maxParticles = 40);
        splash.Add<WaterSplash>(w => w.sprites = new[] { Sprite("splash1"), Sprite("splash2") });

        var trashArea = Obj("TrashArea").Box(12, 6, true);
        var waterArea = Obj("WaterArea").Box(12, 6, true);
        // This is the component that QuitButton targets at the end of Build, so the quit call
        // reaches CleaningMinigame.QuitMinigame.
        var game = Obj("CleaningMinigame").Add<CleaningMinigame>(c =>
        {
            c.trashCount = 6;
            c.trash = trash;
            c.trashArea = trashArea;
            c.trashHolder = Obj("TrashHolder").transform;
            c.waterArea = waterArea;
            c.waterParticleHolder = Obj("WaterHolder").transform;
            c.dustParticles = Particles("Dust", null, 300);
            c.waterParticle = splash;
            c.waterParticleCount = 4;
        });

        var tools = Obj("CleanerTools").Add<CleanerTools>(t => t.force = 800);
        var canvas = Ui("ToolCanvas", null).transform;
        // Three tools sit at x = -6, -4 and -2. Each gets a button on ToolCanvas that calls
        // CleanerTools.SelectTool with that tool's object. Only Hand gets a sprite, the open hand.
        foreach (var (name, x) in new[] { ("Mop", -6f), ("Vacuum", -4f), ("Hand", -2f) })
        {
            var tool = Obj(name, null, x, 4);
            tool.Body();
            tool.Box(0.5f, 0.5f, true);
            if (name == "Hand") tool.Add<SpriteRenderer>(s => s.sprite = Sprite("openHand"));
            Button(name + "Button", canvas, tools, "SelectTool", tool);
        }
        Obj("Trashbin", null, 7, -3, "Trashbin").Box(1.5f, 2);
        Button("QuitButton", canvas, game, "QuitMinigame");
    }
}
