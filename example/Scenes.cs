using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes "title", "slides" and "main" as the editor holds them: what the scripts look up.
/// </summary>
public static class Scenes {
    public static void register() {
        Player.scenes["title"] = title;
        Player.scenes["slides"] = slides;
        Player.scenes["main"] = main;
    }

    private static GameObject obj(string name, Transform parent = null) {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        return g;
    }

    private static AudioClip clip(string name, float seconds) {
        return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false);
    }

    private static Button button(string name, Transform parent, UnityEngine.Events.UnityAction onClick) {
        Button b = obj(name, parent).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    public static void title() {
        Texture2D tt = new Texture2D(1, 1);
        tt.name = "title";
        obj("title").AddComponent<TitleScreen>().tt = tt;
    }

    public static void slides() {
        SlideMan sm = obj("SlideMan").AddComponent<SlideMan>();
        sm.slides = new GameObject[3];
        for (int i = 0; i < sm.slides.Length; i++) {
            sm.slides[i] = obj("Slide" + i, sm.transform);
            sm.slides[i].AddComponent<Slide>().aud = clip("narration" + i, 2);
        }

        GameObject narrator = obj("Narrator", sm.slides[0].transform);
        narrator.AddComponent<Bones_FaceFXControllerScript_Setup>();
        narrator.AddComponent<PlayAnim>();

        sm.nextB = button("Next", obj("Canvas").transform, sm.nextSlide);
    }

    public static void main() {
        GameObject m = obj("Fairies");
        FairyManager fm = m.AddComponent<FairyManager>();
        FairyDuster fd = m.AddComponent<FairyDuster>();
        MasterFairy mf = m.AddComponent<MasterFairy>();

        fm.c = obj("Canvas").AddComponent<Canvas>();
        button("Menu", fm.c.transform, fm.mainMenu);

        fm.specialEffects = obj("SpecialEffects");
        obj("Sparkles", fm.specialEffects.transform).AddComponent<ParticleSystem>();
        obj("Glow", fm.specialEffects.transform).AddComponent<ParticleSystem>();
        fm.specialEffects.SetActive(false);
        fd.dust = obj("Dust").AddComponent<ParticleSystem>();

        fm.ARCam = obj("ARCamera").transform;
        mf.lockTo = fm.ARCam;
        mf.fairs = new Transform[] { rig("Fairy"), rig("MingFern") };
        fm.pinko = mf.fairs[0].gameObject;
        mf.wingControls = new Animator[] {
            obj("WingL", mf.fairs[0]).AddComponent<Animator>(), obj("WingR", mf.fairs[0]).AddComponent<Animator>()
        };

        obj("Targets", obj("NewFairies").transform);

        // Vertices inside, on and outside the box, whose bounds run from -0.5 to 0.5.
        GameObject veil = obj("Veil");
        Mesh mesh = new Mesh();
        mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(.5f, .5f, 0), new Vector3(1, 0, 0), new Vector3(0, 0, -2) };
        List<Vector4> uvs = new List<Vector4>();
        foreach (Vector3 v in mesh.vertices) { uvs.Add(new Vector4(v.x, v.y, 0, .5f)); }
        mesh.SetUVs(0, uvs);
        veil.AddComponent<MeshFilter>().mesh = mesh;
        veil.AddComponent<UVHider>().bc = veil.AddComponent<BoxCollider>();
    }

    // A fairy rig: a child with the controller, its voice and the parts that are shown and hidden.
    private static Transform rig(string name) {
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
