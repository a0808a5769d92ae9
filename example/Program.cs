// The start program: does the Unity player's part. It registers each scene's builder, loads
// MainMenu and reads typed commands from standard input, one a line.
using System;
using UnityEngine;

public static class Game
{
    // A fresh engine with every scene registered and MainMenu loaded.
    public static void Start()
    {
        Engine.Reset();
        Menu.paused = false;
        Engine.RegisterScene("MainMenu", MainMenuScene.Build);
        Engine.RegisterScene("MainGame", MainGameScene.Build);
        Engine.RegisterScene("CleaningMiniGame", CleaningScene.Build);
        Engine.RegisterScene("ShopMinigame", ShopScene.Build);
        Engine.RegisterScene("FoodMiniGame", FoodScene.Build);
        Engine.RegisterScene("ComputerMiniGame", ComputerScene.Build);
        Engine.LoadScene("MainMenu");
        Engine.Frame(1f / 60f);
    }

    public static void Main()
    {
        Start();
        Console.WriteLine("Arki. " + Commands.Help);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var answer = Commands.Run(line);
            if (answer != "") Console.WriteLine(answer);
        }
        if (Engine.QuitRequested) Console.WriteLine("the game quit");
    }
}
