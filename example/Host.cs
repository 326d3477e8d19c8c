/*
 * Runs the game's scripts on the UnityEngine classes this program builds against, driven from the
 * command line. Main picks a mode from the first argument. The share modes set the player settings
 * and then call ShareIntent. The sound and slice modes first build their scene with SoundScene or
 * SliceScene. They then step PlayerLoop.RunFrame one Frame at a time until the sounds stop or the
 * fruit arrives, and print what they see. Time.time and the scene are static, so each run of Main
 * starts from a fresh process state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the Unity host's part for the game's scripts: builds the objects as the scene holds them,
/// fills their clips, drives the frames and calls the scripts as the game's buttons would.
/// </summary>
public static class Host
{
    /// <summary>
    /// Each RunFrame advances Time.time by this much, so a 0.5 s clip lasts about 30 frames.
    /// </summary>
    public const float Frame = 1f / 60f;

    /// <summary>
    /// The share tests expect these two values inside the shared text, so they must be set before
    /// ShareIntent is called.
    /// </summary>
    public static void PlayerSettings()
    {
        Application.identifier = "com.example.game";
        Application.productName = "Example Game";
    }

    /// <summary>A GameObject with an AudioSource and a SoundManager whose clips are blank 0.5 s placeholders.</summary>
    public static SoundManager SoundScene()
    {
        GameObject obj = new GameObject("SoundManager");
        // The AudioSource goes on first because AddComponent sends Awake at once, so it is already
        // on the object when SoundManager wakes.
        obj.AddComponent<AudioSource>();
        SoundManager sound = obj.AddComponent<SoundManager>();
        // Only private instance AudioClip fields are filled. Each gets a mono clip named after the
        // field, with 22050 samples at 44100 Hz, which is 0.5 s. This is why tests can compare
        // clip names such as "tapClip".
        foreach (FieldInfo field in typeof(SoundManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(sound, AudioClip.Create(field.Name, 22050, 1, 44100, false));
        return sound;
    }

    /// <summary>"mixerChild" at (x, y, 0), and at the origin a fruit with two halves and a sliceManager.</summary>
    public static Transform SliceScene(float x, float y)
    {
        // The fruit stays at the origin because Transform.position starts as the zero vector.
        new GameObject("mixerChild").transform.position = new Vector3(x, y, 0f);
        GameObject fruit = new GameObject("fruit");
        new GameObject("half0").transform.SetParent(fruit.transform);
        new GameObject("half1").transform.SetParent(fruit.transform);
        fruit.AddComponent<sliceManager>();
        return fruit.transform;
    }

    /// <summary>
    /// True while the shared source or any child source plays. Every child of the sound object must
    /// carry an AudioSource.
    /// </summary>
    static bool IsPlaying(SoundManager sound)
    {
        bool playing = sound.GetComponent<AudioSource>().isPlaying;
        for (int i = 0; i < sound.transform.childCount; i++)
            playing |= sound.transform.GetChild(i).GetComponent<AudioSource>().isPlaying;
        return playing;
    }

    public static int Main(string[] args)
    {
        // With no arguments FirstOrDefault gives null, which matches no case and falls through to
        // the usage line with exit code 2.
        switch (args.FirstOrDefault())
        {
            case "share-score" when args.Length == 2:
                PlayerSettings();
                ShareIntent.ShareScore(args[1]);
                return 0;
            case "share-app":
                PlayerSettings();
                ShareIntent.shareApp();
                return 0;
            // Any second argument other than "on" turns sound off.
            case "sound" when args.Length > 1:
                HomeManager.isSound = args[1] == "on";
                SoundManager sound = SoundScene();
                // The arguments from the third on are names of public parameterless methods. An
                // unknown name makes GetMethod return null, and the Invoke then throws.
                foreach (string method in args.Skip(2))
                    typeof(SoundManager).GetMethod(method).Invoke(sound, null);
                Console.WriteLine($"temporary sources: {sound.transform.childCount}");
                while (IsPlaying(sound))
                    PlayerLoop.RunFrame(Frame);
                Console.WriteLine($"all clips finished at {Time.time:F2} s; temporary sources left: {sound.transform.childCount}");
                return 0;
            case "slice" when args.Length == 3:
                // The invariant culture makes "3.5" parse the same in every locale. Text that is
                // not a number makes float.Parse throw.
                Vector3 mixer = new Vector3(float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture), 0f);
                Transform fruit = SliceScene(mixer.x, mixer.y);
                // The loop stops on exact arrival or after 5 s of game time, which is 300 frames.
                // The bound keeps a fruit that never moves from looping forever.
                while ((fruit.position.x != mixer.x || fruit.position.y != mixer.y) && Time.time < 5f)
                {
                    PlayerLoop.RunFrame(Frame);
                    Console.WriteLine($"{Time.time:F3} s: fruit at {fruit.position}");
                }
                // Child 0 and child 1 are half0 and half1, in the order SliceScene parented them.
                Console.WriteLine($"halves with Rigidbody2D: {fruit.GetChild(0).GetComponent<Rigidbody2D>() != null}, {fruit.GetChild(1).GetComponent<Rigidbody2D>() != null}");
                return 0;
        }
        Console.Error.WriteLine("usage: share-score SCORE | share-app | sound on|off METHOD... | slice X Y");
        return 2;
    }
}
