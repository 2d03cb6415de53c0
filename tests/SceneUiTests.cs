/*
 * Checks scene-level behaviour through the Player: the matching and sorting exercises, the network
 * client against the test game server, the message hub after a scene load, and the prompt, bar and
 * waiting panels. It also covers small UI parts: hover scaling, the loading slider, non-breaking
 * titles, scrolling, panel dragging, text spacing and one lesson step. Most assertions match parts
 * of s.Line, which prints an object's sprite, color or text. services supplies the game port, the
 * server's output and free ports.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The exercises, the game-server client, the event hub across scenes, the event-driven panels
    /// and the UI behaviours, through the Player's scenes.
    /// </summary>
    [Collection("Player")]
    public class SceneUiTests
    {
        private readonly Services services;

        public SceneUiTests(Services services)
        {
            this.services = services;
        }

        [Fact]
        public void MatchingFillsRightSlotsReddensWrongOnesAndChecksResetsAndHints()
        {
            using (Session s = new Session("Exercise"))
            {
                s.Run("drag Option1 Slot2");
                // A wrong drop reddens the slot; RGBA(1, 0, 0, 1) is Color.red.
                Assert.Contains("color=RGBA(1.000, 0.000, 0.000, 1.000)", s.Line("Slot2"));
                s.Run("click Check");
                Assert.True(Session.Active("ErrorPanel"));
                s.Run("drag Option1 Slot1");
                Assert.Contains("sprite=watching", s.Line("Slot1/Receive"));
                // After a right drop, the source option shows gray at 0.5 in each channel, and
                // once Close clears the slot, no color entry appears in its line.
                Assert.Contains("color=RGBA(0.500, 0.500, 0.500, 1.000)", s.Line("Option1"));
                s.Run("click Slot1/Close");
                Assert.DoesNotContain("sprite=", s.Line("Slot1/Receive"));
                Assert.DoesNotContain("color=", s.Line("Option1"));
                s.Run("drag Option1 Slot1");
                // With every option in its own slot, Check shows the content panel rather than the
                // error panel.
                s.Run("drag Option2 Slot2", "drag Option3 Slot3", "click Check");
                Assert.True(Session.Active("ContentPanel"));

                s.Run("click Reset");
                // ?? string.Empty turns a null line into text, so the assertion can still run.
                Assert.DoesNotContain("sprite=", s.Line("Slot1/Receive") ?? string.Empty);
                Assert.False(Session.Active("Slot1/Close"));
                s.Run("click Hint");
                // Hint shows Answer and NextCheck and hides Check.
                Assert.True(Session.Active("Answer") && Session.Active("NextCheck") && !Session.Active("Check"));
            }
        }

        [Fact]
        public void SortingTakesTheMatchingItemOnly()
        {
            using (Session s = new Session("Exercise"))
            {
                s.Run("drag SortItems/library SortSlots/playground");
                // The library item dropped on the playground slot leaves that slot untinted.
                Assert.DoesNotContain("color=", s.Line("SortSlots/playground") ?? string.Empty);
                s.Run("drag SortItems/library SortSlots/library", "exit SortSlots/library");
                // On its own slot the item shows green, and its source button stops being
                // interactable.
                Assert.Contains("sprite=library color=RGBA(0.000, 1.000, 0.000, 1.000)", s.Line("SortSlots/library"));
                Assert.False(Session.Object("library").GetComponent<Button>().interactable);
            }
        }

        [Fact]
        public void NetClientConnectsBeatsAndGetsTheTestValueBack()
        {
            using (Session s = new Session("Net"))
            {
                // After the connect is logged, a heartbeat must reach the server's output.
                s.Run("connect 127.0.0.1 " + services.GamePort);
                s.Until(() => s.Log.Contains("connect: Connect"), 10);
                s.Shell.Wait(1.5f);
                s.Until(() => services.Output.Contains("Heartbeat"), 10);
                s.Run("send garvadex-42");
                // The value must appear twice in the log, once sent and once returned.
                s.Until(() => Regex.Matches(s.Log, "garvadex-42").Count == 2, 10);
                NetManger.Instance.Disconnect();
            }
            using (Session s = new Session("Net"))
            {
                // A free port has no listener, so the attempt ends in Disconnect.
                s.Run("connect 127.0.0.1 " + Services.FreePort());
                s.Until(() => s.Log.Contains("connect: Disconnect"), 10);
            }
        }

        [Fact]
        public void EventHubKeepsOneCenterAndDropsHandlersOfUnloadedScenes()
        {
            using (Session s = new Session("Course1"))
            {
                s.Run("prompt first", "wait 0.1");
                Assert.Contains("first", s.Line("PromptContent"));
                SceneManagerLoad(s, "Exercise");
                // Only one MsgCenter remains after Exercise loads.
                Assert.Single(Object.FindObjectsOfType<GARRODEX.EventMechanism.MsgCenter>());
                s.Run("prompt second");
                // The PromptPanel handler left with Course1, so the hub logs that
                // PromptPanel_EC->Active is not registered.
                Assert.Contains("没有注册 ： PromptPanel_EC->Active", s.Log);
            }
        }

        private static void SceneManagerLoad(Session s, string scene)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
            s.Shell.Wait(0.1f);
        }

        [Fact]
        public void PanelsShowRunYesWidenAndTimeOut()
        {
            using (Session s = new Session("Course1"))
            {
                s.Run("prompt 请先保存", "click PromptYes");
                Assert.Contains("prompt: yes", s.Log);
                Assert.False(Session.Active("PromptPanel"));

                s.Run("bar 1 Lead-in");
                s.Shell.Wait(0.6f);
                // The bar widens to 500 within 0.6 s and is back to 0 a second later, both
                // compared to zero decimal places.
                Assert.Equal(500, Session.Object("PromptBar").GetComponent<RectTransform>().sizeDelta.x, 0);
                s.Shell.Wait(1);
                Assert.Equal(0, Session.Object("PromptBar").GetComponent<RectTransform>().sizeDelta.x, 0);

                s.Run("waiting 1 连接中");
                Assert.Contains("连接中", s.Line("WaitingText"));
                // 2.2 s is past the 1 s limit, so the panel closes itself and logs the time-out.
                s.Shell.Wait(2.2f);
                Assert.Contains("waiting: timed out", s.Log);
                Assert.False(Session.Active("WaitingPanel"));
                s.Run("waiting 1 连接中", "hide");
                s.Shell.Wait(2.2f);
                // Calling hide before the limit keeps the log at a single time-out line.
                Assert.Single(Regex.Matches(s.Log, "waiting: timed out"));
            }
        }

        [Fact]
        public void UiBehavioursScaleScrollDragSpaceAndLoad()
        {
            using (Session s = new Session("Main"))
            {
                s.Run("enter InClass1", "wait 0.2");
                // Hovering scales the classroom button to 1.1, and leaving returns it to 1.
                Assert.Equal(1.1f, Session.Object("InClass1").transform.localScale.x, 3);
                s.Run("exit InClass1", "wait 0.2");
                Assert.Equal(1f, Session.Object("InClass1").transform.localScale.x, 3);
                // The button image ignores pointer hits on pixels whose alpha is below 0.5.
                Assert.Equal(0.5f, Session.Object("InClass1").GetComponent<Image>().alphaHitTestMinimumThreshold);
                Assert.Contains("sprite=shipin1", s.Line("Thumbnail"));
            }
            using (Session s = new Session("Loading"))
            {
                SliderUI slider = Session.Object("Slider").GetComponent<SliderUI>();
                s.Run("down Slider");
                Assert.Equal(SliderState.Down, slider.State);
                s.Run("up Slider");
                Assert.Equal(SliderState.Up, slider.State);
            }
            using (Session s = new Session("Course1"))
            {
                Text title = Session.Object("LessonTitle").GetComponent<Text>();
                title.text = "Lesson 2 At the library";
                // Setting the title replaces every space with a non-breaking space, U+00A0.
                Assert.Equal("Lesson\u00A02\u00A0At\u00A0the\u00A0library", title.text);

                Session.Object("TestRecordPanel").SetActive(true);
                Scrollbar bar = Session.Object("Scrollbar Vertical").GetComponent<Scrollbar>();
                bar.size = 0.5f;
                bar.value = 0.5f;
                s.Run("scroll LogView 0.1");
                // Scrolling by 0.1 moves the bar from 0.5 to 0.6.
                Assert.Equal(0.6f, bar.value, 3);

                RectTransform panel = Session.Object("TestRecordPanel").GetComponent<RectTransform>();
                s.Run("mouse 960 680", "down TestRecordPanel", "mouse 1060 580", "wait 0.1", "up TestRecordPanel");
                // The pointer moves 100 right and 100 down on screen, so the panel's local
                // position becomes (100, -100, 0).
                Assert.Equal(new Vector3(100, -100, 0), panel.localPosition);

                VertexHelper vh = new VertexHelper();
                for (int c = 0; c < 2; c++)
                {
                    // Builds two quads of four vertices each, the second starting at x 10.
                    vh.AddUIVertexQuad(Enumerable.Range(0, 4).Select(i => new UIVertex { position = new Vector3(c * 10 + i, 0, 0) }).ToArray());
                }
                Session.Object("RecordDialog").GetComponent<TextSpacing>().ModifyMesh(vh);
                List<UIVertex> stream = new List<UIVertex>();
                vh.GetUIVertexStream(stream);
                Assert.Equal(0f, stream[0].position.x);
                // Each quad becomes six stream vertices, so index 6 is the second quad's first
                // vertex: it moves from 10 to 11, while the first quad stays at 0.
                Assert.Equal(11f, stream[6].position.x);

                // Sets the step directly and runs it, then checks its slide and, a moment later,
                // its prompt bar text.
                Global.step = 1;
                Introduction.instance.IntroductionStep();
                Assert.Contains("sprite=幻灯片2", s.Line("PPT"));
                s.Shell.Wait(0.1f);
                Assert.Contains("Lead students to finish the task", s.Line("PromptBarText"));
            }
        }
    }
}
