using System.Collections.Generic;
using Soomla.Store;
using Xunit;

namespace Game.Tests
{
    // Garden draw, lottery tree, business agenda and notices, activities, add cash, language, news badges, settings.
    [Collection("game")]
    public class FeatureTests
    {
        const string Menu = "tap UI/HUD/MenuButton", Money = "show UI/HUD/Money";

        // J21: confirm a gold draw, tap the tree until the seeds have fallen, then OK the result.
        [Fact]
        public void GardenDrawConfirmSeedsResult()
        {
            using (Play p = Play.Playing())
            {
                p.Do(Menu, "wait 1", "tap UI/Menu/Content/Garden", "wait 2", "tap UI/Garden/Move/GoldDraw", "wait 1");
                Assert.Contains("UI/GardenConfirm active", p.Do("show UI/GardenConfirm"));
                string s = p.Do("tap UI/GardenConfirm/Confirm", "wait 1", "show UI/GardenConfirm", "show UI/GardenDraw");
                Assert.Contains("UI/GardenConfirm inactive", s);
                Assert.Contains("UI/GardenDraw active", s);
                Assert.Contains("UI/HUD/Money inactive", p.Do("tap UI/GardenDraw/GoldButton", "wait 1", Money));
                s = p.Do("tap UI/GardenDraw/Leaf", "wait 2", "tap UI/GardenDraw/Leaf", "wait 2", "show UI/GardenDraw");
                Assert.Contains("Result/OK", s);
                Assert.Equal(5, s.Split("Seed(Clone): sprite seed").Length - 1);
                s = p.Do("tap UI/GardenDraw/Result/OK", "wait 1", "show UI/GardenDraw", Money);
                Assert.Contains("UI/GardenDraw inactive", s);
                Assert.DoesNotContain("Seed(Clone)", s);
                Assert.Contains("UI/HUD/Money active", s);
            }
        }

        // J22: pay cash for the lottery tree, pick a ball, get an activity.
        [Fact]
        public void TreeBuyPickBallGivesActivity()
        {
            using (Play p = Play.Playing())
            {
                p.Do(Menu, "wait 1", "tap UI/Menu/Content/Tree", "wait 2");
                string s = p.Do("tap UI/Tree/Move/Buy", "wait 2", Money, "show UI/Lottery");
                Assert.Contains("Cash: \"7\"", s);
                Assert.Contains("UI/Lottery active", s);
                s = p.Do("tap UI/Lottery/Ball2", "wait 5", "show UI/Lottery", "show UI/Popup/Activity");
                Assert.Contains("UI/Lottery inactive", s);
                Assert.Contains("UI/Popup/Activity active", s);
                Assert.Contains("Accept/Label: \"Accept\"", s);
            }
        }

        // J22 checks: short of cash the buy button is off; after an ad the video button stays off for 4 hours,
        // also after a restart.
        [Fact]
        public void TreeCashCheckAndAdCooldown()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.cash = 2);
                string s = p.Do(Menu, "wait 1", "tap UI/Menu/Content/Tree", "wait 2", "show UI/Tree");
                Assert.Contains("Move/Buy: sprite anniu (4) [off]", s);
                Assert.Contains("Move/Video: sprite anniu (3)", s);
                Assert.Contains("UI/Lottery active", p.Do("tap UI/Tree/Move/Video", "wait 2", "show UI/Lottery"));
                long until = (long)(decimal)PlayerDatabase.GetInstance().data.TreeAdEnableTime;
                Assert.InRange(until - GamePlayManager.GetInstance().getUnbiasedRemaining(), 4 * 3600 - 5, 4 * 3600);
                p.Do("tap UI/Lottery/Ball0", "wait 5", "tap UI/Popup/Activity/Accept", "wait 2");
                p.Restart();
                s = p.Do(Menu, "wait 1", "tap UI/Menu/Content/Tree", "wait 2", "show UI/Tree");
                Assert.Contains("Move/Video: sprite anniu (4) [off]", s);
            }
        }

        // J23: the lottery notice when the tree countdown ends (gone after 60 s); business and invitation notices;
        // the egg opens a business activity; an invitation offers an ad or a skip.
        [Fact]
        public void NoticesAgendaEggAndInvitation()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.treeCountDown = 3);
                Assert.Contains("Lottery/Icon: sprite lottery", p.Do("wait 2", "show UI/Notices"));
                string s = p.Do("wait 90", "show UI/Notices");
                Assert.DoesNotContain("Lottery/Icon", s);
                Assert.Contains("Business/Icon", s);
                Assert.Contains("Invitation/Icon", s);
                Assert.Contains("UI/Agenda active", p.Do("tap UI/Notices/Business", "wait 1", "show UI/Agenda"));
                s = p.Do("drag UI/Agenda/Egg 0 -50", "wait 6", "show UI/Agenda", "show UI/Popup/Activity");
                Assert.Contains("UI/Agenda inactive", s);
                Assert.Contains("UI/Popup/Activity active", s);
                Assert.Contains("Confirm/Label", s);
                p.Do("tap UI/Popup/Activity/Accept", "wait 2");
                s = p.Do("tap UI/Notices/Invitation", "wait 1", "show UI/Popup/Activity");
                Assert.Contains("AD/Label: \"Watch ad\"", s);
                Assert.Contains("Skip/Label: \"Skip\"", s);
                Assert.Contains("UI/Popup/Activity inactive", p.Do("tap UI/Popup/Activity/Skip", "wait 2", "show UI/Popup/Activity"));
                Assert.Empty(PlayerDatabase.GetInstance().data.tempActivity);
            }
        }

        // J24: pay cash for a business activity: cash taken, effect doubled, the buff bar counts down.
        [Fact]
        public void ActivityPayCashBuffCountsDown()
        {
            using (Play p = Play.Playing())
            {
                ActivityDatabase.GetInstance().businessAgendaActivity.RemoveRange(1, 6);
                p.Do("wait 92", "tap UI/Notices/Business", "wait 1", "drag UI/Agenda/Egg 0 -50", "wait 6");
                string s = p.Do("tap UI/Popup/Activity/Confirm", "wait 2", Money, "show UI/Buffs", "show UI/Popup/Activity");
                Assert.Contains("Cash: \"7\"", s);
                Assert.Contains("Grid/Name: \"Busy street\"", s);
                Assert.Contains("Grid/Factor: \"x4\"", s);
                Assert.Contains("Grid/Time: \"00:04:5", s);
                Assert.Contains("UI/Popup/Activity inactive", s);
                Assert.Contains("Grid/Time: \"00:03:5", p.Do("wait 60", "show UI/Buffs"));
            }
        }

        // J24 checks: short of cash the pay button is off; the ad doubles the effect without taking cash.
        [Fact]
        public void ActivityPayOffWhenShortAdDoubles()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.cash = 2);
                ActivityDatabase.GetInstance().businessAgendaActivity.RemoveRange(1, 6);
                string s = p.Do("wait 92", "tap UI/Notices/Business", "wait 1", "drag UI/Agenda/Egg 0 -50", "wait 6", "show UI/Popup/Activity");
                Assert.Contains("Confirm: sprite anniu (4) [off]", s);
                s = p.Do("tap UI/Popup/Activity/AD", "wait 2", Money, "show UI/Buffs");
                Assert.Contains("Cash: \"2\"", s);
                Assert.Contains("Grid/Factor: \"x4\"", s);
            }
        }

        // J25: a cash pack is not paid, so no cash is added; a diamond event is bought with cash and shows its bar.
        [Fact]
        public void AddCashPackUnpaidEventBought()
        {
            using (Play p = Play.Playing())
            {
                string s = p.Do(Menu, "wait 1", "tap UI/Menu/Content/Shop", "wait 1", "show UI/AddCash");
                Assert.Contains("CashRow(Clone)/Name: \"10 diamonds\"", s);
                Assert.Contains("CashRow(Clone)/Price: \"US$0.99\"", s);
                s = p.Do("tap UI/AddCash/CashBuy", "wait 1", "tap UI/Popup/AddCashConfirm/Yes", "wait 1", Money, "show UI/AddCash");
                Assert.Contains("Cash: \"10\"", s);
                Assert.Contains("UI/AddCash inactive", s);
                p.Do(Menu, "wait 1", "tap UI/Menu/Content/Shop", "wait 1", "tap UI/AddCash/EventTab");
                s = p.Do("tap UI/AddCash/EventRows/CashRow(Clone)#2", "tap UI/AddCash/EventBuy", "wait 1", "tap UI/Popup/AddCashConfirm/Yes", "wait 1",
                    Money, "show UI/Buffs");
                Assert.Contains("Cash: \"7\"", s);
                Assert.Contains("Grid/Name: \"Guard dog\"", s);
            }
        }

        // J25 checks: an event dearer than the cash is refused with a message; a paid purchase (reported by the
        // store) adds its pack's cash.
        [Fact]
        public void AddCashEventRefusedPaidPackAdds()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.cash = 2);
                p.Do(Menu, "wait 1", "tap UI/Menu/Content/Shop", "wait 1", "tap UI/AddCash/EventTab");
                string s = p.Do("tap UI/AddCash/EventRows/CashRow(Clone)#2", "tap UI/AddCash/EventBuy", "wait 1", "tap UI/Popup/AddCashConfirm/Yes",
                    "wait 1", "show UI/Popup/MessageBox", Money);
                Assert.Contains("Text: \"Not enough cash\"", s);
                Assert.Contains("Cash: \"2\"", s);
                StoreEvents.OnMarketPurchase(new PurchasableVirtualItem { ItemId = "cash_60" }, "", new Dictionary<string, string>());
                Assert.Contains("Cash: \"62\"", p.Do("tap UI/Popup/MessageBox/OK", "wait 3", Money));
            }
        }

        // J28: in a Traditional Chinese game the garden shows chestnut names and labels in that language; a label
        // looked up right after a switch comes in the new language.
        [Fact]
        public void LanguageFollowsPlayer()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.languageType = LanguageType.Traditional_Chinese);
                string s = p.Do(Menu, "wait 1", "tap UI/Menu/Content/Garden", "wait 2", "show UI/Garden");
                Assert.Contains("Name: \"普通栗子\"", s);
                Assert.Contains("Quantity: \"擁有：0\"", s);
                PlayerDatabase.GetInstance().data.languageType = LanguageType.English;
                Assert.Equal("New chestnut!", LanguageDatabase.GetInstance().FindLabelTextByID(23, 38)?.labelText);
            }
        }

        // J29: an achievement raises the menu's badge and the achievement button's; opening the achievements
        // clears it, and that is saved.
        [Fact]
        public void NewsBadgeRaisedAndCleared()
        {
            using (Play p = Play.Playing())
            {
                Assert.DoesNotContain("New", p.Do("show UI/HUD/MenuButton"));
                p.Edit(d => d.clickedtimes_ach = 49);
                string s = p.Do("tap Play_UI/Pot/PotSprite", "wait 1", "show UI/HUD/MenuButton", Menu, "wait 1", "show UI/Menu");
                Assert.Contains("New/Count: \"1\"", s);
                Assert.Contains("Content/Achievement/New: sprite new", s);
                Assert.DoesNotContain("New", p.Do("tap UI/Menu/Content/Achievement", "wait 2", "show UI/HUD/MenuButton"));
                p.Restart();
                Assert.DoesNotContain("New", p.Do("show UI/HUD/MenuButton"));
            }
        }

        // J30: the first start plays music at the default volume; music and sound volume and notifications off are
        // saved and loaded again.
        [Fact]
        public void SettingsSaved()
        {
            using (Play fresh = new Play())
            {
                fresh.Do("wait 5");
                Assert.Equal(0.8f, ConfigManager.GetInstance().BGMSource.volume);
            }
            using (Play p = Play.Playing())
            {
                string s = p.Do(Menu, "wait 1", "tap UI/Menu/Content/Setting", "wait 1", "type UI/Popup/Config/Music 0.3",
                    "type UI/Popup/Config/Sound 0.5", "tap UI/Popup/Config/Notification", "show UI/Popup/Config");
                Assert.Contains("Music/Value: \"0.3\"", s);
                Assert.DoesNotContain("Check", s);
                p.Restart();
                ConfigManager c = ConfigManager.GetInstance();
                Assert.Equal(0.3f, c.data.backgroundMusic);
                Assert.Equal(0.3f, c.BGMSource.volume);
                Assert.Equal(0.5f, c.data.soundEffect);
                Assert.False(c.data.notification);
                s = p.Do(Menu, "wait 1", "tap UI/Menu/Content/Setting", "wait 1", "show UI/Popup/Config");
                Assert.Contains("Sound/Value: \"0.5\"", s);
                Assert.DoesNotContain("Check", s);
            }
        }
    }
}
