/*
 * Builds each scene's object tree for the engine: Register maps scene names to builder methods,
 * and Engine.LoadScene later runs the chosen builder with wake-up messages held back, fills the
 * new roots, then wakes them. Each builder adds its root behaviours, assigns the references, texts
 * and list sizes the fill cannot supply, calls Fill, then labels the filled parts and hides what
 * starts unseen. Order matters: a builder reaches a filled field only after the Fill call that
 * makes it, and sibling order decides what Engine.Click and Engine.Render treat as covered.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The scenes, built as the engine's scene files would hold them: each builder creates the
/// scene's root behaviours and the objects no field names, under the parents where a person finds
/// them, and sets what the engine stand-in's fill cannot know (list counts, references elsewhere
/// in the scene, texts, hidden objects); the fill makes the rest.
/// </summary>
public static partial class Scenes
{
    public const string First = "Splash";

    /// <summary>
    /// Keys are the names Engine.LoadScene and RequestScene receive; assigning through the indexer
    /// lets a later Register replace a builder instead of throwing on a duplicate key.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes[First] = Splash;
        Engine.Scenes["PrototypeFrontMenu"] = FrontMenu;
        Engine.Scenes["Intro"] = Intro;
        Engine.Scenes["PrototypeMenu"] = MainMenu;
        Engine.Scenes["PrototypeMission"] = Mission;
        Engine.Scenes["Outro"] = Outro;
    }

    private static void Splash()
    {
        // Fill runs before the labels because the logo and loading objects are made by it; all
        // three then start hidden.
        SplashScreenBehaviour splash = Add<SplashScreenBehaviour>("Splash");
        Fill(splash);
        Label(splash.Vellavio, "(logo)");
        Label(splash.Simpleton, "(logo)");
        Label(splash.LoadingObj, "LOADING");
        Hide(splash.Vellavio, splash.Simpleton, splash.LoadingObj);
    }

    private static void FrontMenu()
    {
        FrontMenuManager menu = Add<FrontMenuManager>("FrontMenu");
        AchievementNotification();
        // The dim and back objects are made here with their own behaviours and handed to the menu
        // before Fill, so the menu's references point at them.
        menu.DimObject = Add<FrontDimObj>("Dim", menu).transform;
        menu.ButtonBack = Button<ButtonBackFM>("Back", menu, "BACK").transform;
        Fill(menu);
        Label(menu.LoadingObject, "LOADING");

        Transform front = menu.Front;
        Button<NewGameButtonFM>("NewGame", front, "NEW GAME");
        ContinueButtonFM resume = Button<ContinueButtonFM>("Continue", front, "CONTINUE");
        resume.BlackImage = Node("ContinuePlaceholder", front);
        Button<HelpButtonFM>("Help", front, "HELP");
        Button<AchievementButtonFM>("Achievements", front, "ACHIEVEMENTS");
        Button<ButtonCreditFM>("Credits", front, "CREDITS");
        Button<ButtonRateFM>("Rate", front, "RATE US");
        Button<ButtonMailFM>("Feedback", front, "FEEDBACK");
        Button<ButtonOpenURL>("Website", front, "WEBSITE").URL = "https://www.example.com/";
        Button<ButtonGetFullGame>("FullGame", front, "GET FULL GAME").gameObject.AddComponent<TagSwitch>().Mode = GameVersionMode.Trial;
        Add<GameVersionText>("Version", front);
        ShowDevCanvasButton dev = Add<ShowDevCanvasButton>("DevButton", front);
        dev.DevCanvas = DevCanvas(resume.transform);

        // The dim overlay covers the front screen; the dialog, credits and loading cover lie on it.
        Cover(menu.DimObject);
        Cover(menu.LoadingObject);
        // Each pass moves one object to the end of the menu's children, so they end in the order
        // Dim, Dialog, Credit, Loading; Engine.IsCovered counts a later stretched picture as
        // covering earlier ones, so an active loading cover blocks taps on the dialog and the dim
        // blocks the front buttons.
        foreach (Component top in new Component[] { menu.DimObject, menu.Dialog, menu.Credit, menu.LoadingObject })
            top.transform.SetSiblingIndex(menu.transform.childCount);

        DialogFront dialog = menu.Dialog;
        // All three dialog contents hold a Yes and a No, so those names repeat and a path reaches
        // the right one only through its content's name.
        Button<YewNewGameButtonFM>("Yes", dialog.ContentNewGame, "YES");
        Button<CloseDialogButtonFM>("No", dialog.ContentNewGame, "NO");
        Button<YesExitButtonFM>("Yes", dialog.ContentExit, "YES");
        Button<CloseDialogButtonFM>("No", dialog.ContentExit, "NO");
        Button<YesTutorButtonFM>("Yes", dialog.ContentTutorial, "YES");
        Button<NoTutorButtonFM>("No", dialog.ContentTutorial, "NO");

        // An achievement's row shows a lock until it is unlocked, then its icon and a check.
        menu.Achievement.TItem.LockedIcon = new Sprite { name = "Locked" };
        Label(menu.Achievement.TItem.Check, "UNLOCKED");

        Label(menu.Credit, "CREDITS\nGame design, code and art: the studio team\nThank you for playing!");

        string[] tabs = { "AGENTS", "MISSIONS", "FUNDERS" };
        string[] pages =
        {
            "Hire agents from the applicants, promote them with money and equip them with items. Every agent draws a salary each week.",
            "Pick a mission on the board, send up to four agents and choose their moves. Success brings money and fame; every mission raises the heat.",
            "Funders pay every week while they like you. Win missions for them or bribe them to raise their affection. Take a vacation to let the heat cool down.",
        };
        // The fill cannot know list counts, so both lists get three slots before the second Fill
        // makes what goes in them; tab i then gets ID i, the same index as its page in Contents,
        // and every page starts hidden.
        menu.Help.Items = Slots<HelpItem>(tabs.Length);
        menu.Help.Contents = Slots<RectTransform>(tabs.Length);
        Fill(menu);
        for (int i = 0; i < tabs.Length; i++)
        {
            menu.Help.Items[i].ID = i;
            Label(menu.Help.Items[i], tabs[i]);
            Label(menu.Help.Contents[i], pages[i]);
            Hide(menu.Help.Contents[i]);
        }

        // The overlays, the back button and both glitch objects start hidden, leaving the front
        // screen as what shows first.
        Hide(menu.Dialog, menu.Credit, menu.Help, menu.Achievement, menu.GlitchFX, menu.GlitchFX.WPGlitch,
            menu.DimObject, menu.ButtonBack);
    }

    /// <summary>The developers' canvas, hidden until the version's dev button opens it.</summary>
    private static Transform DevCanvas(Transform continueButton)
    {
        // The canvas is a root of its own, not under the menu, so it comes after the menu in root
        // order.
        Transform canvas = Add<RectTransform>("DevCanvas");
        InputField money = Add<InputField>("Money", canvas);
        ApplyMoneyButton applyMoney = Button<ApplyMoneyButton>("Apply", money, "SET MONEY");
        FameSliderDebug fame = Add<FameSliderDebug>("Fame", canvas);
        HeatSliderDebug heat = Add<HeatSliderDebug>("Heat", canvas);
        Button<ApplyFameButton>("ApplyFame", canvas, "SET FAME").Slider = fame;
        Button<ApplyHeatButton>("ApplyHeat", canvas, "SET HEAT").Slider = heat;
        InputField level = Add<InputField>("AgencyLevel", canvas);
        ApplyAgencyButton agency = Button<ApplyAgencyButton>("Apply", level, "SET AGENCY LEVEL");
        agency.SliderFame = fame;
        agency.SliderHeat = heat;
        DebugMissionToggle toggle = Button<DebugMissionToggle>("MissionDebug", canvas, "MISSION DEBUG MODE");
        toggle.Mission1 = MissionField("Mission1", canvas);
        toggle.Mission2 = MissionField("Mission2", canvas);
        toggle.Mission3 = MissionField("Mission3", canvas);
        Button<ApplyMissionButton>("ApplyMissions", canvas, "SET MISSIONS").ToggleMission = toggle;
        // The wipe-save button holds the money and agency buttons, both sliders and the continue
        // button passed in from FrontMenu.
        ResetSaveButton reset = Button<ResetSaveButton>("ResetSave", canvas, "WIPE SAVE");
        reset.ButtonMoney = applyMoney;
        reset.ButtonAgency = agency;
        reset.SliderFame = fame;
        reset.SliderHeat = heat;
        reset.ButtonContinueGame = continueButton;
        Button<ResetAgentButton>("ResetAgents", canvas, "RESET AGENTS");
        Button<ResetAchievementButton>("ResetAchievements", canvas, "RESET ACHIEVEMENTS");
        Hide(canvas);
        return canvas;
    }

    /// <summary>A mission number field; the end of an edit shows the mission it names.</summary>
    private static DebugMissionItem MissionField(string name, Transform canvas)
    {
        DebugMissionItem item = Add<DebugMissionItem>(name, canvas);
        // The field sits on the item's own object; the text handed to the listener is ignored.
        item.gameObject.AddComponent<InputField>().onEndEdit.AddListener(text => item.UpdateValue());
        return item;
    }

    /// <summary>The achievement pop-up that every scene able to unlock one holds.</summary>
    private static void AchievementNotification()
    {
        // FrontMenu calls this before adding the menu's objects, so the pop-up is a separate root
        // built first.
        AchNotifManager notification = Add<AchNotifManager>("AchievementNotification");
        Fill(notification);
        Label(notification.Notification, "ACHIEVEMENT UNLOCKED");
        Hide(notification.Notification);
    }

    private static void Intro()
    {
        IntroManager intro = Add<IntroManager>("Intro");
        intro.Dialog = Text("Scenes/IntroDialog");
        Fill(intro);
        // Put first among the intro's children so it is drawn under them; Engine.IsCovered lets
        // only later pictures cover, so this area never blocks a sibling.
        Add<AreaSkipIntro>("SkipArea", intro).transform.SetSiblingIndex(0);
        Label(intro.ButtonSkip, "SKIP");
        Label(intro.LoadingObj, "LOADING");
        Hide(intro.ButtonSkip, intro.LoadingObj);

        // The story panels: each panel's clip ends with the event Next, which shows the next panel.
        string[] story =
        {
            "A city at night. Someone has to do the dirty work.",
            "Crime bosses run the streets, and the police look the other way.",
            "Money moves that nobody can trace, and people vanish with it.",
            "An old network of agents still waits in the shadows for a new boss.",
            "Tonight, that boss is you.",
        };
        // Trace: FirstScene gets the first line and is linked to a new Scene2 with a Next event at
        // 15 s, Scene2 to Scene3 and so on; the fifth panel, Scene5, gets the last line and the
        // loop stops before linking it, so it has neither IntroNextScene nor an event.
        Animator panel = intro.FirstScene;
        for (int i = 0; i < story.Length; i++)
        {
            Label(panel, story[i]);
            Hide(panel);
            if (i == story.Length - 1) break;
            Animator next = Add<Animator>("Scene" + (i + 2), intro);
            panel.gameObject.AddComponent<IntroNextScene>().NextScene = next.gameObject;
            panel.Events.Add(new AnimationEvent { functionName = "Next", time = IntroPanelLength });
            panel = next;
        }
    }

    /// <summary>Seconds each story panel shows; the last one shows before the intro's 77 s run out.</summary>
    private const float IntroPanelLength = 15f;

    private static void Outro()
    {
        // This builder calls no Fill and hides nothing; the ending is a bare RectTransform with
        // its label.
        Add<OutroManager>("Outro");
        Add<AgencyNameOutro>("AgencyName");
        Label(Add<RectTransform>("Ending"), "THE END\nThe world will never know what your agency did for it.");
    }
}
