/*
 * Plays the game's sound effects through one AudioSource on this GameObject. Each public method
 * picks a serialized clip and volume, and does nothing unless HomeManager.isSound is true. Most
 * effects check whether the shared source is busy; if it is, they spawn a short-lived child
 * GameObject with its own AudioSource, so the running sound is not cut off. Tap, glass-back,
 * reward and mixer sounds always replace whatever the shared source is playing. A volume set on
 * the shared source persists into later calls that do not set one.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Fetched in Awake. Every call that plays through it overwrites its clip, so its state
    /// reflects the most recent effect played this way.
    /// </summary>
    private AudioSource aSource;
    /// <summary>
    /// Assigned in the Inspector. Any clip played through the overlap path must be set, because its
    /// length is read to schedule cleanup of the temporary object.
    /// </summary>
    [SerializeField]
    private AudioClip tapClip, throwClip, missingClip, coinClip, gemClip, glassClip, mixerclip, glassFillClip, rewardEnableClip, rewardGetClip, lockClip;
    /// <summary>
    /// Each cut clip has its own method below. fruitHitClip is played by onFruitHit.
    /// </summary>
    [Header("Fruit Cut Clips"), SerializeField]
    private AudioClip appleClip, kiwiClip, lemonClip, mangoClip, orangeClip, pearClip, pineAppleClip, plumClip, strawberryClip, watermelonClip, fruitHitClip;


    /// <summary>
    /// Requires an AudioSource on this same GameObject. Without one, aSource stays null and every
    /// play call below would throw.
    /// </summary>
    private void Awake() {
        aSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Always plays on the shared source and stops any sound already on it. Volume is not set here,
    /// so the tap plays at whatever the previous call left, for example 0.3 after onLocked took the
    /// shared path.
    /// </summary>
    public void onButtonTap(){
        if(HomeManager.isSound){
                aSource.clip = tapClip;
                aSource.Play();
        }
    }

    /// <summary>
    /// Same replace-and-play steps as onButtonTap with the glass clip, and it also inherits the
    /// current volume.
    /// </summary>
    public void onGlassBack(){
        if(HomeManager.isSound){
                aSource.clip = glassClip;
                aSource.Play();
        }
    }

    /// <summary>
    /// Replaces the running sound with the reward clip. There is no overlap handling, so a coin or
    /// cut sound still in progress is cut off.
    /// </summary>
    public void onRewardGet(){
        if(HomeManager.isSound){
                aSource.clip = rewardGetClip;
                aSource.Play();
        }
    }

    /// <summary>
    /// Same as onRewardGet, using the reward-enable clip.
    /// </summary>
    public void onRewardEnalble(){
        if(HomeManager.isSound){
                aSource.clip = rewardEnableClip;
                aSource.Play();
        }
    }

    /// <summary>
    /// If the shared source is busy, a new child object plays the lock clip at 0.3 volume;
    /// otherwise the shared source plays it and keeps 0.3 for later calls.
    /// </summary>
    public void onLocked(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                // An AudioSource added this way defaults to 2D playback, so the temporary object's
                // position does not change what is heard.
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.3f;
                sObj.GetComponent<AudioSource>().clip = lockClip;
                sObj.GetComponent<AudioSource>().Play();
                // The object lives exactly as long as the clip, for example 0.5 s for a 0.5 s
                // clip. Calling again before then creates another object, so rapid calls can stack
                // several temporary sources.
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = lockClip;
                // This volume stays on aSource for any later method that does not set its own.
                aSource.volume = 0.3f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Always uses the shared source and sets its volume to 0.4. That volume carries over to later
    /// calls that leave volume unchanged.
    /// </summary>
    public void onMixerGet(){
        if(HomeManager.isSound){
                aSource.clip = mixerclip;
                aSource.volume = 0.4f;
                aSource.Play();
        }
    }

    /// <summary>
    /// Temporary sources here play at full volume 1. The shared-source branch sets no volume, so it
    /// plays at whatever the last call left, for example 0.6 after a fruit cut.
    /// </summary>
    public void onGlassFill(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 1f;
                sObj.GetComponent<AudioSource>().clip = glassFillClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = glassFillClip;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Same overlap steps as onGlassFill with the coin clip. Quick repeated ticks each get their
    /// own source while the shared one is busy.
    /// </summary>
    public void onCoinCount(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 1f;
                sObj.GetComponent<AudioSource>().clip = coinClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = coinClip;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Same overlap steps with the gem clip: full volume on a temporary source, inherited volume on
    /// the shared one.
    /// </summary>
    public void onGemCount(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 1f;
                sObj.GetComponent<AudioSource>().clip = gemClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = gemClip;
                aSource.Play();
            }
        }
    }
    
    /// <summary>
    /// Overlap steps at 0.7 volume for the hit clip. Unlike the coin and gem sounds, the shared
    /// branch also sets 0.7.
    /// </summary>
    public void onFruitHit(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.7f;
                sObj.GetComponent<AudioSource>().clip = fruitHitClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = fruitHitClip;
                aSource.volume = 0.7f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Same 0.7 overlap steps as onFruitHit, using the throw clip.
    /// </summary>
    public void onThrow(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.7f;
                sObj.GetComponent<AudioSource>().clip = throwClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = throwClip;
                aSource.volume = 0.7f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Same 0.7 overlap steps as onThrow, using the missing clip.
    /// </summary>
    public void OnMissing(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.7f;
                sObj.GetComponent<AudioSource>().clip = missingClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = missingClip;
                aSource.volume = 0.7f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// The ten cut methods share one pattern at 0.6 volume: a temporary source when the shared one
    /// is busy, otherwise the shared source set to 0.6. Only the clip differs between them.
    /// </summary>
    public void appleCut(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.6f;
                sObj.GetComponent<AudioSource>().clip = appleClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = appleClip;
                aSource.volume = 0.6f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Cut pattern at 0.6 with the kiwi clip.
    /// </summary>
    public void kiwiCut(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.6f;
                sObj.GetComponent<AudioSource>().clip = kiwiClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = kiwiClip;
                aSource.volume = 0.6f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Cut pattern at 0.6 with the lemon clip.
    /// </summary>
    public void lemonCut(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.6f;
                sObj.GetComponent<AudioSource>().clip = lemonClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = lemonClip;
                aSource.volume = 0.6f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Cut pattern at 0.6 with the mango clip.
    /// </summary>
    public void mangoCut(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.6f;
                sObj.GetComponent<AudioSource>().clip = mangoClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = mangoClip;
                aSource.volume = 0.6f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Cut pattern at 0.6 with the orange clip.
    /// </summary>
    public void orangeCut(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.6f;
                sObj.GetComponent<AudioSource>().clip = orangeClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = orangeClip;
                aSource.volume = 0.6f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Cut pattern at 0.6 with the pear clip.
    /// </summary>
    public void pearCut(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.6f;
                sObj.GetComponent<AudioSource>().clip = pearClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = pearClip;
                aSource.volume = 0.6f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Cut pattern at 0.6 with pineAppleClip.
    /// </summary>
    public void pineappleCut(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.6f;
                sObj.GetComponent<AudioSource>().clip = pineAppleClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = pineAppleClip;
                aSource.volume = 0.6f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Cut pattern at 0.6 with the plum clip.
    /// </summary>
    public void plumCut(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.6f;
                sObj.GetComponent<AudioSource>().clip = plumClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = plumClip;
                aSource.volume = 0.6f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// Cut pattern at 0.6 with the strawberry clip.
    /// </summary>
    public void strawberryCut(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.6f;
                sObj.GetComponent<AudioSource>().clip = strawberryClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = strawberryClip;
                aSource.volume = 0.6f;
                aSource.Play();
            }
        }
    }

    /// <summary>
    /// The last cut method, using the same 0.6 pattern with the watermelon clip.
    /// </summary>
    public void watermelonCut(){
        if(HomeManager.isSound){
            if(aSource.isPlaying){
                GameObject sObj = new GameObject();
                sObj.transform.SetParent(this.transform);
                sObj.AddComponent<AudioSource>();
                sObj.GetComponent<AudioSource>().volume = 0.6f;
                sObj.GetComponent<AudioSource>().clip = watermelonClip;
                sObj.GetComponent<AudioSource>().Play();
                Destroy(sObj, sObj.GetComponent<AudioSource>().clip.length);
            }else{
                aSource.clip = watermelonClip;
                aSource.volume = 0.6f;
                aSource.Play();
            }
        }
    }
}
