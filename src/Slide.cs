/*
 * Plays one slide's narration through an AudioSource it adds the first time it is needed, and
 * tracks a playing flag that Update clears once the audio stops.
 */
using UnityEngine;

public class Slide : MonoBehaviour{
    public AudioClip aud;
    private AudioSource src;

    private bool playing;
	// Use this for initialization
	void Start () {
	
	}
	
	
	void Update () {
        if (playing) {
            if (src != null) {
                if (!src.isPlaying) {
                    playing = false;
                }
            }
        }
    }

    /// <summary>
    /// playing is set even when aud is null; with no source created, Update never clears it, so
    /// only stop resets it.
    /// </summary>
    public void play() {
        if (aud != null) {
            if (src == null) {
                src = gameObject.AddComponent<AudioSource>();
            }

            src.playOnAwake = false;
            src.clip = aud;
            src.Play();
        }

        playing = true;
    }

    public bool isPlaying() {
        return playing;
    }

    public void stop() {
        if (src != null) {
            src.Stop();
        }

        // stop also halts playback on every child Animator.
        Animator[] anims = gameObject.GetComponentsInChildren<Animator>();
        foreach (Animator a in anims) {
            a.StopPlayback();
        }

        playing = false;
    }
}
