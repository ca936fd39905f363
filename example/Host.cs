/*
 * Drives the game from text commands and writes what happens as plain lines. Start resets the quit
 * flag, time scale and sound list, loads a scene and reports it. Execute turns each line into a
 * frame run or an object dump. Run applies the same input on every frame, steps the engine and
 * reports after each step. Report remembers the last scene name and how many engine errors it has
 * printed, so each scene change and each error is written once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// Does the engine's part: runs frames with the input held, and prints scene loads, sounds,
    /// errors, the quit and what `show` asks for.
    /// </summary>
    public sealed class Host
    {
        readonly TextWriter output;
        /// <summary>
        /// Null until the first Report, so Start always prints the scene it loaded.
        /// </summary>
        string scene;
        /// <summary>
        /// Count of Engine.Errors entries already printed; Report starts from this index.
        /// </summary>
        int errors;

        public Host(TextWriter output)
        {
            this.output = output;
        }

        public void Start(string sceneName)
        {
            Application.quitRequested = false;
            Time.timeScale = 1;
            // Emptied before the load so only sounds from the new scene are reported.
            AudioSource.started.Clear();
            SceneManager.LoadNow(sceneName);
            Report();
        }

        /// <summary>
        /// `N [NAME ...] [AXIS=VALUE ...]` or `show NAME`.
        /// </summary>
        public void Execute(string line)
        {
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int frames;
            if (words.Length == 0)
            {
                return;
            }
            // A bare "show" fails this test and, not being a number, ends up as an unknown
            // command.
            if (words[0] == "show" && words.Length > 1)
            {
                // Rejoining with single spaces turns "show Main   Camera" into a lookup of "Main
                // Camera".
                Show(string.Join(" ", words.Skip(1)));
            }
            else if (int.TryParse(words[0], out frames))
            {
                var held = new List<string>();
                var axes = new Dictionary<string, float>();
                foreach (var word in words.Skip(1))
                {
                    // A word with exactly one '=' is an axis, e.g. "Horizontal=-1"; "a=b=c" splits
                    // into three parts and counts as a held name.
                    var parts = word.Split('=');
                    if (parts.Length == 2)
                    {
                        // A repeated axis keeps its last value, and a value that is not a number
                        // makes float.Parse throw.
                        axes[parts[0]] = float.Parse(parts[1], CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        held.Add(word);
                    }
                }
                Run(frames, held, axes);
            }
            else
            {
                output.WriteLine("unknown command: " + line);
            }
        }

        public void Run(int frames, IEnumerable<string> held, IDictionary<string, float> axes)
        {
            // Stops early on quit: "100" with a quit on frame 3 runs 3 frames, and a zero or
            // negative count runs none.
            for (int i = 0; i < frames && !Application.quitRequested; i++)
            {
                Input.SetFrame(held, axes);
                Engine.Step();
                Report();
            }
        }

        void Report()
        {
            foreach (var clip in AudioSource.started)
            {
                output.WriteLine("sound " + clip.name);
            }
            AudioSource.started.Clear();
            // With 2 already printed and 3 now listed, only the third prints and errors becomes 3.
            for (; errors < Engine.Errors.Count; errors++)
            {
                output.WriteLine("error " + Engine.Errors[errors].GetType().Name + ": " + Engine.Errors[errors].Message);
            }
            var active = SceneManager.GetActiveScene().name;
            if (active != scene)
            {
                scene = active;
                output.WriteLine("scene " + scene);
            }
            if (Application.quitRequested)
            {
                output.WriteLine("quit");
            }
        }

        /// <summary>
        /// The object's active state and position, then each component's fields and public
        /// properties, as an inspector's debug view lists them.
        /// </summary>
        public void Show(string name)
        {
            var go = GameObject.Find(name);
            if (go == null)
            {
                output.WriteLine(name + " not found");
                return;
            }
            output.WriteLine(name + " active " + go.activeSelf + " at " + go.transform.position);
            // Each line carries the component's own type name, even for inherited members, and a
            // derived type's members print before its base type's.
            foreach (var component in go.GetComponents<Component>())
            {
                var type = component.GetType();
                // MonoBehaviour's own members are the stand-in's, so the walk skips to Behaviour's enabled.
                for (var t = type; t != typeof(Component); t = t.BaseType == typeof(MonoBehaviour) ? typeof(Behaviour) : t.BaseType)
                {
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Fields whose names contain '<' cannot come from ordinary C#
                        // declarations, so they are skipped.
                        if (!field.Name.Contains('<'))
                        {
                            output.WriteLine(type.Name + "." + field.Name + " = " + Format(field.GetValue(component)));
                        }
                    }
                    foreach (var property in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        // Indexers are skipped because reading them needs arguments.
                        if (property.CanRead && property.GetIndexParameters().Length == 0)
                        {
                            output.WriteLine(type.Name + "." + property.Name + " = " + Format(property.GetValue(component)));
                        }
                    }
                }
            }
        }

        static string Format(object value)
        {
            if (value is UnityEngine.Object o)
            {
                // The object's bool conversion makes a destroyed object print as "null" as well.
                return o ? o.name : "null";
            }
            // Checked before IEnumerable, because a string would otherwise print as a list of
            // chars.
            if (value is string s)
            {
                return "\"" + s.Replace("\n", "\\n") + "\"";
            }
            if (value is IEnumerable items)
            {
                return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
            }
            // Enums are kept out of this branch so they print by name; other values here, e.g.
            // 0.5f, print as "0.5" under any locale.
            if (value is IFormattable f && !(value is Enum))
            {
                return f.ToString(null, CultureInfo.InvariantCulture);
            }
            var type = value == null ? null : value.GetType();
            // Expands only structs from outside the core library and UnityEngine, e.g. public
            // fields A = 1 and B = "x" give {A 1, B "x"}.
            if (type != null && type.IsValueType && !type.IsPrimitive && !type.IsEnum && type.Assembly != typeof(int).Assembly && type.Namespace != "UnityEngine")
            {
                return "{" + string.Join(", ", type.GetFields(BindingFlags.Instance | BindingFlags.Public).Select(field => field.Name + " " + Format(field.GetValue(value)))) + "}";
            }
            return value == null ? "null" : value.ToString();
        }
    }
}
