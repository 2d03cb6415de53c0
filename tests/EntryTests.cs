/*
 * Exercises the Player's entry path: signing in against the test services, the messages for empty
 * and wrong credentials, the expert button, loading-screen progress, the camera menu and classroom
 * buttons, and the score upload at the end of Course2. Each test opens a Session on a starting
 * scene, drives it with text commands such as "type" and "click", and polls with Until for a scene
 * name, an active object or a Global value. Global fields are static and carry over from test to
 * test, so a test resets any field it asserts on.
 */
using System.IO;
using System.Linq;
using GARRODEX.Scene;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Logging in, the expert entry, the loading screen, the classroom choice and the final score,
    /// through the Player's scenes and the platform stand-in.
    /// </summary>
    [Collection("Player")]
    public class EntryTests
    {
        private readonly Services services;

        public EntryTests(Services services)
        {
            this.services = services;
        }

        [Fact]
        public void KnownUserLogsInAndMainLoadsThroughTheLoadingScreen()
        {
            using (Session s = new Session("Login"))
            {
                // Cleared first, so the later assertion proves that this login wrote the id.
                Global.userId = null;
                s.Run("type inputs_name teacher1", "type inputs_password 123456", "click btn_login");
                // Waiting for Loading before Main shows that the login passes through the loading
                // screen.
                s.Until(() => s.Scene == "Loading");
                s.Until(() => s.Scene == "Main");
                Assert.Equal("1001", Global.userId);
                Assert.False(Global.isZhuanJia);
            }
        }

        [Fact]
        public void EmptyFieldOrWrongPasswordShowsItsMessage()
        {
            using (Session s = new Session("Login"))
            {
                // Only the name is typed, so the empty-field message must appear.
                s.Run("type inputs_name teacher1", "click btn_login");
                s.Until(() => Session.Active("QingShuRuYongHuMing"));
                s.Run("type inputs_password wrong", "click btn_login");
                s.Until(() => Session.Active("YongHuMingCuoWu"));
                Assert.Equal("Login", s.Scene);
                // The message object is hidden by hand so the next wait can see it return for the
                // unknown name.
                Session.Object("YongHuMingCuoWu").SetActive(false);
                s.Run("type inputs_name dradatia", "click btn_login");
                s.Until(() => Session.Active("YongHuMingCuoWu"));
                Assert.Equal("Login", s.Scene);
            }
        }

        [Fact]
        public void ExpertEntryLoadsMainInExpertMode()
        {
            using (Session s = new Session("Login"))
            {
                // Set to false first, so the assertion shows that the expert button turned the
                // flag on.
                Global.isZhuanJia = false;
                s.Run("click btn_zhuanjia");
                // Checked without waiting, because the click switches to Loading at once.
                Assert.Equal("Loading", s.Scene);
                s.Until(() => s.Scene == "Main");
                Assert.True(Global.isZhuanJia);
            }
        }

        [Fact]
        public void LoadingScreenRisesToFullWithTheTargetsImage()
        {
            using (Session s = new Session("Main"))
            {
                s.Run("click InClass2");
                Assert.Equal("Loading", s.Scene);
                Assert.Contains("sprite=Course2", s.Line("LoadingImage"));
                float last = 0;
                string seen = string.Empty;
                s.Until(() =>
                {
                    if (s.Scene != "Loading")
                    {
                        return true;
                    }
                    float value = Session.Object("Slider").GetComponent<Slider>().value;
                    // The slider must never go backwards between polls; last keeps the previous
                    // value, and seen keeps the last text read while Loading was still the scene.
                    Assert.True(value >= last);
                    last = value;
                    seen = Session.Object("txtShow").GetComponent<Text>().text;
                    return false;
                });
                Assert.Equal(1f, last);
                Assert.Equal("100.0%", seen);
                Assert.Equal("Course2", s.Scene);
            }
        }

        [Fact]
        public void ClassroomChoiceSetsTheIndexAndMenuCyclesCamerasAndResets()
        {
            using (Session s = new Session("Main"))
            {
                Assert.Contains("text=\"Camera1\"", s.Line("CameraName"));
                // Two clicks move from Camera1 to Camera3, and only that camera's object stays
                // active.
                s.Run("click NextCamera", "click NextCamera");
                Assert.Contains("text=\"Camera3\"", s.Line("CameraName"));
                Assert.True(Session.Active("Camera3") && !Session.Active("Camera1"));
                s.Run("click LevelReset");
                Assert.Contains("text=\"Camera1\"", s.Line("CameraName"));

                s.Run("click InClass1");
                s.Until(() => s.Scene == "Course2");
                // The classroom button stores its name with a trailing slash, the same prefix that
                // saved takes use as a subfolder.
                Assert.Equal("InClass1/", Global.Class_Index);
            }
        }

        [Fact]
        public void CompleteUploadsTheScoreOnlyInUserMode()
        {
            using (Session s = new Session("Login"))
            {
                s.Run("type inputs_name teacher2", "type inputs_password abc123", "click btn_login");
                s.Until(() => s.Scene == "Main");
                s.Shell.Start("Course2");
                Session.Object("PingFenXiTong").SetActive(true);
                string score = Session.Object("ZongFen").GetComponent<Text>().text;
                // The score line is a fixed 11-character prefix, then a two-digit total from 70 to
                // 89, then 分.
                Assert.Matches("完成实训！你当前总分为(7[0-9]|8[0-9])分", score);
                s.Run("click Complete");
                s.Until(() => s.Scene == "Main");
                s.Until(() => File.ReadAllText(services.UploadLog).Contains("userId=1002"), 10);
                // Substring(11, 2) takes the two digits after that prefix; for example,
                // 完成实训！你当前总分为85分 gives 85, which must appear as sysScore in the upload log.
                Assert.Contains("sysScore=" + score.Substring(11, 2), File.ReadAllText(services.UploadLog));

                // In expert mode the log must keep the same line count after Complete, proving
                // that no upload was written.
                int uploads = File.ReadAllLines(services.UploadLog).Length;
                Global.isZhuanJia = true;
                s.Shell.Start("Course2");
                Session.Object("PingFenXiTong").SetActive(true);
                s.Run("click Complete");
                s.Until(() => s.Scene == "Main");
                // One extra second lets a late upload appear before the count is compared.
                s.Shell.Wait(1);
                Assert.Equal(uploads, File.ReadAllLines(services.UploadLog).Length);
            }
        }
    }
}
