/*
 * Builds each scene's objects in code when Player loads it: register maps scene names to builder
 * methods, and each builder creates GameObjects, which join Player.objects as they are made, then
 * sets the fields the scripts read. Helpers make named objects under a parent, silent clips of a
 * given length, buttons with a listener, image targets that carry both a TrackableBehaviour and a
 * FairyTarget pointing at the scene's FairyManager, and colors from 0xRRGGBB integers. main fills
 * MasterFairy's per-fairy tables as parallel arrays in fairyIDS order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// The scenes "title", "slides" and "main" as the editor holds them: what the scripts look up.
/// </summary>
public static class Scenes {
    /// <summary>
    /// This must run before Player.load; registering a name again replaces its builder.
    /// </summary>
    public static void register() {
        Player.scenes["title"] = title;
        Player.scenes["slides"] = slides;
        Player.scenes["main"] = main;
    }

    /// <summary>
    /// A null parent leaves the object a root; setting transform.parent also adds it to the
    /// parent's children.
    /// </summary>
    private static GameObject obj(string name, Transform parent = null) {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        return g;
    }

    private static AudioClip clip(string name, float seconds) {
        // Mono at 8000 Hz, so the sample count is seconds * 8000: 2 gives 16000 samples, and the
        // clip's length is 2.0 seconds.
        return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false);
    }

    private static Button button(string name, Transform parent, UnityEngine.Events.UnityAction onClick) {
        Button b = obj(name, parent).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    public static void title() {
        obj("title").AddComponent<TitleScreen>().tt = tex("title");
    }

    public static void slides() {
        SlideMan sm = obj("SlideMan").AddComponent<SlideMan>();
        // Three slides, each a child of SlideMan with its own 2-second narration.
        sm.slides = new GameObject[3];
        for (int i = 0; i < sm.slides.Length; i++) {
            sm.slides[i] = obj("Slide" + i, sm.transform);
            sm.slides[i].AddComponent<Slide>().aud = clip("narration" + i, 2);
        }

        // The narrator is a child of slide 0, so it is inactive in the hierarchy whenever that
        // slide is.
        GameObject narrator = obj("Narrator", sm.slides[0].transform);
        narrator.AddComponent<Bones_FaceFXControllerScript_Setup>();
        narrator.AddComponent<PlayAnim>();

        // The Canvas is a root object, and clicking "Next" calls sm.nextSlide.
        sm.nextB = button("Next", obj("Canvas").transform, sm.nextSlide);
    }

    public static void main() {
        GameObject m = obj("Fairies");
        // All three sit on one GameObject, so each can reach the others with GetComponent.
        FairyManager fm = m.AddComponent<FairyManager>();
        FairyDuster fd = m.AddComponent<FairyDuster>();
        MasterFairy mf = m.AddComponent<MasterFairy>();

        fm.c = obj("Canvas").AddComponent<Canvas>();
        button("Menu", fm.c.transform, fm.mainMenu);

        fm.specialEffects = obj("SpecialEffects");
        obj("Sparkles", fm.specialEffects.transform).AddComponent<ParticleSystem>();
        obj("Glow", fm.specialEffects.transform).AddComponent<ParticleSystem>();
        // Deactivating the parent also makes both particle children inactive in the hierarchy
        // until it is shown.
        fm.specialEffects.SetActive(false);
        fd.dust = obj("Dust").AddComponent<ParticleSystem>();

        fm.ARCam = obj("ARCamera").transform;
        mf.lockTo = fm.ARCam;
        // fairs holds the rig roots; the first is also FairyManager's pinko.
        mf.fairs = new Transform[] { rig("Fairy"), rig("MingFern") };
        fm.pinko = mf.fairs[0].gameObject;
        // The wing Animators are children of the first rig's root, beside its body.
        mf.wingControls = new Animator[] {
            obj("WingL", mf.fairs[0]).AddComponent<Animator>(), obj("WingR", mf.fairs[0]).AddComponent<Animator>()
        };

        // MasterFairy's table, indexed by fairyIDS.
        mf.fairyIDS = new string[] { "LITTLE_BELLE", "LITTLE_ANGEL", "DAINTY_FAIRY", "LACEY_FAIRY", "MOSAIC_FAIRY", "MING_FERN" };
        mf.hair = colors(0xF2D16B, 0xFFF4C2, 0x8B4A2B, 0x2B1B12, 0xD94F30, 0x1E1E1E);
        mf.bodice = colors(0x7FD1AE, 0xFFFFFF, 0xF7A8C8, 0x6A4C93, 0x1982C4, 0x3A5A40);
        mf.dress1 = colors(0xA8E6CF, 0xEAF6FF, 0xFFC8DD, 0xB8A1D9, 0x8AC926, 0x588157);
        mf.dress2 = colors(0xDCEDC1, 0xCDE7F0, 0xFFAFCC, 0xE0D7F5, 0xFFCA3A, 0xA3B18A);
        mf.det1 = colors(0xFFD3B6, 0xFFE66D, 0xBDE0FE, 0xF4E285, 0xFF595E, 0xDAD7CD);
        mf.det2 = colors(0xFFAAA5, 0xF7FFF7, 0xA2D2FF, 0xFFFFFF, 0x6A4C93, 0x344E41);
        mf.wingSpeeds = new float[] { 1f, 1.2f, 1.5f, .8f, 1f, .9f };
        // Each entry matches a suffix of the headT and bodyT texture names.
        mf.skinTones = new string[] { "PALE", "MED", "PALE", "DARK", "MED", "DARK" };
        // Each entry names one of the chimes clips below.
        mf.fairyChimes = new string[] { "chime_bell", "chime_harp", "chime_bell", "chime_harp", "chime_wind", "chime_wind" };
        mf.chimes = new AudioClip[] { clip("chime_bell", 1), clip("chime_harp", 1), clip("chime_wind", 1) };
        // One 2-second voice clip for each ID, in fairyIDS order.
        mf.clps = System.Array.ConvertAll(mf.fairyIDS, id => clip("voice_" + id, 2));
        mf.hairMat = mat("Hair");
        mf.skinMats = new Material[] { mat("Head"), mat("Face"), mat("Body") };
        mf.mats = new Material[] { mat("Wings"), mat("Bodice"), mat("Dress1"), mat("Dress2"), mat("Detail1"), mat("Detail2") };
        mf.headT = new Texture2D[] { tex("head_PALE"), tex("head_MED"), tex("head_DARK") };
        mf.bodyT = new Texture2D[] { tex("body_PALE"), tex("body_MED"), tex("body_DARK") };
        mf.specs = new Texture2D[] { tex("spec_plain"), tex("spec_lace"), tex("spec_mosaic") };

        for (int i = 0; i < mf.fairyIDS.Length; i++) {
            // The targets are placed along x at 2 * i: 0, 2, … 10, all at z 5.
            target(mf.fairyIDS[i], null, fm).transform.position = new Vector3(2 * i, 0, 5);
        }

        // An animated target: the target, its song, and the creature that sings after it.
        GameObject song = obj("Song", target("FAIRY_DOOR", obj("Targets", obj("NewFairies").transform).transform, fm).transform);
        song.AddComponent<AudioSource>().clip = clip("door_song", 2);
        GameObject critter = obj("Critter", song.transform);
        critter.AddComponent<Animator>();
        critter.AddComponent<AudioSource>().clip = clip("critter_voice", 2);

        // Vertices inside, on and outside the box, whose bounds run from -0.5 to 0.5.
        GameObject veil = obj("Veil");
        Mesh mesh = new Mesh();
        // (0,0,0) lies inside, (.5,.5,0) lies on a corner edge, and (1,0,0) and (0,0,-2) lie
        // outside along x and z.
        mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(.5f, .5f, 0), new Vector3(1, 0, 0), new Vector3(0, 0, -2) };
        List<Vector4> uvs = new List<Vector4>();
        // Each UV copies its vertex's x and y, with z 0 and w .5.
        foreach (Vector3 v in mesh.vertices) { uvs.Add(new Vector4(v.x, v.y, 0, .5f)); }
        mesh.SetUVs(0, uvs);
        veil.AddComponent<MeshFilter>().mesh = mesh;
        // UVHider's collider is the Veil's own BoxCollider, at the origin with size 1.
        veil.AddComponent<UVHider>().bc = veil.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// TrackableName equals the object name, which is what Program.track matches on.
    /// </summary>
    private static GameObject target(string name, Transform parent, FairyManager fm) {
        GameObject t = obj(name, parent);
        t.AddComponent<TrackableBehaviour>().TrackableName = name;
        t.AddComponent<FairyTarget>().fm = fm;
        return t;
    }

    private static Color[] colors(params int[] rgb) {
        // For 0xD94F30, r = 0xD9 = 217/255 ≈ 0.851, g = 0x4F = 79/255 ≈ 0.310 and b = 0x30 =
        // 48/255 ≈ 0.188, and alpha defaults to 1.
        return System.Array.ConvertAll(rgb, c => new Color((c >> 16) / 255f, (c >> 8 & 255) / 255f, (c & 255) / 255f));
    }

    private static Material mat(string name) {
        // White, with no texture.
        Material m = new Material();
        m.name = name;
        return m;
    }

    private static Texture2D tex(string name) {
        Texture2D t = new Texture2D(1, 1);
        t.name = name;
        return t;
    }

    // A fairy rig: a child with the controller, its voice and the parts that are shown and hidden.
    private static Transform rig(string name) {
        // The root is named name and has the child nameBody holding the parts; the root is
        // returned.
        GameObject body = obj(name + "Body", obj(name).transform);
        body.AddComponent<FairyController>();
        body.AddComponent<Animator>();
        body.AddComponent<AudioSource>();
        body.AddComponent<Renderer>();
        body.AddComponent<BoxCollider>();
        body.AddComponent<Cloth>();
        return body.transform.parent;
    }
}
