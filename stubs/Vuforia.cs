// Stand-in for Vuforia's Unity API (image-target tracking with the phone's camera): the camera's
// focus mode.
namespace Vuforia {
    public class CameraDevice {
        public enum FocusMode { FOCUS_MODE_CONTINUOUSAUTO }

        public static CameraDevice Instance { get; } = new CameraDevice();

        public bool SetFocusMode(FocusMode mode) {
            return true;
        }
    }
}
