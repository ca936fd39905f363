// A plain stand-in for the Unity engine's scene loading, which can't be had here: see README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// Scenes are built in code by the host, which registers each under its name.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static string s_Active;
        static string s_Pending;

        public static void Register(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = s_Active };
        }

        /// <summary>
        /// At the end of the frame every scene object is destroyed and the scene is built.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!s_Scenes.ContainsKey(sceneName))
            {
                throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            }
            s_Pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (s_Pending == null)
            {
                return;
            }
            var name = s_Pending;
            s_Pending = null;
            Engine.Clear();
            s_Active = name;
            Engine.Build(s_Scenes[name]);
        }

        /// <summary>
        /// Loads a scene at once, as the player does with the first one.
        /// </summary>
        public static void LoadNow(string sceneName)
        {
            LoadScene(sceneName);
            LoadPending();
        }
    }
}
