// The host's typed commands (DESIGN.md "The host's commands"): wait, click, drag, key, type, show, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static class Commands
    {
        /// <summary>Runs one command line; false when the run should end (quit).</summary>
        public static bool Do(string line)
        {
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            string cmd = w[0].ToLowerInvariant();
            try
            {
                switch (cmd)
                {
                    case "wait":
                        Program.Frames(Math.Max(1, (int)Math.Round(Num(w, 1) * 60f)));
                        return true;
                    case "click":
                        Click(Rest(line, 1));
                        Program.Frames(1);
                        return true;
                    case "drag":
                        Drag(Num(w, 1), Num(w, 2), Num(w, 3), Num(w, 4), w.Length > 5 ? Num(w, 5) : 0.3f);
                        return true;
                    case "key":
                        KeyCode key;
                        if (w.Length < 2 || !Enum.TryParse(w[1], true, out key)) { Say("unknown key: " + (w.Length > 1 ? w[1] : "")); return true; }
                        EngineHost.KeyPress(key);
                        Program.Frames(2);
                        return true;
                    case "type":
                        if (w.Length < 2) { Say("type NAME TEXT"); return true; }
                        Type(w[1], Rest(line, 2));
                        Program.Frames(1);
                        return true;
                    case "show":
                        Show();
                        return true;
                    case "quit":
                        Application.Quit();
                        return false;
                    default:
                        Say("unknown command: " + w[0]);
                        return true;
                }
            }
            // The game's own handler threw: logged as Unity's event system logs it (and as a frame's exceptions are).
            catch (Exception e) when (cmd == "click" || cmd == "type") { Debug.LogException(e); Program.Frames(1); return true; }
            catch (FormatException) { Say("bad number in: " + line); return true; }
        }

        static void Say(string s) { Console.Out.WriteLine(s); Console.Out.Flush(); }

        static float Num(string[] w, int i)
        {
            if (i >= w.Length) throw new FormatException();
            return float.Parse(w[i], CultureInfo.InvariantCulture);
        }

        // The text after the first n words.
        static string Rest(string line, int n)
        {
            string s = line.Trim();
            for (int i = 0; i < n; i++)
            {
                int sp = s.IndexOfAny(new[] { ' ', '\t' });
                s = sp < 0 ? "" : s.Substring(sp + 1).TrimStart();
            }
            return s;
        }

        /// <summary>Active objects on screen (not scaled to nothing) named name, or whose path is name or ends with "/" + name.</summary>
        public static List<GameObject> FindActive(string name)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in EngineHost.AllObjects())
            {
                if (!OnScreen(go)) continue;
                string path = EngineHost.GetPath(go);
                if (go.name == name || path == name || path.EndsWith("/" + name)) found.Add(go);
            }
            return found;
        }

        /// <summary>Presses what a touch on the object would press; false if it has nothing pressable.</summary>
        public static bool Press(GameObject go)
        {
            foreach (Selectable ui in new Selectable[] { go.GetComponent<Button>(), go.GetComponent<Toggle>() })
            {
                if (ui == null || !ui.IsActive()) continue;
                if (!ui.IsInteractable()) Say("(" + go.name + " is not interactable)");
                else if (ui is Button button) button.onClick.Invoke();
                else if (ui is Toggle toggle) toggle.isOn = !toggle.isOn;
                return true;
            }
            var controller = go.GetComponent<tk2dButtonController>();
            if (controller != null && controller.isActiveAndEnabled) { controller.Button.Press(); return true; }
            var tk = go.GetComponent<tk2dButton>();
            if (tk != null && tk.isActiveAndEnabled) { tk.Press(); return true; }
            return false;
        }

        static void Click(string name)
        {
            List<GameObject> found = FindActive(name);
            foreach (GameObject go in found)
                if (Press(go)) return;
            Say(found.Count == 0 ? "no active object named " + name : "nothing to press on " + name);
        }

        static void Type(string name, string text)
        {
            foreach (GameObject go in FindActive(name))
            {
                var field = go.GetComponent<InputField>();
                if (field == null || !field.IsActive()) continue;
                if (!field.IsInteractable()) { Say("(" + name + " is not interactable)"); return; }
                field.text = text;
                field.onEndEdit.Invoke(field.text);
                return;
            }
            Say("no active input field named " + name);
        }

        /// <summary>A touch in screen pixels from (x1, y1) to (x2, y2) over seconds: down, moves each frame, up. Each move
        /// also goes to the UI drag handler (a ScrollRect) under the touch's start, as Unity's event system sends it.</summary>
        static void Drag(float x1, float y1, float x2, float y2, float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds * 60f));
            IDragHandler handler = DragHandlerAt(x1, y1);
            EngineHost.TouchDown(x1, y1);
            Program.Frames(1);
            Vector2 last = new Vector2(x1, y1);
            for (int i = 1; i <= n; i++)
            {
                float t = (float)i / n;
                Vector2 p = new Vector2(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t);
                EngineHost.TouchMove(p.x, p.y);
                if (handler != null) handler.OnDrag(new PointerEventData { position = p, delta = p - last });
                last = p;
                Program.Frames(1);
            }
            EngineHost.TouchUp(x2, y2);
            Program.Frames(1);
        }

        // The last (topmost) active drag handler whose rectangle holds the screen point (UI world units are screen pixels).
        static IDragHandler DragHandlerAt(float x, float y)
        {
            IDragHandler found = null;
            foreach (GameObject go in EngineHost.AllObjects())
            {
                var rt = go == null ? null : go.transform as RectTransform;
                if (rt == null || !OnScreen(go) || go.GetComponent<IDragHandler>() == null) continue;
                Vector3 p = rt.worldToLocalMatrix.MultiplyPoint3x4(new Vector3(x, y));
                Rect r = rt.rect;
                if (p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height) found = go.GetComponent<IDragHandler>();
            }
            return found;
        }

        /// <summary>Prints the active screen: each active object with a text, a sprite name or a button.</summary>
        public static void Show()
        {
            foreach (GameObject go in EngineHost.AllObjects())
            {
                if (!OnScreen(go) || Clipped(go)) continue;
                string desc = Describe(go);
                if (desc != null) Say("  " + EngineHost.GetPath(go) + desc);
            }
        }

        // Active and not scaled to nothing.
        static bool OnScreen(GameObject go) { return go != null && go.activeInHierarchy && !Shrunk(go); }

        // Scaled to nothing (a closed pop-up's frame): not on screen.
        static bool Shrunk(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.localScale.x == 0f || t.localScale.y == 0f) return true;
            return false;
        }

        // In a scroll view's content but outside its viewport, whose mask clips it: not on screen.
        static bool Clipped(GameObject go)
        {
            ScrollRect scroll = go.GetComponentInParent<ScrollRect>();
            if (scroll == null || scroll.content == null) return false;
            RectTransform view = scroll.viewport != null ? scroll.viewport : (RectTransform)scroll.transform;
            for (Transform t = go.transform; t.parent != null; t = t.parent)
            {
                var item = t as RectTransform;
                if (t.parent != scroll.content || item == null) continue;
                Rect r = item.rect, v = view.rect;
                Matrix4x4 m = view.worldToLocalMatrix * item.localToWorldMatrix;
                Vector3 a = m.MultiplyPoint3x4(new Vector3(r.x, r.y)), b = m.MultiplyPoint3x4(new Vector3(r.x + r.width, r.y + r.height));
                return Math.Max(a.x, b.x) <= v.x || Math.Min(a.x, b.x) >= v.x + v.width || Math.Max(a.y, b.y) <= v.y || Math.Min(a.y, b.y) >= v.y + v.height;
            }
            return false;
        }

        static string Describe(GameObject go)
        {
            var sb = new StringBuilder();
            bool pressable = go.GetComponent<Button>() != null || go.GetComponent<tk2dButton>() != null
                || go.GetComponent<tk2dButtonController>() != null;
            if (pressable) sb.Append(" [button]");
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null) sb.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
            string text = null;
            var input = go.GetComponent<InputField>();
            if (input != null) { text = input.text; sb.Append(" [input]"); }
            var t = go.GetComponent<Text>();
            if (text == null && t != null) text = t.text;
            var tm = go.GetComponent<TextMesh>();
            if (text == null && tm != null) text = tm.text;
            var tk = go.GetComponent<tk2dTextMesh>();
            if (text == null && tk != null) text = tk.text;
            if (text != null) sb.Append(" text=\"" + text.Replace("\n", "\\n") + "\"");
            string sprite = null;
            var s = go.GetComponent<tk2dSprite>();
            if (s != null) sprite = s.GetTextureName();
            var img = go.GetComponent<Image>();
            if (sprite == null && img != null && img.sprite != null) sprite = img.sprite.name;
            var raw = go.GetComponent<RawImage>();
            if (sprite == null && raw != null && raw.texture != null) sprite = raw.texture.name;
            if (sprite != null) sb.Append(" sprite=" + sprite);
            // A tk2d sprite shown: a placeholder is one unit square, so its scale is its size; its colour tints it.
            if (s != null && s.GetTextureName() != null)
            {
                if (s.scale != Vector3.one) sb.Append(" size=" + s.scale.x.ToString("0.##", CultureInfo.InvariantCulture) + "x" + s.scale.y.ToString("0.##", CultureInfo.InvariantCulture));
                if (s.color != Color.white) sb.Append(" color=" + s.color);
            }
            return sb.Length == 0 ? null : sb.ToString();
        }
    }
}
