// Stand-in for the Unity engine's host side (not Unity): the frame loop on a simulated clock,
// the input feed and the mouse clicks that player/ and tests/ drive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1.0f / 64.0f;

        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static bool isLoaded;
        static int frameCount;

        public static bool IsQuit { get; internal set; }
        public static string DataPath { get; private set; }

        // What the audio device played since the display last took it.
        public static readonly List<string> Sounds = new List<string>();

        // A new scene: the data folder is UNITY_DATA_PATH, or ./data.
        public static void Reset()
        {
            components.Clear();
            routines.Clear();
            Sounds.Clear();
            isLoaded = IsQuit = false;
            frameCount = 0;
            Time.time = 0;
            AudioListener.volume = 1;
            DataPath = Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? "data");
            Directory.CreateDirectory(DataPath);
        }

        // The scene is laid out: what is active awakes, in the scene's order.
        public static void Load()
        {
            isLoaded = true;
            AwakeActive();
        }

        internal static void AwakeActive()
        {
            if (isLoaded)
            {
                foreach (MonoBehaviour aBehaviour in Live().Where(b => !b.isAwake && b.gameObject.activeInHierarchy))
                {
                    aBehaviour.isAwake = true;
                    Call(aBehaviour, "Awake");
                }
            }
        }

        public static void Frame()
        {
            foreach (MonoBehaviour aBehaviour in Live().Where(b => !b.isStarted && b.isActiveAndEnabled))
            {
                aBehaviour.isStarted = true;
                Call(aBehaviour, "Start");
            }

            foreach (MonoBehaviour aBehaviour in Live().Where(b => b.isStarted && b.isActiveAndEnabled))
            {
                Call(aBehaviour, "Update");
            }

            foreach (Coroutine aRoutine in routines.ToArray())
            {
                if (aRoutine.owner.isDestroyed || !aRoutine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(aRoutine);
                }
                else if (aRoutine.wakeFrame <= frameCount && aRoutine.wakeTime <= Time.time)
                {
                    routines.Remove(aRoutine);
                    Run(aRoutine);
                }
            }

            frameCount++;
            Time.time = frameCount * FrameTime;
            Input.buttons.Clear();
            Input.mouseButton = false;
        }

        public static void Wait(float theSeconds)
        {
            for (int i = Mathf.RoundToInt(theSeconds / FrameTime); 0 < i && !IsQuit; i--)
            {
                Frame();
            }
        }

        // The named input buttons go down together for one frame.
        public static void Press(params string[] theButtons)
        {
            Input.buttons.UnionWith(theButtons);
            Frame();
        }

        // A mouse click: it reaches an active, interactable control only while an EventSystem is on.
        public static bool Click(Selectable theControl) => Mouse(theControl, () => theControl.Press());

        // The mouse drags the slider to the value and lets go.
        public static bool Slide(Slider theSlider, float theValue) => Mouse(theSlider, () => theSlider.value = theValue);

        public static bool IsRunning(MonoBehaviour theBehaviour) => routines.Any(r => r.owner == theBehaviour);

        static bool Mouse(Selectable theControl, Action theAction)
        {
            bool aReached = theControl.isActiveAndEnabled && theControl.interactable
                            && Object.FindObjectsOfType<EventSystem>().Any(e => e.enabled);

            Input.mouseButton = true;

            if (aReached)
            {
                theAction();
            }

            Frame();
            return aReached;
        }

        internal static Coroutine Run(Coroutine theRoutine)
        {
            if (theRoutine.routine.MoveNext())
            {
                theRoutine.wakeFrame = frameCount + 1;
                theRoutine.wakeTime = theRoutine.routine.Current is WaitForSeconds aWait ? Time.time + aWait.seconds : 0;
                routines.Add(theRoutine);
            }

            return theRoutine;
        }

        static MonoBehaviour[] Live() => components.OfType<MonoBehaviour>().ToArray();

        static void Call(MonoBehaviour theBehaviour, string theMessage)
        {
            if (!theBehaviour.isDestroyed)
            {
                theBehaviour.GetType().GetMethod(theMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                    ?.Invoke(theBehaviour, null);
            }
        }
    }
}
