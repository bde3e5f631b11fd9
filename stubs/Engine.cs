// Stand-in for the Unity engine: the frame loop with its life cycle and coroutines, Time, Input,
// PlayerPrefs and Application. The host builds the scene, then calls Engine.Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private sealed class Routine
        {
            public MonoBehaviour itsOwner;
            public IEnumerator itsBody;
            public int itsFrame;
            public float itsUntil;
        }

        internal static readonly List<Component> itsComponents = new List<Component>();
        private static readonly List<Routine> itsRoutines = new List<Routine>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> itsMethods = new Dictionary<(Type, string, int), MethodInfo>();
        private static bool isLoaded;

        /// <summary>
        /// Set by Application.Quit; the host ends its frame loop.
        /// </summary>
        public static bool isQuit { get; internal set; }

        internal static void Added(Component theComponent)
        {
            itsComponents.Add(theComponent);
            if (theComponent is MonoBehaviour theBehaviour) Wake(theBehaviour);
        }

        internal static void Wake(GameObject theObject)
        {
            foreach (Component theComponent in theObject.components.ToArray())
            {
                if (theComponent is MonoBehaviour theBehaviour) Wake(theBehaviour);
            }
            foreach (Transform theChild in theObject.transform.children.ToArray())
            {
                Wake(theChild.gameObject);
            }
        }

        // Objects built before the first frame wake together when it begins.
        private static void Wake(MonoBehaviour theBehaviour)
        {
            if (isLoaded && theBehaviour && !theBehaviour.isAwake && theBehaviour.gameObject.activeInHierarchy)
            {
                theBehaviour.isAwake = true;
                Call(theBehaviour, "Awake", Array.Empty<object>());
            }
        }

        private static bool IsLive(Component theComponent) =>
            theComponent is MonoBehaviour theBehaviour && theBehaviour && theBehaviour.isAwake
            && theBehaviour.enabled && theBehaviour.gameObject.activeInHierarchy;

        /// <summary>
        /// One frame of 1/60 s: Start where due, Update, then the coroutines.
        /// </summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.time = Time.frameCount * Time.deltaTime;

            if (!isLoaded)
            {
                isLoaded = true;
                for (int i = 0; i < itsComponents.Count; i++)
                {
                    if (itsComponents[i] is MonoBehaviour theBehaviour) Wake(theBehaviour);
                }
            }

            for (int i = 0; i < itsComponents.Count; i++)
            {
                if (IsLive(itsComponents[i]) && !((MonoBehaviour)itsComponents[i]).isStarted)
                {
                    ((MonoBehaviour)itsComponents[i]).isStarted = true;
                    Call(itsComponents[i], "Start", Array.Empty<object>());
                }
            }

            for (int i = 0, n = itsComponents.Count; i < n; i++)
            {
                if (IsLive(itsComponents[i]) && ((MonoBehaviour)itsComponents[i]).isStarted)
                {
                    Call(itsComponents[i], "Update", Array.Empty<object>());
                }
            }

            foreach (Routine theRoutine in itsRoutines.ToArray())
            {
                if (!theRoutine.itsOwner)
                {
                    itsRoutines.Remove(theRoutine);
                }
                else if (theRoutine.itsFrame < Time.frameCount && theRoutine.itsUntil <= Time.time && !Advance(theRoutine))
                {
                    itsRoutines.Remove(theRoutine);
                }
            }
        }

        internal static void StartRoutine(MonoBehaviour theOwner, IEnumerator theBody)
        {
            Routine theRoutine = new Routine { itsOwner = theOwner, itsBody = theBody };
            if (Advance(theRoutine)) itsRoutines.Add(theRoutine);
        }

        // null waits one frame; WaitForSeconds waits until Time.time has moved on by its seconds.
        private static bool Advance(Routine theRoutine)
        {
            if (!theRoutine.itsBody.MoveNext()) return false;
            theRoutine.itsFrame = Time.frameCount;
            theRoutine.itsUntil = theRoutine.itsBody.Current is WaitForSeconds theWait ? Time.time + theWait.itsSeconds : 0f;
            return true;
        }

        /// <summary>
        /// Calls a method by name, private ones too, as Unity calls its messages; none there, nothing.
        /// </summary>
        internal static object Call(Component theTarget, string theName, object[] theArguments)
        {
            (Type, string, int) theKey = (theTarget.GetType(), theName, theArguments.Length);
            if (!itsMethods.TryGetValue(theKey, out MethodInfo theMethod))
            {
                itsMethods[theKey] = theMethod = theKey.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == theName && m.GetParameters().Length == theArguments.Length);
            }
            return theMethod?.Invoke(theTarget, BindingFlags.DoNotWrapExceptions, null, theArguments, null);
        }

        internal static void Send(GameObject theObject, string theName, object[] theArguments)
        {
            foreach (Component theComponent in theObject.components.ToArray())
            {
                if (theComponent is MonoBehaviour) Call(theComponent, theName, theArguments);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float itsSeconds;

        public WaitForSeconds(float seconds)
        {
            itsSeconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second in this stub; in Unity it is the measured time of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// The host sets buttons and the pointer between frames; a Down call is true only in the first
    /// frame that the button is down.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, int> itsDownFrame = new Dictionary<string, int>();

        /// <summary>
        /// Settable here so the host can place the pointer; in Unity mousePosition is read-only and
        /// follows the real pointer.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static void SetButton(string buttonName, bool isDown)
        {
            if (!isDown) itsDownFrame.Remove(buttonName);
            else if (!itsDownFrame.ContainsKey(buttonName)) itsDownFrame[buttonName] = Time.frameCount + 1;
        }

        public static void SetMouseButton(int button, bool isDown) => SetButton("mouse " + button, isDown);

        public static bool GetButton(string buttonName) =>
            itsDownFrame.TryGetValue(buttonName, out int theFrame) && theFrame <= Time.frameCount;

        public static bool GetButtonDown(string buttonName) =>
            itsDownFrame.TryGetValue(buttonName, out int theFrame) && theFrame == Time.frameCount;

        public static bool GetMouseButton(int button) => GetButton("mouse " + button);

        public static bool GetMouseButtonDown(int button) => GetButtonDown("mouse " + button);
    }

    /// <summary>
    /// Kept in a key=value file named by PLAYERPREFS_FILE, else playerprefs.txt in the working
    /// folder, written as values are set.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> itsValues;

        /// <summary>
        /// This stub keeps values in a plain text file; Unity keeps PlayerPrefs in per-platform
        /// storage, such as the registry on Windows.
        /// </summary>
        private static string itsPath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        private static Dictionary<string, int> Values()
        {
            if (itsValues == null)
            {
                itsValues = new Dictionary<string, int>();
                foreach (string theLine in File.Exists(itsPath) ? File.ReadAllLines(itsPath) : Array.Empty<string>())
                {
                    int theSplit = theLine.IndexOf('=');
                    if (0 < theSplit && int.TryParse(theLine.Substring(theSplit + 1), out int theValue))
                    {
                        itsValues[theLine.Substring(0, theSplit)] = theValue;
                    }
                }
            }
            return itsValues;
        }

        public static int GetInt(string key, int defaultValue) =>
            Values().TryGetValue(key, out int theValue) ? theValue : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            File.WriteAllLines(itsPath, itsValues.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        /// <summary>
        /// Always false in this stub, as in a built player; in the Unity editor it is true.
        /// </summary>
        public static bool isEditor => false;

        /// <summary>
        /// Here it prints and sets a flag for the host loop; Unity closes the running player and
        /// ignores the call in the editor.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.isQuit = true;
        }
    }
}
