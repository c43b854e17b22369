// The player stand-in's scene and commands: what the Unity player and a person's input would do.
// The tests load the same scene and play through the same commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Session
    {
        /// <summary>
        /// The scene: the cameras, the canvas and GameManager, each active, then Main runs (its Awake).
        /// </summary>
        public static void Load()
        {
            Engine.Reset();
            GameObject mainCamera = new GameObject("MainCamera");
            mainCamera.AddComponent<Camera>().orthographic = true;
            mainCamera.transform.position = new Vector3(0, 0, -10);

            // Canvas units are design units: the UI camera shows as many of them as the canvas scaler's
            // scale factor (screen width over 2000) allows.
            GameObject uiCamera = new GameObject("UICamera");
            Camera ui = uiCamera.AddComponent<Camera>();
            ui.orthographic = true;
            ui.orthographicSize = Screen.height / 2f / (Screen.width / 2000f);
            uiCamera.transform.position = new Vector3(0, 0, -10);

            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(2000, 1200);

            GameObject gameManager = new GameObject("GameManager");
            gameManager.AddComponent<ShareSDK>();
            gameManager.AddComponent<Main>();
        }

        /// <summary>
        /// Plays one command; false for `quit`.
        /// </summary>
        public static bool Run(string line)
        {
            string[] args = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length == 0)
            {
                return true;
            }
            switch (args[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Wait(float.Parse(args[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Click(args[1]);
                    break;
                case "drag":
                    Drag(args[1], args[2]);
                    break;
                case "touch":
                    Touch(args[1], args[2]);
                    break;
                case "tap":
                    Tap(float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
                    break;
                case "send":
                    Send(args[1], args[2]);
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                default:
                    Console.WriteLine("unknown command " + args[0]);
                    break;
            }
            return true;
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }

        /// <summary>
        /// An object by its name alone (the first active object of that name, breadth-first, so a root
        /// object comes first) or by a path from such an object; on a placeholder object the path makes a
        /// missing child as a script's Find would.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            GameObject go = GameObject.Find(parts[0]);
            for (int i = 1; i < parts.Length && go != null; i++)
            {
                int mark = parts[i].LastIndexOf('#');
                Transform t = mark < 0 ? go.transform.Find(parts[i]) : Nth(go.transform, parts[i].Substring(0, mark), int.Parse(parts[i].Substring(mark + 1)));
                go = t == null || !t.gameObject.activeInHierarchy ? null : t.gameObject;
            }
            return go;
        }

        // "Name#N": the Nth child of that name, from 1.
        static Transform Nth(Transform parent, string name, int n)
        {
            foreach (Transform child in parent)
            {
                if (child.name == name && --n == 0)
                {
                    return child;
                }
            }
            return null;
        }

        static GameObject Found(string name)
        {
            GameObject go = Find(name);
            if (go == null)
            {
                Console.WriteLine("no object " + name);
            }
            return go;
        }

        /// <summary>
        /// Where the object is on the screen, through the UI camera for objects on the canvas, else the main
        /// camera.
        /// </summary>
        static Vector2 ScreenPoint(GameObject go)
        {
            Transform top = go.transform;
            while (top.parent != null)
            {
                top = top.parent;
            }
            Camera cam = GameObject.Find(top.name == "Canvas" ? "UICamera" : "MainCamera").GetComponent<Camera>();
            return cam.WorldToScreenPoint(go.transform.position);
        }

        // The handlers of type T on the object, or on its nearest ancestor that has one.
        static List<T> Handlers<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                List<T> found = new List<T>();
                foreach (UnityEngine.Component c in t.gameObject.GetComponents().ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (c is T && (b == null || b.isActiveAndEnabled))
                    {
                        found.Add((T)(object)c);
                    }
                }
                if (found.Count > 0)
                {
                    return found;
                }
            }
            return new List<T>();
        }

        static void Deliver<T>(List<T> handlers, Action<T> call)
        {
            foreach (T handler in handlers)
            {
                try
                {
                    call(handler);
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }

        public static void Click(string name)
        {
            GameObject go = Found(name);
            if (go == null)
            {
                return;
            }
            PointerEventData data = new PointerEventData();
            data.pointerEnter = go;
            data.position = ScreenPoint(go);
            if (Off(go))
            {
                Console.WriteLine("no click: " + go.name + "'s collider is off");
            }
            else
            {
                Deliver(Handlers<IPointerClickHandler>(go), h => h.OnPointerClick(data));
            }
            Engine.Frame();
        }

        /// <summary>
        /// Press on the object, drag to the target's screen position, report a contact between the target
        /// and every object the drag moved, release.
        /// </summary>
        public static void Drag(string name, string targetName)
        {
            GameObject go = Found(name);
            GameObject target = Found(targetName);
            if (go == null || target == null)
            {
                return;
            }
            PointerEventData data = new PointerEventData();
            data.pointerEnter = go;
            data.position = ScreenPoint(go);
            List<IBeginDragHandler> handlers = Handlers<IBeginDragHandler>(go);
            if (handlers.Count > 0)
            {
                data.pointerDrag = ((UnityEngine.Component)handlers[0]).gameObject;
            }
            Deliver(handlers, h => h.OnBeginDrag(data));

            Dictionary<Transform, Vector3> before = Positions();
            data.position = ScreenPoint(target);
            Input.SetMouse(data.position, false, false, false);
            Deliver(Handlers<IDragHandler>(go), h => h.OnDrag(data));
            Dictionary<Transform, Vector3> after = Positions();
            foreach (Transform t in after.Keys)
            {
                if (Moved(t, before, after) && !(t.parent != null && Moved(t.parent, before, after)) && t.gameObject != target)
                {
                    Contact(t.gameObject, target);
                }
            }
            Deliver(Handlers<IEndDragHandler>(go), h => h.OnEndDrag(data));
            Engine.Frame();
        }

        static bool Moved(Transform t, Dictionary<Transform, Vector3> before, Dictionary<Transform, Vector3> after)
        {
            Vector3 was;
            return after.ContainsKey(t) && (!before.TryGetValue(t, out was) || was != after[t]);
        }

        static Dictionary<Transform, Vector3> Positions()
        {
            Dictionary<Transform, Vector3> positions = new Dictionary<Transform, Vector3>();
            Stack<Transform> stack = new Stack<Transform>();
            foreach (GameObject root in Engine.roots)
            {
                stack.Push(root.transform);
            }
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t.gameObject.activeInHierarchy)
                {
                    positions[t] = t.position;
                    foreach (Transform child in t)
                    {
                        stack.Push(child);
                    }
                }
            }
            return positions;
        }

        public static void Touch(string a, string b)
        {
            GameObject first = Found(a);
            GameObject second = Found(b);
            if (first != null && second != null)
            {
                Contact(first, second);
            }
        }

        // Both objects hear OnTriggerEnter2D with the other's collider.
        static void Contact(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>();
            Collider2D cb = b.GetComponent<Collider2D>();
            if (ca == null || cb == null)
            {
                Console.WriteLine("no contact: " + (ca == null ? a.name : b.name) + " has no collider");
                return;
            }
            if (Off(a) || Off(b))
            {
                Console.WriteLine("no contact: " + (Off(a) ? a.name : b.name) + "'s collider is off");
                return;
            }
            Engine.Send(a, "OnTriggerEnter2D", cb);
            Engine.Send(b, "OnTriggerEnter2D", ca);
        }

        // As in Unity, an object whose colliders are all turned off takes no click and no contact.
        static bool Off(GameObject go)
        {
            List<UnityEngine.Component> colliders = go.GetComponents().FindAll(c => c is Collider2D);
            return colliders.Count > 0 && !colliders.Exists(c => ((Collider2D)c).enabled);
        }

        public static void Tap(float x, float y)
        {
            Vector3 position = new Vector3(x, y, 0);
            Input.SetMouse(position, true, true, false);
            Engine.Frame();
            Input.SetMouse(position, false, false, true);
            Engine.Frame();
            Input.SetMouse(position, false, false, false);
        }

        /// <summary>
        /// Calls the method on the object's components, as an animation event would.
        /// </summary>
        public static void Send(string name, string method)
        {
            GameObject go = Found(name);
            if (go != null && !Engine.Send(go, method, null))
            {
                Console.WriteLine("no method " + method + " on " + name);
            }
        }

        /// <summary>
        /// The active scene as an indented tree: name, [Button] where it has one, a Text's text in quotes.
        /// </summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in Engine.roots)
            {
                Show(root.transform, 0, sb);
            }
            return sb.ToString();
        }

        static void Show(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            sb.Append(' ', depth * 2).Append(t.name);
            foreach (UnityEngine.Component c in t.gameObject.GetComponents())
            {
                if (c is Button)
                {
                    sb.Append(" [Button]");
                }
                else if (c is Text)
                {
                    sb.Append(" \"").Append(((Text)c).text).Append('"');
                }
            }
            sb.Append('\n');
            foreach (Transform child in t)
            {
                Show(child, depth + 1, sb);
            }
        }
    }
}
