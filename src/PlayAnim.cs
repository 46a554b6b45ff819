/*
 * On start, loads one narration clip from Resources and passes it, with a fixed animation name, to
 * the FaceFX controller component chosen by IsMorphCharacter; if that component is missing, it
 * logs an error instead.
 */
using UnityEngine;

public class PlayAnim : MonoBehaviour {

    public bool IsMorphCharacter = false;
    public AudioClip clip;

	// Use this for initialization
	void Start () {

        // The clip is null if no AudioClip has that name, and it is still passed on.
        clip = Resources.Load("taming_the_bicycle_twain_ep_001", typeof(AudioClip)) as AudioClip;
    
        // Only the component type for the chosen rig kind is looked up.
        if(IsMorphCharacter)
        {
            Morph_FaceFXControllerScript_Setup faceFXScript = GetComponent<Morph_FaceFXControllerScript_Setup>();
            // Unity objects test false when the component is missing.
            if(faceFXScript)
            {
                faceFXScript.PlayAnim("Default_taming_the_bicycle_twain_ep_001", clip);
            }
            else
            {
                Debug.LogError("No FaceFXControllerScript_Morph script found!");
            }
        }
        else
        {
            Bones_FaceFXControllerScript_Setup faceFXScript = GetComponent<Bones_FaceFXControllerScript_Setup>();
            if(faceFXScript)
            {
                faceFXScript.PlayAnim("Default_taming_the_bicycle_twain_ep_001", clip);
            }
            else
            {
                Debug.LogError("No FaceFXControllerScript_Bones script found!");
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
    
    }
}
