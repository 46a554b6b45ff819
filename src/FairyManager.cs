/*
 * Drives what happens when an AR image target is found or lost. foundFairy first looks for a child
 * of "NewFairies/Targets" with the target's name; if one exists, it plays that target's song and
 * particle effects and sets playVoice, so Update switches the Animator's "PlayVoice" flag once the
 * song ends. For any other name, it asks FairyDuster to dust with a chime from MasterFairy, has
 * MasterFairy set up (or instantiates) the fairy, and sets waiting, so Update starts the fairy
 * only after dusting finishes. lossFairy undoes whichever path was taken and shows the canvas
 * again.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Vuforia;

public class FairyManager : MonoBehaviour{
    public Canvas c;

    /// <summary>
    /// Searched by name in getClip; the first clip whose name matches is returned, and null is
    /// returned when none matches.
    /// </summary>
    public AudioClip[] clps;
    public GameObject[] frs;
    public GameObject sunset;
    public GameObject pinko;


    public Transform ARCam;

    private AudioSource src;
    private FairyDuster fd;
    private FairyController pk;
    private FairyController sn;
    private MasterFairy mf;

    /// <summary>
    /// Text that OnGUI draws; lossFairy sets it to "NONE".
    /// </summary>
    private string currFa = string.Empty;
    public GameObject specialEffects;

    /// <summary>
    /// While true, OnGUI returns before drawing anything.
    /// </summary>
    private bool shh = true;
    /// <summary>
    /// When true, foundFairy skips the dust effect but still sets up the fairy.
    /// </summary>
    private bool noDust;
    private bool waiting;
    private bool playVoice;
    private AudioSource currentClip;
    private Animator currentAnim;

    private int lossCount;
    // Use this for initialization
    void Start (){
        // FairyDuster and MasterFairy must sit on this same GameObject, because foundFairy calls
        // both without checking them.
        fd = gameObject.GetComponent<FairyDuster>();
        // The added source has spatialBlend 0, so it plays as 2D audio; it is only added if none
        // exists yet.
        addSource();

        pk = pinko.GetComponentInChildren<FairyController>();

        mf = gameObject.GetComponent<MasterFairy>();

        // fc starts as pinko's controller; addFairy replaces it with the controller of the
        // instantiated copy.
        fc = pk;
	}
	
	// Update is called once per frame
	void Update () {
        // If no AudioSource was found, currentClip is null and PlayVoice is set on the next frame.
        if (playVoice) {
            if (currentClip == null || !currentClip.isPlaying) {
                playVoice = false;
                currentAnim.SetBool("PlayVoice", true);
            }
        }

        // Deferring playFairy until dusting ends lets the fairy start only after the dust effect
        // has finished.
        if (waiting) {
            if (!fd.isDusting()) {
                playFairy();

                waiting = false;
            }
        }
    }

    public void mainMenu() {
        SceneManager.LoadScene("slides");
    }


    private FairyController fc;
    private GameObject currFairy;
    
    /// <summary>
    /// Linear search by GameObject name; it returns the first match or null.
    /// </summary>
    private GameObject getFairy(string s) {
        foreach (GameObject b in frs) {
            if (b.name == s) { return b; }
        }

        return null;
    }

    private AudioClip getClip(string s) {
        foreach (AudioClip b in clps) {
            if (b.name == s) {return b;}
        }

        return null;
    }

    private void autoFocus() {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }

    public void foundFairy(string s, Transform t) {
        Debug.Log("FairyManager foundFairy()");
        c.enabled = false;

        // Expected hierarchy: Targets/<name>/child0/child0, where the innermost object has the
        // Animator and its parent has the song's AudioSource.
        GameObject targets = GameObject.Find("NewFairies/Targets");
        for (int a = 0; a < targets.transform.childCount; a++) {
            if (targets.transform.GetChild(a).name == s) {
                Transform anim = targets.transform.GetChild(a).transform.GetChild(0).GetChild(0);

                currentClip = null;

                currentAnim = anim.GetComponent<Animator>();
                if (currentAnim != null) {
                    currentClip = anim.transform.parent.GetComponent<AudioSource>();
                    if (currentClip != null) {
                        currentClip.Play();
                    }

                    // Each child of specialEffects is expected to have a ParticleSystem.
                    specialEffects.SetActive(true);
                    for (int i = 0; i < specialEffects.transform.childCount; i++) {
                        specialEffects.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
                    }

                    playVoice = true;
                }

                // Returning here skips the dust, fairy setup and waiting for names found under
                // Targets.
                return;
            }
        }

        currFa = s;
        if (!noDust) {
            fd.addDust(t, mf.getChime(s));
        }

        // Chooses between parenting a fresh prefab copy to t and reconfiguring MasterFairy's
        // shared rig.
        if (instancing) {
            addFairy(s, t);
        }
        else {
            setFairy(s, t);
        }

        waiting = true;

        autoFocus();
    }

    private void setFairy(string s, Transform t) {
        mf.setFairy(s, t);
    }

    private void playFairy() {
        if (mf != null) {
            mf.playFairy();
        }
        else { Debug.Log("FC WAS NBULL!!!!!"); }
    }

    private void addSource() {
        if (src == null) { src = gameObject.AddComponent<AudioSource>(); src.spatialBlend = 0f; }
    }

    /// <summary>
    /// Mirrors foundFairy: a name found under Targets only stops its audio, effects and voice flag,
    /// and any other name resets the MasterFairy fairy.
    /// </summary>
    public void lossFairy(string s) {
        lossCount++;
        c.enabled = true;

        GameObject targets = GameObject.Find("NewFairies/Targets");
        for (int a = 0; a < targets.transform.childCount; a++) {
            if (targets.transform.GetChild(a).name == s) {
                Transform anim = targets.transform.GetChild(a).transform.GetChild(0).GetChild(0);

                playVoice = false;

                // specialEffects is detached from its current parent before it is deactivated.
                specialEffects.transform.parent = null;
                specialEffects.SetActive(false);
                anim.GetComponent<Animator>().SetBool("PlayVoice",false);
                // Stops the Animator object's own AudioSource as well as the song on its parent.
                anim.GetComponent<AudioSource>().Stop();
                AudioSource song = anim.transform.parent.GetComponent<AudioSource>();
                if (song != null) { song.Stop(); }

                return;
            }
        }

        autoFocus();

        currFa = "NONE";
        waiting = false;

        // The fairy is paused before unsetFairy hides its renderers.
        if (mf != null) {
            mf.pauseFairy();
            mf.unsetFairy();
        }

        if (instancing) { removeFairy(); }
    }

    private void addFairy(string s, Transform t) {
        // The copy is looked up by name in frs and parented to the tracked transform, so it
        // follows the target.
        currFairy = GameObject.Instantiate(getFairy(s));
        fc = currFairy.GetComponentInChildren<FairyController>();
        currFairy.transform.parent = t;
    }

    private void removeFairy() {
        if (currFairy != null) {
            Destroy(currFairy);
        }
    }

    private bool instancing;
    public GUISkin gs;
    /// <summary>
    /// Draws currFa starting at 40% of the screen width, using skin gs only for this label.
    /// </summary>
    void OnGUI(){
        if (shh) { return; }

        GUI.skin = gs;
        GUI.Label(new Rect(.4f*Screen.width, 0, Screen.width, Screen.height), currFa);
        GUI.skin = null;
    }
}
