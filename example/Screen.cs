// What a client's screen shows, as text: where the things of the world are, and the active
// texts, fields, bars, pictures and animations of the UI.
using System.Linq;
using System.Text;
using Photon.Pun;
using Stubs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Screen
    {
        /// <summary>
        /// Recursive: a root gives its own name and a child adds "/" and its name to its parent's
        /// path, so the health text reads Player/Canvas/HUD/HealthText.
        /// </summary>
        public static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

        /// <summary>
        /// White gives an empty string, so only non-white tints are printed, with each channel to
        /// two decimals.
        /// </summary>
        static string Tint(Color c) => c == Color.white ? "" : $" (colour {c.r:0.00} {c.g:0.00} {c.b:0.00})";

        public static string Show(World w)
        {
            var sb = new StringBuilder();
            sb.AppendLine($"== client {w.name} ({w.player.NickName}), scene {w.scene}, {w.time:0.00} s ==");
            // First pass, the world: active roots only, and of those only ones with a Collider2D
            // or a SpriteRenderer.
            foreach (var g in w.Objects.Where(g => g.activeInHierarchy && g.transform.parent == null))
            {
                if (g.GetComponent<Collider2D>() == null && g.GetComponent<SpriteRenderer>() == null) continue;
                var pv = g.GetComponent<PhotonView>();
                // The owner is named only when ViewID is 1000 or more; lower ids print no owner.
                string owner = pv != null && pv.ViewID >= 1000 ? " of " + pv.Owner?.NickName : "";
                var sprite = g.GetComponent<SpriteRenderer>()?.sprite;
                sb.AppendLine($"{g.name}{owner} at {(Vector2)g.transform.position}" + (sprite != null ? " showing " + sprite.name : ""));
            }
            // Second pass, the UI: every active object at any depth, with one line for each
            // component that matches a case below.
            foreach (var g in w.Objects.Where(g => g.activeInHierarchy))
            {
                string path = PathOf(g);
                foreach (var c in g.GetComponents<Component>())
                {
                    // Cases are tried in order and the first match wins. An Image filled below 1
                    // prints as "fill" even when it has a sprite, an input field prints even when
                    // empty, and a SpriteRenderer prints only on a child because the first pass
                    // already listed roots.
                    string line = c switch
                    {
                        TMP_Text t when t.enabled && t.text != "" => t.text + Tint(t.color),
                        TMP_InputField f => "[" + f.text + "]" + (f.isFocused ? " (typing)" : ""),
                        Slider s => "bar " + s.value.ToString("0.00"),
                        Image i when i.enabled && i.fillAmount < 1 => "fill " + i.fillAmount.ToString("0.00") + Tint(i.color),
                        Image i when i.enabled && (i.sprite != null || i.color != Color.white) => "picture " + i.sprite?.name + Tint(i.color),
                        Animation a when a.playing != "" => "playing " + a.playing,
                        SpriteRenderer r when r.enabled && r.sprite != null && g.transform.parent != null => "sprite " + r.sprite.name + Tint(r.color),
                        _ => null,
                    };
                    if (line != null) sb.AppendLine(path + ": " + line);
                }
            }
            // TrimEnd drops the newline left after the last line.
            return sb.ToString().TrimEnd();
        }
    }
}
