// Stand-in for FaceFX's Unity setup components (lip-sync): PlayAnim plays a facial animation with
// its audio. Here the audio plays on the character's AudioSource and the animation is printed.
using UnityEngine;

public class FaceFXControllerScript_Setup : MonoBehaviour {
    public void PlayAnim(string animName, AudioClip animAudio) {
        AudioSource src = GetComponent<AudioSource>();
        if (src == null) { src = gameObject.AddComponent<AudioSource>(); }

        Debug.Log(GetType().Name + " on " + gameObject.name + " plays " + animName);
        src.clip = animAudio;
        src.Play();
    }
}

public class Morph_FaceFXControllerScript_Setup : FaceFXControllerScript_Setup { }

public class Bones_FaceFXControllerScript_Setup : FaceFXControllerScript_Setup { }
