// Stand-in for the Unity player: it holds the current scene's objects; the host drives it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// The Unity player's part: the current scene's objects, its coroutines and the scene to load next.
    /// </summary>
    public static class Player {
        public const float step = .1f;
        public static List<GameObject> objects = new List<GameObject>();
        internal static string next;

        internal static Coroutine start(IEnumerator routine) {
            Coroutine c = new Coroutine();
            c.routine = routine;
            routine.MoveNext();
            return c;
        }
    }
}
