// The two scenes the code loads, as plain C#: the objects the scripts find by name and tag, their components,
// the inspector references and prefabs, and the wiring Unity's scene held (ButtonBroadcaster names, UIButton
// onClick entries, tween ends, animation events). Database contents come from gamedata.json.
using System;
using UnityEngine;

namespace Start
{
    public static partial class Scenes
    {
        /// <summary>
        /// First is the scene Runner.Begin loads; Main is the name the loading scene hands
        /// LoadingComponent as levelToLoad.
        /// </summary>
        public const string First = "Loading", Main = "Main";

        public static void Register()
        {
            Host.RegisterScene(First, BuildLoading);
            Host.RegisterScene(Main, BuildMain);
        }

        // The loading scene: LoadingComponent loads the main scene asynchronously and then destroys itself.
        static void BuildLoading()
        {
            // Both are cleared before building, so no path cached by an earlier scene's build is
            // reused for this one.
            objs.Clear();
            roots.Clear();
            Spr("Loading/Background", "loading");
            Hide("Loading/Background");
            // The background is referenced by path, so it resolves to the object Spr made just
            // before.
            Add<LoadingComponent>("Loading", "levelToLoad", Main, "background", "Loading/Background");
            // Activate turns the Loading root on, which wakes LoadingComponent.
            Activate();
        }

        static void BuildMain()
        {
            objs.Clear();
            roots.Clear();
            // Prefabs runs first: it creates the top-level roots in a fixed order and the prefab
            // objects that later steps reference by path.
            Prefabs();
            Databases();
            Add<GamePlayManager>("GamePlayManager");
            Player();
            Street();
            Hud();
            Menu();
            UpgradePanels();
            FeaturePanels();
            Popups();
            Managers();
            Settings();
            Tutorial();
            // Set resolves each path through Go, which makes an empty object if nothing was built
            // there, and Conv then throws for a missing component; so these references are set
            // only after the objects at those paths exist.
            GamePlayManager gpm = Set(Go("GamePlayManager").GetComponent<GamePlayManager>(), "potManager", "Play_UI/Pot/Nuts",
                "onlineBounsPanel", "UI/Notices/OfflineBonus", "CoinAnimation", "Prefabs/Coin");
            OnClick("Play_UI/Pot/PotSprite", gpm.ClickPot);
            // UIMananger comes last: its Start hides the styling and tree screens and shows the money panel after
            // the panels have registered.
            Add<UIMananger>("UIManager", "popupPanelGroup", "UI/Popup", "TreeUI", "UI/Tree", "gardenUI", "UI/Garden",
                "stylingUI", "UI/Style", "activityUI", "UI/Buffs", "menuUI", "UI/Menu", "upGradeUI", "UI/Up_Upgrade_Panel");
            // Every root but Prefabs and Assets is switched on; those two stay inactive as
            // templates.
            Activate();
            // Activation put every animator in its entry state; the shovel's looping clip plays from now on.
            GameObject.Find("Play_UI/Stall/Shovel_SceneItem").GetComponent<Animator>().Play("Shovel");
        }

        static void Databases()
        {
            // Add makes each database under Data; Fill then writes its section over the fields in
            // place, and a missing section throws.
            Fill(Add<ChestnutDatabase>("Data/ChestnutDatabase"));
            Fill(Add<TapsDatabase>("Data/TapsDatabase"));
            Fill(Add<BaseItemDatabase>("Data/BaseItemDatabase"));
            Fill(Add<UpgradeItemDatabase>("Data/UpgradeItemDatabase"));
            Fill(Add<AchievementDatabase>("Data/AchievementDatabase"));
            Fill(Add<ActivityDatabase>("Data/ActivityDatabase"));
            Fill(Add<NewStyleDatabase>("Data/NewStyleDatabase"));
            Fill(Add<PlayerShopDatabase>("Data/PlayerShopDatabase"));
            Fill(Add<DiamondDatabase>("Data/DiamondDatabase"));
            Fill(Add<BuyDiamondDatabase>("Data/BuyDiamondDatabase"));
            Fill(Add<BaseUnitDatabase>("Data/BaseUnitDatabase"));
        }

        // PlayerDatabase with the inspector's default player; DefaultData (tagged) and its source copy for reset.
        static void Player()
        {
            // Analytics exists before PlayerDatabase, whose googleAnalytics field points at it.
            Add<GoogleAnalyticsV4>("Player/Analytics");
            // Each Load call deserializes a fresh object, so the two DefaultData components share
            // no Player, upgrade list or news instance.
            foreach (string p in new[] { "Player/DefaultData", "Player/DefaultDataSource" })
                Add<DefaultData>(p, "playerDefaultData", Load<Player>("Player"), "upgradeItemDefaultData",
                    Load<System.Collections.Generic.List<UpgradeItem>>("UpgradeItemDatabase.data"), "newsDefaultData", Load<NewsData>("News"));
            Tag("DefaultData", "Player/DefaultData");
            // PlayerDatabase gets yet another fresh Player, plus the untagged source copy as
            // defaultDateObject.
            Add<PlayerDatabase>("Player/PlayerDatabase", "defaultData", Load<Player>("Player"),
                "defaultDateObject", "Player/DefaultDataSource", "googleAnalytics", "Player/Analytics");
        }

        static void Managers()
        {
            Add<MessengerHelper>("Managers/Messenger");
            Add<LanguageDatabase>("Managers/Language", "SimplifiedChinese_Font", "Assets/SimplifiedChinese_Font",
                "TraditionalChinese_English_Font", "Assets/TraditionalChinese_English_Font");
            Go("Assets/SimplifiedChinese_Font", typeof(UIFont));
            Go("Assets/TraditionalChinese_English_Font", typeof(UIFont));
            Fill(Go("Managers/Language").GetComponent<LanguageDatabase>());
            // Go returns the Config object after adding an AudioSource, and Conv turns that object
            // into its AudioSource for BGMSource.
            Add<ConfigManager>("Managers/Config", "BGMSource", Go("Managers/Config", typeof(AudioSource)), "defaultData", Load<Config>("Config"));
            // A string value stays text when the field's type accepts it, as savePath does;
            // otherwise it is read as a path. The ints 60 and 180 go through Convert.ChangeType if
            // the fields are not int.
            Add<CustomerManager>("Managers/Customers", "savePath", "customer", "generateMinTime", 60, "generateMaxTime", 180, "generateProbability", 0.5f);
            Add<CrowdManager>("Managers/Crowd", "CoinAnimation", "Prefabs/Coin", "leftSpawnPoint", "Play_UI/Street/LeftSpawn",
                "rightSpawnPoint", "Play_UI/Street/RightSpawn", "maxY", -150f, "minY", 125f, "buyMaxY", 95f, "buyMinY", 148f);
            // LineUp shares the Crowd object with CrowdManager.
            Add<LineUp>("Managers/Crowd");
            Add<newManager>("Managers/News", "newsSprite", new[] { "UI/Menu/Content/Upgrade/New", "UI/Menu/Content/Garden/New",
                "UI/Menu/Content/Achievement/New", "UI/Menu/Content/Equip/New", "UI/Menu/Content/Style/New" },
                "menuSprite", "UI/HUD/MenuButton/New", "menuSpriteLabel", "UI/HUD/MenuButton/New/Count",
                "checkGoldInterval", 1f, "defaultData", Load<NewsData>("News"));
            // Each menu button's onClick clears its own "new" badge.
            newManager nm = Go("Managers/News").GetComponent<newManager>();
            // For example, UI/Menu/Content/Upgrade/New has the parent Upgrade, so the button at
            // UI/Menu/Content/Upgrade clears it; foreach gives each pass its own n, so each lambda
            // keeps its own badge.
            foreach (GameObject n in nm.newsSprite) OnClick("UI/Menu/Content/" + n.transform.parent.name, () => nm.closeSprite(n));
            // Adds NetworkManager and, in the same statement, wires its UpdateSave to the Upload
            // button.
            OnClick("UI/Social/Move/Upload", Add<NetworkManager>("Managers/Network", "loadingUI", "UI/Social/Loading", "simpleMessageBox", "UI/Popup/MessageBox").UpdateSave);
            Add<AdsManager>("Managers/Ads");
            OnClick("UI/Social/Move/Facebook", Add<facebook>("Managers/Facebook").FBlogin);
            Add<ActivityManager>("Managers/Activities", "tableObject", new[] { "UI/Notices/Business", "UI/Notices/Lottery",
                "UI/Notices/Invitation", "UI/Notices/Achievement", "UI/Notices/OfflineBonus" }, "table", "UI/Notices", "iconPostion", "UI/NoticeSpots");
            // Five notice spots stacked 120 apart downward: spot 0 at y 600, spot 4 at y 120.
            for (int i = 0; i < 5; i++) Go("UI/NoticeSpots/" + i).transform.localPosition = new Vector3(-450, 600 - 120 * i, 0);
            Add<FPSDisplay>("Managers/FPS");
            Add<Soomla.Store.Example.Example>("Managers/StoreExample");
        }
    }
}
