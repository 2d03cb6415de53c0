/*
 * Checks recording through the Player. For Course1, the test panel's saving, cancelling, scoring,
 * dictation, playback and clearing are covered; for Course2, takes are scored, played and saved
 * under the classroom folder. Course1AtRecording opens Course1 with a given microphone input,
 * steps to the first recording line and opens the panel, which each Course1 test then drives with
 * btn clicks. Samples reads the saved file and the input file back as floats, so a take can be
 * compared sample by sample with what was fed in.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Recording a take from the microphone stand-in, saving it, and scoring it through the speech
    /// stand-in.
    /// </summary>
    [Collection("Player")]
    public class RecordingTests
    {
        /// <summary>
        /// Takes are written to this folder; classroom takes go into a subfolder such as InClass1/.
        /// </summary>
        private static readonly string SaveAudio = Application.streamingAssetsPath + "/SaveAudio/";

        /// <summary>
        /// Course 1 up to its first recording line (Introduction step 10), with the test panel open.
        /// </summary>
        private static Session Course1AtRecording(string microphone)
        {
            Session s = new Session("Course1", microphone);
            s.Shell.Wait(0.2f);
            // Step 2 waits on a hint, so HintYes is clicked there when shown, and NextStep
            // everywhere else.
            while (Global.step < 10)
            {
                s.Run(Session.Active("HintYes") && Global.step == 2 ? "click HintYes" : "click NextStep");
            }
            s.Run("click RecordButton");
            return s;
        }

        private static string Log(Session s)
        {
            return Session.Object("txtLog").GetComponent<Text>().text;
        }

        private static float[] Samples(string wav)
        {
            byte[] bytes = File.ReadAllBytes(wav);
            // Skips the standard 44-byte WAV header, reads 16-bit samples and divides each by
            // 32768 to get a value in -1 to 1; for example, 16384 gives 0.5.
            return Enumerable.Range(0, (bytes.Length - 44) / 2).Select(i => System.BitConverter.ToInt16(bytes, 44 + i * 2) / 32768f).ToArray();
        }

        [Fact]
        public void Course1TakeIsSavedUnderItsNameAndTheLessonMovesOn()
        {
            string microphone = Session.Wav(4, 4);
            using (Session s = Course1AtRecording(microphone))
            {
                // Deleted first, so the later read proves that this take wrote the file.
                File.Delete(SaveAudio + "Intro_10.wav");
                s.Run("click btnPingCe");
                s.Shell.Wait(1.5f);
                // After 1.5 s, the timer shows one whole second out of 03:00.
                Assert.Contains("00:01/03:00", s.Line("RecordingTime"));
                Assert.True(Session.Active("Bar1"));
                s.Run("click btnEnd");
                Assert.Equal(11, Global.step);
                float[] saved = Samples(SaveAudio + "Intro_10.wav");
                float[] heard = Samples(microphone);
                // At 16000 samples per second, a 1.5 s take is about 24000 samples, and anything
                // from 22400 to 28800 is accepted.
                Assert.InRange(saved.Length, 16000 * 1.4, 16000 * 1.8);
                // Every saved sample must match the input sample at the same position within
                // 0.0005, so the take must begin where the input begins.
                Assert.All(Enumerable.Range(0, saved.Length), i => Assert.Equal(heard[i], saved[i], 0.0005));
            }
        }

        [Fact]
        public void CancelKeepsNothingAndNoDeviceGivesNoClip()
        {
            using (Session s = Course1AtRecording(Session.Wav(4, 4)))
            {
                string[] before = Directory.Exists(SaveAudio) ? Directory.GetFiles(SaveAudio) : new string[0];
                s.Run("click btnPingCe");
                s.Shell.Wait(1);
                s.Run("click btnCancel");
                // Cancel leaves the step at 10 and the folder listing unchanged.
                Assert.Equal(10, Global.step);
                Assert.Equal(before, Directory.Exists(SaveAudio) ? Directory.GetFiles(SaveAudio) : new string[0]);
            }
            // A null microphone means no input device, so ending the take logs that the clip is
            // null.
            using (Session s = Course1AtRecording(null))
            {
                s.Run("click btnPingCe");
                s.Shell.Wait(1);
                s.Run("click btnEnd");
                Assert.Contains("clip is null", Log(s));
            }
        }

        [Fact]
        public void TestPanelScoresDictatesPlaysSavesAndClears()
        {
            using (Session s = Course1AtRecording(Session.Wav(4, 1)))
            {
                s.Run("click btnPingCe");
                s.Shell.Wait(2);
                s.Run("click btnEnd");
                s.Until(() => Log(s).Contains("评测分数："));
                // Groups[1] captures the score, and the rest of the line, total 5 and the flag
                // False, must match exactly.
                Match score = Regex.Match(Log(s), "评测分数：([0-9.]+)   总分：5    是否属于乱读：False");
                Assert.InRange(double.Parse(score.Groups[1].Value), 2.0, 3.0);

                s.Run("click btnPlayAudio");
                Assert.Contains("playing=", s.Line("TestRecordPanel"));
                File.Delete(SaveAudio + "1.wav");
                s.Run("click btnSaveAudio");
                Assert.True(File.Exists(SaveAudio + "1.wav"));
                Assert.StartsWith("PromptContent: text=\"保存录音成功", s.Line("PromptContent"));

                s.Run("click btnClear");
                Assert.Equal(string.Empty, Log(s));
                s.Run("click btnTingXie");
                s.Shell.Wait(1);
                s.Run("click btnEnd");
                s.Until(() => Log(s).Contains("听到 1.0 秒语音"));
                s.Shell.Wait(0.5f);
                string dictated = Log(s);
                // Reading the log again half a second later proves that the dictation result has
                // stopped changing.
                s.Shell.Wait(0.5f);
                Assert.Equal(dictated, Log(s));
                s.Run("click btnResetRecord");
                s.Shell.Wait(1);
                s.Run("click btnEnd");
                s.Until(() => Log(s).Contains("评测分数："));
            }
        }

        [Fact]
        public void Course2TakeIsScoredPlayedAndSavedUnderTheClassroom()
        {
            using (Session s = new Session("Main", Session.Wav(6, 6)))
            {
                s.Run("click InClass1");
                s.Until(() => s.Scene == "Course2");
                // class1YuYinName is the number the first take is saved under, and each later take
                // adds one.
                int first = Global.class1YuYinName;
                TestRecord_Course2 tester = Object.FindObjectsOfType<TestRecord_Course2>()[0];
                for (int take = 0; take < 2; take++)
                {
                    // The first pass clicks Yes twice; the second pass sends a zero wait in place
                    // of the first click.
                    s.Run(take == 0 ? "click 弹框Yes" : "wait 0", "click 弹框Yes");
                    s.Until(() => Session.Active("语音录入"));
                    s.Run("click 语音录入");
                    s.Shell.Wait(1);
                    s.Run("click 结束录音");
                    // Waiting for the count of score lines to reach take + 1 ensures this take's
                    // score is read, not the previous one's.
                    s.Until(() => s.Log.Split('\n').Count(l => l.StartsWith("评分分数：")) == take + 1);
                    string logged = s.Log.Split('\n').Last(l => l.StartsWith("评分分数：")).Trim();
                    // The logged text after its five-character prefix must equal RetureScore, and
                    // that score must be 5.0.
                    Assert.Equal(logged.Substring(5), tester.RetureScore().ToString());
                    Assert.Equal(5.0, tester.RetureScore());
                    s.Run("click 播放录音");
                    Assert.Contains("playing=", s.Line("TestRecord_Course2"));
                    s.Run("click 保存录音");
                    Assert.True(File.Exists(SaveAudio + "InClass1/" + (first + take) + ".wav"));
                    Assert.Contains("InClass1/" + (first + take) + ".wav", s.Line("PromptContent"));
                }
            }
        }

        [Fact]
        public void Course2WithoutMicrophoneOrTakePrompts()
        {
            // No microphone argument is given, so playback finds no take and recording asks for a
            // microphone.
            using (Session s = new Session("Course2"))
            {
                s.Run("click 播放录音");
                Assert.Contains("此片段无录音或录音时间较短", s.Line("PromptContent"));
                s.Run("click PromptYes", "click 弹框Yes", "click 弹框Yes");
                s.Run("click 语音录入");
                Assert.Contains("请插入麦克风", s.Line("PromptContent"));
            }
        }
    }
}
