// The MainGame scene, built in code as the editor had it: the apartment, the player, the
// interaction points, the pause menu and the phone with its endings.
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using static Build;

public static class MainGameScene
{
    /// <summary>
    /// Builds the apartment scene. Resources and ScoreCounter each carry their own post-processing
    /// Volume. The player is built before PopUps and Doors because both take it as an argument. The
    /// menu, phone, handler and lights are built last.
    /// </summary>
    public static void Build()
    {
        Camera();

        var resources = Obj("Resources", tag: "Resources");
        // The profile gets only a ColorAdjustments override. Resources receives its Volume, a day
        // length of 3600, daily money of 30, starting money of 40 and a fade-out time of 8.
        var profile = new VolumeProfile { name = "ResourcesProfile" };
        profile.Add<ColorAdjustments>();
        resources.Add<Volume>(v => v.profile = profile);
        resources.Add<Resources>(r =>
        {
            r.volume = resources.GetComponent<Volume>();
            r.dayDuration = 3600;
            r.dailyMoney = 30;
            r.money = 40;
            r.fadeOutTime = 8;
        });

        // This is a separate profile for the score counter, with Vignette, FilmGrain and
        // ColorAdjustments. Commands.Show lists only the overridden parameters of these.
        var scoreProfile = new VolumeProfile { name = "ScoreProfile" };
        scoreProfile.Add<Vignette>();
        scoreProfile.Add<FilmGrain>();
        scoreProfile.Add<ColorAdjustments>();
        var score = Obj("ScoreCounter", tag: "ScoreCounter");
        score.Add<Volume>(v => v.profile = scoreProfile);
        score.Add<ScoreCounter>(s => s.waitTime = 1);

        Obj("SavePosition", tag: "SavePosition").Add<SavePosition>();

        var player = Player();
        PopUps(player);
        Doors(player);
        Obj("Shower", null, 44, -2, "Shower").Box(1, 3, true);
        Menu();
        Phone();
        Obj("MainGameHandler").Add<MainGameHandler>();
        Lights();
    }

    static GameObject Player()
    {
        var go = Obj("Player", null, 0, -2, "Player");
        go.Add<SpriteRenderer>(s => s.sprite = Sprite("player"));
        go.Body();
        go.Add<CapsuleCollider2D>(c => c.size = new Vector2(1, 2));
        // The player holds an Animator, a silhouette sprite, three particle systems (flies, smell
        // lines, snore), and two arm HingeJoint2D limbs. Its maxima are dirty 24, clean 1, tired
        // 16 and hungry 8.
        var p = go.Add<Player>(p =>
        {
            p.anim = go.Add<Animator>();
            p.silhouette = Obj("Silhouette", go.transform).Add<SpriteRenderer>(s => s.sprite = Sprite("silhouette"));
            p.flies = Particles("Flies", go.transform, 0, 0, 1);
            p.smellLines = Particles("SmellLines", go.transform, 0, 0, 1);
            p.snore = Particles("Snore", go.transform, 0, 0, 1.2f);
            p.limbs = new[] { Obj("ArmLeft", go.transform).Add<HingeJoint2D>(), Obj("ArmRight", go.transform).Add<HingeJoint2D>() };
            p.dirtyMax = 24;
            p.cleanMax = 1;
            p.tiredMax = 16;
            p.hungryMax = 8;
        });
        return go;
    }

    static void PopUps(GameObject player)
    {
        // All six interaction points hang under one root that has DoNotDestroy.
        var root = Obj("PopUps", tag: "PopUps");
        root.Add<DoNotDestroy>();
        // The arguments are: name, x, scene to load, prompt, closed text, closing hour and closed
        // time. Cleaning and shop pass 22 and 9, and the computer passes 0 and 6.
        PopUp(root, player, "CleaningPoint", 3, "CleaningMiniGame", "Siivoa asunto (E)", "Naapurit nukkuvat jo. Siivoa huomenna.", 22, 9);
        PopUp(root, player, "ShopPoint", 6, "ShopMinigame", "Mene kauppaan (E)", "Kauppa on kiinni.", 22, 9);
        PopUp(root, player, "KitchenPoint", 15, "FoodMiniGame", "Tee ruokaa (E)", "", -1, 0);
        PopUp(root, player, "ComputerPoint", -3, "ComputerMiniGame", "Käytä tietokonetta (E)", "Olet liian väsynyt koneelle.", 0, 6);
        // isBed and isBathroomdoor are set on the returned PopUp after it is built. The bathroom
        // door passes an empty scene name.
        PopUp(root, player, "Bed", -6, "Bed", "Mene nukkumaan (E)", "", -1, 0).isBed = true;
        PopUp(root, player, "BathroomDoor", 24, "", "Kylpyhuone (E)", "", -1, 0).isBathroomdoor = true;
    }

    /// <summary>
    /// Each point is a 1.5 by 3 trigger box with a Light2D at height -2, the same height as the
    /// player. Its prompt text object is created with false and passed to the PopUp with its
    /// TMP_Text.
    /// </summary>
    static PopUp PopUp(GameObject root, GameObject player, string name, float x, string scene, string text, string closed, float closingHour, float closedTime)
    {
        var go = Obj(name, root.transform, x, -2);
        go.Box(1.5f, 3, true);
        go.Add<Light2D>();
        var textObject = Ui(name + "Text", go.transform, false);
        return go.Add<PopUp>(p =>
        {
            p.miniGameName = name;
            p.player = player.transform;
            p.text = textObject.Add<TMP_Text>();
            p.textObject = textObject;
            p.textString = text;
            p.secondText = closed;
            p.miniGame = scene;
            p.offset = new Vector3(0, 2, 0);
            p.miniGameClosingHour = closingHour;
            p.miniGameClosedTime = closedTime;
            // A negative closing hour marks the point as never closing. The kitchen, bed and
            // bathroom door pass -1; the computer's hour of 0 still counts as a closing time.
            p.noClosingTime = closingHour < 0;
        });
    }

    static void Doors(GameObject player)
    {
        // Door1 in the kitchen leads to Door2 in the bathroom; the side doors join the living room and the kitchen.
        Door(player, "Door1", 24, 20, 0, 5, out var door1);
        Door(player, "Door2", 40, 44, 0, 5, out var door2);
        Door(player, "SideDoorLeft", 8, 0, 0, 5, out var left);
        Door(player, "SideDoorRight", 12, 20, 0, 5, out var right);
        // The pairs are linked only after all four doors exist, because each door needs the
        // other's component.
        door1.pairedDoor = door2; door2.pairedDoor = door1;
        left.pairedDoor = right; right.pairedDoor = left;
    }

    static void Door(GameObject player, string name, float x, float camX, float camY, float camSize, out Door door)
    {
        var go = Obj(name, null, x, -2);
        go.Box(1, 3, true);
        // Each door stores the player, a camera position with z fixed at -10, and a camera size.
        door = go.Add<Door>(d => { d.player = player; d.CamPos = new Vector3(camX, camY, -10); d.CamSize = camSize; });
    }

    static void Menu()
    {
        // The root is tagged PauseMenu. Its three buttons call Return, StartMainMenu and ExitGame
        // on the Menu component.
        var root = Obj("Menu", tag: "PauseMenu");
        var panel = Ui("PauseMenu", root.transform);
        var menu = root.Add<Menu>(m => { m.pauseMenu = panel; m.instructionText = Text("InstructionText", panel.transform); });
        Button("ReturnButton", panel.transform, menu, "Return");
        Button("MainMenuButton", panel.transform, menu, "StartMainMenu");
        Button("MenuExitButton", panel.transform, menu, "ExitGame");
    }

    static void Phone()
    {
        var canvas = Ui("PhoneCanvas", null).transform;
        var phoneGo = Ui("Phone", canvas);
        ((RectTransform)phoneGo.transform).anchoredPosition = new Vector2(0, -432);
        var phone = phoneGo.Add<Phone>();
        var callingBox = Ui("CallingBox", canvas, false);
        var endScene = Ui("EndScene", canvas, false);
        endScene.Add<Image>();
        // callingText has four entries, the first one empty, while endScenes has three sprites,
        // for friend, nurse and counselor.
        phone.Set("timeOfDay", Text("PhoneClock", phoneGo.transform))
            .Set("callingText", new[] { "", "Soitetaan kaverille...", "Soitetaan terveydenhoitajalle...", "Soitetaan opinto-ohjaajalle..." })
            .Set("callingBox", callingBox)
            .Set("callingBoxText", Text("CallingText", callingBox.transform))
            .Set("endScene", endScene)
            .Set("endScenes", new[] { Sprite("EndFriend"), Sprite("EndNurse"), Sprite("EndCounselor") });
        // PhoneNoHide is given the phone's transform.
        Ui("PhoneNoHide", canvas).Add<NoHide>().Set("phonePosition", phoneGo.transform);

        var chat = Ui("ChatScreen", phoneGo.transform, false);
        var calendar = Ui("CalendarScreen", phoneGo.transform, false);
        Text("CalendarText", calendar.transform, "Ma: luento 10-12\nKe: kauppapäivä\nPe: palautus");
        // Each screen has an open button on the phone and a close button on the screen itself, and
        // both pass the screen object. SkipTime is given 2.
        Button("ChatButton", phoneGo.transform, phone, "OpenScreen", chat);
        Button("ChatCloseButton", chat.transform, phone, "StartScreen", chat);
        Button("CalendarButton", phoneGo.transform, phone, "OpenScreen", calendar);
        Button("CalendarCloseButton", calendar.transform, phone, "StartScreen", calendar);
        Button("SkipTimeButton", phoneGo.transform, phone, "SkipTime", 2f);
        Button("SpeedButton", phoneGo.transform, phone, "Speedster");
        // The three call buttons sit on the chat screen with target scores 750, 500 and 250.
        CallButton(chat, phone, "CallKaveri", "kaveri", 750);
        CallButton(chat, phone, "CallHoitsu", "hoitsu", 500);
        CallButton(chat, phone, "CallOpo", "opo", 250);

        var textBox = Ui("EndTextBox", endScene.transform, false);
        var credits = Ui("Credits", canvas, false);
        Text("CreditsText", credits.transform, "Kiitos pelaamisesta!\nTekijät: Arki-tiimi");
        var endings = endScene.Add<Endings>()
            .Set("textField", Text("EndText", textBox.transform))
            .Set("textBgImg", textBox.Add<Image>())
            .Set("credits", credits)
            .Set("endDialogsFriend", Lines(new Color(1f, 0.9f, 0.6f), "Kaveri vastaa heti: \"Hei! Pitkästä aikaa!\"",
                "Lähdette yhdessä kävelylle ja juttelette pitkään.", "Arki tuntuu taas kevyemmältä."))
            .Set("endDialogsNurse", Lines(new Color(0.7f, 0.9f, 1f), "Terveydenhoitaja kuuntelee rauhassa.",
                "Saat ajan ja tukea jaksamiseen.", "Ensimmäinen askel on otettu."))
            .Set("endDialogsCounselor", Lines(new Color(0.8f, 1f, 0.8f), "Opinto-ohjaaja auttaa tekemään suunnitelman.",
                "Opinnot etenevät pienin askelin.", "Tulevaisuus näyttää selkeämmältä."));
        Button("CreditsExitButton", credits.transform, endings, "ExitGame");
    }

    static void CallButton(GameObject chat, Phone phone, string name, string person, int targetScore)
    {
        // Every call button starts non-interactable. Its CallBtn holds the target score, endScene
        // 1 and the button.
        var btn = Button(name, chat.transform, phone, "CallPerson", person);
        btn.interactable = false;
        btn.gameObject.Add<CallBtn>().Set("targetScore", targetScore).Set("endScene", 1).Set("btn", btn);
    }

    /// <summary>
    /// Every line of one ending gets the same background colour.
    /// </summary>
    static EndingSpeech[] Lines(Color color, params string[] lines) =>
        System.Array.ConvertAll(lines, l => new EndingSpeech { text = l, backgroundColor = color });

    static void Lights()
    {
        Obj("CeilingLight", null, 0, 3).Add<Light2D>().gameObject.Add<Flicker>();
        Obj("CeilingLight2", null, 20, 3).Add<Light2D>().gameObject.Add<Flicker>();
        var screen = Obj("ComputerScreenLight", null, -3, -1).Add<Light2D>();
        var global = Obj("GlobalLight").Add<Light2D>();
        // EnvironmentHandler gets the computer screen light as a one-element array, and the global
        // light.
        Obj("Environment").Add<EnvironmentHandler>(e => { e.computerScreen = new[] { screen }; e.globalLight = global; });
    }
}
