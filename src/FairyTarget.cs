using UnityEngine;
using Vuforia;

/// <summary>
/// On each image target. Passes Vuforia's found (detected or tracked) and lost (no pose) events to
/// FairyManager, with the target's name.
/// </summary>
public class FairyTarget : MonoBehaviour, ITrackableEventHandler {
    public FairyManager fm;
    private TrackableBehaviour tb;

    void Start() {
        tb = GetComponent<TrackableBehaviour>();
        tb.RegisterTrackableEventHandler(this);
    }

    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus) {
        bool was = previousStatus != TrackableBehaviour.Status.NO_POSE;
        bool found = newStatus != TrackableBehaviour.Status.NO_POSE;

        if (found && !was) {
            fm.foundFairy(tb.TrackableName, transform);
        }
        else if (was && !found) {
            fm.lossFairy(tb.TrackableName);
        }
    }
}
