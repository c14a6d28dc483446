/*
 * Checks the fade, the dialogue window and the timer, each driven through its own calls and
 * counted frames after Play.Stage. Each callback is an ActionCallable lambda that counts its
 * calls, which shows when it fires and that it fires only once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
    [Fact]
    public void FadeOutCoversFadeInClearsAndTheCallbackRunsOnce()
    {
        Play.Stage();
        Fade fade = Play.Find<Fade>("Fade");
        Image image = fade.GetComponent<Image>();
        int calls = 0;
        fade.setCompleteFunc(new ActionCallable(() => calls++));
        fade.fadeOut();
        Play.Frames(25);
        // Half the fade takes 25 frames and full coverage takes 50, after which the callback runs
        // once; the next fade, with no new callback set, calls nothing.
        Assert.Equal(0.5f, image.color.a, 3);
        Play.Frames(30);
        Assert.Equal(1f, image.color.a);
        Assert.Equal(1, calls);
        fade.fadeIn();
        Play.Frames(60);
        Assert.Equal(1, calls);
        fade.setCompleteFunc(new ActionCallable(() => calls++));
        fade.fadeIn();
        Play.Frames(25);
        Assert.Equal(0.5f, image.color.a, 3);
        Play.Frames(30);
        Assert.Equal(0f, image.color.a);
        Assert.Equal(2, calls);
        fade.fadeOut();
        Play.Frames(60);
        Assert.Equal(2, calls);
        // With _fadeNum at 0.25, a fade takes four frames, 1 / 0.25, instead of fifty.
        fade._fadeNum = 0.25f;
        fade.setCompleteFunc(new ActionCallable(() => calls++));
        fade.fadeIn();
        Play.Frames(4);
        Assert.Equal(3, calls);
    }

    [Fact]
    public void DialogueWindowFadesInTypesCallsBackThenHidesThreeSecondsLater()
    {
        Play.Stage();
        SerifWindow window = Play.Find<SerifWindow>("SerifWindow");
        Image image = window.GetComponent<Image>();
        Text text = Play.Find<Text>("Text");
        int calls = 0;
        window.setVisible(true);
        window.setTextColor(0, 1, 0);
        window.setTextAnimation("abc", 4, new ActionCallable(() => calls++));
        // With 4 as the second argument, typing begins on frame 17, after the window has reached
        // 0.8 alpha, and all three letters are shown by frame 27, when the callback has run once.
        Play.Frames(16);
        Assert.Equal(0.8f, image.color.a, 3);
        Assert.Equal(string.Empty, text.text);
        Play.Frames(1);
        Assert.Equal("a", text.text);
        Play.Frames(10);
        Assert.Equal("abc", text.text);
        Assert.Equal(1, calls);
        Assert.Equal(new Color(0f, 1f, 0f), text.color);
        // The text stays for 150 frames after it is complete, three seconds at the 50 frames a
        // second that the timer test implies, and the window has faded out 20 frames after the
        // text clears.
        Play.Frames(149);
        Assert.Equal("abc", text.text);
        Play.Frames(1);
        Assert.Equal(string.Empty, text.text);
        Play.Frames(20);
        Assert.Equal(0f, image.color.a);
    }

    [Fact]
    public void TimerCallsBackAfterItsSeconds()
    {
        Play.Stage();
        TimerFunc timer = (TimerFunc)new GameObject("object").AddComponent(typeof(TimerFunc));
        int calls = 0;
        timer.setFunc(new ActionCallable(() => calls++), 1);
        // One second takes 50 frames, so 49 are not enough.
        Play.Frames(49);
        Assert.Equal(0, calls);
        Play.Frames(1);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void TimerStoppedOrSetAgainDropsThePendingCall()
    {
        Play.Stage();
        TimerFunc timer = (TimerFunc)new GameObject("object").AddComponent(typeof(TimerFunc));
        string called = string.Empty;
        timer.setFunc(new ActionCallable(() => called += "a"), 1);
        timer.stopFunc();
        // stopFunc drops the first call, and setting again 25 frames in drops the second, so only
        // the last one fires.
        Play.Frames(60);
        timer.setFunc(new ActionCallable(() => called += "b"), 1);
        Play.Frames(25);
        timer.setFunc(new ActionCallable(() => called += "c"), 1);
        Play.Frames(60);
        Assert.Equal("c", called);
    }
}
