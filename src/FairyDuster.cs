using UnityEngine;

/// <summary>
/// Plays the dust effect and the fairy's chime at a found target. The dust lasts as long as the
/// chime, on the 2D AudioSource that FairyManager adds to this GameObject.
/// </summary>
public class FairyDuster : MonoBehaviour {
    public ParticleSystem dust;
    private AudioSource src;

    public void addDust(Transform t, AudioClip chime) {
        dust.transform.position = t.position;
        dust.Play();

        if (src == null) { src = GetComponent<AudioSource>(); }
        src.clip = chime;
        src.Play();
    }

    public bool isDusting() {
        return src != null && src.isPlaying;
    }
}
