using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // The menu and its panels (J12-J20), driven through the start's commands.
    [Collection("game")]
    public class PanelTests
    {
        static readonly string[] OpenMenu = { "tap UI/HUD/MenuButton", "wait 1" };

        // J12: the menu opens over the grey background; each button opens its panel and the panel's close button
        // closes it; the menu's close button closes the menu and the grey.
        [Fact]
        public void MenuOpensEachPanelAndCloses()
        {
            using (Play p = Play.Playing())
            {
                Assert.Contains("UI/Grey active", p.Do(OpenMenu.Concat(new[] { "show UI/Grey" }).ToArray()));
                foreach (var (button, panel) in new[] { ("Upgrade", "Up_Upgrade_Panel"), ("Garden", "Garden"), ("Style", "Style"),
                    ("Equip", "Equip"), ("Scene", "Shop"), ("Achievement", "Achievement"), ("Shop", "AddCash"), ("Social", "Social"),
                    ("Setting", "Popup/Config"), ("Tree", "Tree"), ("Bag", "Popup/Bag") })
                {
                    Assert.Contains("UI/" + panel + " active", p.Do("tap UI/Menu/Content/" + button, "wait 1", "show UI/" + panel));
                    Assert.Contains("UI/" + panel + " inactive", p.Do("tap UI/" + panel + "/Close", "wait 1", "show UI/" + panel));
                }
                string s = p.Do("tap UI/Menu/Close", "wait 1", "show UI/Menu", "show UI/Grey");
                Assert.Contains("UI/Menu inactive", s);
                Assert.Contains("UI/Grey inactive", s);
            }
        }

        // J13: a background costs gold (refused when short; its price taken off), then is owned and can be put in use.
        [Fact]
        public void ShopBuysBackgroundForGoldAndEquipsIt()
        {
            using (Play p = Play.Playing())
            {
                string[] beach = OpenMenu.Concat(new[] { "tap UI/Menu/Content/Scene", "wait 1", "drag UI/Shop/List/Rows/002 -100 0", "wait 1" }).ToArray();
                p.Do(beach);
                Assert.Contains("Label: \"    50\"", p.Do("show UI/Shop/Confirm"));
                Assert.Contains("Text: \"Not enough gold\"", p.Do("tap UI/Shop/Confirm", "wait 1", "show UI/Popup/MessageBox"));
                Assert.DoesNotContain(2, PlayerDatabase.GetInstance().data.ownBackground);
                p.Edit(d => d.gold = 100m);
                PlayerDatabase.GetInstance().data.preventThief.thiefTimeCountDown = 180;
                p.Do(beach);
                string bought = p.Do("tap UI/Shop/Confirm", "wait 3", "show UI/Shop/Confirm", "show UI/HUD/Money");
                Assert.Contains("Label: \"確認\"", bought);
                Assert.True(bought.Contains("Gold: \"50\""), bought);
                string s = p.Do("tap UI/Shop/Confirm", "wait 1", "show UI/Shop/Confirm", "show Play_UI/Background_SceneItem");
                Assert.Contains("Label: \"使用中\"", s);
                Assert.Contains(".: sprite bg2", s);
                Assert.Contains("Props(Clone)", s);
            }
        }

        // J14: the pot in use can't be equipped again, an unlocked one can, a locked car shows its level.
        [Fact]
        public void EquipPanelEquipsUnlockedPotOnly()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => { d.tapLevel = 2; d.unlockItemID.Add(4); });
                string s = p.Do(OpenMenu.Concat(new[] { "tap UI/Menu/Content/Equip", "wait 3", "show UI/Equip/Move" }).ToArray());
                Assert.Contains("Using: \"In use\"\n", s);
                Assert.Contains("Buy: sprite anniu (4) [off]", s);
                s = p.Do("drag UI/Equip/Move/List1/Rows/002 -100 0", "wait 2", "show UI/Equip/Move");
                Assert.Contains("Confirm: \"Equip\"\n", s);
                Assert.Contains("Buy: sprite anniu\n", s);
                Assert.Contains("Pot_SceneItem: sprite pot2", p.Do("tap UI/Equip/Move/Buy", "wait 1", "show Play_UI/Stall"));
                s = p.Do("tap UI/Equip/Move/Tab3", "wait 2", "drag UI/Equip/Move/List3/Rows/004 -100 0", "wait 2", "show UI/Equip/Move");
                Assert.Contains("LockedLv: \"4\"\n", s);
                Assert.Contains("Buy: sprite anniu (4) [off]", s);
                Assert.Contains("Pot_SceneItem: sprite pot2", p.Restart() + p.Do("show Play_UI/Stall"));
            }
        }

        // J15: an item from the bag is used (one fewer, its modifier saved in the game data); a raw-chestnut pack
        // closes the bag and the next sold pack gives one of its chestnuts.
        [Fact]
        public void BagUsesItemAndRawPack()
        {
            using (Play p = Play.Playing())
            {
                p.Do(OpenMenu.Concat(new[] { "tap UI/Menu/Content/Bag", "wait 1", "tap UI/Popup/Bag/Type5/InventoryRow(Clone)", "wait 1" }).ToArray());
                Assert.Contains("Name: \"Fire fan\"", p.Do("show UI/Popup/Use"));
                Assert.Contains("Amount: \"x 1\"", p.Do("tap UI/Popup/Use/Confirm", "wait 1", "show UI/Popup/Bag/Type5"));
                p.Restart();
                Assert.Contains(GamePlayManager.GetInstance().currentGame.currentModifiers, m => m.id == Identifier.ClickFryTime);
                string s = p.Do(OpenMenu.Concat(new[] { "tap UI/Menu/Content/Bag", "wait 1", "tap UI/Popup/Bag/Type0/RawPackRow(Clone)", "wait 1",
                    "show UI/Popup/Bag" }).ToArray());
                Assert.Contains("UI/Popup/Bag inactive", s);
                Assert.DoesNotContain("Raw chestnut pack", s);
                Assert.Equal(8, GamePlayManager.GetInstance().currentGame.currentRawPackID);
                p.Do(OpenMenu);
                for (int i = 0; i < 10; i++) p.Do("tap Play_UI/Pot/PotSprite");
                Assert.Matches("Name: \"(Sweet|Honey) chestnut\"", p.Do("wait 3", "show UI/Popup/NewNut"));
            }
        }

        // J15: the fire fan's modifier acts while it lasts: a pack needs 0.8 of the taps for 60 s (eight taps sell it).
        [Fact]
        public void FireFanActsOnThePotWhileItLasts()
        {
            using (Play p = Play.Playing())
            {
                string[] eight = Enumerable.Repeat("tap Play_UI/Pot/PotSprite", 8).Append("wait 3").Append("show UI/HUD/Money").ToArray();
                PlayerDatabase.GetInstance().data.preventThief.thiefTimeCountDown = 180;
                p.Do(OpenMenu.Concat(new[] { "tap UI/Menu/Content/Bag", "wait 1", "tap UI/Popup/Bag/Type5/InventoryRow(Clone)", "wait 1", "tap UI/Popup/Use/Confirm" }).ToArray());
                Assert.Contains("Gold: \"10\"", p.Do(eight));
                Assert.Contains("Hotness: \"3.75 / 10\"", p.Do("tap Play_UI/Pot/PotSprite", "tap Play_UI/Pot/PotSprite", "tap Play_UI/Pot/PotSprite", "wait 3", "show UI/HUD/Money"));
                Assert.Contains("Hotness: \"8.75 / 10\"", p.Do(eight.Skip(3).Prepend("wait 60").ToArray()));
            }
        }

        // J16: a style unlocked by the tap level is put on the character, a locked one shows its level; the
        // background tab applies a background.
        [Fact]
        public void StylePanelChangesStyleAndBackground()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.tapLevel = 3);
                p.Do(OpenMenu.Concat(new[] { "tap UI/Menu/Content/Style", "wait 3", "drag UI/Style/Move/StyleList/Rows/003 -215 0", "wait 2" }).ToArray());
                string s = p.Do("tap UI/Style/Move/Buttons/Confirm", "wait 1", "show Play_UI/Character", "show UI/Style/Move/Buttons");
                Assert.Contains("Body: sprite body2", s);
                Assert.Contains("Using: \"In use\"", s);
                Assert.Contains("Locked/Level: \"5\"", p.Do("drag UI/Style/Move/StyleList/Rows/005 -215 0", "wait 2", "show UI/Style/Move/Buttons"));
                s = p.Do("tap UI/Style/Move/BackgroundTab", "wait 2", "drag UI/Style/Move/BackgroundList/Rows/002 -100 0", "wait 2",
                    "tap UI/Style/Move/Buttons/Confirm", "wait 1", "show Play_UI/Background_SceneItem");
                Assert.Contains(".: sprite bg2", s);
                Assert.Equal(2, PlayerDatabase.GetInstance().data.StyleInUse);
            }
        }

        // J17: raising the tap level announces the pot and background it unlocks; Equip puts each in use.
        [Fact]
        public void UnlockAnnouncementEquipsAfterLevelUp()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.gold = 20m);   // the upgrade costs 10 (a margin for a passing thief)
                string s = p.Do("tap UI/HUD/UpgradeButton", "wait 1", "tap UI/Up_Upgrade_Panel/Move/TapLevel", "wait 4", "show UI/Popup/Unlock");
                Assert.Contains("Name: \"Iron wok\"", s);
                s = p.Do("tap UI/Popup/Unlock/Content/Buttons/Equip", "wait 4", "show Play_UI/Stall", "show UI/Popup/Unlock");
                Assert.Contains("Pot_SceneItem: sprite pot2", s);
                Assert.Contains("Name: \"Beach\"", s);
                s = p.Do("tap UI/Popup/Unlock/Content/Buttons/Equip", "wait 4", "show Play_UI/Background_SceneItem", "show UI/Popup/Unlock", "show UI/UnlockGrey");
                Assert.Contains(".: sprite bg2", s);
                Assert.Contains("UI/Popup/Unlock inactive", s);
                Assert.Contains("UI/UnlockGrey inactive", s);
            }
        }

        // J18: fifty taps earn an achievement; its notification opens the panel on it and its reward is claimed once.
        [Fact]
        public void AchievementEarnedByTapsIsClaimedFromNotification()
        {
            using (Play p = Play.Playing())
            {
                for (int i = 0; i < 50; i++) p.Do("tap Play_UI/Pot/PotSprite");
                Assert.Contains("Achievement/Icon", p.Do("wait 3", "show UI/Notices"));
                string s = p.Do("tap UI/Notices/Achievement", "wait 3", "show UI/Achievement");
                Assert.Contains("UI/Achievement active", s);
                Assert.Contains("GetReward: \"Claim\"\n", s);
                Assert.Contains("RewardText: \"Reward: 1 diamonds\"", s);
                s = p.Do("tap UI/Achievement/Move/Reward", "wait 1", "show UI/Achievement/Move", "show UI/HUD/Money/Cash");
                Assert.Contains(".: \"11\"", s);
                Assert.Contains("Rewarded: \"Rewarded\"\n", s);
                Assert.Contains("Reward: sprite anniu (4) [off]", s);
            }
        }

        // J19: only unlocked chestnuts show in the handbook and open a description; a level-up adds one.
        [Fact]
        public void HandbookHidesUnknownChestnuts()
        {
            using (Play p = Play.Playing())
            {
                string s = p.Do(OpenMenu.Concat(new[] { "tap UI/Menu/Content/Bag", "wait 1", "tap UI/Popup/Bag/HandbookButton", "wait 1", "show UI/Handbook" }).ToArray());
                Assert.Contains("Name: \"No.1 Plain chestnut\"", s);
                Assert.Single(Regex.Matches(s, "No\\."));
                Assert.Contains("UI/Popup/HandbookDesc inactive", p.Do("tap UI/Handbook/Rows/HandbookRow(Clone)#2", "wait 1", "show UI/Popup/HandbookDesc"));
                s = p.Do("tap UI/Handbook/Rows/HandbookRow(Clone)", "wait 1", "show UI/Popup/HandbookDesc");
                Assert.Contains("Title: \"No.1 Plain chestnut\"", s);
                Assert.Contains("Value: \"Gold: 10\"", s);
                for (int i = 0; i < 10; i++) p.Do("tap Play_UI/Pot/PotSprite");
                Assert.Equal(2, Regex.Matches(p.Do("wait 3", "show UI/Handbook"), "No\\.").Count);
            }
        }

        // J20: the garden opens on the last chestnut got, with its amount; the handbook side list moves it to
        // another and shows that one's description.
        [Fact]
        public void GardenShowsAmountsAndHandbookSideList()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => { d.ownHandbookID.AddRange(new[] { 1, 3 }); d.chestRecord[0].amount = 7m; d.chestRecord[2].amount = 2m; });
                string s = p.Do(OpenMenu.Concat(new[] { "tap UI/Menu/Content/Garden", "wait 3", "show UI/Garden/Move" }).ToArray());
                Assert.Contains("Name: \"Honey chestnut\"", s);
                Assert.Contains("Quantity: \"Owned: 2\"", s);
                s = p.Do("tap UI/Garden/Move/ListButton", "wait 2", "show UI/Garden/Move/Book/Rows/1");
                Assert.Contains("Icon: sprite unknown", s);
                s = p.Do("tap UI/Garden/Move/Book/Rows/0", "wait 2", "show UI/Garden/Move", "show UI/Popup/GardenBookDesc");
                Assert.Contains("Quantity: \"Owned: 7\"", s);
                Assert.Contains("List/Rows/0/Icon: sprite nut1", s);
                Assert.Contains("UI/Popup/GardenBookDesc active", s);
            }
        }
    }
}
