/*
 * Checks scene flow and helpers outside the fairies: the title hands over to main, slide buttons
 * step through narrated slides, the menu opens the slides, narrators pick their FaceFX setup, and
 * the UV hider writes w for each vertex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : SceneTest {
    [Fact]
    public void titleIsDrawnOverTheScreenThenMainLoads() {
        load("title");
        Assert.Contains("GUI.DrawTexture title (x:0, y:0, width:1920, height:1080)", output.ToString());
        Assert.Equal("title", Player.scene);

        // The test expects a scene change to land on the next frame rather than in the frame that
        // asks for it.
        Player.frame();
        Assert.Equal("main", Player.scene);
    }

    [Fact]
    public void slidesNarrateInTurnAndTheLastLoadsMain() {
        load("slides");
        SlideMan sm = find<SlideMan>("SlideMan");
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(sm.slides, s => s.activeSelf));

        // Each click hides the current slide, shows the next one and plays its narration;
        // narration1 ends between 1.9 and 2.1 seconds.
        sm.nextB.onClick.Invoke();
        Slide slide = sm.slides[1].GetComponent<Slide>();
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(sm.slides, s => s.activeSelf));
        Assert.Contains("AudioSource Play Slide1: narration1", output.ToString());
        Player.run(1.9f);
        Assert.True(slide.isPlaying());
        Player.run(.2f);
        Assert.False(slide.isPlaying());

        // Reaching the last of the three slides hides the button, and main loads on the following
        // frame.
        sm.nextB.onClick.Invoke();
        Assert.False(sm.nextB.gameObject.activeSelf);
        Player.frame();
        Assert.Equal("main", Player.scene);
    }

    [Fact]
    public void menuLoadsSlides() {
        load("main");
        find<Button>("Menu").onClick.Invoke();
        Player.frame();
        Assert.Equal("slides", Player.scene);
    }

    [Fact]
    public void narratorPlaysOnItsOwnSetupOrLogsAnError() {
        load("slides");
        GameObject morph = new GameObject("Morph");
        morph.AddComponent<Morph_FaceFXControllerScript_Setup>();
        morph.AddComponent<PlayAnim>().IsMorphCharacter = true;
        // Nobody has PlayAnim but no setup component, and the logged error is expected from it;
        // with IsMorphCharacter set, Morph's own Morph setup plays.
        new GameObject("Nobody").AddComponent<PlayAnim>();
        Player.frame();

        string o = output.ToString();
        Assert.Contains("Bones_FaceFXControllerScript_Setup on Narrator plays Default_taming_the_bicycle_twain_ep_001", o);
        Assert.Contains("Morph_FaceFXControllerScript_Setup on Morph plays Default_taming_the_bicycle_twain_ep_001", o);
        Assert.Contains("ERROR: No FaceFXControllerScript_Bones script found!", o);
        AudioClip clip = find<AudioSource>("Narrator").clip;
        Assert.Equal("taming_the_bicycle_twain_ep_001", clip.name);
        Assert.Equal(clip.name, morph.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void uvHiderSetsWZeroInsideTheBoxAndOneOutside() {
        load("main");
        List<Vector4> uvs = new List<Vector4>();
        MeshFilter veil = find<MeshFilter>("Veil");
        veil.mesh.GetUVs(0, uvs);
        // The first two UVs get w 0 and the last two get 1; moving the veil to x 5 and running a
        // frame is expected to keep that pattern.
        Assert.Equal(new float[] { 0, 0, 1, 1 }, uvs.ConvertAll(uv => uv.w));

        veil.transform.position = new Vector3(5, 0, 0);
        Player.frame();
        veil.mesh.GetUVs(0, uvs);
        Assert.Equal(new float[] { 0, 0, 1, 1 }, uvs.ConvertAll(uv => uv.w));
    }
}
