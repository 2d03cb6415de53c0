/*
 * Builds every scene of the player in code, in place of Unity scene data. Register maps each scene
 * name to a builder that the engine runs on every load of that name. Build starts a fresh roots
 * list, puts a MsgCenter root first, runs the builder, then activates the roots in the order Root
 * created them. Builders make objects with Root and Child and the small helpers, and Add attaches
 * components and fills their fields by reflection, so each reference a script reads is set before
 * its root is activated. Buttons are wired through On, which attaches a SceneListener rather than
 * an onClick listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GARRODEX.EventMechanism;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The scenes the scripts expect, as Unity would load them from scene data: objects under the
    /// names the scripts find, the scripts with their serialized fields set, and the buttons wired
    /// the way the code implies. Each scene is built inactive and then woken root by root.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Roots made by the build in progress, in creation order. Root appends here and Build
        /// activates them in this order, so Root may only run inside Build; before the first Build
        /// the list is null.
        /// </summary>
        private static List<GameObject> roots;

        /// <summary>
        /// Fills the engine's scene table.
        /// </summary>
        public static void Register()
        {
            // Each lambda runs anew on every load, so loading a name twice builds a second,
            // separate set of objects; the name "Main" is built by MainScene.
            SceneManager.RegisterScene("Login", () => Build(Login));
            SceneManager.RegisterScene("Loading", () => Build(Loading));
            SceneManager.RegisterScene("Main", () => Build(MainScene));
            SceneManager.RegisterScene("Course1", () => Build(Course1));
            SceneManager.RegisterScene("Course2", () => Build(Course2));
            SceneManager.RegisterScene("Exercise", () => Build(Exercise));
            SceneManager.RegisterScene("Net", () => Build(Net));
        }

        private static void Build(Action build)
        {
            // A new list per build, so roots of an earlier load are never activated again here.
            roots = new List<GameObject>();
            // Created before the scene's own roots, so MsgCenter is activated ahead of every
            // script in the scene.
            Add<MsgCenter>(Root("MsgCenter"));
            build();
            // Creation order is activation order: a root made later in a builder, such as
            // Course2's Scripts root, wakes after those made before it.
            foreach (GameObject root in roots)
            {
                root.SetActive(true);
            }
        }

        private static void Login()
        {
            GameObject canvas = Canvas();
            // The two error texts are built inactive, so they stay out of sight until Loginxhj
            // activates one.
            Add<Loginxhj>(Root("Login"),
                "inputs_name", Input("inputs_name", canvas),
                "inputs_password", Input("inputs_password", canvas),
                "btn_login", Btn("btn_login", canvas, "登录"),
                "btn_zhuanjia", Btn("btn_zhuanjia", canvas, "专家入口"),
                "YongHuMingCuoWu", Hidden(Txt("YongHuMingCuoWu", canvas, "用户名或密码错误").gameObject),
                "QingShuRuYongHuMing", Hidden(Txt("QingShuRuYongHuMing", canvas, "请输入用户名和密码").gameObject));
        }

        private static void Loading()
        {
            GameObject canvas = Canvas();
            // The progress text starts at "0.0%" before anything is loaded.
            Add<LoadingScene>(Root("LoadingScene"),
                "slider", Add<SliderUI>(Child("Slider", canvas)),
                "image", Img("LoadingImage", canvas),
                "txtShow", Txt("txtShow", canvas, "0.0%"));
        }

        private static void MainScene()
        {
            GameObject canvas = Canvas();
            // Both classroom buttons load Course2; only classIndex differs, "InClass1/" or
            // "InClass2/", the folder the lesson saves its takes under.
            foreach (string room in new[] { "InClass1", "InClass2" })
            {
                Button button = Btn(room, canvas, room == "InClass1" ? "课堂一" : "课堂二");
                Add<EnlargeShrinkUI>(button.gameObject);
                Add<IrregularRegionResponse>(button.gameObject);
                Add<ClassroomChoice>(button.gameObject, "classIndex", room + "/", "sceneName", "Course2");
            }
            foreach (string scene in new[] { "Course1", "Exercise", "Net" })
            {
                // The loader is looked up at click time, not at build time, because the menu
                // holding it is only copied in by MenuSceneLoader; the foreach variable is fresh
                // per pass, so each button loads its own scene name.
                On(Btn(scene, canvas, scene), () => UnityEngine.Object.FindObjectsOfType<SceneAndURLLoader>()[0].SceneLoad(scene));
            }
            GameObject shipin = Child("shipin1", canvas);
            Img("Thumbnail", shipin);
            Add<LoadImage_shipin>(shipin);

            GameObject cameras = Root("Cameras");
            // The same three camera objects go to CameraSwitch below, so the menu switches between
            // the scene's own cameras.
            GameObject[] objects = new[] { "Camera1", "Camera2", "Camera3" }.Select(n => Child(n, cameras)).ToArray();
            foreach (GameObject cam in objects)
            {
                Add<Camera>(cam);
                // Only Camera1 starts active.
                cam.SetActive(cam == objects[0]);
            }

            // The menu is a prefab: a template outside the scene that MenuSceneLoader copies in.
            GameObject assets = new GameObject("Assets");
            // Assets is not made through Root, so it is not in roots and Build never activates it;
            // the menu template under it stays inactive.
            assets.SetActive(false);
            GameObject menu = Child("MenuUI", assets);
            Add<Canvas>(menu);
            Add<PauseMenu>(Child("PauseMenu", menu));
            Add<SceneAndURLLoader>(menu);
            Add<CameraSwitch>(menu, "objects", objects, "text", Txt("CameraName", menu, string.Empty));
            // Like the scene buttons, this finds its CameraSwitch when clicked and uses the first
            // one found.
            On(Btn("NextCamera", menu, "切换视角"), () => UnityEngine.Object.FindObjectsOfType<CameraSwitch>()[0].NextCamera());
            Add<LevelReset>(Img("LevelReset", menu).gameObject);
            // menuUI is the template itself; MenuSceneLoader copies it into the scene.
            Add<MenuSceneLoader>(Root("MenuSceneLoader"), "menuUI", menu);
        }

        private static void Course1()
        {
            GameObject canvas = Canvas();
            // Panels comes first, so the prompt, bar and waiting panels exist before any Course1
            // script is added.
            Panels(canvas);
            // The list keeps stage order, Introduction to Production, and Dialogues gets it as
            // toggleStep, so an index in that list is a stage.
            List<Toggle> toggles = new[] { "Introduction", "Presentation", "Consolidation", "Practice", "Production" }
                .Select(n => Add<Toggle>(Child("Toggle_" + n, canvas))).ToList();
            Button next = Btn("NextStep", canvas, "下一步");
            Text role = Txt("RoleName", canvas, string.Empty);
            Text detail = Txt("RecordDialog", canvas, string.Empty);
            Add<TextSpacing>(detail.gameObject);
            Add<NonBreakingSpaceTextComponent>(Txt("LessonTitle", canvas, "Lesson 1 At the library").gameObject);

            GameObject hint = Child("HintPanel", canvas);
            // The hint object is built active; HintPanel's Awake hooks up its buttons and hides it
            // once the canvas root is activated, so its fields must be set here before that.
            Add<GARVADEX.HintPanel>(hint,
                "txtTitle", Txt("HintTitle", hint, string.Empty),
                "txtContent", Txt("HintContent", hint, string.Empty),
                "btnYes", Btn("HintYes", hint, "确定"),
                "btnNo", Btn("HintNo", hint, "取消"));

            // Built inactive at 400 by 300, so TestRecord, DragPanel and ScrollMove on it do not
            // wake until something shows the panel.
            GameObject testPanel = Child("TestRecordPanel", canvas, false);
            Add<RectTransform>(testPanel).sizeDelta = new Vector2(400, 300);
            AudioSource testAudio = Add<AudioSource>(testPanel);
            GameObject log = Child("LogView", testPanel);
            Text txtLog = Txt("txtLog", log, string.Empty);
            Scrollbar scrollbar = Add<Scrollbar>(Child("Scrollbar Vertical", log));
            Add<ScrollMove>(log);
            InputField yuanWen = Input("PingCeYuanWen", testPanel);
            // The reference sentence is preset in the input field.
            yuanWen.text = "What are they doing?";

            GameObject recording = Child("RecordingPanel", canvas);
            GameObject bars = Child("Amplitude", recording);
            // Ten bars, Bar1 to Bar10, under Amplitude; the panel gets their parent transform as
            // AmplitudeContent.
            for (int i = 1; i <= 10; i++)
            {
                Img("Bar" + i, bars);
            }
            RecordingPanel recordingPanel = Add<RecordingPanel>(recording,
                "txtShow", Txt("RecordingText", recording, string.Empty),
                "txtTime", Txt("RecordingTime", recording, string.Empty),
                "AmplitudeContent", bars.transform,
                "btnCancel", Btn("btnCancel", recording, "取消"),
                "btnEnd", Btn("btnEnd", recording, "结束"));
            // TestRecord and SaveRecording share testAudio, and the save-success object starts
            // hidden.
            Add<TestRecord>(testPanel,
                "btnTingXie", Btn("btnTingXie", testPanel, "听写"),
                "btnPingCe", Btn("btnPingCe", testPanel, "评测"),
                "btnClear", Btn("btnClear", testPanel, "清空"),
                "btnPlayAudio", Btn("btnPlayAudio", testPanel, "播放"),
                "btnSaveAudio", Btn("btnSaveAudio", testPanel, "保存"),
                "btnResetRecord", Btn("btnResetRecord", testPanel, "重录"),
                "txtLog", txtLog,
                "scrollbar", scrollbar,
                "PingCeYuanWen", yuanWen,
                "RecordingPanel", recordingPanel,
                "audioSource", testAudio,
                "LuYinBaoCunChengGong", Child("LuYinBaoCunChengGong", testPanel, false));
            Add<DragPanel>(testPanel);
            // SaveRecording gets the whole test panel as RecordingPanel1 and the canvas's
            // RecordButton as its button.
            Add<SaveRecording>(Root("SaveRecording"),
                "RecordingPanel1", testPanel,
                "audioSource", testAudio,
                "recordingBut", Btn("RecordButton", canvas, "录音"),
                "text", Txt("RecordName", canvas, string.Empty));

            GameObject afterClass = Child("AfterClass", canvas, false);
            // Complete is bound to this MarkingSystem instance; AfterClass starts inactive and is
            // handed to StepManager.
            MarkingSystem marking = Add<MarkingSystem>(afterClass, "ZongFen", Txt("ZongFen", afterClass, string.Empty));
            On(Btn("Complete", afterClass, "完成"), marking.Complete);
            // Hidden until shown; StepManager gets it as oneMin.
            GameObject oneMin = Txt("oneMin", canvas, "One minute").gameObject;
            oneMin.SetActive(false);

            GameObject world = Root("Classroom");
            // One PPT renderer is shared by Introduction, StepManager and IntroductionManager.
            SpriteRenderer ppt = Add<SpriteRenderer>(Child("PPT", world));
            GameObject screen = Child("Screen", world);
            TextMesh worldText = Mesh("worldText", screen);
            List<GameObject> stepText = Enumerable.Range(1, 5).Select(i => Mesh("stepText" + i, world).gameObject).ToList();
            stepText.ForEach(t => t.SetActive(false));
            // nv[0] to nv[4] are NV_01 to NV_05, and several step scripts share them; nv[2], for
            // example, is PPT2Answer's animatorNV and Step12Answer's animatorNv_03.
            Animator[] nv = Enumerable.Range(1, 5).Select(i => Add<Animator>(Child("NV_0" + i, world))).ToArray();
            // The group figure starts inactive.
            Animator group = Add<Animator>(Child("NV_group", world, false));
            GameObject player = Child("Player", world);
            GameObject jieTuShu = Child("JieTuShu", world);
            GameObject cameraTuShu = Child("cameraTuShu", world, false);

            Add<Introduction>(Root("Introduction"), "ppt", ppt, "screen", screen, "worldText", worldText);
            Add<AudioLoadAndPlay>(Root("AudioLoadAndPlay"));
            Add<StepManager>(Root("StepManager"),
                "ppt", ppt, "animatorNV_01", nv[0], "animatorNV_02", nv[1], "animatorNV_03", nv[2], "animatorNV_04", nv[3],
                "animatorNV_05", nv[4], "animatorNV_group", group, "JieTuShu", jieTuShu, "Player", player,
                "cameraTuShu", cameraTuShu, "oneMin", oneMin, "AfterClass", afterClass);
            Add<IntroductionManager>(Root("IntroductionManager"), "stepText", stepText, "ppt", ppt, "screen", screen);
            GameObject answers = Root("PPT2Answer");
            Add<PPT2Answer>(answers,
                "watchAnswer", Mesh("watchAnswer", answers), "shopAnswer", Mesh("shopAnswer", answers),
                "makeAnswer", Mesh("makeAnswer", answers), "beginAnswer", Mesh("beginAnswer", answers),
                "pptAnswer", Child("pptAnswer", answers), "animatorNV", nv[2]);
            GameObject step12 = Root("Step12Answer");
            Add<Step12Answer>(step12,
                "student1", Btn("student1", canvas, "Student 1"), "student2", Btn("student2", canvas, "Student 2"),
                "student3", Btn("student3", canvas, "Student 3"),
                "aliceAnswer", Mesh("aliceAnswer", step12), "danceAnswer", Mesh("danceAnswer", step12),
                "gymAnswer", Mesh("gymAnswer", step12), "zuChengAnswer", Mesh("zuChengAnswer", step12),
                "stepGame", Child("stepGame", step12), "animatorNv_01", nv[0], "animatorNv_02", nv[1], "animatorNv_03", nv[2]);
            GameObject basketball = Root("TTPBasketball");
            Add<TTPBasketball>(basketball,
                "answer01", Mesh("Basketball_answer01", basketball), "answer02", Mesh("Basketball_answer02", basketball),
                "answer03", Mesh("Basketball_answer03", basketball), "answer04", Mesh("Basketball_answer04", basketball),
                "pptBasketball", Child("pptBasketball", basketball), "animatorNv_01", nv[0], "animatorNv_02", nv[1]);
            GameObject newspaper = Root("StepNewspaper");
            Add<StepNewspaper>(newspaper,
                "answer01", Mesh("Newspaper_answer01", newspaper), "answer02", Mesh("Newspaper_answer02", newspaper),
                "answer03", Mesh("Newspaper_answer03", newspaper), "answer04", Mesh("Newspaper_answer04", newspaper),
                "animatorNv_01", nv[3], "animatorNv_02", nv[4]);
            GameObject sentence = Root("StepChangeSentence");
            StepChangeSentence change = Add<StepChangeSentence>(sentence,
                "answer01", Mesh("Sentence_answer01", sentence), "answer02", Mesh("Sentence_answer02", sentence),
                "answer03", Mesh("Sentence_answer03", sentence), "answer04", Mesh("Sentence_answer04", sentence),
                "but", Enumerable.Range(1, 4).Select(i => Btn("Answer0" + i, canvas, "Answer " + i)).ToList(),
                "animatorNv_01", nv[0], "animatorNv_02", nv[1]);
            // Wired after Add returns, from change.but, which holds the list just passed in;
            // button i runs Answer0(i+1), e.g. but[0] runs Answer01.
            On(change.but[0], change.Answer01);
            On(change.but[1], change.Answer02);
            On(change.but[2], change.Answer03);
            On(change.but[3], change.Answer04);
            // Made last in Course1, so Dialogues is activated after every other root.
            GameObject dialogues = Root("Dialogues");
            Add<AudioSource>(dialogues);
            Add<Dialogues>(dialogues, "toggleStep", toggles, "stepBut", next, "roleName", role, "recordDialog", detail);
        }

        private static void Course2()
        {
            GameObject canvas = Canvas();
            Panels(canvas);
            // These prompt objects get no script here; only their names and the Text and Button
            // components matter.
            Img("弹框遮罩", canvas);
            GameObject prompt = Child("弹框", canvas);
            Txt("弹框Title", prompt, string.Empty);
            Txt("弹框Content", prompt, string.Empty);
            Btn("弹框Yes", prompt, "Yes");
            Btn("弹框No", prompt, "No");
            for (int i = 1; i <= 4; i++)
            {
                // Four buttons, S-1-But to S-4-But.
                Btn("S-" + i + "-But", canvas, "S-" + i);
            }
            Button voice = Btn("语音录入", canvas, "语音录入");
            Button end = Btn("结束录音", canvas, "结束录音");
            Button play = Btn("播放录音", canvas, "播放录音");
            Button save = Btn("保存录音", canvas, "保存录音");
            foreach (string stage in new[] { "Introduction", "Presentation", "Consolidation", "Practice" })
            {
                Img("Background_" + stage, canvas);
            }
            // Production's background sits under its toggle object, not as a Background_Production
            // image like the other four stages.
            Img("Background", Child("Toggle-Production_Production", canvas));
            Text yuanWen = Txt("PingCeYuanWen", canvas, "Do you play basketball much?");

            GameObject recording = Child("RecordingPanel_Course2", canvas);
            GameObject bars = Child("Amplitude", recording);
            for (int i = 1; i <= 10; i++)
            {
                Img("Bar" + i, bars);
            }
            Text content = Txt("RecordingContent", recording, string.Empty);
            Text time = Txt("RecordingTime", recording, string.Empty);
            // end serves both as JieShuLuYin and as btnEnd, and content and time are passed both
            // as Text and as their GameObjects.
            RecordingPanel_Course2 panel = Add<RecordingPanel_Course2>(recording,
                "JieShuLuYin", end, "BoFangLuYin", play, "BaoCunLuYin", save,
                "txtShow", content, "txtTime", time, "AmplitudeContent", bars.transform, "btnEnd", end,
                "image_gxz", Img("录音中", recording), "txtContent_gxz", content.gameObject, "txtTime_gxz", time.gameObject);
            // The voice button gives way to the end-recording button, and back.
            On(voice, () =>
            {
                // Hides the voice button before showing end, so only one of the two is visible.
                voice.gameObject.SetActive(false);
                end.gameObject.SetActive(true);
            });
            On(end, () =>
            {
                // The button hides itself before the panel's handler runs.
                end.gameObject.SetActive(false);
                panel.JieShuLuYinFun();
            });
            On(save, panel.BaoCunLuYinFun);

            // The scoring panel starts inactive; JieShuLuRuBtnCon gets it as PingFenXiTong.
            GameObject score = Child("PingFenXiTong", canvas, false);
            MarkingSystem marking = Add<MarkingSystem>(score, "ZongFen", Txt("ZongFen", score, string.Empty));
            On(Btn("Complete", score, "完成"), marking.Complete);

            GameObject world = Root("Classroom");
            Add<SpriteRenderer>(Child("PPT", world));
            Add<AudioSource>(Child("AudioSource", world));
            // Student object names are kept exactly, spaces and "(1)" included.
            foreach (string student in new[] { "XueSheng_Nv_01_短发", "XueSheng_Nv_03_双小辫子02", "XueSheng_Nv_02_双小辫子01", "XueSheng_Nv_01 (1)" })
            {
                Add<Animator>(Child(student, world));
            }
            GameObject tester = Root("TestRecord_Course2");
            // The voice button doubles as btnPingCe, and the tester plays through its own
            // AudioSource.
            Add<TestRecord_Course2>(tester,
                "btnPingCe", voice, "btnPlayAudio", play, "btnSaveAudio", save, "RecordingPanel", panel,
                "audioSource", Add<AudioSource>(tester), "PingCeYuanWen", yuanWen);

            // Found by name from the other scripts' Awake, so it wakes last.
            GameObject scripts = Root("Scripts");
            // Scripts carries its own AudioSource, separate from the classroom's.
            Add<AudioSource>(scripts);
            Add<PromptPanelCon>(scripts);
            Add<LoadStreamingAssets>(scripts);
            Add<StudentUpBtn>(scripts);
            Add<QueRenAnNiuBtnCon>(scripts);
            Add<JieShuLuRuBtnCon>(scripts, "PingFenXiTong", score);
            Add<LuYinBtnCon>(scripts);
        }

        private static void Exercise()
        {
            GameObject canvas = Canvas();
            // Word order fixes the indexes: "shopping" is Option2 with index 1 and also Slot2
            // under the "shopping" object; the hidden answer text is the three words joined by
            // spaces.
            string[] words = { "watching", "shopping", "making" };
            GameObject options = Child("Options", canvas);
            for (int i = 0; i < words.Length; i++)
            {
                // Each option's picture is a blank sprite named after its word.
                Image option = Img("Option" + (i + 1), options, words[i]);
                Add<DragOption>(option.gameObject, "thisImage", option.gameObject, "index", i);
            }
            // The shuffler sits on Options, the parent of every option, and DropManager gets it as
            // randomChild.
            RandomChild random = Add<RandomChild>(options);

            GameObject slots = Child("Slots", canvas);
            // The error, content, next-question and answer objects start hidden; the reset and
            // hint buttons stay visible.
            DropManager manager = Add<DropManager>(slots,
                "ErrorPanel", Hidden(Txt("ErrorPanel", canvas, "答案有误").gameObject).transform,
                "ContentPanel", Hidden(Txt("ContentPanel", canvas, "全部正确").gameObject).transform,
                "randomChild", random,
                "BtnCheck", Btn("Check", canvas, "检查"),
                "BtnNestCheck", Hidden(Btn("NextCheck", canvas, "下一题").gameObject).GetComponent<Button>(),
                "BenReset", Btn("Reset", canvas, "重置"),
                "BenPrompt", Btn("Hint", canvas, "提示"),
                "zhengQueDaAn", Hidden(Txt("Answer", canvas, string.Join(" ", words)).gameObject).transform);
            for (int i = 0; i < words.Length; i++)
            {
                // Each slot is Slots/<word>/Slot<n>.
                GameObject slot = Child("Slot" + (i + 1), Child(words[i], slots));
                Image receiving = Img("Receive", slot);
                receiving.color = Color.gray;
                // containerImage is an Image on the slot itself, receivingImage its gray Receive
                // child.
                Add<DropMe2>(slot,
                    "containerImage", Add<Image>(slot), "receivingImage", receiving, "index", i, "DM", manager,
                    "closeButton", Btn("Close", slot, "×"), "highlightColor", Color.yellow, "norColor", Color.white);
            }

            GameObject items = Child("SortItems", canvas);
            GameObject sortSlots = Child("SortSlots", canvas);
            foreach (string place in new[] { "library", "playground" })
            {
                // No label, so the item has no Text child; its only picture is the Picture image
                // named after the place.
                Button item = Btn(place, items, null);
                SortingInformation info = Add<SortingInformation>(item.gameObject, "sprite", Img("Picture", item.gameObject, place));
                GameObject slot = Child(place, sortSlots);
                Add<Image>(slot);
                // A slot is paired with its item through sortingInformation, both named after the
                // same place.
                Add<SortingInformationIn>(slot, "sortingInformation", info, "highlightColor", Color.yellow, "norColor", Color.white);
            }
        }

        private static void Net()
        {
            // Net holds only NetManger, beside the MsgCenter that Build adds.
            Add<NetManger>(Root("NetManger"));
        }

        /// <summary>
        /// The event-driven panels that Course 1 and Course 2 dispatch to.
        /// </summary>
        private static void Panels(GameObject canvas)
        {
            GameObject prompt = Child("PromptPanel", canvas);
            // A text button: PromptPanel writes its caption into the Text on the button itself.
            Text yes = Txt("PromptYes", prompt, "确定");
            Add<PromptPanel>(prompt,
                "btnYes", Add<Button>(yes.gameObject),
                "txtContent", Txt("PromptContent", prompt, string.Empty),
                "txtTitle", Txt("PromptTitle", prompt, string.Empty));
            GameObject bar = Child("PromptBar", canvas);
            // The bar is 60 high with zero width delta; its text is 400 by 60.
            Add<RectTransform>(bar).sizeDelta = new Vector2(0, 60);
            Txt("PromptBarText", bar, string.Empty).GetComponent<RectTransform>().sizeDelta = new Vector2(400, 60);
            Add<PromptBar>(bar);
            GameObject waiting = Child("WaitingPanel", canvas);
            // The CanvasGroup is added before WaitingPanel, so it is there when the panel wakes.
            Add<CanvasGroup>(waiting);
            Add<WaitingPanel>(waiting, "txtContent", Txt("WaitingText", waiting, string.Empty));
        }

        private static GameObject Root(string name)
        {
            // A root has no parent and starts inactive until Build activates it.
            GameObject go = new GameObject(name);
            go.SetActive(false);
            roots.Add(go);
            return go;
        }

        private static GameObject Child(string name, GameObject parent, bool active = true)
        {
            GameObject go = new GameObject(name);
            // Passing false keeps the child's local transform instead of its world position.
            go.transform.SetParent(parent.transform, false);
            // Active by default, but its scripts still wait for their root to be activated.
            go.SetActive(active);
            return go;
        }

        private static GameObject Hidden(GameObject go)
        {
            // Returns its argument so it can be used inline inside Add's value list.
            go.SetActive(false);
            return go;
        }

        private static GameObject Canvas()
        {
            // Each builder calls this once, except Net, which has no UI.
            GameObject canvas = Root("Canvas");
            Add<Canvas>(canvas);
            Add<RectTransform>(canvas).sizeDelta = new Vector2(1920, 1080);
            // An overlay canvas covers the 1920x1080 screen, centred on it.
            canvas.transform.position = new Vector3(960, 540, 0);
            return canvas;
        }

        private static Text Txt(string name, GameObject parent, string text)
        {
            // Txt adds the Text to a new child and sets its string.
            Text t = Add<Text>(Child(name, parent));
            t.text = text;
            return t;
        }

        private static TextMesh Mesh(string name, GameObject parent)
        {
            // Mesh adds a TextMesh to a new child, leaving its text empty.
            return Add<TextMesh>(Child(name, parent));
        }

        private static Image Img(string name, GameObject parent, string sprite = null)
        {
            // Without a sprite name the Image keeps no sprite.
            Image image = Add<Image>(Child(name, parent));
            if (sprite != null)
            {
                // Missing art: a blank sprite under the name the scene gives it.
                image.sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
                image.sprite.name = sprite;
            }
            return image;
        }

        private static Button Btn(string name, GameObject parent, string label)
        {
            GameObject go = Child(name, parent);
            // Image first, then the optional label child, then the Button; a null label gives a
            // button with no Text child.
            Add<Image>(go);
            if (label != null)
            {
                Txt("Text", go, label);
            }
            return Add<Button>(go);
        }

        private static InputField Input(string name, GameObject parent)
        {
            return Add<InputField>(Child(name, parent));
        }

        /// <summary>
        /// Wires a button as the scene data would: a persistent listener, which RemoveAllListeners
        /// leaves in place.
        /// </summary>
        private static void On(Button button, Action call)
        {
            // Add reuses an existing listener, so calling On twice on one button replaces the
            // first call.
            Add<SceneListener>(button.gameObject).Call = call;
        }

        /// <summary>
        /// Adds a component and sets its serialized fields, given as name and value pairs, before the
        /// scene wakes it.
        /// </summary>
        private static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            // An existing component is reused, so Add<RectTransform> or a second Add of the same
            // type returns the one already there.
            T component = go.GetComponent<T>() ?? go.AddComponent<T>();
            // Arguments come in name and value pairs, e.g. "index", 1; an odd count runs past the
            // array end.
            for (int i = 0; i < fields.Length; i += 2)
            {
                FieldInfo field = null;
                // Walks up the base types because a private field declared in a base class is not
                // found by GetField on the derived type.
                for (Type type = typeof(T); field == null && type != null; type = type.BaseType)
                {
                    field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                // An unknown name leaves field null and throws here, and a value of the wrong type
                // makes SetValue throw, so a misnamed field fails when the scene is built.
                field.SetValue(component, fields[i + 1]);
            }
            return component;
        }
    }

    /// <summary>
    /// A button's persistent listener: runs its call when the button is clicked while enabled and
    /// interactable.
    /// </summary>
    public class SceneListener : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        public Action Call;

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // The listener expects a Button on the same object; On only adds it to buttons.
            Button button = GetComponent<Button>();
            // A disabled or non-interactable button ignores the click, as a Unity button would.
            if (button.enabled && button.interactable)
            {
                Call();
            }
        }
    }
}
