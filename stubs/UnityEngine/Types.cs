// Stand-in for the Unity engine (not Unity): values, maths, time, input, settings and the screen,
// only as far as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float theX, float theY) { x = theX; y = theY; }

        public static implicit operator Vector2(Vector3 theVector) => new Vector2(theVector.x, theVector.y);
    }


    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float theX, float theY, float theZ) { x = theX; y = theY; z = theZ; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float b) => new Vector3(a.x * b, a.y * b, a.z * b);
    }


    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float theX, float theY, float theZ, float theW) { x = theX; y = theY; z = theZ; w = theW; }
    }


    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float theX, float theY, float theWidth, float theHeight) { x = theX; y = theY; width = theWidth; height = theHeight; }
    }


    public struct Color
    {
        public float r, g, b, a;

        public Color(float theR, float theG, float theB, float theA) { r = theR; g = theG; b = theB; a = theA; }

        public static Color black => new Color(0, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }


    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte theR, byte theG, byte theB, byte theA) { r = theR; g = theG; b = theB; a = theA; }
    }


    public static class Mathf
    {
        public static int Clamp(int theValue, int theMin, int theMax) => Math.Clamp(theValue, theMin, theMax);
        public static float Clamp01(float theValue) => Math.Clamp(theValue, 0f, 1f);
        public static float Log(float theValue, float theBase) => (float)Math.Log(theValue, theBase);
        public static float Pow(float theValue, float thePower) => (float)Math.Pow(theValue, thePower);
        public static int RoundToInt(float theValue) => (int)Math.Round(theValue);
        public static int FloorToInt(float theValue) => (int)Math.Floor(theValue);
    }


    public static class Random
    {
        static readonly System.Random itsRandom = new System.Random();

        public static float value => (float)itsRandom.NextDouble();

        public static int Range(int theMin, int theMax) => itsRandom.Next(theMin, theMax);
    }


    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => Host.FrameTime;
    }


    public static class Input
    {
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        internal static bool mouseButton;

        public static bool GetButton(string theName) => buttons.Contains(theName);

        // Host presses last one frame, the frame they go down in.
        public static bool GetButtonDown(string theName) => buttons.Contains(theName);

        /// <summary>
        /// Any button but 0 gives false in this stub, unlike Unity, which also reports the right
        /// and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int theButton) => theButton == 0 && mouseButton;
    }


    public static class Application
    {
        // The version of the project's settings, which are not in the repository.
        public static string version => "1.0";
        /// <summary>
        /// Fixed at false in this stub, whereas Unity gives true when running inside the editor.
        /// </summary>
        public static bool isEditor => false;
        public static string persistentDataPath => Host.DataPath;

        public static void Quit() => Host.IsQuit = true;
    }


    // Kept as lines "key=value" in the data folder.
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Host.DataPath, "PlayerPrefs.txt");

        static string[] Lines => File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0];

        public static int GetInt(string theKey, int theDefault)
        {
            string aLine = Lines.FirstOrDefault(l => l.StartsWith(theKey + "="));

            return aLine == null ? theDefault : int.Parse(aLine.Substring(theKey.Length + 1));
        }

        public static void SetInt(string theKey, int theValue)
            => File.WriteAllLines(FilePath, Lines.Where(l => !l.StartsWith(theKey + "=")).Append(theKey + "=" + theValue));
    }


    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        /// <summary>
        /// The full-screen argument is ignored in this stub, and width and height only echo the
        /// last call (zero before any), unlike Unity, which applies the mode and reports the real
        /// window size.
        /// </summary>
        public static void SetResolution(int theWidth, int theHeight, bool theFullScreen)
        {
            width = theWidth;
            height = theHeight;
        }
    }
}
