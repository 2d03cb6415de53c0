/*
 * Drives a running game from text commands: each line becomes synthetic pointer events, drags,
 * text entry, a scroll-axis value or a message dispatch against live objects, and most commands
 * then advance the game by one frame. Run splits the line into a command word and its remainder.
 * Find resolves object paths by walking up the parent chain. Send and Pointer deliver events to
 * handler components, and Screen with Describe prints the active objects as text. Frame is where
 * game time advances, through EngineHost.Tick. The constructor's Scenes.Register call comes before
 * any Start on that instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using GARRODEX.EventMechanism;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The host's part of a running program: runs frames at a fixed game step and carries out the
    /// typed commands, one a line, as a user's clicks, typing, drags and waits.
    /// </summary>
    public class Shell
    {
        /// <summary>
        /// Game time of one frame, in seconds.
        /// </summary>
        public const float Step = 0.02f;

        public Shell()
        {
            // Runs once per Shell, so every later Start can load scenes by name.
            Scenes.Register();
        }

        /// <summary>
        /// Clears whatever ran before and loads the named scene.
        /// </summary>
        public void Start(string scene)
        {
            // Reset comes before LoadScene so the new scene does not start alongside objects left
            // from an earlier run.
            EngineHost.Reset();
            SceneManager.LoadScene(scene);
            // One frame runs straight away, so the loaded scene gets its first tick before any
            // command acts on it.
            Frame();
        }

        /// <summary>
        /// Runs one frame; while a network operation is in flight, or the game-server client is up,
        /// the frame also passes in real time.
        /// </summary>
        public void Frame()
        {
            // In these cases the frame also takes 20 ms of real time, matching its game time, so
            // network traffic gets wall-clock time to arrive.
            if (EngineHost.NetworkBusy || NetManger.Instance != null)
            {
                Thread.Sleep((int)(Step * 1000));
            }
            EngineHost.Tick(Step);
        }

        /// <summary>
        /// Runs frames for the given game time.
        /// </summary>
        public void Wait(float seconds)
        {
            // The frame count is seconds divided by Step, rounded: 0.5 seconds gives 25 frames,
            // and anything under half a step, such as 0.009, gives none.
            for (int i = 0; i < Math.Round(seconds / Step); i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// Carries out one command line; returns false on quit.
        /// </summary>
        public bool Run(string line)
        {
            // The line is split at most once, so rest keeps its inner spaces for commands that
            // take free text. For example, "type Form/Name hello world" gives args Form/Name,
            // hello and world, and the field gets "hello world".
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            // Commands that need arguments index args directly, so a missing argument throws
            // instead of being ignored.
            string rest = words.Length > 1 ? words[1] : string.Empty;
            string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "quit":
                    return false;
                case "click":
                    Send<IPointerClickHandler>(Find(rest), (h, d) => h.OnPointerClick(d));
                    break;
                case "type":
                    // Sets the field's text directly; no key or pointer events are sent for this.
                    Find(args[0]).GetComponent<InputField>().text = rest.Substring(args[0].Length).Trim();
                    break;
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    // wait, show and unknown commands return before the shared Frame at the end,
                    // so they add no extra frame.
                    return true;
                case "drag":
                    Drag(Find(args[0]), Find(args[1]));
                    break;
                case "enter":
                    Send<IPointerEnterHandler>(Find(rest), (h, d) => h.OnPointerEnter(d));
                    break;
                case "exit":
                    Send<IPointerExitHandler>(Find(rest), (h, d) => h.OnPointerExit(d));
                    break;
                case "down":
                    Send<IPointerDownHandler>(Find(rest), (h, d) => h.OnPointerDown(d));
                    break;
                case "up":
                    Send<IPointerUpHandler>(Find(rest), (h, d) => h.OnPointerUp(d));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(args[0]), Number(args[1]), 0);
                    break;
                case "scroll":
                    // The target is entered first so it is the hovered object. The axis then holds
                    // the value for exactly one frame and goes back to 0, so the scroll does not
                    // repeat on later frames.
                    Send<IPointerEnterHandler>(Find(args[0]), (h, d) => h.OnPointerEnter(d));
                    Input.SetAxis("Mouse ScrollWheel", Number(args[1]));
                    Frame();
                    Input.SetAxis("Mouse ScrollWheel", 0);
                    break;
                case "show":
                    Console.Out.Write(Screen());
                    return true;
                case "connect":
                    // The arguments are host and then port; the status is printed from the
                    // callback.
                    NetManger.Instance.Conect(args[0], int.Parse(args[1]), status => Console.WriteLine("connect: " + status));
                    break;
                case "send":
                    MsgCenter.Instance.Dispatch(TestRequestEventCodeo.Request, rest);
                    break;
                case "prompt":
                    PromptPanelMsg msg = new PromptPanelMsg();
                    // Prints "prompt: yes" whenever the panel invokes the callback.
                    msg.SetData(rest, () => Console.WriteLine("prompt: yes"));
                    MsgCenter.Instance.Dispatch(PromptPanel_EC.Active, msg);
                    break;
                case "bar":
                    // The first argument is a number and the text after it is the message; for
                    // example, "bar 2 Saved" gives "Saved" and 2.
                    MsgCenter.Instance.Dispatch(PromptBar_EC.Active, new PromptBar_Msg(rest.Substring(args[0].Length).Trim(), Number(args[0])));
                    break;
                case "waiting":
                    // Same layout as bar: a number, then the message, with a callback that prints
                    // a timeout line.
                    MsgCenter.Instance.Dispatch(WaitingPanel_EC.Active, new WaitingPanel_Msg(rest.Substring(args[0].Length).Trim(), () => Console.WriteLine("waiting: timed out"), Number(args[0])));
                    break;
                case "hide":
                    MsgCenter.Instance.Dispatch(WaitingPanel_EC.Hide);
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    return true;
            }
            // Every command that breaks out of the switch gets one frame, so its effects are
            // processed before the next command runs.
            Frame();
            return true;
        }

        /// <summary>
        /// The active object at a name or a path ending in "Parent/Name".
        /// </summary>
        public static GameObject Find(string path)
        {
            // Parts are matched from the last one upward, so a path does not need to reach the
            // root. "Panel/OK" matches any active OK whose parent is named Panel, and the first
            // match in AllObjects order wins.
            string[] parts = path.Trim().Split('/');
            foreach (GameObject go in EngineHost.AllObjects)
            {
                if (go == null || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.transform;
                int i = parts.Length - 1;
                // The walk stops at the first name that differs or at the top of the hierarchy;
                // only consuming every part counts as a match.
                while (i >= 0 && t != null && t.name == parts[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0)
                {
                    return go;
                }
            }
            // Thrown when no active object matches, including inactive objects that would
            // otherwise match.
            throw new ArgumentException("no active object " + path);
        }

        private static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        private static PointerEventData Pointer(GameObject target)
        {
            // The pointer position is the target's transform position, and pointerEnter marks the
            // target as hovered.
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = target.transform.position;
            data.pointerEnter = target;
            return data;
        }

        private static void Send<T>(GameObject target, Action<T, PointerEventData> call) where T : class
        {
            Send(target, Pointer(target), call);
        }

        private static void Send<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> call) where T : class
        {
            // Only components on the target itself are called, not those on its parents or
            // children; with no matching component, nothing happens.
            foreach (T handler in target.GetComponents<T>())
            {
                call(handler, data);
            }
        }

        /// <summary>
        /// Drags a source onto a target: begin and drag on the source, enter and drop on the target,
        /// then end on the source; the pointer stays over the target.
        /// </summary>
        private static void Drag(GameObject source, GameObject target)
        {
            // One data object, positioned at the target and carrying the source as pointerDrag, is
            // passed to all five calls, so anything a handler writes into it is seen by the later
            // handlers.
            PointerEventData data = Pointer(target);
            data.pointerDrag = source;
            Send<IBeginDragHandler>(source, data, (h, d) => h.OnBeginDrag(d));
            Send<IDragHandler>(source, data, (h, d) => h.OnDrag(d));
            Send<IPointerEnterHandler>(target, data, (h, d) => h.OnPointerEnter(d));
            Send<IDropHandler>(target, data, (h, d) => h.OnDrop(d));
            Send<IEndDragHandler>(source, data, (h, d) => h.OnEndDrag(d));
        }

        /// <summary>
        /// The screen as text: one line per active object that shows something.
        /// </summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            // Walks a list snapshot of AllObjects, skipping destroyed and inactive objects and
            // objects for which Describe returns null.
            foreach (GameObject go in EngineHost.AllObjects.ToList())
            {
                string line = go == null || !go.activeInHierarchy ? null : Describe(go);
                if (line != null)
                {
                    sb.AppendLine(line);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// One object's line of the screen, or null when it shows nothing.
        /// </summary>
        public static string Describe(GameObject go)
        {
            // Parts are added in a fixed order, so output is stable, for example "Title:
            // text=\"Hello\" color=…".
            List<string> parts = new List<string>();
            Text text = go.GetComponent<Text>();
            if (text != null)
            {
                parts.Add("text=\"" + text.text + "\"");
            }
            InputField input = go.GetComponent<InputField>();
            if (input != null)
            {
                parts.Add("input=\"" + input.text + "\"");
            }
            TextMesh mesh = go.GetComponent<TextMesh>();
            if (mesh != null)
            {
                parts.Add("text=\"" + mesh.text + "\"");
            }
            Image image = go.GetComponent<Image>();
            // overrideSprite takes precedence over sprite, both for this test and for the printed
            // name.
            if (image != null && (image.overrideSprite ?? image.sprite) != null)
            {
                parts.Add("sprite=" + SpriteName(image.overrideSprite ?? image.sprite));
            }
            // Color appears only when it differs from white.
            if (image != null && image.color != Color.white)
            {
                parts.Add("color=" + image.color);
            }
            SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
            if (renderer != null && renderer.sprite != null)
            {
                parts.Add("sprite=" + SpriteName(renderer.sprite));
            }
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null)
            {
                parts.Add("isOn=" + toggle.isOn);
            }
            Slider slider = go.GetComponent<Slider>();
            if (slider != null)
            {
                parts.Add("value=" + slider.value.ToString("F3", CultureInfo.InvariantCulture));
            }
            Animator animator = go.GetComponent<Animator>();
            if (animator != null)
            {
                // Each parameter is listed by name with the result of GetBool.
                foreach (AnimatorControllerParameter p in animator.parameters)
                {
                    parts.Add(p.name + "=" + animator.GetBool(p.name));
                }
                if (!string.IsNullOrEmpty(animator.currentState))
                {
                    parts.Add("state=" + animator.currentState);
                }
            }
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying)
            {
                parts.Add("playing=" + audio.clip.name);
            }
            // Null when no component contributed anything, which keeps plain containers out of the
            // screen text.
            return parts.Count > 0 ? go.name + ": " + string.Join(" ", parts) : null;
        }

        private static string SpriteName(Sprite sprite)
        {
            // When the sprite has no name but has a texture, the texture's name is used.
            return string.IsNullOrEmpty(sprite.name) && sprite.texture != null ? sprite.texture.name : sprite.name;
        }
    }
}
