// The typed input: one command a line, each answered with what it did or why not.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Turns one typed line into a call on the simulated engine and returns what happened as text. Bad
/// input is handled in two ways: a command with too few words, and ArgumentExceptions thrown by the
/// parsers and lookups, come back as replies instead of ending the read loop.
/// </summary>
public static class Commands
{
    /// <summary>
    /// One simulated frame is 1/60 s. Wait and Hold therefore turn seconds into frames by
    /// multiplying by 60.
    /// </summary>
    const float FrameTime = 1f / 60f;
    /// <summary>
    /// Numbers are parsed and printed with the invariant culture, so "0.5" always means a half and
    /// replies always use a dot.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>
    /// This text is appended to the replies for an unknown command and for missing words, so it has
    /// to list the same commands as the switch in Run.
    /// </summary>
    public const string Help = "commands: wait S | press K | hold K S | type abc | mouse X Y | down O | up O | click O | hover O | leave O | " +
        "drag O DX DY | slide O V | touch A B | part A B | clear O | show | inspect O | quit";

    public static string Run(string line)
    {
        // RemoveEmptyEntries makes runs of spaces act as one separator. A blank line gives no
        // words and an empty reply, which Main does not print.
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        // Each case reads its words by index. A missing word throws IndexOutOfRangeException and
        // is answered with the help text. An ArgumentException, from Num, Key, Find or anything
        // else, is returned with just its message.
        try
        {
            // The "type" case presses one key per character, one frame each, and joins the replies
            // with newlines. For example, "type ab" presses A and then B.
            return w[0] switch
            {
                "wait" => Wait(Num(w[1])),
                "press" => Press(Key(w[1])),
                "hold" => Hold(Key(w[1]), Num(w[2])),
                "type" => string.Join("\n", w[1].Select(c => Press(Key(c.ToString())))),
                "mouse" => Mouse(Num(w[1]), Num(w[2])),
                "down" => Mouse(w[1], "OnMouseDown"),
                "up" => Mouse(w[1], "OnMouseUp"),
                "click" => Click(Find(w[1])),
                "hover" => Pointer<IPointerEnterHandler>(Find(w[1]), h => h.OnPointerEnter(Event())),
                "leave" => Pointer<IPointerExitHandler>(Find(w[1]), h => h.OnPointerExit(Event())),
                "drag" => Drag(Find(w[1]), Num(w[2]), Num(w[3])),
                "slide" => Slide(Find(w[1]), Num(w[2])),
                "touch" => Physics2D.Touch(Find(w[1]), Find(w[2])),
                "part" => Physics2D.Part(Find(w[1]), Find(w[2])),
                "clear" => Clear(Find(w[1])),
                "show" => Show(),
                "inspect" => Inspect(Find(w[1])),
                "quit" => Quit(),
                _ => $"unknown command '{w[0]}'; " + Help
            };
        }
        catch (IndexOutOfRangeException) { return $"'{w[0]}' needs more words; " + Help; }
        catch (ArgumentException e) { return e.Message; }
    }

    /// <summary>
    /// Accepts any float form, exponents included. On failure it throws ArgumentException, so the
    /// reply is "'x' is not a number".
    /// </summary>
    static float Num(string s) => float.TryParse(s, NumberStyles.Float, Inv, out var f) ? f : throw new ArgumentException($"'{s}' is not a number");

    /// <summary>
    /// Parses case-insensitively, then requires the parsed key's name to spell the input back.
    /// KeyCode.None is refused.
    /// </summary>
    static KeyCode Key(string s) => Enum.TryParse(s, true, out KeyCode k) && k != KeyCode.None && k.ToString().Equals(s, StringComparison.OrdinalIgnoreCase) ? k : throw new ArgumentException($"no such key: {s}");

    // Name or Name#2: the first or the second active object of that name.
    public static GameObject Find(string name)
    {
        // Only text after a '#' that is not the first character is read as a 1-based index.
        // "Door#2" skips the first active Door and takes the second. A failed parse leaves n at 0,
        // and Skip with a count of zero or less skips nothing, so "Door#x" looks up "Door#x"
        // itself and takes its first match.
        int n = 1, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
        return Engine.Named(name).Skip(n - 1).FirstOrDefault() ?? throw new ArgumentException($"no such object: {name}" + (n > 1 ? "#" + n : ""));
    }

    static void Frames(int count)
    {
        // Stops stepping as soon as Engine.QuitRequested is true, so a long wait ends early once
        // the game has quit.
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame(FrameTime);
    }

    static string Wait(float seconds)
    {
        // Rounds to whole frames: 0.5 s gives 30 frames, but 0.005 s gives 0 frames and advances
        // nothing.
        Frames((int)Math.Round(seconds * 60));
        return $"waited {seconds.ToString(Inv)} s";
    }

    static string Press(KeyCode k)
    {
        // The key is down for exactly one frame, so scripts that poll it during that frame see it
        // pressed; then it is released.
        Input.SetKey(k, true);
        Frames(1);
        Input.SetKey(k, false);
        return $"pressed {k}";
    }

    static string Hold(KeyCode k, float seconds)
    {
        Input.SetKey(k, true);
        // Hold always runs at least one frame, so "hold E 0" acts like a press. As an example,
        // 1.25 s gives 75 frames.
        Frames(Math.Max(1, (int)Math.Round(seconds * 60)));
        Input.SetKey(k, false);
        return $"held {k} for {seconds.ToString(Inv)} s";
    }

    static string Mouse(float x, float y)
    {
        // This only moves the simulated pointer and no script is told. Hover, leave and drag
        // events read the position later.
        Input.mousePosition = new Vector3(x, y, 0);
        return $"mouse at ({x.ToString(Inv)}, {y.ToString(Inv)})";
    }

    static string Mouse(string name, string message)
    {
        var go = Find(name);
        // The message, OnMouseDown or OnMouseUp, goes straight to the object's scripts. The mouse
        // position plays no part in it.
        Engine.SendToScripts(go, message);
        return $"{message} sent to {go.name}";
    }

    static string Click(GameObject go)
    {
        var b = go.GetComponent<Button>();
        if (b == null) return $"{go.name} is not a button";
        // A disabled or non-interactable button is refused with a message and its onClick is not
        // invoked.
        if (!b.enabled || !b.interactable) return $"{go.name} is not interactable";
        b.onClick.Invoke();
        return $"clicked {go.name}";
    }

    static PointerEventData Event() => new PointerEventData { position = Input.mousePosition };

    static string Pointer<T>(GameObject go, Action<T> call)
    {
        // Only handlers that Engine.Live accepts get the event. The reply name drops the leading
        // "I" and "Handler", so IPointerEnterHandler is reported as "PointerEnter sent to X".
        var handlers = go.GetComponents<T>().Where(h => Engine.Live(h as Behaviour)).ToList();
        if (handlers.Count == 0) return $"{go.name} takes no {typeof(T).Name}";
        handlers.ForEach(call);
        return $"{typeof(T).Name.Substring(1).Replace("Handler", "")} sent to {go.name}";
    }

    // Begin, drag by (dx, dy), end; what appeared during the drag is reported.
    static string Drag(GameObject go, float dx, float dy)
    {
        // Takes a snapshot of every object before the drag, to work out afterwards which ones the
        // drag created.
        var before = Engine.All.ToHashSet();
        var start = (Vector2)Input.mousePosition;
        // If the object has no live begin-drag handler, the drag stops at this point. The check
        // matches Pointer's "takes no" reply text, so that wording must not change.
        var s = Pointer<IBeginDragHandler>(go, h => h.OnBeginDrag(new PointerEventData { position = start }));
        if (s.Contains("takes no")) return s;
        var delta = new Vector2(dx, dy);
        // The whole delta is sent as a single drag step, with position start + delta.
        Pointer<IDragHandler>(go, h => h.OnDrag(new PointerEventData { position = start + delta, delta = delta }));
        // Lists new objects only if they are roots or direct children of objects that existed
        // before, so a spawned object's own children are not listed again. The list is taken
        // before OnEndDrag, so objects removed when the drag ends still appear.
        var during = Engine.All.Where(o => !before.Contains(o) && (o.transform.parent == null || before.Contains(o.transform.parent.gameObject)))
            .Select(o => $"{o.name} at {(o.transform as RectTransform)?.anchoredPosition}" +
                (o.GetComponent<CanvasGroup>() is CanvasGroup g ? $", alpha {g.alpha.ToString(Inv)}" : "")).ToList();
        Pointer<IEndDragHandler>(go, h => h.OnEndDrag(new PointerEventData { position = start + delta }));
        return $"dragged {go.name} by ({dx.ToString(Inv)}, {dy.ToString(Inv)})" + (during.Count > 0 ? "; during the drag: " + string.Join("; ", during) : "");
    }

    static string Slide(GameObject go, float v)
    {
        var s = go.GetComponent<Slider>();
        if (s == null) return $"{go.name} is not a slider";
        // The reply reads the value back from the slider, so it shows what the slider holds after
        // the set, not the number that was asked for.
        s.value = v;
        return $"{go.name} set to {s.value.ToString(Inv)}";
    }

    static string Clear(GameObject go)
    {
        var p = go.GetComponent<ParticleSystem>();
        if (p == null) return $"{go.name} has no particle system";
        p.Clear();
        return $"{go.name} cleared";
    }

    static string Quit()
    {
        Application.Quit();
        return "bye";
    }

    public static string Show()
    {
        // The header gives the scene, time scale, cursor and, if there is one, the main camera.
        // One line follows for each enabled component of each active object, but only for
        // components whose state is worth printing.
        var sb = new StringBuilder($"scene {Engine.ActiveScene}, time scale {Time.timeScale.ToString(Inv)}, cursor {(Cursor.visible ? "visible" : "hidden")}" +
            (Camera.main is Camera cam ? $", camera at {cam.transform.position} size {cam.orthographicSize.ToString(Inv)}" : "") + "\n");
        foreach (var go in Engine.All.Where(o => o.activeInHierarchy))
        {
            // Components that are not Behaviours, such as Transform or ParticleSystem, have no
            // enabled flag and always pass this filter.
            foreach (var c in go.GetComponents<Component>().Where(b => !(b is Behaviour x) || x.enabled))
            {
                // The first matching case wins. The when-guards skip empty text, silent audio,
                // opaque images without a sprite and empty particle systems; these fall through to
                // null and print nothing.
                string v = c switch
                {
                    TMP_Text t when t.text != "" => $"text \"{t.text}\"",
                    Button b => b.interactable ? "button, can be clicked" : "button, cannot be clicked",
                    Slider s => $"slider {s.value.ToString(Inv)}",
                    AudioSource a when a.isPlaying => $"audio {a.clip?.name} plays, volume {a.volume.ToString("0.###", Inv)}",
                    Light2D l => $"light {l.intensity.ToString("0.##", Inv)}",
                    Image i when i.color.a < 1 || i.sprite != null => $"image {i.sprite?.name} {i.color}",
                    ParticleSystem p when p.particleCount > 0 => $"particles {p.particleCount}",
                    Animator a => "animator " + string.Join(", ", a.parameters.Select(x => $"{x.Key} {x.Value}")),
                    Volume vol => "post-processing " + string.Join(", ", vol.profile.components.SelectMany(Parameters)),
                    _ => null
                };
                if (v != null) sb.Append($"  {go.name}: {v}\n");
            }
        }
        return sb.ToString().TrimEnd();
    }

    /// <summary>
    /// Reads a volume component's public fields through reflection, expecting each field to hold
    /// overrideState and value fields. Only overridden parameters are listed, as Type.field value.
    /// </summary>
    static System.Collections.Generic.IEnumerable<string> Parameters(VolumeComponent c) =>
        c.GetType().GetFields().Select(f => (f, p: f.GetValue(c)))
            .Where(x => (bool)x.p.GetType().GetField("overrideState").GetValue(x.p))
            .Select(x => $"{c.GetType().Name}.{x.f.Name} {Format(x.p.GetType().GetField("value").GetValue(x.p))}");

    // The fields of every script, as the Inspector's debug mode shows them.
    public static string Inspect(GameObject go)
    {
        var sb = new StringBuilder($"{go.name} (tag {go.tag}, {(go.activeInHierarchy ? "active" : "inactive")}) at {go.transform.position}\n");
        foreach (var c in go.GetComponents<Component>())
        {
            // A component that is a disabled Behaviour is marked "(disabled)".
            sb.Append($"  {c.GetType().Name}{(c is Behaviour b && !b.enabled ? " (disabled)" : "")}\n");
            if (c is Transform tr && tr.childCount > 0) sb.Append($"    children: {string.Join(", ", tr.Cast<Transform>().Select(x => x.name))}\n");
            // Walks from the component's own class up through its base classes and stops at
            // Component, Behaviour or MonoBehaviour, so engine base fields are left out.
            // DeclaredOnly keeps each level from repeating inherited fields. The filter drops
            // auto-property backing fields and [NonSerialized] fields.
            for (var t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                             .Where(f => !f.Name.Contains("k__BackingField") && !f.IsNotSerialized))
                    sb.Append($"    {f.Name}: {Format(f.GetValue(c))}\n");
        }
        return sb.ToString().TrimEnd();
    }

    /// <summary>
    /// The order of the cases matters. Unity objects come before IEnumerable because Transform is
    /// enumerable, and strings come before it too. A destroyed object compares equal to null and
    /// prints "Missing". Floats print with up to three decimals, so 1/3f prints as "0.333". A
    /// struct whose ToString is just its type name, or a serializable class, is expanded field by
    /// field; a Vector3 keeps its own ToString.
    /// </summary>
    static string Format(object v) => v switch
    {
        null => "None",
        UnityEngine.Object o => o == null ? "Missing" : o.name + (o is Component ? $" ({o.GetType().Name})" : ""),
        string s => $"\"{s}\"",
        float f => f.ToString("0.###", Inv),
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
        _ when !v.GetType().IsPrimitive && !v.GetType().IsEnum && (v.GetType().IsValueType ? v.ToString() == v.GetType().ToString() : v.GetType().IsSerializable) =>
            "{" + string.Join(", ", v.GetType().GetFields().Select(f => $"{f.Name}: {Format(f.GetValue(v))}")) + "}",
        _ => Convert.ToString(v, Inv)
    };
}
