/*
 * Plays both lessons from start to end through the Player. For Course1, the test reads each
 * phase's dialogue XML from streaming assets; for every line it waits until Global.step and the
 * role label match, checks the dialogue text and the phase toggle, keeps a screen dump, and clicks
 * the next control. Selected dumps are then checked for slides, clips and student poses. For
 * Course2, the test clicks the popup Yes 55 times, answering every recording prompt and chain of S
 * buttons along the way, and samples slides, clips, prompt texts and standing students each frame
 * to compare with the expected sets at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The two lessons, driven click by click through the Player's scenes.
    /// </summary>
    [Collection("Player")]
    public class LessonTests
    {
        /// <summary>
        /// Order matters: the array index is the phase number used in screen keys, and the name is
        /// the Toggle_ suffix.
        /// </summary>
        private static readonly string[] Phases = { "Introduction", "Presentation", "Consolidation", "Practice", "Production" };

        [Fact]
        public void Course1RunsEveryLineOfEveryPhase()
        {
            using (Session s = new Session("Course1"))
            {
                Dictionary<string, string> screens = new Dictionary<string, string>();
                // A short wait lets the first line show before the loop starts polling.
                s.Shell.Wait(0.2f);
                for (int phase = 0; phase < Phases.Length; phase++)
                {
                    XmlDocument xml = new XmlDocument();
                    xml.Load(Application.streamingAssetsPath + "/Dialogues/" + Phases[phase] + ".xml");
                    // Each dialogue node holds the role as its first child and the spoken text as
                    // its second.
                    List<XmlNode> lines = xml.SelectSingleNode("dialogues").ChildNodes.Cast<XmlNode>().ToList();
                    for (int step = 0; step < lines.Count; step++)
                    {
                        string role = lines[step].ChildNodes[0].InnerText;
                        if (role == "SceneChange" || (phase == 0 && step == 16))
                        {
                            // A scene change loads the next phase at once; step 16 moves on by itself.
                            continue;
                        }
                        // The lambda captures this iteration's step, and 5 is the limit passed to
                        // Until.
                        s.Until(() => Global.step == step && s.Line("RoleName") == "RoleName: text=\"" + role + ":\"", 5);
                        Assert.Contains(lines[step].ChildNodes[1].InnerText, s.Line("RecordDialog"));
                        Assert.Contains("isOn=True", s.Line("Toggle_" + Phases[phase]));
                        s.Shell.Wait(0.1f);
                        screens[phase + ":" + step] = Player.Shell.Screen();
                        // No click follows the final line of the final phase.
                        if (step < lines.Count - 1 || phase < Phases.Length - 1)
                        {
                            // Voiceover lines advance through the hint's Yes button, and all other
                            // lines through NextStep.
                            s.Run(role == "voiceover" ? "click HintYes" : "click NextStep");
                        }
                    }
                }
                Assert.Contains("PPT: sprite=PPT1", screens["0:0"]);
                Assert.Contains("AudioLoadAndPlay: playing=1-", screens["0:5"]);
                Assert.Contains("NV_03: StandUp=True", screens["0:5"]);
                Assert.Contains("PPT: sprite=PPT10", screens["1:10"]);
                Assert.Contains("NV_02: SitDown=False StandUp=True", screens["1:10"]);
                Assert.Contains("AudioLoadAndPlay: playing=1-26", screens["1:10"]);
                Assert.Contains("NV_02: SitDown=True StandUp=False", screens["1:15"]);
                Assert.Contains("NV_03: StandUp=True SitDown=False", screens["3:5"]);
                Assert.Contains("Basketball_answer04: text=\"\"", screens["0:26"]);
                Assert.Contains("AudioLoadAndPlay: playing=1-41-You’re welcome", screens["2:8"]);
                Assert.Contains("PPT: sprite=PPT21", screens["4:9"]);
                Assert.Contains("HintContent", screens["0:2"]);
                // By the end Toggle_Practice is no longer on, and the AfterClass and oneMin
                // objects are shown.
                Assert.DoesNotContain("isOn=True", s.Line("Toggle_Practice"));
                Assert.True(Session.Active("AfterClass") && Session.Active("oneMin"));
            }
        }

        [Fact]
        public void Course2RunsEveryYesStepAndEveryEndRecordingStep()
        {
            using (Session s = new Session("Course2"))
            {
                HashSet<string> slides = new HashSet<string>();
                HashSet<string> clips = new HashSet<string>();
                HashSet<string> prompts = new HashSet<string>();
                HashSet<string> standing = new HashSet<string>();
                SpriteRenderer ppt = Session.Object("PPT").GetComponent<SpriteRenderer>();
                AudioSource audio = Session.Object("AudioSource").GetComponent<AudioSource>();
                Text content = Session.Object("弹框Content").GetComponent<Text>();
                Animator[] students = Object.FindObjectsOfType<Animator>();
                // sample always returns false, so inside Until it records a frame without ending
                // the wait.
                System.Func<bool> sample = () =>
                {
                    slides.Add(ppt.sprite == null ? null : ppt.sprite.texture.name);
                    clips.Add(audio.isPlaying ? audio.clip.name : null);
                    prompts.Add(content.text);
                    standing.UnionWith(students.Where(a => a.GetBool("StandUp")).Select(a => a.name));
                    return false;
                };
                System.Action watch = () =>
                {
                    // Each watch advances 100 frames and samples after every one.
                    for (int f = 0; f < 100; f++)
                    {
                        s.Shell.Frame();
                        sample();
                    }
                };
                int ends = 0;
                watch();
                // Fifty-five Yes clicks cover every yes step of the lesson.
                for (int yes = 1; yes <= 55; yes++)
                {
                    s.Run("click 弹框Yes");
                    watch();
                    if (yes == 4)
                    {
                        // After the fourth Yes, the Introduction background alpha must be 128/255
                        // to three places, and Presentation must be fully opaque.
                        Assert.Equal(128f / 255f, Session.Object("Background_Introduction").GetComponent<Image>().color.a, 3);
                        Assert.Equal(1f, Session.Object("Background_Presentation").GetComponent<Image>().color.a);
                    }
                    // ends < 31 stops answering once the 31 expected takes are done.
                    while (Session.Active("语音录入") && ends < 31)
                    {
                        s.Run("click 语音录入", "click 结束录音");
                        ends++;
                        watch();
                        // b climbs while S-b-But is active, so a missing button ends the chain
                        // early.
                        for (int b = 1; b <= 4 && Session.Active("S-" + b + "-But"); b++)
                        {
                            // The S buttons chain: each answer reveals the next button.
                            s.Run("click S-" + b + "-But");
                            // Waits until the next button appears, or stops at the fourth button,
                            // which has no successor.
                            s.Until(() => sample() || b == 4 || Session.Active("S-" + (b + 1) + "-But"));
                            watch();
                        }
                    }
                }
                // Thirty more watches, 3000 frames in all, let the last steps play out.
                for (int t = 0; t < 30; t++)
                {
                    watch();
                }
                Assert.Equal(31, ends);
                Assert.True(Session.Active("PingFenXiTong"));
                // Course6 shows only until the next step's slide; clips 20 to 37 depend on the random
                // scene choice.
                Assert.Subset(slides, new HashSet<string>(Enumerable.Range(1, 25).Where(n => n != 6).Select(n => "Course" + n)));
                Assert.Subset(clips, new HashSet<string>(Enumerable.Range(1, 80).Where(n => n < 20 || n > 37).Select(n => n.ToString())));
                Assert.Subset(prompts, new HashSet<string> { "Lead-in", "Say goodbye to the class ", "Comment", "After class" });
                Assert.Subset(standing, new HashSet<string> { "XueSheng_Nv_01_短发", "XueSheng_Nv_02_双小辫子01", "XueSheng_Nv_01 (1)" });
                // Every student must be seated again at the end.
                Assert.All(students, a => Assert.False(a.GetBool("StandUp")));
            }
        }
    }
}
