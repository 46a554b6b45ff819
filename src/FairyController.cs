using UnityEngine;

/// <summary>
/// A fairy rig's voice. play sets the Animator's "PlayVoice" and plays clp on the rig's
/// AudioSource; a hidden rig is stopped.
/// </summary>
public class FairyController : MonoBehaviour {
    public AudioClip clp;

    private Animator anim;
    private AudioSource src;

    // MasterFairy.Start calls show(false) before this controller's own Start may have run.
    private void findParts() {
        if (anim == null) { anim = GetComponent<Animator>(); }
        if (src == null) { src = GetComponent<AudioSource>(); }
    }

    public void play(string id) {
        findParts();
        anim.SetBool("PlayVoice", true);

        src.clip = clp;
        src.Play();
    }

    public void pause() {
        findParts();
        src.Stop();
        anim.SetBool("PlayVoice", false);
    }

    public void show(bool b) {
        if (!b) { pause(); }
    }
}
