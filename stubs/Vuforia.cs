// Stand-in for Vuforia's Unity API (image-target tracking with the phone's camera): the camera's
// focus mode, and image targets whose status the host sets when the camera finds or loses them.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia {
    public class CameraDevice {
        public enum FocusMode { FOCUS_MODE_CONTINUOUSAUTO }

        public static CameraDevice Instance { get; } = new CameraDevice();

        public bool SetFocusMode(FocusMode mode) {
            Debug.Log("Camera focus mode " + mode);
            return true;
        }
    }

    public interface ITrackableEventHandler {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour {
        public enum Status { NO_POSE, DETECTED, TRACKED }

        public string TrackableName;
        private Status status;
        private List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler) {
            handlers.Add(trackableEventHandler);
        }

        /// <summary>
        /// For the host: the camera finds or loses this target. Each handler hears of a change.
        /// </summary>
        public void setStatus(Status newStatus) {
            Status previous = status;
            status = newStatus;
            if (previous == newStatus) { return; }
            foreach (ITrackableEventHandler h in handlers.ToArray()) {
                h.OnTrackableStateChanged(previous, newStatus);
            }
        }
    }
}
