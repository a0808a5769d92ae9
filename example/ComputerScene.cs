// The ComputerMiniGame scene, built in code as the editor had it: the mail and the light game.
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using static Build;

public static class ComputerScene
{
    /// <summary>
    /// Builds two games on one canvas. The mail app fills Inbox from a MailItem prefab and three
    /// Email records. The light game uses the Light object as the player, which spawns Enemy and
    /// Health prefabs into Spawned and is started and ended by buttons.
    /// </summary>
    public static void Build()
    {
        Camera();
        var prefabs = Prefabs();
        var canvas = Ui("ComputerCanvas", null).transform;

        var mailItem = Ui("MailItem", prefabs);
        var mailButton = mailItem.Add<Button>();
        var mail = mailItem.Add<Mail>().Set("senderField", Text("MailSender", mailItem.transform))
            .Set("subjectField", Text("MailSubject", mailItem.transform)).Set("color", new Color(0.6f, 0.6f, 0.6f));
        // The listener binds Mail.OpenMail by name as a string, which the compiler does not check.
        mailButton.onClick.AddPersistentListener(mail, "OpenMail");
        Obj("MailApp").Add<MailScripts>().Set("emailPrefab", mailItem).Set("emailParent", Ui("Inbox", canvas).transform)
            .Set("emails", new[]
            {
                new Email { sender = "Opintotoimisto", subject = "Kurssi-ilmoittautuminen", body = "Muista ilmoittautua kevään kursseille perjantaihin mennessä." },
                new Email { sender = "Äiti", subject = "Mitä kuuluu?", body = "Hei! Soittele kun ehdit. Muista syödä kunnolla." },
                new Email { sender = "Kaveri", subject = "Pelti-ilta", body = "Pelataan lauantaina, tuu mukaan jos jaksat!" }
            });
        // The three fields of the open mail differ by the tags sender, subject and body.
        Text("OpenSender", canvas, tag: "sender");
        Text("OpenSubject", canvas, tag: "subject");
        var scroll = Ui("BodyScroll", canvas);
        scroll.Add<ScrollRect>();
        Text("OpenBody", scroll.transform, tag: "body");

        // Enemy and Health are tagged with their own names and each gets a circle collider of
        // radius 0.3. Only the enemy gets Body().
        var enemy = Obj("Enemy", prefabs, tag: "Enemy");
        enemy.Body();
        enemy.Add<CircleCollider2D>(c => c.radius = 0.3f);
        enemy.Add<ComputerGame_Enemy>().Set("speed", 1f).Set("timerMax", 2f);
        var health = Obj("Health", prefabs, tag: "Health");
        health.Add<CircleCollider2D>(c => c.radius = 0.3f);

        var startPanel = Ui("StartPanel", canvas);
        var deathPanel = Ui("DeathPanel", canvas, false);
        Text("DeathText", deathPanel.transform, "Valo sammui!");
        var light = Obj("Light");
        light.Body();
        light.Add<CircleCollider2D>();
        light.Add<Light2D>();
        // The player starts with 3 enemies and 2 health. Its bounds are 4 vertically and 3
        // horizontally. It holds both prefabs, both panels, the holder for spawned objects and the
        // score text, which starts at "0".
        var player = light.Add<ComputerGame_Player>().Set("speed", 2f).Set("force", 3f)
            .Set("verticalBounds", 4f).Set("horizontalBounds", 3f).Set("startingEnemies", 3).Set("startingHealth", 2)
            .Set("enemyPrefab", enemy).Set("healthPrefab", health)
            .Set("deathPanel", deathPanel).Set("startPanel", startPanel).Set("spawnedHolder", Obj("Spawned").transform)
            .Set("scoreText", Text("ScoreText", canvas, "0"));
        // The start button sits on StartPanel itself. The end and exit buttons sit on the canvas.
        Button("StartGameButton", startPanel.transform, player, "StartGame");
        Button("EndGameButton", canvas, player, "EndGame");
        var exit = Obj("ComputerExit").Add<ComputerExitGame>();
        Button("ExitComputerButton", canvas, exit, "ExitMinigame");
    }
}
