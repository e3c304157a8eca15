using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

public static partial class Scenes
{
    /// <summary>
    /// The agency's main menu: Home (rank, fame, heat and four buttons), the agent, mission,
    /// vacation and funder screens it opens (hidden until then), the money and week bar, the
    /// dialogs over their dim, the heat warning and the loading cover; beside the menu the
    /// tutorial overlay with its own dim, the achievement pop-up and the debug keys.
    /// </summary>
    private static void MainMenu()
    {
        MainMenuManager menu = Add<MainMenuManager>("MainMenu");
        Fill(menu);

        Transform home = menu.Home;
        Add<AgencyRankHome>("Rank", home);
        FameBarHome fame = Add<FameBarHome>("Fame", home);
        Label(fame, "FAME");
        HeatBarHome heat = Add<HeatBarHome>("Heat", home);
        Label(heat, "HEAT");
        AgentsButtonHome agents = Button<AgentsButtonHome>("Agents", home, "AGENTS");
        MissionButtonHome missions = Button<MissionButtonHome>("Missions", home, "MISSIONS");
        FundsButtonHome funds = Add<FundsButtonHome>("Funds", home);
        VacationButtonHome vacation = Add<VacationButtonHome>("Vacation", home);
        Fill(menu);
        Label(heat.HeatWarning, "HEAT IS NEARLY FULL");
        Label(funds.Caption, "FUNDERS");
        Label(vacation.Caption, "VACATION");

        CanvasOver bar = menu.CanvasOver;
        Label(bar.BackButton, "BACK");
        Label(bar.ShareButton, "SHARE");
        ValueCaption(bar.Money.Nett, "PER WEEK");

        MenuDialogBox(menu.CanvasDialog.DialogBox);
        MenuShop(menu.CanvasDialog.DialogShop);
        MenuMissionComplete(menu.CanvasDialog.DialogMissionComplete);
        BribeDialog bribe = menu.CanvasDialog.DialogBribe;
        Button<SendButtonBribe>("Send", bribe, "SEND");
        Button<CancelButtonBribe>("Cancel", bribe, "CANCEL");
        DialogAgentLvUp agentLvUp = menu.CanvasDialog.DialogAgentLvUp;
        ValueCaption(agentLvUp.LethalityAmt, "LETHALITY");
        ValueCaption(agentLvUp.StealthAmt, "STEALTH");
        ValueCaption(agentLvUp.BrainAmt, "BRAIN");
        ValueCaption(agentLvUp.CharmAmt, "CHARM");
        Label(agentLvUp, "Tap to continue");
        MenuAgencyLevelUp(menu.CanvasDialog.DialogAgencyLvUp);
        MenuAgencyName(menu.CanvasDialog.DialogInputName);
        NewsBehaviour news = menu.CanvasDialog.Newspaper;
        news.Items = Slots<NewsItem>(1);
        Fill(menu);
        news.Items[0].NewsSprites = new List<Sprite> { new Sprite { name = "NewsPhoto" } };

        RecruitButton recruit = MenuAgentList(menu.AgentList);
        PromoteButtonMM promote = MenuAgentDetails(menu.AgentDetails);
        StartMissionButton start = MenuMissions(menu.MissionMenu);
        MenuVacation(menu.VacationMenu);
        MenuFunders(menu.FunderMenu);
        Fill(menu);
        // Every funder's affection bar tints the image of its fill.
        AffectionFill(menu.CanvasDialog.DialogMissionComplete.FunderObj.FunderBar);
        AffectionFill(menu.MissionMenu.Grid.MainItem.ItemFunder.FunderBar);
        foreach (MissionGridItem item in menu.MissionMenu.Grid.Items) AffectionFill(item.ItemFunder.FunderBar);
        AffectionFill(menu.MissionMenu.Details.FunderBar);
        MCReward reward = menu.CanvasDialog.DialogMissionComplete.RewardObj;
        Bars(heat, fame.FameFill, reward.HeatFill, reward.FameFill, menu.VacationMenu.HeatBar.FillBar, menu.VacationMenu.HeatBar.ReductionBar);
        foreach (AgentStatMM stat in menu.AgentDetails.StatUI) Bars(stat, stat.Bonus);

        Label(menu.GameOverMenu, "GAME OVER. Your agency lasted:").transform.SetSiblingIndex(0);
        Label(menu.Warning, "MAXIMUM HEAT! The police are onto the agency. Tap to face it.");
        Label(menu.LoadingObj, "LOADING");
        menu.CameraBlur.enabled = false;
        // The city behind the menu turns red at full heat and when the agency goes under.
        menu.Background.BGBlue = new Sprite { name = "CityBlue" };
        menu.Background.BGRed = new Sprite { name = "CityRed" };

        // Drawn from the back: the city, Home and the screens it opens, the game over screen; the
        // dim laid over all of them; the money and week bar with the back button, which stays
        // usable over the shop; the dialogs; the heat warning and the loading cover.
        CanvasDialog dialogs = menu.CanvasDialog;
        dialogs.DimObj.SetParent(menu.transform);
        Cover(dialogs.DimObj);
        Cover(menu.GameOverMenu);
        Cover(menu.Warning);
        Cover(menu.LoadingObj);
        foreach (Component layer in new Component[] { menu.Background, home, menu.AgentList, menu.AgentDetails,
            menu.MissionMenu, menu.VacationMenu, menu.FunderMenu, menu.GameOverMenu, dialogs.DimObj, bar, dialogs,
            menu.Warning, menu.LoadingObj, menu.CameraFX })
            layer.transform.SetSiblingIndex(menu.transform.childCount);

        MenuTutorials(menu, agents, missions, funds, vacation, recruit, promote, start);
        AchievementNotification();
        Add<DebugManager>("Debug");

        Hide(bar.BackButton, bar.ShareButton,
            dialogs.DialogBox, dialogs.DialogShop, dialogs.DialogMissionComplete, dialogs.DialogSpeech,
            dialogs.DialogBribe, dialogs.DialogAgentLvUp, dialogs.DialogAgencyLvUp, dialogs.DialogInputName,
            dialogs.Newspaper, dialogs.DimObj,
            menu.AgentList, menu.AgentDetails, menu.MissionMenu, menu.VacationMenu, menu.FunderMenu,
            menu.GameOverMenu, menu.Warning, menu.LoadingObj, menu.CameraFX, menu.CameraFX.WPGlitch);
    }

    /// <summary>The one dialog box: title, message and the row of buttons its type shows.</summary>
    private static void MenuDialogBox(DialogBox box)
    {
        Button<CloseDialogButton>("OK", box.ContentOK, "OK");
        Button<YesButtonCB>("Yes", box.ContentConfirmBuy, "YES");
        Button<CloseDialogButton>("No", box.ContentConfirmBuy, "NO");
        Button<YesButtonHC>("Yes", box.ContentHireConf, "YES");
        Button<CloseDialogButton>("No", box.ContentHireConf, "NO");
        Button<YesButtonFC>("Yes", box.ContentFireConf, "YES");
        Button<CloseDialogButton>("No", box.ContentFireConf, "NO");
        Button<YesButtonPromote>("Yes", box.ContentPromote, "YES");
        Button<CloseDialogButton>("No", box.ContentPromote, "NO");
        Button<YesButtonEC>("Yes", box.ContentExitConf, "YES");
        Button<CloseDialogButton>("No", box.ContentExitConf, "NO");
    }

    /// <summary>The item shop: four stat tabs, each a list of items, and its scrollbar (whose
    /// handle image the shop switches with the lists).</summary>
    private static void MenuShop(DialogShop shop)
    {
        ShopTab(shop.HeaderLethality, DialogShopState.Lethality, "LETHALITY");
        ShopTab(shop.HeaderStealth, DialogShopState.Stealth, "STEALTH");
        ShopTab(shop.HeaderBrain, DialogShopState.Brain, "BRAIN");
        ShopTab(shop.HeaderCharm, DialogShopState.Charm, "CHARM");
        Scrollbar scrollbar = Add<Scrollbar>("Scrollbar", shop.ScrollRect);
        Add<Image>("Handle", Node("SlidingArea", scrollbar));
        shop.ScrollRect.verticalScrollbar = scrollbar;
        shop.TItem.name = "Item";
        shop.TItem.Equip.text = "EQUIPPED";
    }

    private static void ShopTab(Image header, DialogShopState state, string caption)
    {
        header.gameObject.AddComponent<DialogShopHeader>().Type = state;
        Label(header, caption);
    }

    /// <summary>The mission result: header, rewards, the funder's affection, one line per agent
    /// sent (four at most) and OK.</summary>
    private static void MenuMissionComplete(DialogMissionComplete result)
    {
        ValueCaption(result.RewardObj.MoneyAmount, "MONEY");
        ValueCaption(result.RewardObj.FameAmount, "FAME");
        ValueCaption(result.RewardObj.HeatAmount, "HEAT");
        ValueCaption(result.FunderObj.FunderAmount, "AFFECTION");
        result.AgentObj.AgentNames = Slots<MCAgentName>(4);
        Label(result.OKButton, "OK");
    }

    /// <summary>The agency's new rank, the unlocks it brings (each part shown in turn) and a
    /// tap to go on.</summary>
    private static void MenuAgencyLevelUp(DialogAgencyLvUp levelUp)
    {
        Add<AgencyRankLvUp>("Rank", levelUp).transform.SetSiblingIndex(0);
        Label(levelUp.Item, "NEW ITEMS IN THE SHOP");
        Label(levelUp.Vacation, "NEW VACATIONS");
        Label(levelUp.Funder, "NEW FUNDERS");
        levelUp.Item.TItem.name = "Item";
        levelUp.Vacation.TItem.name = "Vacation";
        levelUp.Funder.TItem.name = "Funder";
        // An unlocked item shows its sprite on its first child.
        Add<Image>("Icon", levelUp.Item.TItem);
        Hide(levelUp.Header, levelUp.Item, levelUp.Vacation, levelUp.Funder);
    }

    /// <summary>Naming the agency: the name field saves the name when its edit ends, OK goes on
    /// with the story.</summary>
    private static void MenuAgencyName(InputNameDialog dialog)
    {
        Label(dialog, "NAME YOUR AGENCY");
        InputField field = Add<InputField>("AgencyName", dialog);
        AgencyNameBehaviour naming = field.gameObject.AddComponent<AgencyNameBehaviour>();
        field.onEndEdit.AddListener(text => naming.UpdateAgencyName());
        Button<OKButtonInputName>("OK", dialog, "OK").NextDialog = Text("Scenes/AgencyNamed");
    }

    /// <summary>The roster: sortable columns, the agent rows made from the template, the totals
    /// and the way to the applicants.</summary>
    private static RecruitButton MenuAgentList(AgentListBehaviour list)
    {
        AgentListContent content = list.ListContent;
        AgentSortHeader(content.HeaderLevel, AgentListSortingTarget.Level, "LEVEL");
        AgentSortHeader(content.HeaderJob, AgentListSortingTarget.Job, "JOB");
        AgentSortHeader(content.HeaderName, AgentListSortingTarget.Name, "NAME");
        AgentSortHeader(content.HeaderSalary, AgentListSortingTarget.Salary, "SALARY");
        AgentListItem row = content.TItem;
        row.name = "Agent";
        Label(row.LevelUpObject, "LVUP");
        row.ButtonSend.transform.SetSiblingIndex(row.transform.childCount);
        ValueCaption(list.TotalObject.TotalAgent, "AGENTS");
        ValueCaption(list.TotalObject.TotalSalary, "SALARIES $");
        return Button<RecruitButton>("Recruit", list, "RECRUIT");
    }

    private static void AgentSortHeader(AgentListHeader header, AgentListSortingTarget target, string caption)
    {
        header.SortingTarget = target;
        Label(header, caption);
    }

    /// <summary>One agent (or applicant): portrait, name, level, salary, the four stats, the item
    /// slots, the promotion offer, and hire, fire or send as the screen needs.</summary>
    private static PromoteButtonMM MenuAgentDetails(AgentDetails details)
    {
        // The salary line is what the send screen hides.
        details.SalaryUI.transform.SetParent(details.SalaryObj);
        Add<Text>("Count", details.ApplicantCounter);
        PromoteButtonMM promote = Button<PromoteButtonMM>("Promote", details.LevelUpObj, "PROMOTE");
        ValueCaption(details.LevelUpObj.Cost, "COST");
        Label(details.LevelUpObj.LvUpTag, "LEVEL UP READY");
        Label(details.ButtonHire, "HIRE");
        Label(details.ButtonFire, "FIRE");
        details.StatUI = Slots<AgentStatMM>(4);
        details.AgentItems = Slots<AgentItemMM>(4);
        details.ButtonNav = Slots<NavigationButtonMM>(2);
        Fill(details);
        AgentStatType[] stats = { AgentStatType.Lethality, AgentStatType.Stealth, AgentStatType.Brain, AgentStatType.Charm };
        for (int i = 0; i < stats.Length; i++)
        {
            details.StatUI[i].Stat = stats[i];
            details.StatUI[i].name = stats[i].ToString();
            Label(details.StatUI[i], stats[i].ToString().ToUpperInvariant()).transform.SetSiblingIndex(0);
        }
        for (int i = 0; i < details.AgentItems.Count; i++)
        {
            details.AgentItems[i].name = "Item" + (i + 1);
            Label(details.AgentItems[i].PlusImage, "+ ITEM");
        }
        details.ButtonNav[0].name = "Prev";
        details.ButtonNav[0].NavType = NavigationButtonType.Left;
        Label(details.ButtonNav[0], "<");
        details.ButtonNav[1].name = "Next";
        details.ButtonNav[1].NavType = NavigationButtonType.Right;
        Label(details.ButtonNav[1], ">");
        Hide(details.FaceGlitch, details.LevelUpObj);
        return promote;
    }

    /// <summary>The mission board (the story mission and three offers) and a mission's details
    /// with its four agent slots.</summary>
    private static StartMissionButton MenuMissions(MissionMenu missions)
    {
        MissionGrid grid = missions.Grid;
        grid.Items = Slots<MissionGridItem>(3);
        Fill(grid);
        grid.MainItem.ThreatText.text = "THREAT";
        MenuMissionCard(grid.MainItem.ItemReward);
        for (int i = 0; i < grid.Items.Count; i++)
        {
            grid.Items[i].Order = i;
            grid.Items[i].name = "Mission" + (i + 1);
            ValueCaption(grid.Items[i].Threat, "THREAT");
            MenuMissionCard(grid.Items[i].ItemReward);
        }

        MissionDetails details = missions.Details;
        ValueCaption(details.Threat, "THREAT");
        ValueCaption(details.RewardFame, "FAME");
        ValueCaption(details.FunderName, "FUNDER");
        Label(details.ButtonClearAgent, "CLEAR");
        Transform slots = Node("Slots", details);
        details.AgentSlots = new List<AgentSlotItemMD>();
        for (int i = 0; i < 4; i++)
        {
            AgentSlotItemMD slot = Add<AgentSlotItemMD>("Slot" + (i + 1), slots);
            slot.SlotID = i;
            details.AgentSlots.Add(slot);
        }
        StartMissionButton start = Button<StartMissionButton>("Start", details, "START MISSION");
        Fill(details);
        foreach (AgentSlotItemMD slot in details.AgentSlots) Label(slot.PlusImg, "+ AGENT");
        Hide(grid, details);
        return start;
    }

    private static void MenuMissionCard(RewardItemMG reward)
    {
        ValueCaption(reward.RewardFame, "FAME");
    }

    /// <summary>The vacations to pick from, the heat they would take away, and the weeks
    /// passing once one is taken.</summary>
    private static void MenuVacation(VacationMenu vacation)
    {
        // The list puts its cards under its first child.
        Node("Cards", vacation.MenuList);
        VacationItem card = vacation.MenuList.TItem;
        card.name = "Vacation";
        ValueCaption(card.Cost, "COST $");
        ValueCaption(card.Heat, "HEAT -");
        Label(vacation.HeatBar, "HEAT");
        Label(vacation.ButtonTakeVacation, "TAKE VACATION");
        Hide(vacation.MenuList, vacation.MenuProgress, vacation.MenuProgress.Flash);
    }

    /// <summary>The funders: a sortable list of those unlocked, and one funder's details with
    /// the rewards their affection brings and the bribe button.</summary>
    private static void MenuFunders(FunderMenu funders)
    {
        FunderListMenu list = funders.MenuList;
        list.HeaderAffection.SortingTarget = FunderListSortingTarget.Affection;
        Label(list.HeaderAffection, "AFFECTION");
        list.HeaderName.SortingTarget = FunderListSortingTarget.Name;
        Label(list.HeaderName, "NAME");
        list.HeaderFunds.SortingTarget = FunderListSortingTarget.Funds;
        Label(list.HeaderFunds, "FUNDS");
        list.Scrollbar.targetGraphic = Add<Image>("Handle", list.Scrollbar);
        list.TItem.name = "Funder";
        AffectionFill(list.TItem.BarFunder);
        ValueCaption(Add<TotalFundsText>("TotalFunds", list), "TOTAL FUNDS PER WEEK");

        FunderDetailsMenu details = funders.MenuDetails;
        details.NavButtons = Slots<NavigationButtonFunder>(2);
        details.RewardItems = Slots<FunderRewardItem>(4);
        Button<BribeButton>("Bribe", details, "SEND MONEY");
        Fill(details);
        AffectionFill(details.AffectionBar);
        // A reward the funder's affection has not reached yet shows a lock.
        foreach (FunderRewardItem reward in details.RewardItems) reward.LockSprite = new Sprite { name = "Locked" };
        details.AffectionBar.PrevMarker.gameObject.AddComponent<Image>();
        details.AffectionBar.NextMarker.gameObject.AddComponent<Image>();
        details.NavButtons[0].name = "Prev";
        details.NavButtons[0].NavType = NavigationButtonType.Previous;
        Label(details.NavButtons[0], "<");
        details.NavButtons[1].name = "Next";
        details.NavButtons[1].NavType = NavigationButtonType.Next;
        Label(details.NavButtons[1], ">");
        Hide(list, details);
    }

    /// <summary>An affection bar colours the image of its fill.</summary>
    private static void AffectionFill(FunderAffectionBar bar)
    {
        bar.Fill.gameObject.AddComponent<Image>();
    }

    /// <summary>The bars the game scales on x are pictures, so the screen shows their share.</summary>
    private static void Bars(params Component[] bars)
    {
        foreach (Component bar in bars) bar.gameObject.AddComponent<Image>();
    }

    /// <summary>A caption just before a value on the screen.</summary>
    private static Text ValueCaption(Component value, string text)
    {
        Text caption = Label(value.transform.parent, text);
        caption.transform.SetSiblingIndex(value.transform.GetSiblingIndex());
        return caption;
    }

    /// <summary>
    /// The tutorial overlay and its six lessons (TutorialData IDs 0..5). A lesson's steps run in
    /// order, each once its object is shown: a text bubble, an element lifted above the dim that
    /// the person taps (act), an element shown until any tap (pop), the funder rows (fund) or the
    /// agent slots (send), each with its hint.
    /// </summary>
    private static void MenuTutorials(MainMenuManager menu, AgentsButtonHome agents, MissionButtonHome missions,
        FundsButtonHome funds, VacationButtonHome vacation, RecruitButton recruit, PromoteButtonMM promote,
        StartMissionButton start)
    {
        // The tutorial's dim covers the whole menu (a root drawn after it); what a step lifts onto
        // the tutorial canvas, drawn after the dim, stays in reach.
        Image dim = Add<Image>("TutorialDim");
        Cover(dim);
        TutorialManager tutorial = Add<TutorialManager>("Tutorial");
        tutorial.DimImage = dim;
        Fill(tutorial);
        Transform canvas = tutorial.TutorialCanvas;
        AgentDetails details = menu.AgentDetails;
        MissionDetails mission = menu.MissionMenu.Details;

        tutorial.TutorList = new List<TutorialList>
        {
            TutorLesson(tutorial, 0, "Hire",
                TutorText(canvas, "Welcome", "Welcome to your new agency, director. Before anything else you need agents."),
                TutorAct(agents, canvas, "AgentsTip", "Tap AGENTS to see your team."),
                TutorAct(recruit, canvas, "RecruitTip", "Tap RECRUIT to see who wants to join."),
                TutorAct(details.ButtonHire, canvas, "HireTip", "Tap HIRE to take this applicant on. Every agent is paid a salary each week.")),
            TutorLesson(tutorial, 1, "Missions",
                TutorText(canvas, "MissionsIntro", "Your agents earn money and fame on missions."),
                TutorAct(missions, canvas, "MissionsTip", "Tap MISSIONS to open the mission board."),
                TutorAct(menu.MissionMenu.Grid.Items[0], canvas, "MissionTip", "Tap a mission to read its details."),
                TutorSend(mission.AgentSlots[0].transform.parent, canvas, "SlotTip", "Tap a slot to pick an agent for the mission.")),
            TutorLesson(tutorial, 2, "Details",
                TutorText(canvas, "DetailsIntro", "Each mission tests one skill. The more of it your team has, the better its odds."),
                TutorPop(mission.SurvivalChance, canvas, "ChanceTip", "This is the chance that your agents come back alive. Send more agents to raise it."),
                TutorPop(start, canvas, "StartTip", "Tap START MISSION when the team is ready.")),
            TutorLesson(tutorial, 3, "Vacation",
                TutorText(canvas, "HeatIntro", "Every mission raises the heat. When it is full the police strike back."),
                TutorAct(vacation, canvas, "VacationTip", "Tap VACATION to lie low for a while."),
                TutorAct(menu.VacationMenu.ButtonTakeVacation, canvas, "TakeTip", "Pick a vacation and take it. The heat drops while the agency is away.")),
            TutorLesson(tutorial, 4, "LevelUp",
                TutorText(canvas, "LevelUpIntro", "This agent has gained enough experience for a promotion."),
                TutorAct(promote, canvas, "PromoteTip", "Tap PROMOTE to raise the agent's level and skills. It costs money.")),
            TutorLesson(tutorial, 5, "Funders",
                TutorText(canvas, "FundersIntro", "A funder now backs your agency. Funders pay you every week while they like you."),
                TutorAct(funds, canvas, "FundsTip", "Tap FUNDERS to see who backs you."),
                TutorFund(menu.FunderMenu.MenuList.ItemParent, canvas, "FunderTip", "Tap a funder to see what they offer. Win their missions or send them money to please them.")),
        };
        Hide(canvas, tutorial.CanvasOverBlocker, tutorial.DimImage, tutorial.Warning);
    }

    private static TutorialList TutorLesson(TutorialManager tutorial, int id, string name, params TutorialItem[] steps)
    {
        TutorialList lesson = Add<TutorialList>(name, tutorial);
        lesson.Data.ID = id;
        lesson.Items = new List<TutorialItem>(steps);
        return lesson;
    }

    /// <summary>A text bubble (the step's first child) on the tutorial canvas.</summary>
    private static TextItemTutorial TutorText(Transform canvas, string name, string text)
    {
        TextItemTutorial step = Add<TextItemTutorial>(name, canvas);
        Hide(Label(step, text));
        return step;
    }

    /// <summary>A hint on the tutorial canvas, shown while its step waits.</summary>
    private static Transform TutorTip(Transform canvas, string name, string text)
    {
        Transform tip = Node(name, canvas);
        Label(tip, text);
        Hide(tip);
        return tip;
    }

    private static ActItemTutorial TutorAct(Component element, Transform canvas, string name, string text)
    {
        ActItemTutorial step = element.gameObject.AddComponent<ActItemTutorial>();
        step.Dialog = TutorTip(canvas, name, text);
        return step;
    }

    private static PopItemTutorial TutorPop(Component element, Transform canvas, string name, string text)
    {
        PopItemTutorial step = element.gameObject.AddComponent<PopItemTutorial>();
        step.Dialog = TutorTip(canvas, name, text);
        return step;
    }

    private static FundItemTutorial TutorFund(Component rows, Transform canvas, string name, string text)
    {
        FundItemTutorial step = rows.gameObject.AddComponent<FundItemTutorial>();
        step.Dialog = TutorTip(canvas, name, text);
        return step;
    }

    private static SendItemTutorial TutorSend(Component slots, Transform canvas, string name, string text)
    {
        SendItemTutorial step = slots.gameObject.AddComponent<SendItemTutorial>();
        step.Dialog = TutorTip(canvas, name, text);
        return step;
    }
}
