using UnityEngine;

/// <summary>
/// The home screen's manager. isSound is the sound setting that SoundManager reads: true plays sounds.
/// </summary>
public class HomeManager : MonoBehaviour
{
    public static bool isSound = true;
}
