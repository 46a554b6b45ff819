// Stand-in for FaceFX's Unity setup components (lip-sync): PlayAnim plays a facial animation with
// its audio on the character.
using UnityEngine;

public class FaceFXControllerScript_Setup : MonoBehaviour {
    public void PlayAnim(string animName, AudioClip animAudio) { }
}

public class Morph_FaceFXControllerScript_Setup : FaceFXControllerScript_Setup { }

public class Bones_FaceFXControllerScript_Setup : FaceFXControllerScript_Setup { }
