/*
 * Keeps one persistent audio object that plays music on one source and short effects across two
 * more, reached through the static instance field.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource musicSource;

    public AudioSource efxSource1, efxSource2;

    public AudioClip timeTickingSound, smallCoinCollectedSound, bigCoinCollectedSound, ballHitSound, ballDefaultBumpSound, ballSandBumpSound, ballSpringBumpSound, ballHardBumpSound;

    public AudioClip flagHitSound, courseCompleteSound1, courseCompleteSound2, outOfBoundsSound, timeIsUpSound, buttonClickSound, surprise;

    public AudioClip freeGiftSound,videoWatchedFully;
    public static SoundManager instance = null;

    /// <summary>
    /// The first copy to wake becomes instance, and any later copy destroys its own game object, so
    /// instance keeps pointing at the first one.
    /// </summary>
    void Awake ()
    {
        if ( instance == null )
        {
            instance = this;
        }
        else if ( instance != this )
        {
            Destroy ( gameObject );
        }
        DontDestroyOnLoad ( gameObject );
    }

    /// <summary>
    /// The second source is used only while the first is busy; if both are busy, the clip on the
    /// second source is replaced and restarted.
    /// </summary>
    public void PlaySingle ( AudioClip clip )
    {
        if ( efxSource1.isPlaying )
        {
            efxSource2.clip = clip;
            efxSource2.Play ();
        }
        else
        {
            efxSource1.clip = clip;
            efxSource1.Play ();
        }

    }

    public void PlayMusic ( AudioClip clip )
    {
        musicSource.clip = clip;
        musicSource.Play ();
    }

    public void StopMusic ()
    {
        musicSource.Stop ();
        musicSource.clip = null;
    }
}
