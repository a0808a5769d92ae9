using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PhoneTests
{
    [Fact]
    public void PhoneRisesOpensScreensAndSkipsTime()
    {
        Play.MainGame();
        var phone = (RectTransform)Play.Obj("Phone").transform;
        Play.Run("hover Phone");
        // Hovering the phone raises it to the origin, and leaving drops it 432 units. Hovering
        // PhoneNoHide also keeps it raised.
        Assert.Equal(Vector2.zero, phone.anchoredPosition);
        Play.Run("leave Phone");
        Assert.Equal(new Vector2(0, -432), phone.anchoredPosition);
        Play.Run("hover PhoneNoHide");
        Assert.Equal(Vector2.zero, phone.anchoredPosition);

        Play.Run("click ChatButton");
        Assert.True(Play.Any("ChatScreen").activeSelf);
        Play.Run("click ChatCloseButton", "click CalendarButton");
        Assert.False(Play.Any("ChatScreen").activeSelf);
        Assert.True(Play.Any("CalendarScreen").activeSelf);
        Play.Run("click CalendarCloseButton");
        Assert.False(Play.Any("CalendarScreen").activeSelf);

        var p = Play.Find<Player>();
        float dirty = p.timeUntilDirty, hungry = p.timeUntilHungry, tired = p.timeUntilTired;
        // Skipping sets the clock to 10:00 and takes 300 s off each need timer. The extra 0.2 s
        // allows for the 0.1 s wait ticking normally.
        Play.Run("click SkipTimeButton", "wait 0.1");
        Assert.Equal("10:00", Play.Get<TMP_Text>("PhoneClock").text);
        Assert.InRange(dirty - p.timeUntilDirty, 300f, 300.2f);
        Assert.InRange(hungry - p.timeUntilHungry, 300f, 300.2f);
        Assert.InRange(tired - p.timeUntilTired, 300f, 300.2f);

        // The speed button sets timeScale to 100. The clock check uses only the "10:4" prefix, so
        // the exact minute reached may vary.
        Play.Run("click SpeedButton", "wait 1");
        Assert.Equal(100f, Time.timeScale);
        Assert.StartsWith("10:4", Play.Get<TMP_Text>("PhoneClock").text);
    }

    [Fact]
    public void CallingTheCounselorEndsTheGameWithItsEnding()
    {
        Play.MainGame();
        Play.Run("click ChatButton", "wait 0.1");
        // The call buttons start out not interactable. Typing "iddqd" makes them clickable.
        Assert.Equal("CallOpo is not interactable", Play.Run("click CallOpo"));
        Play.Run("type iddqd", "wait 0.1");
        Assert.Equal("clicked CallOpo", Play.Run("click CallOpo"));
        // A call disables the player, every PopUp, the menu and the score counter.
        Assert.False(Play.Find<Player>().enabled);
        Assert.All(Object.FindObjectsOfType<PopUp>(), x => Assert.False(x.enabled));
        Assert.False(Play.Find<Menu>().enabled);
        Assert.False(Play.Find<ScoreCounter>().enabled);
        Assert.Equal("Soitetaan opinto-ohjaajalle...", Play.Get<TMP_Text>("CallingText").text);
        // The happy track starts within 2 s of the call.
        Play.Run("wait 2");
        Assert.True(Play.Audio("happy").isPlaying);

        // After 8 s in total, the ending image named for the call is showing and the calling box
        // is hidden.
        Play.Run("wait 6");
        var end = Play.Obj("EndScene");
        Assert.Equal("EndCounselor", end.GetComponent<Image>().sprite.name);
        Assert.False(Play.Any("CallingBox").activeSelf);
        // Each Space advances the ending text by one line. Two more presses reach the last line.
        Play.Run("press Space");
        Assert.Equal("Opinto-ohjaaja auttaa tekemään suunnitelman.", Play.Get<TMP_Text>("EndText").text);
        Assert.Equal(new Color(0.8f, 1f, 0.8f), Play.Get<Image>("EndTextBox").color);
        Play.Run("press Space", "press Space");
        Assert.Equal("Tulevaisuus näyttää selkeämmältä.", Play.Get<TMP_Text>("EndText").text);
        // The final Space plus 11 s replaces the ending with the credits.
        Play.Run("press Space", "wait 11");
        Assert.False(end.activeSelf);
        Assert.True(Play.Obj("Credits").activeSelf);
        Play.Run("click CreditsExitButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EachCallShowsItsOwnTextAndEnding()
    {
        // Each pass restarts the game, so every call begins from fresh state.
        foreach (var (button, text, sprite) in new[] { ("CallKaveri", "Soitetaan kaverille...", "EndFriend"), ("CallHoitsu", "Soitetaan terveydenhoitajalle...", "EndNurse") })
        {
            Play.MainGame();
            Play.Run("click ChatButton", "type iddqd", "wait 0.1", "click " + button);
            Assert.Equal(text, Play.Get<TMP_Text>("CallingText").text);
            Play.Run("wait 8");
            Assert.Equal(sprite, Play.Get<Image>("EndScene").sprite.name);
        }
    }
}
