// The host's input: a player's typed lines turned into the engine events a touch screen would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs a line-based script against the engine host by turning each command into what a touch
/// screen would cause: button clicks, pointer and drag handler events, input-field edits and an
/// Escape key press. Run parses and checks a line, hands it to one action, then plays one frame.
/// Find and Active resolve names against the live object tree, skipping the inactive Prefabs root,
/// and every Pointer call also moves the host's mouse position. Screen and Describe print that same
/// tree as text so a script can check what is shown, and RealTime decides whether wait plays frames
/// with sleeps or jumps the clock at once.
/// </summary>
public static class Player
{
    /// <summary>
    /// With real time, `wait` lets the clock run as it plays, so replies from the server arrive in it.
    /// </summary>
    public static bool RealTime = true;

    /// <summary>
    /// tap NAME | drag NAME NAME ... | swipe NAME DX [DY] | type NAME TEXT | back | wait SECONDS | screen
    /// </summary>
    public static void Run(string line)
    {
        // Empty entries are removed, so words may be separated by any run of spaces; a blank line,
        // or one whose first word starts with #, is ignored as a comment.
        var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#"))
            return;
        // A known command that lacks its name or numbers is reported with the whole line and
        // nothing runs; a word that is not a command passes this check and reaches the default
        // case below, which reports only the word.
        if (!Complete(parts))
        {
            Console.WriteLine("Unknown command: " + line.Trim());
            return;
        }

        switch (parts[0])
        {
            case "tap":
                Tap(parts[1]);
                break;
            case "drag":
                Drag(parts.Skip(1).ToArray());
                break;
            case "swipe":
                // DY is optional and defaults to 0, so "swipe Map0Swap -300" moves straight left
                // by 300.
                Swipe(parts[1], Number(parts[2]), parts.Length > 3 ? Number(parts[3]) : 0);
                break;
            case "type":
                // Splitting again into at most three pieces keeps the spaces inside the text:
                // "type InputValue hello world" gives the name InputValue and the text "hello
                // world", and with no text the field is set to "".
                var typed = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                Type(parts[1], typed.Length > 2 ? typed[2] : "");
                break;
            case "back":
                EngineHost.PressKey(KeyCode.Escape);
                break;
            case "wait":
                // wait and screen return instead of breaking, so they skip the frame that follows
                // every other action.
                Wait(Number(parts[1]));
                return;
            case "screen":
                Console.Write(Screen());
                return;
            default:
                Console.WriteLine("Unknown command: " + parts[0]);
                return;
        }
        // This frame lets components react to the click or events before the next line runs.
        EngineHost.Frame(EngineHost.FrameTime);
    }

    /// <summary>
    /// A command has the name and numbers it needs; other words go on to the unknown-command report.
    /// </summary>
    static bool Complete(string[] parts)
    {
        // tap, drag and type need at least one name; wait needs a number; swipe needs a name and a
        // DX, and every word after the name must parse; back and screen ignore any extra words.
        switch (parts[0])
        {
            case "tap":
            case "drag":
            case "type":
                return parts.Length > 1;
            case "wait":
                return parts.Length > 1 && IsNumber(parts[1]);
            case "swipe":
                return parts.Length > 2 && parts.Skip(2).All(IsNumber);
            default:
                return true;
        }
    }

    static bool IsNumber(string text)
    {
        // The invariant culture makes "0.5" parse under any host locale; NumberStyles.Float allows
        // no thousands separator, so "1,5" is rejected.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
    }

    static void Wait(float seconds)
    {
        if (!RealTime)
        {
            // Without real time the host clock jumps by the whole amount in one call.
            EngineHost.Advance(seconds);
            return;
        }
        // With real time, frames of FrameTime are played with an equal sleep after each so the
        // wall clock keeps pace; a wait of zero or less plays no frame, and a partial last step
        // still plays a full frame.
        for (float time = 0; time < seconds; time += EngineHost.FrameTime)
        {
            EngineHost.Frame(EngineHost.FrameTime);
            System.Threading.Thread.Sleep((int)(EngineHost.FrameTime * 1000));
        }
    }

    static float Number(string text)
    {
        // Only reached for words Complete has already checked with IsNumber.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The active object with that name; letters can also be named by the letter they show.
    /// </summary>
    public static GameObject Find(string name, ICollection<GameObject> skip = null)
    {
        var all = Active().ToList();
        // An exact object name wins, and it is taken even when it is in skip.
        var found = all.FirstOrDefault(x => x.name == name);
        // A letter passed before is taken again only when no other shows it (backing up over it).
        var letters = all.Where(x => x.GetComponent<MainChar>() != null && x.GetComponent<MainChar>().Value == name).ToList();
        // For a word such as A, B, A with two A letters on screen, the second A resolves to the
        // letter not yet in the path; with only one A, the last match is taken, which is the one
        // already passed.
        if (found == null)
            found = letters.FirstOrDefault(x => skip == null || !skip.Contains(x)) ?? letters.LastOrDefault();
        if (found == null)
            Console.WriteLine("Not on screen: " + name);
        return found;
    }

    static IEnumerable<GameObject> Active()
    {
        // The roots are copied to a list first, so objects added or removed while a caller works
        // through this lazy sequence do not change the list being enumerated.
        foreach (var root in EngineHost.Roots.ToList())
        {
            // The Prefabs root holds templates and menu originals that never show, so it is left
            // out along with any inactive root.
            if (!root.activeSelf || root.name == "Prefabs")
                continue;
            foreach (var obj in Walk(root.transform))
                yield return obj;
        }
    }

    static IEnumerable<GameObject> Walk(Transform t)
    {
        // Depth-first, each object before its children; a child whose own activeSelf is false is
        // skipped together with its whole subtree.
        yield return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                foreach (var obj in Walk(t.GetChild(i)))
                    yield return obj;
            }
        }
    }

    static Vector3 ScreenPos(GameObject obj)
    {
        // Taps, drags and the positions printed by Screen all use the main camera's screen
        // coordinates.
        return Camera.main.WorldToScreenPoint(obj.transform.position);
    }

    static PointerEventData Pointer(Vector3 pos)
    {
        // Moving the host mouse here keeps any code that reads the mouse position in step with the
        // event being sent.
        EngineHost.MousePosition = pos;
        return new PointerEventData { position = pos };
    }

    static void Tap(string name)
    {
        var obj = Find(name);
        if (obj == null)
            return;
        var btn = obj.GetComponent<Button>();
        // Only the Button's enabled flag is checked; its click listeners are then invoked
        // directly, without pointer events.
        if (btn == null || !btn.enabled)
        {
            Console.WriteLine(name + " does not react");
            return;
        }
        btn.onClick.Invoke();
    }

    static void Drag(string[] names)
    {
        var path = new List<GameObject>();
        // Every name is resolved before any event goes out, so an unknown name cancels the whole
        // drag; the path so far is passed as skip, so a repeated letter picks another letter
        // object when one exists.
        foreach (var name in names)
        {
            var obj = Find(name, path);
            if (obj == null)
                return;
            path.Add(obj);
        }

        var pressed = path[0];
        Send<IPointerEnterHandler>(pressed, h => h.OnPointerEnter(Pointer(ScreenPos(pressed))));
        Send<IPointerDownHandler>(pressed, h => h.OnPointerDown(Pointer(ScreenPos(pressed))));
        EngineHost.Frame(EngineHost.FrameTime);
        // Each step costs two frames, so "drag A B C" plays five frames (one after the press, two
        // per step) before the release, and Run adds one more afterwards.
        for (int i = 1; i < path.Count; i++)
        {
            var from = ScreenPos(path[i - 1]);
            var to = ScreenPos(path[i]);
            // Halfway the finger leaves the last letter; then it reaches the next one.
            Send<IDragHandler>(pressed, h => h.OnDrag(Pointer((from + to) / 2)));
            Send<IPointerExitHandler>(path[i - 1], h => h.OnPointerExit(Pointer((from + to) / 2)));
            EngineHost.Frame(EngineHost.FrameTime);
            // Drag events always go to the first, pressed object, while exit and enter go to the
            // letter being left or reached.
            Send<IDragHandler>(pressed, h => h.OnDrag(Pointer(to)));
            Send<IPointerEnterHandler>(path[i], h => h.OnPointerEnter(Pointer(to)));
            EngineHost.Frame(EngineHost.FrameTime);
        }
        // The release goes to the pressed object at the last letter's position; no frame follows
        // here because Run plays one.
        Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(Pointer(ScreenPos(path[path.Count - 1]))));
    }

    /// <summary>
    /// The finger lands on the top edge of the object and moves by DX, DY over a few frames.
    /// </summary>
    static void Swipe(string name, float dx, float dy)
    {
        var obj = Find(name);
        if (obj == null)
            return;
        // Half the rect height is added to the centre's screen y; every object made through
        // SceneBuilder.Obj carries a RectTransform for this lookup.
        var start = ScreenPos(obj) + new Vector3(0, obj.GetComponent<RectTransform>().rect.height / 2, 0);
        Send<IBeginDragHandler>(obj, h => h.OnBeginDrag(Pointer(start)));
        const int steps = 4;
        // Four equal steps with a frame before each: a DX of 200 drags to 50, 100, 150 and then
        // 200 to the right of the start.
        for (int i = 1; i <= steps; i++)
        {
            EngineHost.Frame(EngineHost.FrameTime);
            var pos = start + new Vector3(dx * i / steps, dy * i / steps, 0);
            Send<IDragHandler>(obj, h => h.OnDrag(Pointer(pos)));
        }
        Send<IEndDragHandler>(obj, h => h.OnEndDrag(Pointer(start + new Vector3(dx, dy, 0))));
    }

    static void Type(string name, string text)
    {
        // An object without an InputField is ignored silently; only a missing object prints, from
        // Find.
        var field = Find(name)?.GetComponent<InputField>();
        if (field == null)
            return;
        // The text is set first, then onEndEdit receives the same string, as when a player
        // finishes editing.
        field.text = text;
        field.onEndEdit.Invoke(text);
    }

    static void Send<T>(GameObject obj, Action<T> send)
    {
        // Every component of type T on the object gets the event, except those whose enabled flag
        // is off.
        foreach (var handler in obj.GetComponents<T>())
        {
            if (((Behaviour)(object)handler).enabled)
                send(handler);
        }
    }

    /// <summary>
    /// Every active object, indented by depth, with what it shows and what plays.
    /// </summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        foreach (var obj in Active())
        {
            int depth = 0;
            // Depth is the number of parents, printed as two spaces per level, so roots print
            // flush left.
            for (var t = obj.transform.parent; t != null; t = t.parent)
                depth++;
            var pos = ScreenPos(obj);
            // The position is rounded to whole numbers, giving lines such as "    PlayBtn
            // (540,960) img=PlayBtn".
            text.Append(' ', depth * 2).Append(obj.name).AppendFormat(CultureInfo.InvariantCulture, " ({0:0},{1:0})", pos.x, pos.y);
            foreach (var component in obj.GetComponents<Component>())
                text.Append(Describe(component));
            text.AppendLine();
        }
        return text.ToString();
    }

    static string Describe(Component c)
    {
        // Each component adds at most one short tag, and "" when it has nothing worth showing.
        switch (c)
        {
            case Text t: return " text=\"" + t.text + "\"";
            case InputField f: return " input=\"" + f.text + "\"";
            // An enabled Image with a sprite shows the sprite name and any non-white tint, an
            // enabled one without a sprite adds nothing, and a disabled one shows img=off.
            case Image i: return i.enabled && i.sprite != null ? " img=" + i.sprite.name + Color(i.color) : i.enabled ? "" : " img=off";
            case RawImage r: return r.enabled && r.texture != null ? " tex=" + r.texture.name : "";
            case UnityEngine.UI.Extensions.UILineRenderer l: return l.Points.Count > 0 ? " line=" + l.Points.Count + "pts" + Color(l.color) : "";
            case Button b: return b.enabled ? "" : " disabled";
            case Animation a: return a.isPlaying ? " anim=" + a.CurrentClip : "";
            // A playing clip shows its name, marked (muted) when the source is muted; a source
            // that is silent but muted still shows muted.
            case AudioSource s: return s.isPlaying && s.clip != null ? " plays=" + s.clip.name + (s.mute ? "(muted)" : "") : s.mute ? " muted" : "";
            case ParticleSystem p: return p.isPlaying ? " particles" : "";
            case Tile t: return t.Fill ? " filled" : "";
            default: return "";
        }
    }

    static string Color(UnityEngine.Color c)
    {
        // White is left out; other colours print each channel with up to two decimals, so
        // half-transparent red gives " color=(1,0,0,0.5)".
        return c == UnityEngine.Color.white ? "" : string.Format(CultureInfo.InvariantCulture, " color=({0:0.##},{1:0.##},{2:0.##},{3:0.##})", c.r, c.g, c.b, c.a);
    }
}
