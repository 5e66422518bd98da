// The UI tree: money HUD, menu, upgrade and feature panels, popups and the tutorial overlay. Panels that
// register their listeners and then hide themselves start active, as in the game.
using System;
using System.Linq;
using UnityEngine;

namespace Start
{
    static partial class Scenes
    {
        /// <summary>
        /// Sets up the HUD: the UI camera, the money panel, the tap and auto gold readouts, the
        /// menu and upgrade buttons, the timed notices and the buff bars. Add takes a component
        /// type and then its field names alternating with values. Values include components
        /// returned by Btn, Lbl or Spr, path strings such as "UI/HUD/Money/CashButton", numbers,
        /// flags and arrays of paths.
        /// </summary>
        static void Hud()
        {
            // The UI sits apart from the street's world space, so its panels' triggers never meet the walkers.
            Go("UI").transform.localPosition = new Vector3(0, 0, 5000);
            // The UI camera is a child of the UI root, so it moves with the root's offset of 5000
            // on z.
            Go("UI/Camera", typeof(Camera), typeof(UICamera));
            string m = "UI/HUD/Money";
            // The cash button is handed on by path: to UIMoneyPanel as upgradeSpriteObject, to
            // both UIMenuPanel and UIUpgradePanel as addCashCollider, and to the tutorial as
            // cash_Sprite.
            Btn(m + "/CashButton", "cash_icon", "+");
            Cast(m + "/CashButton", "ShowAddCash");
            Go(m, typeof(UIPanel));
            // UIMoneyPanel gets one label each for gold, cash, gold per second and hotness, plus
            // the exp bar sprite. All are built inline, so each field receives the component Lbl
            // or Spr returns.
            Add<UIMoneyPanel>(m, "gold", Lbl(m + "/Gold"), "cash", Lbl(m + "/Cash"), "goldPreSecond", Lbl(m + "/PerSecond"),
                "hotnessLabel", Lbl(m + "/Hotness"), "expBar", Spr(m + "/ExpBar", "exp"), "upgradeSpriteObject", m + "/CashButton");
            // The ClickGold label is passed to the component on its own object as thisGameObject.
            Add<ShowClickGold>("UI/HUD/ClickGold", "thisGameObject", Lbl("UI/HUD/ClickGold"));
            Lbl("UI/HUD/Level"); Add<ShowLevel>("UI/HUD/Level");
            Lbl("UI/HUD/AutoGold");
            Add<showAutoGold>("UI/HUD/AutoGold", "Gold", Spr("UI/HUD/AutoGold/Gold", "gold"), "gold_originalx", 60f, "gold_xfactor", 18.5f);
            Btn("UI/HUD/MenuButton", "menu", "Menu");
            Cast("UI/HUD/MenuButton", "ShowMenu");
            Add<menuButtonTimeControl>("UI/HUD/MenuButton");
            // The menu button's "New" badge and its count label are built and then hidden, so the
            // badge starts off.
            Spr("UI/HUD/MenuButton/New", "new");
            Lbl("UI/HUD/MenuButton/New/Count");
            Hide("UI/HUD/MenuButton/New");
            Btn("UI/HUD/UpgradeButton", "upgrade", "Upgrade");
            // The HUD upgrade button casts "ShowUpGradePanelDirect", while the menu's Upgrade
            // entry casts "ShowUpGrade". The tutorial holds this button as
            // UpGradePanelDirectButton.
            Cast("UI/HUD/UpgradeButton", "ShowUpGradePanelDirect");

            // Timed notifications in a table; ActivityManager tweens them to the spots.
            Go("UI/Notices", typeof(UITable), typeof(UIPanel));
            // All five notices get the same parts: an icon sprite named after the lowercased
            // notice name (Business gives "business") with an alpha tween, plus a box collider and
            // a transform tween on the notice itself. Only the behaviours added after the loop
            // differ.
            foreach (string n in new[] { "Business", "Lottery", "Invitation", "Achievement", "OfflineBonus" })
            {
                Spr("UI/Notices/" + n + "/Icon", n.ToLower());
                Tw<TweenAlpha>("UI/Notices/" + n + "/Icon");
                Go("UI/Notices/" + n, typeof(BoxCollider));
                Tw<TweenTransform>("UI/Notices/" + n);
            }
            // The business notice is the only notice whose tap is also cast
            // ("ShowBusinessAgenda"). The notice table is passed both as its table and as its
            // activityPanel.
            Add<BusinessAgendaNotification>("UI/Notices/Business", "table", "UI/Notices", "activityPanel", "UI/Notices");
            Cast("UI/Notices/Business", "ShowBusinessAgenda");
            Add<LotteryNotification>("UI/Notices/Lottery", "table", "UI/Notices");
            Add<InvitationNotification>("UI/Notices/Invitation", "table", "UI/Notices");
            Add<AchievementNotification>("UI/Notices/Achievement", "table", "UI/Notices");
            // The offline bonus notice gets "UI/Buffs" as its ActivityPanel instead of the notice
            // table. It also gets the coin prefab for its animation and "GamePlayManager" as its
            // game manager object.
            Add<onlineBouns>("UI/Notices/OfflineBonus", "GameManagerGameObject", "GamePlayManager", "Popup_PanelObject", "UI/Notices/OfflineBonus",
                "CoinAnimation", "Prefabs/Coin", "table", "UI/Notices", "ActivityPanel", "UI/Buffs");

            // Buff bars (activityUI: child 0 holds the table).
            Go("UI/Buffs/Table", typeof(UITable));
            // Activity_Effect gets the buff table built just above and one prefab path per buff
            // kind, six in all.
            Add<Activity_Effect>("UI/Buffs", "table", "UI/Buffs/Table", "ClickGoldEffect", "Prefabs/ClickGoldBuff", "AutoGoldEffect", "Prefabs/AutoGoldBuff",
                "autoClickEffect", "Prefabs/AutoClickBuff", "autoClickAndSpeedEffect", "Prefabs/AutoClickSpeedBuff",
                "preventThiefEffect", "Prefabs/PreventThiefBuff", "SellSpeedEffect", "Prefabs/SellSpeedBuff");
        }

        /// <summary>
        /// The menu entries, in build order. Each name gives the button path
        /// UI/Menu/Content/&lt;name&gt;, its sprite (the lowercased name) and its caption. The Cast
        /// lines below and the tutorial's button table use these paths, so renaming an entry means
        /// changing those places too.
        /// </summary>
        static readonly string[] menuItems = { "Upgrade", "Garden", "Style", "Equip", "Scene", "Achievement", "Shop", "Social", "Setting", "Tree", "Bag" };

        /// <summary>
        /// Builds the menu panel with its grid of entry buttons and its close button, then the two
        /// grey backdrop objects, each given its backdrop prefab.
        /// </summary>
        static void Menu()
        {
            string m = "UI/Menu";
            Go(m, typeof(UIPanel));
            Tag("FindMenuPanel", m);
            // The menu's scale tween starts from 0.2 of full size. The upgrade and details panels
            // use the same starting scale.
            Tw<TweenScale>(m).from = new Vector3(0.2f, 0.2f, 0.2f);
            Add<MenuContent>(m + "/Content", "closebutton", m + "/Close");
            Tw<TweenPosition>(m + "/Content");
            // Each entry gets its button and a "New" badge sprite under it; the badge is hidden at
            // start.
            foreach (string b in menuItems) { Btn(m + "/Content/" + b, b.ToLower(), b); Spr(m + "/Content/" + b + "/New", "new"); Hide(m + "/Content/" + b + "/New"); }
            Cast(m + "/Content/Upgrade", "ShowUpGrade");
            // Garden, Achievement and Social each cast two messages: the panel's show message,
            // then a list update ("UpdateNewGardenList", "UpdateAchievementList" or
            // "RefreshList").
            Cast(m + "/Content/Garden", "ShowGarden", "UpdateNewGardenList");
            Cast(m + "/Content/Style", "ShowStyling");
            Cast(m + "/Content/Equip", "ShowEquipItem");
            Cast(m + "/Content/Scene", "ShowPlayerShopPanel");
            Cast(m + "/Content/Achievement", "ShowAchievement", "UpdateAchievementList");
            Cast(m + "/Content/Shop", "ShowAddCash");
            Cast(m + "/Content/Social", "ShowSocial", "RefreshList");
            Cast(m + "/Content/Setting", "ShowConfig");
            // Setting casts "ShowConfig" and also switches on UI/Popup/Config. Settings adds a
            // third click handler to this button that loads the saved values into the controls.
            Add<OnClickSwitcher>(m + "/Content/Setting", "enableObject", new[] { "UI/Popup/Config" });
            Cast(m + "/Content/Tree", "ShowTree");
            // Bag has no Cast; its only handler switches on UI/Popup/Bag.
            Add<OnClickSwitcher>(m + "/Content/Bag", "enableObject", new[] { "UI/Popup/Bag" });
            Btn(m + "/Close", "close");
            // UIMenuPanel gets the same HUD cash and upgrade buttons as UIUpgradePanel, its own
            // close button and content, the Upgrade entry, and the lottery panel as
            // TreeAnimationPanel.
            Add<UIMenuPanel>(m, "addCashCollider", "UI/HUD/Money/CashButton", "upgradeItemCollider", "UI/HUD/UpgradeButton", "closeButton", m + "/Close",
                "Menu_Content", m + "/Content", "upgradeBtn", m + "/Content/Upgrade", "TreeAnimationPanel", "UI/Lottery");
            Add<GreyBackground>("UI/Grey", "background", "Prefabs/GreyBG");
            Add<UnlockGreyBackground>("UI/UnlockGrey", "background", "Prefabs/UnlockGreyBG");
        }

        /// <summary>
        /// Builds the upgrade list panel and the item details panel it opens. Each panel slides a
        /// Move child with a position tween. That tween's finish event calls the panel's
        /// FinishFade, and it is hooked up only after the panel component exists.
        /// </summary>
        static void UpgradePanels()
        {
            string u = "UI/Up_Upgrade_Panel", v = u + "/Move";
            Go(u, typeof(UIPanel));
            Tw<TweenScale>(u).from = new Vector3(0.2f, 0.2f, 0.2f);
            Spr(u + "/Background", "bg_grey");
            Btn(u + "/Close", "close");
            // The tap level button starts with the caption "0". The tutorial holds it as tapBtn.
            Btn(v + "/TapLevel", "anniu (1)", "0");
            Add<UIUpgradeItemList>(v + "/List", "itemList", v + "/List/Rows", "gridObject", "Prefabs/UpgradeRow");
            Go(v + "/List/Rows", typeof(UITable));
            Btn(v + "/MaintainAll", "anniu", "Maintain all");
            // maintainAll gets the upgrade panel by path. The tutorial holds this button as
            // upgradeItemMaintainButton.
            Add<maintainAll>(v + "/MaintainAll", "upgradePanel", u);
            // UIUpgradePanel also gets the menu panel, its own background and Move child, and the
            // details panel under the field UIUpgragePanel. Its three labels show the level, gold
            // per tap and the next level's value per tap.
            UIUpgradePanel up = Add<UIUpgradePanel>(u, "addCashCollider", "UI/HUD/Money/CashButton", "upgradeItemCollider", "UI/HUD/UpgradeButton",
                "closeButton", u + "/Close", "upgradeTapLevel", v + "/TapLevel", "MenuPanel", "UI/Menu", "background", u + "/Background",
                "movePanel", v, "UIUpgragePanel", "UI/Details", "levelLabel", Lbl(v + "/Level"), "TapsPreClick", Lbl(v + "/PerTap"),
                "NextLevelValues", Lbl(v + "/NextPerTap"));
            // The method group up.FinishFade binds to the instance right here, so up must already
            // be set. Binding a method group to a null reference would throw.
            EventDelegate.Add(Tw<TweenPosition>(v).onFinished, up.FinishFade);

            string d = "UI/Details", w = d + "/Move";
            Go(d, typeof(UIPanel));
            Tw<TweenScale>(d).from = new Vector3(0.2f, 0.2f, 0.2f);
            // Every details widget is built inline as a field value. The close button sits on d,
            // outside the sliding Move child w, so it does not slide with the content.
            UIDetailsPanel dp = Add<UIDetailsPanel>(d, "icon", Spr(w + "/Icon"), "curItemAutoGold", Lbl(w + "/AutoGold"), "capacity", Lbl(w + "/Capacity"),
                "timeLeft", Lbl(w + "/TimeLeft"), "maintainButton", Btn(w + "/Maintain", "anniu", "Maintain"), "itemName", Lbl(w + "/Name"),
                "itemDesc", Lbl(w + "/Desc"), "itemLevel", Lbl(w + "/Level"), "itemUpgradeCost", Lbl(w + "/UpgradeCost"),
                "nextLevelAutoGold", Lbl(w + "/NextAutoGold"), "capacityLevel", Lbl(w + "/CapacityLevel"), "capacityLevelCost", Lbl(w + "/CapacityCost"),
                "nextLevelCapacity", Lbl(w + "/NextCapacity"), "upgradeItembutton", Btn(w + "/Upgrade", "anniu (1)", "Upgrade"),
                "upgradeCapacityButton", Btn(w + "/UpgradeCapacity", "anniu (1)", "Capacity"), "closeButton", Btn(d + "/Close", "close"),
                "upgradeIcon", Spr(w + "/UpgradeIcon"), "upgradePanel", u, "movePanel", w);
            EventDelegate.Add(Tw<TweenPosition>(w).onFinished, dp.FinishFade);
        }

        /// <summary>
        /// Builds the feature panels: achievements, equipment, styles, the player shop, the garden
        /// and its draw, the lottery tree, the agenda egg, social, and the bag and handbook popups.
        /// The achievement, equipment, style and garden panels share one layout: SlidePanel with a
        /// FinishFade callback, scroll lists with Rows children, then the panel component with its
        /// enter, exit and stay objects, the menu panel and its Move child.
        /// </summary>
        static void FeaturePanels()
        {
            // Achievements.
            string a = "UI/Achievement";
            // ap starts as null so the lambda can name it. The lambda captures the variable, not
            // its current value, so it calls FinishFade on the panel assigned further down.
            // Writing ap.FinishFade as a method group here would bind to null instead.
            UIAchievementPanel ap = null;
            SlidePanel(a, () => ap.FinishFade());
            ScrollList(a + "/Move/List");
            Go(a + "/Move/List/Rows").GetComponent<UITable>().sorted = true;   // rows named by status digit: claimable ones first
            UIAchievementList al = Add<UIAchievementList>(a + "/Move/List", "itemList", a + "/Move/List/Rows", "gridObject", "Prefabs/AchievementRow");
            Btn(a + "/Move/Reward", "anniu", "Reward");
            // The three state labels start with the captions "Locked", "Rewarded" and "Claim". The
            // list component built just above is passed in as uiAchievementList.
            ap = Add<UIAchievementPanel>(a, "closeButton", a + "/Close", "enterGameObject", a + "/Move/Enter", "exitGameObject", a + "/Move/Exit",
                "stayingObject", a + "/Move/Stay", "tableList", a + "/Move/List", "uiAchievementList", al, "rewardButton", a + "/Move/Reward",
                "lockLabel", Lbl(a + "/Move/Locked", "Locked"), "rewardedLabel", Lbl(a + "/Move/Rewarded", "Rewarded"), "getRewardLabel", Lbl(a + "/Move/GetReward", "Claim"),
                "rewardText", Lbl(a + "/Move/RewardText"), "MenuPanel", "UI/Menu", "movePanel", a + "/Move");

            // Equipment: one scroll list per item type, child 0 of each holds the rows.
            string e = "UI/Equip";
            UINewEquipPanel ep = null;
            SlidePanel(e, () => ep.FinishFade());
            // There is one scroll list per name in BaseItem.ItemType. With n names this gives
            // List0 to List(n-1), each with a Rows child. The tab loop below indexes lists 1 to 3,
            // so the enum needs at least four names.
            int types = Enum.GetNames(typeof(BaseItem.ItemType)).Length;
            string[] lists = new string[types], rows = new string[types];
            for (int i = 0; i < types; i++) { lists[i] = e + "/Move/List" + i; rows[i] = lists[i] + "/Rows"; ScrollList(lists[i]); }
            // UINewEquipList gets the Rows paths of all the lists, in enum order.
            Add<UINewEquipList>(e + "/Move/ListGroup", "gridObject", "Prefabs/EquipRow", "itemList", rows);
            Btn(e + "/Move/Buy", "anniu (4)", "Equip");
            // Tabs: each shows its list and tells the panel (sendEquipList) which one is in use.
            for (int i = 1; i <= 3; i++)
            {
                // k is a fresh copy of i for the closures. A for loop shares one variable across
                // iterations, so without k every tab's broadcast lambda would read i after the
                // loop has ended. That value is 4, so every tab would send 4 instead of 1, 2 or 3.
                int k = i;
                // The caption is the enum name of type i. A value with no name prints as its
                // number.
                Btn(e + "/Move/Tab" + i, "tab", ((BaseItem.ItemType)i).ToString());
                // Each tab enables its own list and disables every other one, list 0 included. For
                // tab 2, lists[2] is switched on and lists 0, 1 and 3 onward are switched off.
                Add<OnClickSwitcher>(e + "/Move/Tab" + i, "enableObject", new[] { lists[i] }, "disableObject", lists.Where((x, j) => j != k).ToArray());
                // "sendEquipList" carries the tab's type index to the equipment panel.
                OnClick(e + "/Move/Tab" + i, () => Messenger.Broadcast<int>("sendEquipList", k));
            }
            // Only list 1 starts visible, matching tableList at the next line. List 0 has no tab,
            // so no tab ever switches it on.
            foreach (string x in lists) if (x != lists[1]) Hide(x);
            // equipList gets every list so the panel can reach each one. The labels carry their
            // starting captions.
            ep = Add<UINewEquipPanel>(e, "closeButton", e + "/Close", "equipList", lists, "tableList", lists[1], "ListGroup", e + "/Move/ListGroup",
                "enterGameObject", e + "/Move/Enter", "exitGameObject", e + "/Move/Exit", "stayingObject", e + "/Move/Stay", "buyButton", e + "/Move/Buy",
                "usingLabel", Lbl(e + "/Move/Using", "In use"), "confirmLabel", Lbl(e + "/Move/Confirm", "Equip"), "lockedLabel", Lbl(e + "/Move/Locked", "Locked Lv"),
                "lockedLvLabel", Lbl(e + "/Move/LockedLv"), "MenuPanel", "UI/Menu", "movePanel", e + "/Move");

            // Styles and backgrounds.
            string s = "UI/Style";
            UIStylePanel sp = null;
            SlidePanel(s, () => sp.FinishFade());
            ScrollList(s + "/Move/StyleList");
            ScrollList(s + "/Move/BackgroundList");
            // Style rows use StyleRow and background rows use BackgroundRow, the same prefab the
            // player shop list uses.
            Add<NewStyleList>(s + "/Move/ListGroup", "styleTable", s + "/Move/StyleList/Rows", "styleGridObject", "Prefabs/StyleRow",
                "backgroundTable", s + "/Move/BackgroundList/Rows", "backgroundGridObject", "Prefabs/BackgroundRow");
            // The buy group (button and price) is apart from the use / in use / locked states.
            Btn(s + "/Move/BuyGroup/Buy", "anniu", "Buy");
            // The use, in-use and locked states share the Buttons group. The panel receives them
            // as confirmObject, usingObject and lockedObject.
            Btn(s + "/Move/Buttons/Confirm", "anniu", "Use");
            Lbl(s + "/Move/Buttons/Using", "In use");
            Lbl(s + "/Move/Buttons/Locked", "Locked Lv");
            Btn(s + "/Move/StyleTab", "tab", "Styles");
            Add<OnClickSwitcher>(s + "/Move/StyleTab", "enableObject", new[] { s + "/Move/StyleList" }, "disableObject", new[] { s + "/Move/BackgroundList" });
            // "sendStyleList" carries 0 for the style tab and 1 for the background tab.
            OnClick(s + "/Move/StyleTab", () => Messenger.Broadcast<int>("sendStyleList", 0));
            Btn(s + "/Move/BackgroundTab", "tab", "Backgrounds");
            Add<OnClickSwitcher>(s + "/Move/BackgroundTab", "enableObject", new[] { s + "/Move/BackgroundList" }, "disableObject", new[] { s + "/Move/StyleList" });
            OnClick(s + "/Move/BackgroundTab", () => Messenger.Broadcast<int>("sendStyleList", 1));
            // Only the style list starts visible, matching tableList, which, like styleList, names
            // the style list.
            Hide(s + "/Move/BackgroundList");
            sp = Add<UIStylePanel>(s, "closeButton", s + "/Close", "MenuPanel", "UI/Menu", "movePanel", s + "/Move", "enterGameObject", s + "/Move/Enter",
                "exitGameObject", s + "/Move/Exit", "stayingObject", s + "/Move/Stay", "tableList", s + "/Move/StyleList", "styleList", s + "/Move/StyleList",
                "backgroundList", s + "/Move/BackgroundList", "ListGroup", s + "/Move/ListGroup", "buyButton", s + "/Move/BuyGroup/Buy",
                "buttonObject", s + "/Move/BuyGroup", "usingObject", s + "/Move/Buttons/Using", "confirmObject", s + "/Move/Buttons/Confirm",
                "lockedObject", s + "/Move/Buttons/Locked", "buttonLabel", Lbl(s + "/Move/BuyGroup/Price"), "lockedLvLabel", Lbl(s + "/Move/Buttons/Locked/Level"));

            // Player shop (backgrounds for gold).
            string p = "UI/Shop";
            // The shop has no Move child. Its enter and exit objects and its buttons sit directly
            // under UI/Shop.
            Go(p, typeof(UIPanel));
            Tw<TweenScale>(p);
            // The shop root gets a trigger box the same size as the garden's Enter object.
            Set(Add<BoxCollider>(p), "isTrigger", true, "size", new Vector3(2, 2000, 100));
            ScrollList(p + "/List");
            Add<UIPlayerShopList>(p + "/List", "itemList", p + "/List/Rows", "gridObject", "Prefabs/BackgroundRow");
            Btn(p + "/Close", "close");
            Btn(p + "/Confirm", "anniu", "Buy");
            // goldText is the Confirm button's own label, and the gold sprite is built inline
            // beside it.
            Add<UIPlayerShopPanel>(p, "closeButton", p + "/Close", "enterGameObject", p + "/Enter", "exitGameObject", p + "/Exit",
                "goldText", p + "/Confirm/Label", "GoldSprite", Spr(p + "/Confirm/Gold", "gold"), "tableList", p + "/List", "confirmButton", p + "/Confirm");

            // Garden collection, with the handbook side list.
            string g = "UI/Garden";
            UINewGardenPanel gp = null;
            SlidePanel(g, () => gp.FinishFade());
            ScrollList(g + "/Move/List");
            Add<UINewGardenList>(g + "/Move/List", "itemList", g + "/Move/List/Rows", "gridObject", "Prefabs/GardenRow");
            ScrollList(g + "/Move/Book");
            Tag("NewGardenHandbookList", g + "/Move/Book/Rows");
            // The handbook list gets the garden list by path as NewGardenList.
            Add<UINewGardenHandbookList>(g + "/Move/Book", "NewGardenList", g + "/Move/List", "itemList", g + "/Move/Book/Rows", "gridObject", "Prefabs/GardenBookRow");
            Btn(g + "/Move/ListButton", "anniu", "Handbook"); Cast(g + "/Move/ListButton", "GardenHandbook");
            Btn(g + "/Move/BookButton", "anniu", "List"); Cast(g + "/Move/BookButton", "GardenList");
            // The garden list shows first. The handbook list starts hidden, and so does BookButton
            // (captioned "List", casting "GardenList"), the button that leads back to the list.
            // ListButton (captioned "Handbook") casts "GardenHandbook".
            Hide(g + "/Move/Book", g + "/Move/BookButton");
            Set(Add<BoxCollider>(g + "/Move/Enter"), "isTrigger", true, "size", new Vector3(2, 2000, 100));
            Tag("enterCollider", g + "/Move/Enter");
            // Five star sprites, 0 to 4. The same paths are passed in the same order as stars
            // below.
            for (int i = 0; i < 5; i++) Spr(g + "/Move/Stars/" + i, "star");
            // Quantity is passed as the label's game object, and background as the sprite
            // component built inline.
            gp = Add<UINewGardenPanel>(g, "closeButton", g + "/Close", "MenuPanel", "UI/Menu", "stars", new[] { g + "/Move/Stars/0", g + "/Move/Stars/1",
                g + "/Move/Stars/2", g + "/Move/Stars/3", g + "/Move/Stars/4" }, "Quantity", Lbl(g + "/Move/Quantity").gameObject,
                "frame", g + "/Move/Frame", "background", Spr(g + "/Background"), "enterGameObject", g + "/Move/Enter", "exitGameObject", g + "/Move/Exit",
                "stayingObject", g + "/Move/Stay", "tableList", g + "/Move/List", "handbookList", g + "/Move/Book", "itemList", g + "/Move/List/Rows",
                "listbutton", g + "/Move/ListButton", "handbooklistbutton", g + "/Move/BookButton", "movePanel", g + "/Move");
            // The two draw buttons differ only in isGold: true for the gold draw, false for the
            // cash draw.
            Btn(g + "/Move/GoldDraw", "anniu", "Gold draw"); Add<UIGardenLotteryButton>(g + "/Move/GoldDraw", "isGold", true);
            Btn(g + "/Move/CashDraw", "anniu", "Cash draw"); Add<UIGardenLotteryButton>(g + "/Move/CashDraw", "isGold", false);

            // The garden draw: confirm box, the draw screen with its seed animation and the result.
            string c = "UI/GardenConfirm";
            Tw<TweenScale>(c);
            Btn(c + "/Close", "close"); Btn(c + "/Confirm", "anniu", "Confirm");
            string dr = "UI/GardenDraw";
            // The draw screen and the confirm box refer to each other. UIGardenPanel gets the
            // confirm box and its two buttons, and UIGardenConfirmPanel gets the draw screen as
            // GardenPanel.
            Add<UIGardenPanel>(dr, "animations", new[] { dr + "/Gold", dr + "/Cash" }, "close_UIGardenConfirm", c + "/Close",
                "true_UIGardenConfirm", c + "/Confirm", "UIGardenConfirm", c);
            Add<UIGardenConfirmPanel>(c, "close", c + "/Close", "confirmButton", c + "/Confirm", "GardenPanel", dr);
            Lbl(dr + "/Result", "Result");
            // GardenManager's settings go in as plain values: 5 seeds, interval 0.2, percentage 1,
            // dice 5 to 8, and a 200 by 50 border. The result's OK handler below also reads
            // totalSeed.
            Add<GardenManager>(dr + "/Field/Manager", "resultUI", dr + "/Result", "seed", "Prefabs/Seed", "totalSeed", 5, "generateInterval", 0.2f,
                "generatePercentage", 1f, "minDice", 5, "maxDice", 8, "goldButton", Btn(dr + "/GoldButton", "anniu", "Gold"),
                "cashButton", Btn(dr + "/CashButton", "anniu", "Cash"), "leafColli", Go(dr + "/Leaf", typeof(BoxCollider)),
                "trunkColli", Go(dr + "/Trunk", typeof(BoxCollider)), "borderSize", new Vector2(200, 50));
            // The draw buttons start the draw animation; tapping the tree shakes seeds down; the result's OK ends it.
            GardenManager gm = Go(dr + "/Field/Manager").GetComponent<GardenManager>();
            UIGardenPanel gdp = Go(dr).GetComponent<UIGardenPanel>();
            // The gold button passes 1 and the cash button passes 2 to PlayAnimation. Each then
            // starts the matching draw on the manager.
            OnClick(dr + "/GoldButton", () => { gdp.PlayAnimation(1); gm.StartGoldDraw(); });
            OnClick(dr + "/CashButton", () => { gdp.PlayAnimation(2); gm.StartCashDraw(); });
            Add<TreeAnimation>(dr + "/Leaf"); Add<TrunkAnimation>(dr + "/Trunk", "treeGroup", dr + "/Leaf");
            Spr(dr + "/Leaf", "tree_leaf"); Spr(dr + "/Trunk", "tree_trunk");
            // Both tree colliders start disabled, so taps on the leaf and trunk do not reach the
            // GenerateSeed handlers wired next until the colliders are enabled again.
            Go(dr + "/Leaf").GetComponent<BoxCollider>().enabled = false; Go(dr + "/Trunk").GetComponent<BoxCollider>().enabled = false;
            OnClick(dr + "/Leaf", gm.GenerateSeed); OnClick(dr + "/Trunk", gm.GenerateSeed);
            Btn(dr + "/Result/OK", "anniu", "OK");
            // The result object is captured by the OK closure on the next line, which hides it.
            GameObject result = Go(dr + "/Result");
            // OK first ends the draw. It then calls DestroySeed totalSeed times (5 with the value
            // above), reading totalSeed at click time. Next it sends "OnAnimationFinish" to the
            // draw panel, and last it hides the result.
            OnClick(dr + "/Result/OK", () => { gm.EndDraw(); for (int i = 0; i < gm.totalSeed; i++) gm.DestroySeed(); gdp.SendMessage("OnAnimationFinish"); result.SetActive(false); });
            Go(dr + "/Gold", typeof(Animator)); Go(dr + "/Cash", typeof(Animator));
            // The result, both draw animations and the confirm box start hidden.
            Hide(dr + "/Result", dr + "/Gold", dr + "/Cash", c);

            // The lottery tree panel and the lottery itself.
            string t = "UI/Tree";
            UITreePanel tp = null;
            SlidePanel(t, () => tp.FinishFade());
            // The buy and video buttons are built inline, and the price label starts at "3".
            // lotterylabel names the Info object, which is captioned on the next line.
            tp = Add<UITreePanel>(t, "close", t + "/Close", "buyButton", Btn(t + "/Move/Buy", "anniu (1)", "Buy"), "videoButton", Btn(t + "/Move/Video", "anniu (3)", "Watch"),
                "lotterylabel", t + "/Move/Info", "diamondLabel", Lbl(t + "/Move/Price", "3"), "timeLabel", Lbl(t + "/Move/Time"),
                "videoSprite", Spr(t + "/Move/VideoIcon", "video"), "MenuPanel", "UI/Menu", "movePanel", t + "/Move");
            Lbl(t + "/Move/Info", "Lottery");
            string l = "UI/Lottery";
            // Five ball buttons, passed as one array to Lottery's button field.
            string[] balls = { l + "/Ball0", l + "/Ball1", l + "/Ball2", l + "/Ball3", l + "/Ball4" };
            foreach (string b in balls) Btn(b, "ball");
            Spr(l + "/Tree", "tree"); Spr(l + "/Tree2", "tree2");
            Go(l + "/Animation", typeof(Animator));
            Add<Lottery>(l, "button", balls, "animation", l + "/Animation", "background", Spr(l + "/Background", "bg"), "tree", l + "/Tree",
                "tree2", l + "/Tree2", "MenuPanel", "UI/Menu");
            // The ball animation's last keys set the Finish flags of its BroadcastMessage components.
            BroadcastMessage treeEnd = Add<BroadcastMessage>(l + "/Animation", "broadcastmessage", "TreeFinish");
            BroadcastMessage lotteryEnd = Go(l + "/Animation").AddComponent<BroadcastMessage>();
            lotteryEnd.broadcastmessage = "OnGardenAnimationFinish";
            // This Animator has a length of 3. When its state ends, it sets the Finish flag on
            // both BroadcastMessage components at once.
            Set(Go(l + "/Animation").GetComponent<Animator>(), "length", 3f).onStateEnd = st => { treeEnd.Finish = true; lotteryEnd.Finish = true; };
            Hide(l + "/Animation");

            // The business agenda egg: drag the egg to open it.
            string ba = "UI/Agenda";
            Btn(ba + "/Egg", "egg");
            // The egg's animator starts in the "Empty" state with a length of 4.5. Its object is
            // hidden at start.
            Set(Go(ba + "/Animation", typeof(Animator)).GetComponent<Animator>(), "defaultState", "Empty", "length", 4.5f);
            // button, EggStart and c001 all get the egg, and Animation gets the animator object.
            Add<BusinessAgenda>(ba, "button", ba + "/Egg", "Animation", ba + "/Animation", "EggStart", ba + "/Egg", "c001", ba + "/Egg");
            Hide(ba + "/Animation");

            // Social panel: random, search, request, response and friend lists.
            string so = "UI/Social";
            UISocialPanel socp = null;
            SlidePanel(so, () => socp.FinishFade());
            Spr(so + "/Loading", "loading");
            // All five social lists share the user row prefab and the one loading sprite.
            Add<UIRandomList>(so + "/Move/Random", "userGrid", "Prefabs/UserRow", "loading", so + "/Loading");
            // The search field is a UIInput with a collider and a label. UISearchUser reads it
            // through searchField.
            Add<UIInput>(so + "/Move/Search/Field");
            Go(so + "/Move/Search/Field", typeof(BoxCollider));
            Lbl(so + "/Move/Search/Field/Label");
            Add<UISearchUser>(so + "/Move/Search/Rows", "searchField", so + "/Move/Search/Field", "userGrid", "Prefabs/UserRow", "loading", so + "/Loading");
            Add<UIRequestList>(so + "/Move/Requests", "userGrid", "Prefabs/UserRow", "loading", so + "/Loading");
            Add<UIResponseList>(so + "/Move/Responses", "userGrid", "Prefabs/UserRow", "loading", so + "/Loading");
            Add<UIFriendList>(so + "/Move/Friends", "userGrid", "Prefabs/UserRow", "loading", so + "/Loading");
            // Each list object also gets a UIGrid. The search list's grid goes on its Rows child,
            // where UISearchUser sits.
            foreach (string n in new[] { "Random", "Search/Rows", "Requests", "Responses", "Friends" }) Go(so + "/Move/" + n, typeof(UIGrid));
            // The lists start (and listen for "RefreshList") before the panel's Start hides them, so the menu's
            // "RefreshList" on the first opening reaches them.
            socp = Add<UISocialPanel>(so, "close", so + "/Close", "MenuPanel", "UI/Menu", "movePanel", so + "/Move");
            // Refresh casts the same "RefreshList" as the menu's Social entry.
            Btn(so + "/Move/Refresh", "anniu", "Refresh"); Cast(so + "/Move/Refresh", "RefreshList");
            Btn(so + "/Move/Facebook", "fb", "Facebook");
            Btn(so + "/Move/Upload", "anniu", "Upload save");
            Btn(so + "/Move/Leaderboard", "rank", "Leaderboard"); Add<Leaderboard>(so + "/Move/Leaderboard");

            // The bag (inventory by item type) and the handbook.
            string bg = "UI/Popup/Bag";   // under the popup group: a raw pack closes it (CloseRawChestnutPanel)
            // rows is refilled with the bag's Type0 to Type(n-1) paths, one UITable each, in enum
            // order.
            for (int i = 0; i < types; i++) { rows[i] = bg + "/Type" + i; Go(rows[i], typeof(UITable)); }
            // Raw packs get their own row prefab, apart from the normal inventory rows.
            Add<UIInventoryList>(bg, "itemList", rows, "gridObject", "Prefabs/InventoryRow", "rawChestnutGridObject", "Prefabs/RawPackRow");
            Btn(bg + "/Close", "close");
            Add<OnClickSwitcher>(bg + "/Close", "disableObject", new[] { bg });
            Go("UI/Handbook/Rows", typeof(UITable));
            Add<UIHandbookList>("UI/Handbook", "itemList", "UI/Handbook/Rows", "gridObject", "Prefabs/HandbookRow");
            Btn("UI/Handbook/Close", "close");
            Add<OnClickSwitcher>("UI/Handbook/Close", "disableObject", new[] { "UI/Handbook" });
            // The handbook opens from the bag's HandbookButton and closes through its own Close
            // button, each by an OnClickSwitcher.
            Add<OnClickSwitcher>("UI/Popup/Bag/HandbookButton", "enableObject", new[] { "UI/Handbook" });
            Btn("UI/Popup/Bag/HandbookButton", "anniu", "Handbook");
            // The bag and the handbook both start hidden.
            Hide("UI/Popup/Bag", "UI/Handbook");
        }

        // Settings (a popup): music and sound volume typed as a number (the slider's value), and notifications (the
        // check mark shows the setting).
        static void Settings()
        {
            string c = "UI/Popup/Config";
            // cfg is looked up once here and captured by every handler below.
            ConfigManager cfg = Go("Managers/Config").GetComponent<ConfigManager>();
            foreach (string n in new[] { "Music", "Sound" })
            {
                // Music and Sound each get a UIInput showing its Value label, a collider and a
                // caption label named after the setting.
                UIInput input = Add<UIInput>(c + "/" + n, "label", Lbl(c + "/" + n + "/Value"));
                Go(c + "/" + n, typeof(BoxCollider));
                Lbl(c + "/" + n + "/Label", n);
                // Value reads UIInput.current, the input whose submit fired, and parses it with
                // the invariant culture. So "0.5" gives 0.5 whatever the device locale. Text that
                // is not a number makes float.Parse throw a FormatException.
                float Value() => float.Parse(UIInput.current.value, System.Globalization.CultureInfo.InvariantCulture);
                // Music's submit calls ChangeBGM and Sound's calls ChangeSE. The cast gives both
                // branches of the conditional the EventDelegate.Callback type.
                EventDelegate.Add(input.onSubmit, n == "Music" ? () => cfg.ChangeBGM(Value()) : (EventDelegate.Callback)(() => cfg.ChangeSE(Value())));
            }
            // The two inputs are fetched again for the opener closure below, which writes their
            // values.
            UIInput music = Go(c + "/Music").GetComponent<UIInput>(), sound = Go(c + "/Sound").GetComponent<UIInput>();
            Btn(c + "/Notification", "checkbox", "Notifications");
            GameObject check = Spr(c + "/Notification/Check", "check").gameObject;
            // ChangeNotification receives the check mark object itself.
            OnClick(c + "/Notification", () => cfg.ChangeNotification(check));
            Btn(c + "/Close", "close");
            Add<OnClickSwitcher>(c + "/Close", "disableObject", new[] { c });
            // The controls show the saved settings when the panel opens (the scene's value binding).
            OnClick("UI/Menu/Content/Setting", () =>
            {
                // Writing with the invariant culture keeps the text in the format Value parses.
                // For example, 0.5 shows as "0.5", never "0,5".
                music.value = cfg.getBGMValue().ToString(System.Globalization.CultureInfo.InvariantCulture);
                sound.value = cfg.getSEValue().ToString(System.Globalization.CultureInfo.InvariantCulture);
                // The check mark shows only when the saved notification setting is on.
                check.SetActive(cfg.getNotification());
            });
            Hide(c);
        }

        /// <summary>
        /// Builds the message boxes, the add-cash panel, the unlock announcement and the item
        /// popups. Most popups get a scale tween and their component, with buttons and labels built
        /// inline as field values.
        /// </summary>
        static void Popups()
        {
            string p = "UI/Popup";
            Go(p + "/MessageBox", typeof(UIPanel));
            Tw<TweenScale>(p + "/MessageBox");
            // The message box, quit and reset popups all get UI/Grey as greyObject.
            Add<UISimpleMessageBox>(p + "/MessageBox", "okButton", Btn(p + "/MessageBox/OK", "anniu", "OK"), "messageLabel", Lbl(p + "/MessageBox/Text"), "greyObject", "UI/Grey");
            foreach (string q in new[] { "Quit", "Reset", "AddCashConfirm" }) Tw<TweenScale>(p + "/" + q);
            Add<UIQuitMessage>(p + "/Quit", "yesButton", Btn(p + "/Quit/Yes", "anniu", "Yes"), "noButton", Btn(p + "/Quit/No", "anniu", "No"), "greyObject", "UI/Grey");
            Add<UIResetMessaage>(p + "/Reset", "continueButton", Btn(p + "/Reset/Continue", "anniu", "Continue"), "resetButton", Btn(p + "/Reset/Reset", "anniu", "Reset"),
                "greyObject", "UI/Grey");
            // The add-cash confirm box gets the add-cash panel by path. The tutorial holds its Yes
            // and No buttons.
            Add<AddCashConfirmMessageBox>(p + "/AddCashConfirm", "yesButton", Btn(p + "/AddCashConfirm/Yes", "anniu", "Yes"),
                "noButton", Btn(p + "/AddCashConfirm/No", "anniu", "No"), "UIAddCashPanel", "UI/AddCash");
            // The add-cash panel: cash packs and diamond events; rows show a name (child 0) and a price (child 1).
            string c = "UI/AddCash";
            // The cash row prefab gets its Name and Price labels and a collider. It is passed
            // below as rowPrefab.
            Lbl("Prefabs/CashRow/Name"); Lbl("Prefabs/CashRow/Price"); Go("Prefabs/CashRow", typeof(BoxCollider));
            Add<UIAddCashPanel>(c, "buyCash", Btn(c + "/CashTab", "anniu", "Cash"), "buyEvent", Btn(c + "/EventTab", "anniu", "Events"),
                "cashGrid", Go(c + "/CashRows", typeof(UIGrid)), "eventGrid", Go(c + "/EventRows", typeof(UIGrid)),
                "cashConfirmButton", Btn(c + "/CashBuy", "anniu", "Buy"), "eventConfirmButton", Btn(c + "/EventBuy", "anniu", "Buy"),
                "closeButton", Btn(c + "/Close", "close"), "restoreButton", Btn(c + "/Restore", "anniu", "Restore"), "rowPrefab", "Prefabs/CashRow");

            // The unlock announcement (level-up rewards) with its star row and animated title.
            string u = p + "/Unlock";
            // Five stars, each with scale, position and alpha tweens. The paths are collected in
            // stars and passed as Stars.
            string[] stars = new string[5];
            for (int i = 0; i < 5; i++)
            {
                stars[i] = u + "/Content/Stars/" + i;
                Spr(stars[i], "star"); Tw<TweenScale>(stars[i]); Tw<TweenPosition>(stars[i]); Tw<TweenAlpha>(stars[i]);
            }
            Tw<TweenAlpha>(u + "/Content/Buttons"); Tw<TweenScale>(u + "/Content/Ribbon"); Tw<TweenScale>(u + "/Content");
            Tw<TweenColor>(u + "/Content/Sprite");
            Lbl(u + "/Content/UnlockLabel");
            Add<UIButtonLabelChange>(u + "/Content/UnlockLabel", "gameObjectID", 23, "labelID", 38, "label", u + "/Content/UnlockLabel");
            Spr(u + "/Content/Item", ""); Tw<TweenPosition>(u + "/Content/Item"); Tw<TweenScale>(u + "/Content/Item");
            Spr(u + "/Content/Item2", ""); Tw<TweenScale>(u + "/Content/Item2"); Tw<TweenScale>(u + "/Content/Second");
            Go(u + "/Content/Title", typeof(Animator));
            // ChestnutLabel is given the Name label's game object, not the label component.
            Add<UIUnlockMessageBox>(u, "okButton", Btn(u + "/Content/Buttons/OK", "anniu", "OK"), "equipButton", Btn(u + "/Content/Buttons/Equip", "anniu", "Equip"),
                "sprite", Spr(u + "/Content/Sprite"), "Stars", stars, "ButtonGroup", u + "/Content/Buttons", "ribbon", u + "/Content/Ribbon",
                "UnlockLabel", u + "/Content/UnlockLabel", "Content", u + "/Content", "Title", u + "/Content/Title", "StarGroup", u + "/Content/Stars",
                "itemSprite", u + "/Content/Item", "itemsprite2", u + "/Content/Item2", "secondObject", u + "/Content/Second",
                "ChestnutLabel", Lbl(u + "/Content/Name").gameObject);

            // The activity offer (accept, pay cash, skip or watch an ad).
            string a = p + "/Activity";
            Tw<TweenScale>(a);
            Add<UIActivityMessage>(a, "confirm", Btn(a + "/Confirm", "anniu (1)", "Pay"), "AD", Btn(a + "/AD", "anniu", "Watch ad"),
                "acceptBtn", Btn(a + "/Accept", "anniu", "Accept"), "skipBtn", Btn(a + "/Skip", "anniu", "Skip"), "AdLabel", a + "/AD/Label",
                "confirmLabel", a + "/Confirm/Label", "numOfPayDiamond", Lbl(a + "/Price"), "skipLabel", a + "/Skip/Label",
                "Description", Lbl(a + "/Description"), "EffectName", Lbl(a + "/Name"), "icon", Spr(a + "/Icon"), "cross", Spr(a + "/Cross"),
                "diamondSprite", Spr(a + "/Diamond", "cash_icon").gameObject);
            Tag("adButton", a + "/AD");

            string n = p + "/NewNut";
            Tw<TweenScale>(n);
            Add<UINewNutPanel>(n, "closeButton", Btn(n + "/Close", "anniu", "OK"), "itemName", Lbl(n + "/Name"), "icon", Spr(n + "/Icon"),
                "getIcon", Spr(n + "/Get", "get"), "itemDesc", Lbl(n + "/Desc"), "gamePlayManager", "GamePlayManager");

            string us = p + "/Use";
            Tw<TweenScale>(us);
            // confirmLabelName holds three captions for the confirm label: "Use", "Equip" and "In
            // use". The button is first built reading "Use".
            Add<UIUsePanel>(us, "closeButton", Btn(us + "/Close", "close"), "itemName", Lbl(us + "/Name"), "ownAmount", Lbl(us + "/Amount"),
                "icon", Spr(us + "/Icon"), "itemDesc", Lbl(us + "/Desc"), "confirmButton", Btn(us + "/Confirm", "anniu", "Use"),
                "confirmLabel", us + "/Confirm/Label", "confirmLabelName", new[] { "Use", "Equip", "In use" });

            // There are two description popups: UIHandbookDescriptionPanel for handbook entries
            // and HandbookDescription under GardenBookDesc.
            string h = p + "/HandbookDesc";
            Tw<TweenScale>(h);
            Add<UIHandbookDescriptionPanel>(h, "close", Btn(h + "/Close", "close"), "chestnut", Spr(h + "/Icon"), "title", Lbl(h + "/Title"),
                "description", Lbl(h + "/Desc"), "value", Lbl(h + "/Value"));
            string gd = p + "/GardenBookDesc";
            Tw<TweenScale>(gd);
            Add<HandbookDescription>(gd, "icon", Spr(gd + "/Icon"), "name", Lbl(gd + "/Name"), "description", Lbl(gd + "/Desc"), "close", Btn(gd + "/Close", "close"));
        }

        /// <summary>
        /// Builds the tutorial overlay, hides it, and then adds the TutorialManager. The manager
        /// gets the overlay's parts and, by path, the buttons it points at across the HUD, menu,
        /// upgrade, details, garden, activity and add-cash panels, plus four atlases.
        /// </summary>
        static void Tutorial()
        {
            string t = "UI/Tutorial";
            Go(t, typeof(UIPanel));
            // The backdrop has a sprite, a collider and a button, so taps on it reach the click
            // handlers added at the end.
            Go(t + "/Background", typeof(UISprite), typeof(BoxCollider), typeof(UIButton));
            Spr(t + "/Character", "01");
            // The character bubble and the text box get the same parts: a bubble sprite, alpha and
            // scale tweens, and a label whose UIButtonLabelChange uses a custom font and its own
            // id.
            foreach (string k in new[] { "CharacterText", "TextBox" })
            {
                Spr(t + "/" + k, "bubble"); Tw<TweenAlpha>(t + "/" + k); Tw<TweenScale>(t + "/" + k);
                Lbl(t + "/" + k + "/Label");
                Add<UIButtonLabelChange>(t + "/" + k + "/Label", "gameObjectID", k == "TextBox" ? 22 : 21, "label", t + "/" + k + "/Label", "customizedfont", true);
            }
            // The hand gets a UIFollowTarget that starts disabled.
            Spr(t + "/HandGroup/Hand", "hand"); Tw<TweenPosition>(t + "/HandGroup/Hand"); Add<UIFollowTarget>(t + "/HandGroup/Hand").enabled = false;
            Spr(t + "/HandGroup/Spots", "spots"); Tw<TweenPosition>(t + "/HandGroup/Spots");
            Hide(t);
            // Path prefixes for the menu entries, the details panel and the activity popup.
            string m = "UI/Menu/Content/", d = "UI/Details/Move/", a = "UI/Popup/Activity/";
            // The paths here must match those built in the other methods, so a path changed there
            // must change here too. characterText and Charactertext both get the character label,
            // and textLabel and Text both get the text-box label.
            TutorialManager tm = Add<TutorialManager>("Managers/Tutorial", "Tutorial_Panel", t, "tutorialBackground", t + "/Background",
                "characterSprite", t + "/Character", "characterTextSprite", t + "/CharacterText", "textSprite", t + "/TextBox",
                "handSprite", t + "/HandGroup/Hand", "handGroup", t + "/HandGroup", "spots", t + "/HandGroup/Spots", "TutorialComic", "Prefabs/Comic",
                "characterText", t + "/CharacterText/Label", "textLabel", t + "/TextBox/Label", "Charactertext", t + "/CharacterText/Label", "Text", t + "/TextBox/Label",
                "menu_Button", "UI/HUD/MenuButton", "cash_Sprite", "UI/HUD/Money/CashButton", "PotSprite", "Play_UI/Pot/PotSprite",
                "UpGradePanelDirectButton", "UI/HUD/UpgradeButton", "Graden_Upgrade_Close_Button", "UI/Garden/Close",
                "upgrade_Item_Close_Button", "UI/Up_Upgrade_Panel/Close", "upgrade_Details_Close_Button", "UI/Details/Close",
                "upgradeItemMaintainButton", "UI/Up_Upgrade_Panel/Move/MaintainAll", "ListViewButton", "UI/Garden/Move/ListButton",
                "HandbookListButton", "UI/Garden/Move/BookButton", "tapBtn", "UI/Up_Upgrade_Panel/Move/TapLevel",
                "UpGrade_Button", m + "Upgrade", "Graden_Button", m + "Garden", "Style_Button", m + "Style", "EquipItem_Button", m + "Equip",
                "Scene_Button", m + "Scene", "Achievement_Button", m + "Achievement", "Shop_Button", m + "Shop", "Social_Button", m + "Social",
                "Setting_Button", m + "Setting", "MenuClose_Button", "UI/Menu/Close", "upgradeLevelButton", d + "Upgrade",
                "upgradeCapacityButton", d + "UpgradeCapacity", "detailsMaintainButton", d + "Maintain", "activityadButton", a + "AD",
                "confirmButton", a + "Confirm", "acceptBtn", a + "Accept", "eventYesButton", "UI/Popup/AddCashConfirm/Yes",
                "eventNoButton", "UI/Popup/AddCashConfirm/No", "addCashCloseButton", "UI/AddCash/Close", "buyCash", "UI/AddCash/CashTab",
                "buyEvent", "UI/AddCash/EventTab", "cashConfirmButton", "UI/AddCash/CashBuy", "eventConfirmButton", "UI/AddCash/EventBuy", "activityPanel", "UI/Notices", "unlockMessageObject", "UI/Popup/Unlock",
                "mainGrey", Go("Assets/mainGrey", typeof(UIAtlas)), "main", Go("Assets/main", typeof(UIAtlas)),
                "tutorial1", Go("Assets/tutorial1", typeof(UIAtlas)), "tutorial2", Go("Assets/tutorial2", typeof(UIAtlas)));
            // Two handlers go on the backdrop, both bound to tm here: every backdrop click calls
            // OnClick and also Step21ToStep22.
            OnClick(t + "/Background", tm.OnClick);
            OnClick(t + "/Background", tm.Step21ToStep22);
        }
    }
}
