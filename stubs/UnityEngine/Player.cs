// Stand-in for the Unity engine, not the engine (see README.md): the frame loop, and the player that
// stands in for the screen, the mouse and the event system. It reads commands, one a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public static TextWriter Out = Console.Out;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly PointerEventData pointer = new PointerEventData();
        private static GameObject hovered;

        private class CommandError : Exception
        {
            public CommandError(string message) : base(message) { }
        }

        /// <summary>Calls the behaviour's method of that name, private ones and base classes' included.</summary>
        private static void Send(MonoBehaviour behaviour, string message)
        {
            if (!messages.TryGetValue((behaviour.GetType(), message), out var method))
            {
                for (var type = behaviour.GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(behaviour.GetType(), message)] = method;
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, "OnEnable");
        }

        internal static void Disable(MonoBehaviour behaviour)
        {
            Send(behaviour, "OnDisable");
            coroutines.RemoveAll(coroutine => coroutine.owner == behaviour);
        }

        public static void Frame() => Frame(null);

        /// <summary>
        /// Start for new behaviours, the input (the event system's part of the frame), Update for started
        /// ones, coroutines, then what Destroy queued.
        /// </summary>
        private static void Frame(Action input)
        {
            foreach (var behaviour in behaviours.ToList().Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            input?.Invoke();
            foreach (var behaviour in behaviours.ToList().Where(b => b.started && b.gameObject.activeInHierarchy))
            {
                Send(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (var obj in destroyQueue.ToList().Where(obj => obj))
            {
                if (obj is GameObject go)
                {
                    go.DestroyNow();
                }
                obj.destroyed = true;
            }
            destroyQueue.Clear();
        }

        /// <summary>Unloads the scene: every object is destroyed, with no messages, so that a new one can be built.</summary>
        public static void Clear()
        {
            roots.ForEach(root => root.MarkDestroyed());
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            hovered = null;
        }

        /// <summary>Runs one frame, then the commands until quit or the end of the input.</summary>
        public static void Run(TextReader input)
        {
            Frame();
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
            {
                Execute(line);
            }
        }

        /// <summary>Runs one command; a bad command or an unknown object gets one line of error.</summary>
        public static void Execute(string line)
        {
            var args = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                Action input;
                switch (args.FirstOrDefault())
                {
                    case null:
                        return;
                    case "look" when args.Length == 1:
                        Look();
                        return;
                    case "wait" when args.Length == 2:
                        for (int i = (int)Math.Round(Number(args[1]) / Time.deltaTime); i > 0; i--)
                        {
                            Frame();
                        }
                        return;
                    case "hover" when args.Length == 2:
                        var hover = Find(args[1]);
                        input = () => Hover(hover);
                        break;
                    case "click" when args.Length == 2:
                        var target = Find(args[1]);
                        var button = Handler<Button>(target)?.GetComponent<Button>();
                        input = () =>
                        {
                            Press(target, () => { });
                            if (button != null && button.interactable)
                            {
                                button.onClick.Invoke();
                            }
                        };
                        break;
                    case "drag" when args.Length == 3:
                        var from = Find(args[1]);
                        var to = Find(args[2]);
                        var dragged = Handler<IDragHandler>(from);
                        input = () =>
                        {
                            Press(from, () =>
                            {
                                Send<IDragHandler>(dragged, h => h.OnDrag(pointer));
                                Hover(to);
                                Send<IDragHandler>(dragged, h => h.OnDrag(pointer));
                            });
                            Send<IEndDragHandler>(dragged, h => h.OnEndDrag(pointer));
                        };
                        break;
                    case "slide" when args.Length == 3:
                        var slider = Find(args[1]).GetComponent<Slider>() ?? throw new CommandError(args[1] + " has no slider");
                        var value = Number(args[2]);
                        input = () => slider.value = value;
                        break;
                    case "mouse" when args.Length == 3:
                        var position = new Vector3(Number(args[1]), Number(args[2]), 0);
                        input = () => Input.mousePosition = position;
                        break;
                    default:
                        throw new CommandError("unknown command: " + line.Trim());
                }
                Frame(input);
            }
            catch (CommandError error)
            {
                Out.WriteLine("error: " + error.Message);
            }
        }

        private static float Number(string text) =>
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : throw new CommandError("not a number: " + text);

        /// <summary>
        /// An active object by name or path ending (the parts name ancestors, in order, and may skip levels);
        /// Name#N picks the Nth of them, from 1.
        /// </summary>
        private static GameObject Find(string spec)
        {
            int hash = spec.LastIndexOf('#');
            int n = hash > 0 && int.TryParse(spec.Substring(hash + 1), out var index) ? index : 0;
            var parts = (n > 0 ? spec.Substring(0, hash) : spec).Split('/');
            var found = roots.SelectMany(root => root.Tree()).Where(go => go.activeInHierarchy && Matches(go, parts));
            return found.ElementAtOrDefault(Math.Max(n, 1) - 1) ?? throw new CommandError("no active object " + spec);
        }

        private static bool Matches(GameObject go, string[] parts)
        {
            int i = parts.Length - 2;
            for (var ancestor = go.parent; ancestor != null && i >= 0; ancestor = ancestor.parent)
            {
                if (ancestor.name == parts[i])
                {
                    i--;
                }
            }
            return go.name == parts[^1] && i < 0;
        }

        private static IEnumerable<GameObject> Chain(GameObject go)
        {
            for (; go != null; go = go.parent)
            {
                yield return go;
            }
        }

        /// <summary>The first object, from go up through its parents, with a component of type T.</summary>
        private static GameObject Handler<T>(GameObject go) => Chain(go).FirstOrDefault(g => g.components.OfType<T>().Any());

        private static void Send<T>(GameObject go, Action<T> call)
        {
            foreach (var handler in go?.components.OfType<T>().ToList() ?? new List<T>())
            {
                call(handler);
            }
        }

        /// <summary>The pointer leaves the objects it was over and enters target and its parents.</summary>
        private static void Hover(GameObject target)
        {
            var left = Chain(hovered).ToList();
            var entered = Chain(target).ToList();
            left.Except(entered).ToList().ForEach(go => Send<IPointerExitHandler>(go, h => h.OnPointerExit(pointer)));
            entered.Except(left).ToList().ForEach(go => Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(pointer)));
            hovered = target;
        }

        /// <summary>Hovers target, presses on it, runs what happens while pressed, and releases.</summary>
        private static void Press(GameObject target, Action whilePressed)
        {
            Hover(target);
            var pressed = Handler<IPointerDownHandler>(target);
            Send<IPointerDownHandler>(pressed, h => h.OnPointerDown(pointer));
            whilePressed();
            Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(pointer));
        }

        /// <summary>A line for each active object that shows something.</summary>
        private static void Look()
        {
            foreach (var go in roots.SelectMany(root => root.Tree()).Where(go => go.activeInHierarchy))
            {
                var path = string.Join("/", Chain(go).Reverse().Select(g => g.name));
                foreach (var component in go.components)
                {
                    string shown = component switch
                    {
                        TMP_Text label when !string.IsNullOrEmpty(label.text) => label.text,
                        Image image => $"image {(image.sprite ? image.sprite.name : "none")}, fill {image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)}",
                        Slider slider => "slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture),
                        Button button => button.interactable ? "button" : "button (not interactable)",
                        MonoBehaviour when component == go.components.OfType<MonoBehaviour>().First() && Handler<Canvas>(go) == null => "at " + go.transform.position,
                        _ => null
                    };
                    if (shown != null)
                    {
                        Out.WriteLine(path + ": " + shown);
                    }
                }
            }
        }
    }
}
