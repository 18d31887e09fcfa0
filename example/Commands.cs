// The player's hands: commands read from standard input (or given by a test) become keys, mouse
// moves, clicks, typing, drags and hovers on the current client, and frames pass.
using System;
using System.Globalization;
using System.Linq;
using Stubs;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Turns one text command at a time into input on Host.Current, then lets frames pass through
    /// Host.Step or Host.Wait.
    /// </summary>
    public static class Commands
    {
        public const string Help = @"commands:
  add                  add a client (B, C, ...) in the lobby and switch to it
  client <X>           switch to client X
  press <key>          press a key for one frame (w a s d, arrows, space, z x c v, b, t ...)
  hold <key> <s>       hold a key down for s seconds
  mouse <x> <y>        put the mouse over the world point (x, y)
  click                click the mouse where it is, in the world
  click <name>         click the named button (a name or the end of a path, e.g. SkillTreeBoard/Close,
                       or the text it shows, e.g. a skill's name in the skill list)
  type <field> <text>  type text into the named input field
  drag <from> <to>     drag the named slot onto another ('none' drops it nowhere)
  hover [<name>]       move the pointer onto the named object, or off it
  wait <s>             let s seconds pass
  show                 print what is on the current client's screen
  help, quit";

        /// <summary>
        /// The object that the last hover entered. It is static, not kept per client, so the next
        /// hover sends PointerExit to it even after a client switch.
        /// </summary>
        static GameObject hovered;

        /// <summary>
        /// Returns the text to print: "" for a blank line, a line starting with '#', or a command
        /// that has nothing to report, and a message otherwise.
        /// </summary>
        public static string Run(string line)
        {
            // Splits into at most three words, so words[2] keeps the whole tail, e.g. "type
            // NameField Big Bob" gives "type", "NameField", "Big Bob".
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return "";
            // a1 is the second word. rest is everything after the first space, so names with
            // spaces work, e.g. "click Void Sniper" gives rest "Void Sniper".
            string a1 = words.Length > 1 ? words[1] : null, rest = words.Length > 1 ? line.Trim().Substring(line.Trim().IndexOf(' ') + 1) : "";
            // The input is read before the switch; only the cases that never touch it, add and
            // client, change Host.Current.
            var input = Host.Current.input;
            switch (words[0])
            {
                case "add":
                    Host.AddClient();
                    // Lets 0.1 s pass before replying; the reply names whatever Host.Current is at
                    // that moment.
                    Host.Wait(0.1);
                    return "client " + Host.Current.name + " added";
                case "client":
                    // The match ignores case, so "client b" finds client B.
                    var w = Host.Clients.FirstOrDefault(c => c.name.Equals(a1, StringComparison.OrdinalIgnoreCase));
                    if (w == null) return "no client " + a1;
                    Host.Use(w);
                    return "";
                case "press":
                    input.Press(a1);
                    // One frame passes so the press is seen during that frame.
                    Host.Step(1);
                    return "";
                case "hold":
                    // The release time is absolute, the current client time plus the duration.
                    // Number uses the invariant culture, so "0.5" works and "0,5" does not.
                    double seconds = Number(words[2]);
                    input.Press(a1, Host.Current.time + seconds);
                    Host.Wait(seconds);
                    return "";
                case "mouse":
                    var cam = Camera.main;
                    if (cam == null) return "no camera";
                    // Converts world (x, y, 0) to screen space and drops z. This needs a
                    // Camera.main in the current scene.
                    input.mousePosition = (Vector2)cam.WorldToScreenPoint(new Vector3(Number(a1), Number(words[2])));
                    return "";
                case "click":
                    // Every input field on the client is deactivated before any click, with or
                    // without a name.
                    Unfocus();
                    if (a1 == null) { input.Press("mouse0"); Host.Step(1); return ""; }
                    // The search goes by name or path first, and then by the text of an active
                    // child label, e.g. "click Dash" finds the skill-list button that shows Dash.
                    var button = (Find(rest, g => g.GetComponent<Button>() != null) ?? Find(rest, g => g.GetComponent<Button>() != null, byLabel: true))?.GetComponent<Button>();
                    if (button == null) return "no button " + rest;
                    // Marks the press as over UI. onClick runs only for an enabled, interactable
                    // button, but the mouse0 press and the frame step happen either way.
                    input.pointerOverUI = true;
                    input.Press("mouse0");
                    if (button.enabled && button.interactable) button.onClick.Invoke();
                    Host.Step(1);
                    return "";
                case "type":
                    var field = Find(a1, g => g.GetComponent<TMP_InputField>() != null)?.GetComponent<TMP_InputField>();
                    if (field == null) return "no input field " + a1;
                    Host.Step(1); // the click into the field
                    // The field is activated before its text is set. A missing text argument
                    // clears the field.
                    field.ActivateInputField();
                    field.text = words.Length > 2 ? words[2] : "";
                    return "";
                case "drag":
                    // With no target, the drag drops nowhere.
                    return Drag(a1, words.Length > 2 ? words[2] : "none");
                case "hover":
                    // The old object always gets PointerExit first, even when the new name matches
                    // nothing.
                    Pointer(hovered, EventTriggerType.PointerExit);
                    // Only objects that carry an EventTrigger can be hovered.
                    hovered = a1 == null ? null : Find(rest, g => g.GetComponent<EventTrigger>() != null);
                    if (a1 != null && hovered == null) return "nothing to hover named " + rest;
                    Pointer(hovered, EventTriggerType.PointerEnter);
                    Host.Step(1);
                    return "";
                case "wait":
                    Host.Wait(Number(a1));
                    return "";
                case "show":
                    return Screen.Show(Host.Current);
                case "help":
                    return Help;
                default:
                    return "unknown command: " + words[0] + " (help lists them)";
            }
        }

        /// <summary>
        /// Throws on text that is not a number in the invariant culture.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>The first active object whose path is the name or ends with "/name" (or, byLabel, whose child shows that text).</summary>
        public static GameObject Find(string name, Func<GameObject, bool> filter = null, bool byLabel = false) =>
            Host.Current.Objects.FirstOrDefault(g => g.activeInHierarchy && (filter == null || filter(g)) && (byLabel
                ? g.transform.Cast<Transform>().Any(c => c.gameObject.activeInHierarchy && c.GetComponent<TMP_Text>()?.text == name)
                : g.name == name || Screen.PathOf(g) == name || Screen.PathOf(g).EndsWith("/" + name)));

        /// <summary>
        /// Covers every TMP_InputField on every object of the current client.
        /// </summary>
        static void Unfocus()
        {
            foreach (var f in Host.Current.Objects.SelectMany(g => g.GetComponents<TMP_InputField>())) f.DeactivateInputField();
        }

        static void Pointer(GameObject g, EventTriggerType type)
        {
            // The second check also catches a destroyed Unity object that is not C# null.
            if (g == null || !g) return;
            // The matching entries are copied first, so a callback that changes the trigger list
            // does not disturb the loop.
            foreach (var entry in g.GetComponent<EventTrigger>().triggers.Where(e => e.eventID == type).ToList())
                entry.callback.Invoke(new PointerEventData(EventSystem.current));
        }

        static string Drag(string fromName, string toName)
        {
            // Only an object with an IDragHandler counts as the source, so the OnDrag call below
            // never runs on a missing handler.
            var from = Find(fromName, g => g.GetComponent<IDragHandler>() != null);
            if (from == null) return "no draggable " + fromName;
            GameObject dropOn = null;
            if (toName != "none")
            {
                // The target has no component filter; any active object with that name or path
                // will do.
                var to = Find(toName);
                if (to == null) return "nothing named " + toName;
                // the pointer rests on the slot's innermost graphic
                dropOn = to.transform.childCount > 0 && to.transform.GetChild(0).childCount > 0 ? to.transform.GetChild(0).GetChild(0).gameObject : to;
            }
            // The drag moves 40 pixels along x, and the raycast hit is dropOn, which is null for
            // "none".
            var e = new PointerEventData(EventSystem.current) { delta = new Vector2(40, 0), pointerCurrentRaycast = new RaycastResult { gameObject = dropOn } };
            // the event system logs a handler that throws, as Unity does, and goes on
            World.Safe(() => from.GetComponent<IPointerDownHandler>()?.OnPointerDown(e));
            // The handlers run in pointer order: down, begin drag, drag, end drag. The optional
            // ones are skipped when the component is missing.
            World.Safe(() => from.GetComponent<IBeginDragHandler>()?.OnBeginDrag(e));
            World.Safe(() => from.GetComponent<IDragHandler>().OnDrag(e));
            World.Safe(() => from.GetComponent<IEndDragHandler>()?.OnEndDrag(e));
            // One frame passes after the drop.
            Host.Step(1);
            return "";
        }
    }
}
