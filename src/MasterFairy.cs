/*
 * Sets up one of two shared fairy rigs for a fairy ID. The ID's position in fairyIDS indexes
 * parallel arrays of colours, wing speeds, clips, skin tones and chimes. setFairy stores the ID
 * and target, then fairySet picks the rig, rescales it, writes textures and colours into shared
 * materials and parents it to the target. playFairy and pauseFairy forward to the rig's
 * FairyController, and unsetFairy hides the rig. Unless quietMode is set, Update lets touches
 * toggle rotate-to-lockTo or camera mode and resets the cloth every few seconds while rotating.
 */
using UnityEngine;
using System.Collections;

public class MasterFairy : MonoBehaviour{

    public Material hairMat;
    public Material[] skinMats;

    public Animator[] wingControls;
    public float[] wingSpeeds;

    public Texture2D[] bodyT;
    public Texture2D[] headT;

    // DETAIL TIME
    public Color[] hair;
    /// <summary>
    /// This array and its siblings (hair, dress1, dress2, det1, det2, wingSpeeds, skinTones,
    /// fairyChimes) are indexed by getIDX, so each needs an entry for every fairyIDS position.
    /// </summary>
    public Color[] bodice;
    public Color[] dress1;
    public Color[] dress2;
    public Color[] det1;
    public Color[] det2;

    /// <summary>
    /// Slots: 0 gets the wing texture, 1 to 5 get bodice, dress1, dress2, det1 and det2 colours,
    /// and slot 3 also gets a specs texture.
    /// </summary>
    public Material[] mats;
    public string[] fairyIDS;
    /// <summary>
    /// Expected values are "PALE", "MED" or "DARK"; any other value leaves the skin textures
    /// unchanged.
    /// </summary>
    public string[] skinTones;


    public Transform[] parents;
    /// <summary>
    /// The rig that showMe and hideMe act on, and that fairySet reassigns.
    /// </summary>
    public Transform fair;
    public Transform[] fairs;
    public AudioClip[] clps;
    public AudioClip[] chimes;
    private FairyController fc;

    public Transform lockTo;

    public Texture2D[] specs;

    /// <summary>
    /// Per-ID chime clip name, matched against chimes by name in getChime.
    /// </summary>
    public string[] fairyChimes;

    /// <summary>
    /// While true, Update returns at once, so touch toggles and rotation never run.
    /// </summary>
    private bool quietMode = true;

    private bool rotato;
    private bool targeting;

    /// <summary>
    /// cntr counts rotating frames between cloth resets; tmr holds the time of the last reset.
    /// </summary>
    private int cntr;
    private float tmr;

    private float qt;
    private string currF = string.Empty;
   
    

    /// <summary>
    /// Debounce flag for touch toggles; qt is the time it was set.
    /// </summary>
    private bool locko;
    private Transform nt;
    /// <summary>
    /// When true, setFairy parents the fairy to lockTo instead of the tracked target.
    /// </summary>
    private bool cameraMode;

	// Use this for initialization
	void Start () {

        // hideMe works on fair, so fair is set to each rig in turn and then reset to fairs[0].
        foreach (Transform t in fairs) {
            fair = t;
            hideMe();
        }

        fair = fairs[0];
    }

    private void Update() {
        if (quietMode) { return; }

        // A touch toggles once and sets locko; only a touch frame at least 0.5 s later clears it,
        // and the next touch toggles again. Two or more fingers flip rotato, one finger flips
        // cameraMode.
        if (Input.touchCount > 0) {
            if (locko) {
                if (Time.time - qt >= .5f) {
                    locko = false;
                }
            }
            else {
                locko = true;
                qt = Time.time;

                if (Input.touchCount > 1) { rotato = !rotato; }
                else {cameraMode = !cameraMode;}
            }
        }

        if (targeting) {
            if (rotato) {
                // Turns the rig root (the controller's parent) toward lockTo every frame, and
                // calls clothesPoke every 3 s.
                fc.transform.parent.LookAt(lockTo.position);
                
                if (Time.time - tmr >= 3f) {
                    tmr = Time.time;
                    clothesPoke();
                }
                else {
                    cntr++;
                }
            }
        }
    }

    private void setWings(float spd) {
        wingControls[0].speed = spd;
        wingControls[1].speed = spd;
    }

    /// <summary>
    /// Turns each Cloth under the controller off and then back on within the same call.
    /// </summary>
    private void clothesPoke() {
        Cloth[] clos = fc.GetComponentsInChildren<Cloth>();
        foreach (Cloth c in clos) {
            c.enabled = false;
        }

        foreach (Cloth c in clos) {
            c.enabled = true;
        }

        clos = null;
    }

    /// <summary>
    /// Index of s in fairyIDS, or -1; callers use the result as an array index, so s must be a
    /// listed ID.
    /// </summary>
    private int getIDX(string s) {
        int fanum = 0;
        foreach (string id in fairyIDS) {
            if (s == id) { return fanum; }
            fanum++;
        }
        return -1;
    }

    public void setFairy(string s, Transform t) {
        targeting = true;
        // nt keeps the transform actually used, so delaySet can reapply the same setup.
        if (cameraMode) { t = lockTo; }
        nt = t;
        currF = s;
        fairySet(s, t);
    }

    public void unsetFairy() {
        targeting = false;
        hideMe();
    }

    public void playFairy() {
        if (fc != null) {
            fc.play(currF);
        }
    }

    public void pauseFairy() {
        if (fc != null) {
            fc.pause();
        }
    }

    private void showMe() {
        // fc is re-read from the current rig so later calls reach the visible fairy; passing true
        // includes inactive children.
        fc = fair.gameObject.GetComponentInChildren<FairyController>();

        Renderer[] rends = fair.gameObject.GetComponentsInChildren<Renderer>(true);
        Collider[] cols = fair.gameObject.GetComponentsInChildren<Collider>(true);


        foreach(Renderer r in rends){
            r.enabled = true;
        }

        foreach (Collider c in cols) {
            c.enabled = true;
        }

        if (fc != null) {
            fc.show(true);
        }
    }

    private void hideMe() {
        fc = fair.gameObject.GetComponentInChildren<FairyController>();

        Renderer[] rends = fair.gameObject.GetComponentsInChildren<Renderer>(true);
        Collider[] cols = fair.gameObject.GetComponentsInChildren<Collider>(true);

        foreach (Renderer r in rends) {
            r.enabled = false;
        }
        foreach (Collider c in cols) {
            c.enabled = false;
        }

        if (fc != null) {
            fc.show(false);
        }
    }

    private int getChimeIDX(string s) {
        int fanum = 0;
        foreach(AudioClip c in chimes) {
            if (c.name == s) { return fanum; }
            fanum++;
        }
        return -1;
    }

    public AudioClip getChime(string s) {
        // ID → fairyChimes name → index in chimes. For example, an ID whose chime name matches no
        // clip gets chimes[0].
        int idx = getChimeIDX(fairyChimes[getIDX(s)]);
        if (idx != -1) { return chimes[idx]; }

        return chimes[0];
    }

    private string wingString(string s) {
        // LITTLE_ANGEL shares LITTLE_BELLE's wing texture resource.
        if (s == "LITTLE_BELLE" || s == "LITTLE_ANGEL") { return "LITTLE_BELLE"; }
        return s;
    }

    /// <summary>
    /// StartCoroutine runs this synchronously up to the yield, so the enabled change takes effect
    /// inside the calling method.
    /// </summary>
    private IEnumerator sleepClothes(bool b) {
        if (fc != null) {
            Cloth[] clos = fc.GetComponentsInChildren<Cloth>();
            foreach (Cloth c in clos) {
                c.enabled = b;
            }

            clos = null;
        }

        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Destroys every Cloth component under the current controller instead of disabling them.
    /// </summary>
    private void killCloth() {
        if (fc != null) {
            Cloth[] clos = fc.GetComponentsInChildren<Cloth>();
            foreach (Cloth c in clos) {
                Destroy(c);
            }

            clos = null;
        }
    }

    private void scaleFairy(Vector3 scl, Transform t) {
        StartCoroutine(sleepClothes(false));

        // Detaching before setting localScale and then reparenting makes scl the world scale. For
        // example, with a target at scale 2 and scl 9, the world scale is 9 and the local scale
        // becomes 4.5.
        fc.transform.parent.parent = null;
        fc.transform.parent.localScale = scl;
        fc.transform.parent.parent = t;

        StartCoroutine(sleepClothes(true));
    }

    

    /// <summary>
    /// Skin materials 0 and 1 get the head texture and 2 gets the body texture; PALE, MED and DARK
    /// use texture index 0, 1 and 2.
    /// </summary>
    private void setSkintone(string s) {
        string skin = skinTones[getIDX(s)];
        if (skin == "PALE") {
            skinMats[0].mainTexture = headT[0];
            skinMats[1].mainTexture = headT[0];
            skinMats[2].mainTexture = bodyT[0];
        }
        else if(skin == "MED") {
            skinMats[0].mainTexture = headT[1];
            skinMats[1].mainTexture = headT[1];
            skinMats[2].mainTexture = bodyT[1];
        }
        else if(skin == "DARK") {
            skinMats[0].mainTexture = headT[2];
            skinMats[1].mainTexture = headT[2];
            skinMats[2].mainTexture = bodyT[2];
        }
    }

    private int shownRig;
    private Texture2D wingTex;
    /// <summary>
    /// shownRig records the last rig shown (0 = fairs[0], 1 = fairs[1]), so the other rig is hidden
    /// on a switch.
    /// </summary>
    private void fairySet(string s, Transform t) {
        // MING_FERN uses rig fairs[1] and only receives a clip, a skin tone and a parent; the
        // scaling, colours and wings below are skipped.
        int idx = getIDX(s);

        if (s == "MING_FERN") {
            // fair still points at the previous rig here, so hideMe hides fairs[0] before the
            // switch.
            if (shownRig == 0) { shownRig = 1; hideMe(); }

            // fc is cleared so showMe re-reads the controller from fairs[1].
            fc = null;
            fair = fairs[1];

            showMe();
            // Falls back to clps[0] when idx is past the end of clps.
            fc.clp = (idx > clps.Length - 1) ? clps[0] : clps[idx];
            fair.parent = t;

            setSkintone(s);
            return;
        }
        else {
            // Hides fairs[1] while fair still refers to it, then switches back to fairs[0].
            if (shownRig == 1) { hideMe();  shownRig = 0; }
            fair = fairs[0];
        }

        showMe();

        Vector3 scl;
        // DAINTY_FAIRY is scaled to 5 and every other fairy to 9.
        if (s == "DAINTY_FAIRY") {
            scl = new Vector3(5, 5, 5);
        }
        else {
            scl = new Vector3(9, 9, 9);
        }
        
        scaleFairy(scl, t);

        

        // Loads the wing texture from Resources by ID, using wingString to map LITTLE_ANGEL to
        // LITTLE_BELLE.
        wingTex = Resources.Load<Texture2D>(wingString(s));
        Resources.UnloadUnusedAssets();

        // hairMat and mats are shared materials, so every renderer that uses them picks up these
        // values.
        hairMat.color = hair[idx];

        setSkintone(s);
        

        mats[0].mainTexture = wingTex;


        mats[1].color = bodice[idx];
        mats[2].color = dress1[idx];
        mats[3].color = dress2[idx];
        mats[4].color = det1[idx];
        mats[5].color = det2[idx];

        setWings(wingSpeeds[idx]);

        // Picks the texture for mats[3]: specs[1] for LACEY_FAIRY and LITTLE_ANGEL, specs[2] for
        // MOSAIC_FAIRY, and specs[0] otherwise.
        if (s == "LACEY_FAIRY" || s == "LITTLE_ANGEL") {
            mats[3].mainTexture = specs[1];
        }
        else if (s == "MOSAIC_FAIRY") {
            mats[3].mainTexture = specs[2];
        }
        else {
            mats[3].mainTexture = specs[0];
        }

        fc.clp = (idx > clps.Length - 1) ? clps[0] : clps[idx];

        if (cameraMode) {fc.transform.parent.LookAt(lockTo); }


        // Parenting comes last, after scaling and styling, so the rig follows the target.
        fair.parent = t;
    }

    /// <summary>
    /// Waits f seconds, then reapplies fairySet with the stored ID and transform.
    /// </summary>
    private IEnumerator delaySet(float f) {
        yield return new WaitForSeconds(f);
        fairySet(currF, nt);
    }

    /// <summary>
    /// Writes one line per ID with colon-separated fields: ID, the five detail colours and the
    /// chime name; hair colour and wing speed are not included. Each call overwrites the file in
    /// StreamingAssets.
    /// </summary>
    private void saveOut() {
        int l = fairyIDS.Length;
        string sv = string.Empty;
        for(int i = 0; i < l; i++) {
            sv += fairyIDS[i];
            sv += ":" + bodice[i].ToString();
            sv += ":" + dress1[i].ToString();
            sv += ":" + dress2[i].ToString();
            sv += ":" + det1[i].ToString();
            sv += ":" + det2[i].ToString();
            sv += ":" + fairyChimes[i];
            sv += "\n";
        }

        System.IO.File.WriteAllText(Application.streamingAssetsPath + "/fairy_backups.txt",sv);
    }
}
