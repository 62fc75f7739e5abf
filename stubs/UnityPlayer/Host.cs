// Stand-in for the Unity player: makes the boot scene, runs the frame loop and turns typed lines
// into a player's touches and eyes:
//   click <path>          what NGUI sends on a tap (OnPress true/false, OnClick)
//   type <path> <text>    sets the UIInput's value (fires onChange); the path is the longest start that names an object
//   tap <x> <y>           a press and release of the mouse at that screen point (pixels from the bottom left)
//   drag <path> [-> <path>]  a finger pressed on the object, held, slid onto the second (if given) and lifted:
//                         the pointer on the object (Input), OnPress true, OnDrag, OnPress false (OnClick if not slid)
//   touch <path>          a finger on a world object that RayEventMgr watches: the up event of its collider
//   wait <seconds>        runs the game for that much frame time
//   screen                the active hierarchy, with the text of every UILabel and UIInput, and
//                         where the main camera shows each box collider (@x,y: the point to tap)
//   pause / resume        the player leaves the app and comes back (OnApplicationPause, OnApplicationFocus)
//   quit                  Application.Quit
// Paths are hierarchy paths as `screen` prints them; a part "name#n" is the n-th active child of that name.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    // Frames are paced a little in real time, so replies from the servers arrive in frame time.
    public static int FrameSleepMs = 5;

    // The boot scene: an object carrying gameStart, and the UI Root with the "box" label whose
    // buttons are wired to gameStart as in the inspector.
    public static void Boot()
    {
        var root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        var box = new GameObject("box");
        box.transform.SetParent(root.transform, false);
        box.AddComponent<UILabel>();
        box.SetActive(false);
        var start = new GameObject("gameStart").AddComponent<gameStart>();
        Button(box, "btnConfirm", start.btnConfirm);
        Button(box, "btnCancel", start.btnCancel);
        new GameObject("Main Camera").AddComponent<Camera>();
    }
    static void Button(GameObject parent, string name, Action onClick)
    {
        var b = new GameObject(name);
        b.transform.SetParent(parent.transform, false);
        UIEventListener.Get(b).onClick = (go, args) => onClick();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / PlayerLoop.FrameTime)); i++)
        {
            PlayerLoop.Step();
            if (FrameSleepMs > 0) System.Threading.Thread.Sleep(FrameSleepMs);
        }
    }

    public static string Run(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        GameObject go;
        switch (w[0])
        {
            case "click":
                if ((go = Find(w.Length > 1 ? line.Trim().Substring(6).Trim() : "")) == null) return "no object " + line.Substring(5).Trim();
                UICamera.Notify(go, "OnPress", true);
                UICamera.Notify(go, "OnPress", false);
                UICamera.Notify(go, "OnClick", null);
                Wait(PlayerLoop.FrameTime);
                return "clicked " + Path(go.transform);
            case "type":
                // The path is the longest start of the line that names an object; the rest is the text.
                string rest = line.Trim().Substring(4).Trim();
                int cut = rest.Length;
                while (cut > 0 && Find(rest.Substring(0, cut)) == null) cut = rest.LastIndexOf(' ', cut - 1);
                if (cut <= 0) return "no object " + rest;
                go = Find(rest.Substring(0, cut));
                go.GetComponent<UIInput>().value = rest.Substring(cut).Trim();
                Wait(PlayerLoop.FrameTime);
                return "typed into " + Path(go.transform);
            case "tap":
                string[] xy = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Input.mousePosition = new Vector3(float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[2], System.Globalization.CultureInfo.InvariantCulture), 0);
                Input.SetMouseButton(0, true);
                Wait(PlayerLoop.FrameTime);
                Input.SetMouseButton(0, false);
                Wait(PlayerLoop.FrameTime);
                return "tapped " + xy[1] + " " + xy[2];
            case "drag":
                string[] ends = line.Trim().Substring(4).Split(" -> ");
                GameObject to = ends.Length > 1 ? Find(ends[1].Trim()) : null;
                if ((go = Find(ends[0].Trim())) == null || ends.Length > 1 && to == null) return "no object " + line.Substring(4).Trim();
                Point(go);
                Input.SetMouseButton(0, true);
                Wait(PlayerLoop.FrameTime);                       // NGUI sends the press in the frame the button goes down
                UICamera.Notify(go, "OnPress", true);
                Wait(PlayerLoop.FrameTime);
                if (to != null)
                {
                    Vector3 was = Input.mousePosition;
                    Point(to);
                    UICamera.Notify(go, "OnDrag", new Vector2(Input.mousePosition.x - was.x, Input.mousePosition.y - was.y));
                    Wait(2 * PlayerLoop.FrameTime);
                }
                Input.SetMouseButton(0, false);
                Wait(PlayerLoop.FrameTime);
                UICamera.Notify(go, "OnPress", false);
                if (to == null) UICamera.Notify(go, "OnClick", null);
                Wait(PlayerLoop.FrameTime);
                Input.pointedAt = null;
                return "dragged " + Path(go.transform) + (to != null ? " -> " + Path(to.transform) : "");
            case "touch":
                if ((go = Find(line.Trim().Substring(5).Trim())) == null) return "no object " + line.Substring(5).Trim();
                var hit = new[] { go.transform }.Concat(go.GetComponentsInChildren<BoxCollider>().Select(b => b.transform));
                Action up = PlayerLoop.Roots().SelectMany(r => r.GetComponentsInChildren<RayEventMgr>())
                    .SelectMany(m => hit.Select(h => m.GetDesignUpEvent(h))).FirstOrDefault(a => a != null);
                if (up == null) return "nothing to touch at " + Path(go.transform);
                up();
                Wait(PlayerLoop.FrameTime);
                return "touched " + Path(go.transform);
            case "wait":
                Wait(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
                return "";
            case "screen":
                return Screen();
            case "pause":
            case "resume":
                Application.Pause(w[0] == "pause");
                Wait(PlayerLoop.FrameTime);
                return w[0] + "d";
            case "quit":
                Application.Quit();
                return "quit";
        }
        return "unknown line: " + line;
    }

    // A path names active objects from a root down; a root's name may stand alone.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        foreach (GameObject root in Roots())
        {
            if (root.name != parts[0]) continue;
            Transform t = root.transform;
            for (int i = 1; t != null && i < parts.Length; i++)
            {
                // "name#n" is the n-th active child of that name (from 1), for rows of clones.
                int hash = parts[i].LastIndexOf('#'), n = 1;
                string part = hash > 0 && int.TryParse(parts[i].Substring(hash + 1), out n) ? parts[i].Substring(0, hash) : parts[i];
                if (part == parts[i]) n = 1;
                t = t.Cast<Transform>().Where(c => c.name == part && c.gameObject.activeSelf).Skip(n - 1).FirstOrDefault();
            }
            if (t != null) return t.gameObject;
        }
        return null;
    }

    static GameObject[] Roots()
    {
        return PlayerLoop.Roots().Where(g => g.activeSelf).ToArray();
    }

    public static string Screen()
    {
        var sb = new StringBuilder();
        foreach (GameObject root in Roots()) Print(root.transform, sb);
        return sb.ToString().TrimEnd();
    }
    static void Print(Transform t, StringBuilder sb)
    {
        sb.Append(Path(t));
        UILabel label = t.gameObject.GetComponents<UILabel>().FirstOrDefault();
        UIInput input = t.gameObject.GetComponents<UIInput>().FirstOrDefault();
        if (label != null && label.text.Length > 0) sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        if (input != null) sb.Append(" [").Append(input.value).Append(']');
        BoxCollider box = t.gameObject.GetComponents<BoxCollider>().FirstOrDefault(b => b.enabled);
        Transform top = t;
        while (top.parent != null) top = top.parent;
        if (box != null && top.gameObject.GetComponents<UIRoot>().Length == 0 && Camera.main != null)   // the UI camera shows the UI Root
        {
            Vector3 p = Camera.main.WorldToScreenPoint(t.TransformPoint(box.center));
            sb.Append(" @").Append((int)p.x).Append(',').Append((int)p.y);
        }
        sb.AppendLine();
        foreach (Transform c in t) if (c.gameObject.activeSelf) Print(c, sb);
    }
    // The pointer on the object's box (or its position) as the UI camera shows it.
    static void Point(GameObject go)
    {
        BoxCollider box = go.GetComponents<BoxCollider>().FirstOrDefault();
        Input.pointedAt = go;
        Input.mousePosition = UICamera.mainCamera.WorldToScreenPoint(go.transform.TransformPoint(box != null ? box.center : Vector3.zero));
    }
    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
}
