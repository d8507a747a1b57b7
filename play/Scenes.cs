// The host's part of the scenes: each scene is built in code with only the objects the game's scripts
// look up or bind, and the game's own classes attached.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void Build(string name)
        {
            Action build;
            if (builders.TryGetValue(name, out build)) build();
            else Debug.Log("scene " + name + " has no builder yet");
        }

        /// <summary>An object by name or path, active or not.</summary>
        public static GameObject Find(string path)
        {
            foreach (GameObject root in Engine.Roots())
            {
                Transform t = root.name == path ? root.transform : root.transform.Find(path) ?? Search(root.transform, path);
                if (t != null) return t.gameObject;
            }
            throw new ArgumentException("no object " + path);
        }

        static Transform Search(Transform t, string name)
        {
            foreach (Transform c in t)
            {
                Transform r = c.name == name ? c : c.Find(name) ?? Search(c, name);
                if (r != null) return r;
            }
            return null;
        }
    }
}
