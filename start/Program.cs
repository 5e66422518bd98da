// The start: does the host's part that Unity did. It sets the save folder, registers the two scenes, loads the
// first, and turns typed commands (one a line) into frames, taps, drags, typing and screen dumps.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Start
{
    public static class Runner
    {
        // Sets the save folder, registers the scenes and loads the loading scene (its Awake runs now, Start on the
        // first frame).
        public static void Begin(string saveFolder)
        {
            Directory.CreateDirectory(saveFolder);
            Application.persistentDataPath = Path.GetFullPath(saveFolder);
            Scenes.Register();
            Application.LoadLevel(Scenes.First);
        }

        // Runs one command line; returns what it prints. Returns null after quit.
        public static string Run(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return "";
            try
            {
                switch (w[0])
                {
                    case "tap": return Input(w, 2, go => UICamera.Tap(go));
                    case "drag":
                        return Input(w, 4, go => UICamera.Drag(go, new Vector2(Num(w[2]), Num(w[3]))));
                    case "type":
                        string text = w.Length > 2 ? line.Trim().Substring(line.Trim().IndexOf(w[1]) + w[1].Length).Trim() : "";
                        return Input(w, 2, go => UICamera.Type(go, text));
                    case "wait":
                        if (w.Length != 2) return "usage: wait SECONDS\n";
                        Host.Advance(Num(w[1]));
                        return Quit();
                    case "show": return w.Length == 2 ? Show(w[1]) : "usage: show PATH\n";
                    case "key":
                        // A device key for one frame, e.g. "key Escape" (Android's back key).
                        if (w.Length != 2 || !Enum.TryParse(w[1], out KeyCode k)) return "usage: key KEYCODE\n";
                        Host.PressKey(k);
                        Host.Step();
                        return Quit();
                    case "menu": return w.Length > 2 ? Menu(w[1], string.Join(" ", w.Skip(2))) : "usage: menu PATH ITEM\n";
                    case "quit":
                        Host.Quit();
                        return null;
                    default: return "unknown command: " + w[0] + "\n";
                }
            }
            catch (Exception e)
            {
                // START_TRACE=1 prints the whole exception.
                return "error: " + (Environment.GetEnvironmentVariable("START_TRACE") != null ? e.ToString() : e.GetBaseException().Message) + "\n";
            }
        }

        static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        // A tap, drag or typing goes to the object at the path; one frame then runs.
        static string Input(string[] w, int args, Func<GameObject, bool> send)
        {
            if (w.Length < args) return "usage: tap PATH | drag PATH DX DY | type PATH TEXT\n";
            GameObject go = Find(w[1]);
            if (go == null) return "no object: " + w[1] + "\n";
            string r = send(go) ? "" : "not reachable: " + w[1] + " (inactive or no enabled collider)\n";
            Host.Step();
            string q = Quit();
            return q == null ? null : r + q;
        }

        // Application.Quit() from the game ends the run as the quit command does.
        static string Quit()
        {
            if (!Host.QuitRequested) return "";
            Host.Quit();
            return null;
        }

        // A path as GameObject.Find takes it; inactive objects are found too (the screen shows them as such), and
        // "Name#2" picks the second of same-named siblings (rows made from one prefab).
        public static GameObject Find(string path)
        {
            GameObject go = GameObject.Find(path);
            if (go != null) return go;
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject root in Resources.FindObjectsOfTypeAll<GameObject>().Where(g => g.transform.parent == null && g.name == parts[0]))
            {
                Transform t = root.transform;
                for (int i = 1; t != null && i < parts.Length; i++) t = Child(t, parts[i]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        static Transform Child(Transform t, string name)
        {
            int n = 1, k = name.LastIndexOf('#');
            if (k > 0 && int.TryParse(name.Substring(k + 1), out n)) name = name.Substring(0, k);
            foreach (Transform c in t) if (c.name == name && --n == 0) return c;
            return null;
        }

        // The screen under an object: its active state, then each label's text, each sprite's name and each OnGUI
        // text below it (hidden sub-trees are left out; a button whose collider is off, or an animator that is off, is marked).
        static string Show(string path)
        {
            GameObject go = Find(path);
            if (go == null) return "no object: " + path + "\n";
            StringBuilder sb = new StringBuilder(path + (go.activeInHierarchy ? " active" : " inactive") + "\n");
            Dump(go.transform, "", sb);
            return sb.ToString();
        }

        static void Dump(Transform t, string rel, StringBuilder sb)
        {
            string name = rel == "" ? "." : rel;
            Collider c = t.GetComponent<Collider>();
            string off = c != null && !c.enabled ? " [off]" : "";
            UILabel l = t.GetComponent<UILabel>();
            if (l != null) sb.Append("  " + name + ": \"" + l.text + "\"" + (l.enabled ? "" : " (hidden)") + off + "\n");
            UISprite s = t.GetComponent<UISprite>();
            if (s != null && (s.enabled || l == null)) sb.Append("  " + name + ": sprite " + s.spriteName + (s.enabled ? "" : " (hidden)") + off + "\n");
            else if (l == null && off != "") sb.Append("  " + name + off + "\n");
            Animator an = t.GetComponent<Animator>();
            if (an != null) sb.Append("  " + name + ": animator" + (an.enabled ? "" : " [off]") + "\n");
            // What an active, enabled script's OnGUI draws (GUI.Label keeps the text).
            foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>())
            {
                MethodInfo gui = mb.enabled && mb.gameObject.activeInHierarchy ? mb.GetType().GetMethod("OnGUI", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) : null;
                if (gui == null) continue;
                GUI.lastLabel = null;
                gui.Invoke(mb, null);
                if (GUI.lastLabel != null) sb.Append("  " + name + ": gui \"" + GUI.lastLabel + "\"\n");
            }
            foreach (Transform ch in t)
                if (ch.gameObject.activeSelf) Dump(ch, rel == "" ? ch.name : rel + "/" + ch.name, sb);
        }

        // Runs a [ContextMenu] item of a component on the object, as the editor's menu does.
        static string Menu(string path, string item)
        {
            GameObject go = Find(path);
            if (go == null) return "no object: " + path + "\n";
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                    if (m.CustomAttributes.Any(a => a.AttributeType == typeof(ContextMenu) && (string)a.ConstructorArguments[0].Value == item))
                    {
                        m.Invoke(mb, null);
                        return "";
                    }
            return "no menu item: " + item + "\n";
        }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project start -- SAVE_FOLDER");
                return 2;
            }
            Runner.Begin(args[0]);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string r = Runner.Run(line);
                if (r == null) return 0;
                Console.Write(r);
            }
            Host.Quit();
            return 0;
        }
    }
}
