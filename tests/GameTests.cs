/*
 * Checks the game's SoundManager, slice and share behavior on the engine classes. Each test builds
 * its scene through Host and advances PlayerLoop frame by frame, then asserts on clip names,
 * volumes, child counts, positions or the started Android intent. Time.time and the scene are
 * static and never reset, so timings are measured relative to a start value.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time over the stand-in's one scene and clock.
public class GameTests
{
    /// <summary>
    /// Invokes a public parameterless SoundManager method by name, so InlineData can name it as a
    /// string.
    /// </summary>
    static void Call(SoundManager sound, string method)
    {
        typeof(SoundManager).GetMethod(method).Invoke(sound, null);
    }

    [Theory]
    [InlineData("onButtonTap", "tapClip", 0.3f)]
    [InlineData("onGlassBack", "glassClip", 0.3f)]
    [InlineData("onRewardGet", "rewardGetClip", 0.3f)]
    [InlineData("onRewardEnalble", "rewardEnableClip", 0.3f)]
    [InlineData("onMixerGet", "mixerclip", 0.4f)]
    public void CueSoundsCutOffTheSharedSourceAndKeepItsLastVolume(string method, string clip, float volume)
    {
        HomeManager.isSound = true;
        SoundManager sound = Host.SoundScene();
        AudioSource shared = sound.GetComponent<AudioSource>();
        // onLocked first leaves lockClip playing on the shared source. This shows that the method
        // under test replaces the busy clip without creating a child source.
        sound.onLocked();
        Call(sound, method);
        Assert.Equal((clip, volume, true, 0), (shared.clip.name, shared.volume, shared.isPlaying, sound.transform.childCount));
    }

    [Theory]
    [InlineData("onLocked", "lockClip", 0.3f)]
    [InlineData("onGlassFill", "glassFillClip", 1f)]
    [InlineData("onCoinCount", "coinClip", 1f)]
    [InlineData("onGemCount", "gemClip", 1f)]
    [InlineData("onFruitHit", "fruitHitClip", 0.7f)]
    [InlineData("onThrow", "throwClip", 0.7f)]
    [InlineData("OnMissing", "missingClip", 0.7f)]
    [InlineData("appleCut", "appleClip", 0.6f)]
    [InlineData("kiwiCut", "kiwiClip", 0.6f)]
    [InlineData("lemonCut", "lemonClip", 0.6f)]
    [InlineData("mangoCut", "mangoClip", 0.6f)]
    [InlineData("orangeCut", "orangeClip", 0.6f)]
    [InlineData("pearCut", "pearClip", 0.6f)]
    [InlineData("pineappleCut", "pineAppleClip", 0.6f)]
    [InlineData("plumCut", "plumClip", 0.6f)]
    [InlineData("strawberryCut", "strawberryClip", 0.6f)]
    [InlineData("watermelonCut", "watermelonClip", 0.6f)]
    public void OverlappingSoundsPlayOnATemporaryChildWhileTheSharedSourceIsBusy(string method, string clip, float volume)
    {
        HomeManager.isSound = true;
        SoundManager sound = Host.SoundScene();
        AudioSource shared = sound.GetComponent<AudioSource>();
        // On an idle shared source the clip plays there directly, so no child exists yet.
        Call(sound, method);
        Assert.Equal((clip, volume, true, 0), (shared.clip.name, shared.volume, shared.isPlaying, sound.transform.childCount));

        // onButtonTap occupies the shared source. Repeating the method then has to put its clip on
        // a temporary child at the same volume.
        sound.onButtonTap();
        Call(sound, method);
        AudioSource child = sound.transform.GetChild(0).GetComponent<AudioSource>();
        Assert.Equal(("tapClip", clip, volume, true), (shared.clip.name, child.clip.name, child.volume, child.isPlaying));

        // Elapsed time is measured from here because Time.time carries over from earlier tests.
        float start = Time.time;
        for (int i = 0; i < 60 && sound.transform.childCount > 0; i++)
            PlayerLoop.RunFrame(Host.Frame);
        Assert.Equal(0, sound.transform.childCount);
        // The child must go away about 0.5 s after it starts, the length of the clips from
        // SoundScene. The range allows for float sums of 1/60 and for removal on the frame after
        // the clip ends.
        Assert.InRange(Time.time - start, 0.49f, 0.52f);
    }

    [Fact]
    public void SoundOffPlaysNothing()
    {
        // The scene is built before sound is turned off. The finally block restores isSound
        // because the static is shared with the other tests.
        SoundManager sound = Host.SoundScene();
        HomeManager.isSound = false;
        try
        {
            // Calls every public instance method declared by SoundManager with no arguments, so
            // each of them must be parameterless.
            foreach (MethodInfo method in typeof(SoundManager).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                method.Invoke(sound, null);
        }
        finally
        {
            HomeManager.isSound = true;
        }
        Assert.Null(sound.GetComponent<AudioSource>().clip);
        Assert.Equal(0, sound.transform.childCount);
    }

    [Fact]
    public void SlicedFruitWaitsThenSpeedsUpTowardTheMixer()
    {
        Transform fruit = Host.SliceScene(3f, 4f);
        // Six frames in, the halves must already have bodies while the fruit still sits at the
        // origin.
        for (int i = 0; i < 6; i++)
            PlayerLoop.RunFrame(Host.Frame);
        Assert.NotNull(fruit.GetChild(0).GetComponent<Rigidbody2D>());
        Assert.NotNull(fruit.GetChild(1).GetComponent<Rigidbody2D>());
        Assert.Equal((0f, 0f), (fruit.position.x, fruit.position.y));

        // The start distance is 5 because the mixer is at (3, 4): the square root of 3² + 4² is 5.
        float distance = 5f, step = 0f;
        for (int i = 0; i < 60 && distance > 0f; i++)
        {
            PlayerLoop.RunFrame(Host.Frame);
            float left = MathF.Sqrt(MathF.Pow(3f - fruit.position.x, 2) + MathF.Pow(4f - fruit.position.y, 2));
            // Each frame's step must be longer than the one before. The first measured frame has
            // nothing to compare with, and the arriving frame may be shorter.
            Assert.True(step == 0f || left == 0f || distance - left > step, "the fruit speeds up each frame");
            step = distance - left;
            distance = left;
        }
        Assert.Equal((3f, 4f), (fruit.position.x, fruit.position.y));
    }

    static string StartedIntent()
    {
        // currentActivity is one object held in a static table, so it keeps the intent from the
        // latest startActivity call.
        AndroidJavaObject intent = ((AndroidActivity)new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")).startedIntent;
        return $"{intent.Args("setAction")[0]} {intent.Args("setType")[0]} {intent.Args("putExtra", "android.intent.extra.TEXT")[1]}";
    }

    [Fact]
    public void ShareScoreSendsTheScoreAndTheStoreLink()
    {
        Host.PlayerSettings();
        ShareIntent.ShareScore("120");
        Assert.Equal("android.intent.action.SEND text/plain I got score 120. Beat me at https://play.google.com/store/apps/details?id=com.example.game&hl=en", StartedIntent());
    }

    [Fact]
    public void ShareAppSendsTheProductNameAndTheStoreLink()
    {
        Host.PlayerSettings();
        ShareIntent.shareApp();
        Assert.Equal("android.intent.action.SEND text/plain Download Example Game from https://play.google.com/store/apps/details?id=com.example.game&hl=en", StartedIntent());
    }
}
