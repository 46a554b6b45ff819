using UnityEngine;
using Vuforia;
using Xunit;

public class FairyTests : SceneTest {
    private MasterFairy mf;

    private void loadMain() {
        load("main");
        mf = find<MasterFairy>("Fairies");
    }

    [Fact]
    public void aFoundFairyAppearsAfterItsDustAndLeavesWhenLost() {
        loadMain();
        TrackableBehaviour angel = find<TrackableBehaviour>("LITTLE_ANGEL");
        // Taken before tracking starts; once the target is tracked, the first rig is expected to
        // be parented under it.
        Transform rig = mf.fairs[0];
        AudioSource voice = find<AudioSource>("FairyBody");
        // Status starts at NO_POSE, so this is a change and every registered handler is told of
        // it.
        angel.setStatus(TrackableBehaviour.Status.TRACKED);

        Assert.False(find<Canvas>("Canvas").enabled);
        Assert.Contains("AudioSource Play Fairies: chime_harp", output.ToString());
        Assert.Contains("Camera focus mode FOCUS_MODE_CONTINUOUSAUTO", output.ToString());
        Assert.Equal(angel.transform.position, find<Transform>("Dust").position);
        Assert.True(find<ParticleSystem>("Dust").isPlaying);
        Assert.Same(angel.transform, rig.parent);
        // mats[0] keeps a texture named LITTLE_BELLE, while the per-fairy arrays (hair, detail
        // colour, spec texture, wing speed) are read at index 1 for LITTLE_ANGEL.
        Assert.Equal(new Vector3(9, 9, 9), rig.localScale);
        Assert.True(find<Renderer>("FairyBody").enabled);
        Assert.Equal("LITTLE_BELLE", mf.mats[0].mainTexture.name);
        Assert.Equal(mf.hair[1], mf.hairMat.color);
        Assert.Equal(mf.det2[1], mf.mats[5].color);
        Assert.Same(mf.specs[1], mf.mats[3].mainTexture);
        Assert.Equal(mf.wingSpeeds[1], mf.wingControls[1].speed);

        // The voice should start between 0.9 and 1.1 seconds after tracking.
        Player.run(.9f);
        Assert.False(voice.isPlaying);
        Player.run(.2f);
        Assert.True(voice.isPlaying);
        Assert.Same(mf.clps[1], voice.clip);
        Assert.True(find<Animator>("FairyBody").GetBool("PlayVoice"));

        // Losing the target shows the canvas again, stops the voice and hides the fairy.
        angel.setStatus(TrackableBehaviour.Status.NO_POSE);
        Assert.True(find<Canvas>("Canvas").enabled);
        Assert.False(voice.isPlaying);
        Assert.False(find<Renderer>("FairyBody").enabled);
    }

    [Fact]
    public void masterFairyPicksEachFairysRigScaleAndTextures() {
        loadMain();
        Transform t = find<Transform>("DAINTY_FAIRY");
        // Called directly with no tracked target; t only serves as the parent that the rig is put
        // under.
        mf.setFairy("DAINTY_FAIRY", t);
        Assert.Equal(new Vector3(5, 5, 5), mf.fairs[0].localScale);
        Assert.Same(mf.specs[0], mf.mats[3].mainTexture);
        mf.setFairy("MOSAIC_FAIRY", t);
        Assert.Same(mf.specs[2], mf.mats[3].mainTexture);

        // MING_FERN switches to a second rig, fairs[1], with its own body, and any other fairy
        // switches back.
        mf.setFairy("MING_FERN", t);
        Assert.True(find<Renderer>("MingFernBody").enabled);
        Assert.False(find<Renderer>("FairyBody").enabled);
        Assert.Same(t, mf.fairs[1].parent);
        mf.setFairy("LACEY_FAIRY", t);
        Assert.False(find<Renderer>("MingFernBody").enabled);
        Assert.True(find<Renderer>("FairyBody").enabled);

        // LITTLE_BELLE is PALE, LITTLE_ANGEL MED and LACEY_FAIRY DARK.
        string[] byTone = { "LITTLE_BELLE", "LITTLE_ANGEL", "LACEY_FAIRY" };
        for (int i = 0; i < byTone.Length; i++) {
            mf.setFairy(byTone[i], t);
            Assert.Same(mf.headT[i], mf.skinMats[1].mainTexture);
            Assert.Same(mf.bodyT[i], mf.skinMats[2].mainTexture);
        }

        Assert.Same(mf.chimes[1], mf.getChime("LITTLE_ANGEL"));
        // With an unknown chime name, getChime falls back to chimes[0].
        mf.fairyChimes[1] = "no_such_chime";
        Assert.Same(mf.chimes[0], mf.getChime("LITTLE_ANGEL"));

        // With only two clips left, the controller is expected to get clps[0] for MOSAIC_FAIRY,
        // whose spec texture sits at index 2.
        mf.clps = new AudioClip[] { mf.clps[0], mf.clps[1] };
        mf.setFairy("MOSAIC_FAIRY", t);
        Assert.Same(mf.clps[0], find<FairyController>("FairyBody").clp);
    }

    [Fact]
    public void anAnimatedTargetSingsThenItsCreatureAndAllStopWhenLost() {
        loadMain();
        TrackableBehaviour door = find<TrackableBehaviour>("FAIRY_DOOR");
        Animator critter = find<Animator>("Critter");
        // FAIRY_DOOR starts its song and effects at once, and its creature's voice flag rises
        // between 1.9 and 2.1 seconds later.
        door.setStatus(TrackableBehaviour.Status.TRACKED);

        Assert.True(find<AudioSource>("Song").isPlaying);
        Assert.True(find<Transform>("SpecialEffects").gameObject.activeSelf);
        Assert.True(find<ParticleSystem>("Sparkles").isPlaying && find<ParticleSystem>("Glow").isPlaying);
        Player.run(1.9f);
        Assert.False(critter.GetBool("PlayVoice"));
        Player.run(.2f);
        Assert.True(critter.GetBool("PlayVoice"));

        // Losing the door stops both audio sources, as the log lines show, and hides the effects.
        door.setStatus(TrackableBehaviour.Status.NO_POSE);
        Assert.False(find<Transform>("SpecialEffects").gameObject.activeSelf);
        Assert.False(critter.GetBool("PlayVoice"));
        Assert.Contains("AudioSource Stop Critter", output.ToString());
        Assert.Contains("AudioSource Stop Song", output.ToString());
    }
}
