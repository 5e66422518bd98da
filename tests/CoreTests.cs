using System.Linq;
using Xunit;

namespace Game.Tests
{
    // Core play: the pot, its effects, auto income and the two upgrade panels (jobs J02-J06).
    [Collection("game")]
    public class CoreTests
    {
        const string Pot = "tap Play_UI/Pot/PotSprite", Row = "UI/Up_Upgrade_Panel/Move/List/Rows/UpgradeRow(Clone)";

        static string[] Taps(int n) => Enumerable.Repeat(Pot, n).ToArray();

        // A game past the tutorial where no thief comes for the next minute (thieves are J08's). Tests change the
        // player in play rather than through a restart: a restart within the same second zeroes the thief countdown.
        static Play Game()
        {
            Play p = Play.Playing();
            PlayerDatabase.GetInstance().data.preventThief.thiefTimeCountDown = 180;
            return p;
        }

        // J02: ten taps fill a pack: it sells for 10 gold, the nuts go to the bucket and a new pack starts; the first
        // pack reaches level 2, which unlocks its chestnut (unlock message) and brings the new-chestnut popup.
        [Fact]
        public void TapsSellAPackAndRaiseTheLevel()
        {
            using (Play p = Game())
            {
                p.Do(Taps(9));
                Assert.Contains("Hotness: \"9 / 10\"", p.Do("wait 0.5", "show UI/HUD/Money"));
                p.Do(Pot);
                Assert.Contains("Bucket/Full: sprite bucket_full\n", p.Do("wait 1.2", "show Play_UI/Pot"));
                string s = p.Do("wait 2", "show UI/HUD/Money", "show UI/Popup/Unlock", "show UI/Popup/NewNut", "show Play_UI/Pot");
                Assert.Contains("Gold: \"10\"", s);
                Assert.Contains("Hotness: \"0 / 10\"", s);
                Assert.Contains("UnlockLabel: \"New chestnut!\"", s);
                Assert.Contains("Name: \"Sweet chestnut\"", s);
                Assert.Contains("UI/Popup/NewNut active", s);
                Assert.Contains("Bucket/Full: sprite bucket_full (hidden)", s);
                Assert.Equal(6, s.Split("Nut(Clone)/Raw").Length - 1);
                Player d = PlayerDatabase.GetInstance().data;
                Assert.Equal((2, 1m, 2), (d.level, (decimal)d.packsNum, d.unlockHandbookID.Count));
            }
        }

        // J03: a tap flares the fire, stirs the sand and starts the shovel; then all settle back.
        [Fact]
        public void ATapFlaresTheFireStirsTheSandAndRunsTheShovel()
        {
            using (Play p = Game())
            {
                string before = p.Do("show Play_UI/Stall", "show Play_UI/Fire");
                string after = p.Do(Pot, "show Play_UI/Stall", "show Play_UI/Fire");
                Assert.Contains("Small: sprite fire\n", before);
                Assert.Contains("Strong: sprite fire_strong", after);
                Assert.DoesNotContain("Small:", after);
                Assert.Contains("Sand: sprite sand_3", before);
                Assert.Contains("Sand: sprite sand_2", after);
                Assert.Contains("Shovel_SceneItem: animator [off]", before);
                Assert.Contains("Shovel_SceneItem: animator\n", after);
                string later = p.Do("wait 1.5", "show Play_UI/Stall", "show Play_UI/Fire");
                Assert.Contains("Small: sprite fire\n", later);
                Assert.Contains("Sand: sprite sand_3", later);
                Assert.Contains("Shovel_SceneItem: animator [off]", later);
            }
        }

        // J04: a bought item earns its gold every second while its capacity lasts (its row counting down); the
        // per-second labels follow; the row's Maintain button refills it.
        [Fact]
        public void ItemsEarnGoldWhileCapacityLasts()
        {
            using (Play p = Game())
            {
                // Set in play, not through a restart, so no second passes away (offline income is J09's).
                UpgradeItemSlot slot = PlayerDatabase.GetInstance().data.upgradeItem[0];
                slot.itemLevel = 2;
                slot.curCapacity = 3;
                string s = p.Do("wait 1.5", "show UI/HUD", "show " + Row);
                Assert.Matches("Capacity: \"[12] / 600\"", s);
                Assert.Contains("AutoGold: \"2/s\"", s);
                Assert.Contains("PerSecond: \"2/s\"", s);
                s = p.Do("wait 4", "show UI/HUD", "show " + Row);
                Assert.Contains("Gold: \"6\"", s);
                Assert.Contains("AutoGold: \"0/s\"", s);
                Assert.Contains("Capacity: \"0 / 600\"", s);
                Assert.Contains("Maintain/Label: \"Maintain\"", s);
                s = p.Do("tap UI/HUD/UpgradeButton", "wait 1", "tap " + Row + "/Maintain", "wait 1", "show " + Row, "show UI/HUD");
                Assert.Contains("AutoGold: \"2/s\"", s);
                Assert.DoesNotContain("Maintain", s);
            }
        }

        // J05: the tap level upgrade spends gold, raises gold per tap, unlocks the level's rewards and turns its button
        // off when the next level costs more than the gold left; the result is saved.
        [Fact]
        public void UpgradeTapLevel()
        {
            using (Play p = Game())
            {
                PlayerDatabase.GetInstance().data.gold = 45;
                p.Do("tap UI/HUD/UpgradeButton", "wait 1", "tap UI/Up_Upgrade_Panel/Move/TapLevel", "wait 1");
                string s = p.Do("show UI/Up_Upgrade_Panel/Move", "show UI/HUD", "show UI/Popup/Unlock");
                Assert.Contains("Level: \"LV.2\"", s);
                Assert.Contains("PerTap: \"2/Tap\"", s);
                Assert.Contains("TapLevel: sprite anniu (4) [off]", s);
                Assert.Contains("TapLevel/Label: \"40\"", s);
                Assert.Contains("Gold: \"35\"", s);
                Assert.Contains("ClickGold: \"2\"", s);
                Assert.Contains("Name: \"Iron wok\"", s);
                s = p.Restart() + p.Do(Pot, "wait 0.5", "show UI/HUD");
                Assert.Contains("Gold: \"35\"", s);
                Assert.Contains("Hotness: \"2 / 10\"", s);
            }
        }

        // J06: buy an item (the next one is revealed), level it up and raise its capacity (cash) in the details panel,
        // then maintain it; the buttons follow gold and cash.
        [Fact]
        public void BuyUpgradeAndMaintainAnItem()
        {
            using (Play p = Game())
            {
                PlayerDatabase.GetInstance().data.gold = 40;
                p.Do("tap UI/HUD/UpgradeButton", "wait 1", "tap " + Row + "/Buy", "wait 0.5");
                Assert.DoesNotContain("Buy", p.Do("show " + Row));
                Assert.Contains("Buy: sprite anniu (4) [off]", p.Do("show " + Row + "#2"));
                Assert.Contains("Name: \"Roaster\"", p.Do("show " + Row + "#3"));
                p.Do("tap " + Row + "/Details", "wait 1", "tap UI/Details/Move/Upgrade", "wait 1");
                string s = p.Do("show UI/Details/Move");
                Assert.Contains("AutoGold: \"2 G/s\"", s);
                Assert.Contains("Level: \"Lv 3\"", s);
                Assert.Contains("Upgrade: sprite anniu (4) [off]", s);
                s = p.Do("tap UI/Details/Move/UpgradeCapacity", "wait 1", "show UI/Details/Move", "show UI/HUD/Money");
                Assert.Contains("Capacity: \"0 / 1200\"", s);
                Assert.Contains("CapacityLevel: \"Lv 2\"", s);
                Assert.Contains("Cash: \"5\"", s);
                Assert.Contains("UpgradeCapacity: sprite anniu (4) [off]", s);
                Assert.Contains("MaintainAll: sprite anniu\n", p.Do("show UI/Up_Upgrade_Panel/Move"));
                s = p.Do("tap UI/Details/Move/Maintain", "wait 1", "show UI/Details/Move", "show UI/Up_Upgrade_Panel/Move");
                Assert.Contains("Capacity: \"1200 / 1200\"", s);
                Assert.Contains("MaintainAll: sprite anniu (4) [off]", s);
                UpgradeItemSlot slot = PlayerDatabase.GetInstance().data.upgradeItem[0];
                Assert.Equal((2, 2, 1200), (slot.itemLevel, slot.capacityLevel, slot.maxCapacity));
            }
        }

        // J06: "Maintain all" is on only while some item is empty, and refills every item that is not full.
        [Fact]
        public void MaintainAllRefillsEveryItem()
        {
            using (Play p = Game())
            {
                UpgradeItemSlot[] slots = PlayerDatabase.GetInstance().data.upgradeItem;
                slots[0].itemLevel = slots[1].itemLevel = 1;
                slots[0].curCapacity = 0;
                slots[1].curCapacity = 300;
                p.Do("tap UI/HUD/UpgradeButton", "wait 1", "tap UI/Up_Upgrade_Panel/Move/MaintainAll", "wait 1");
                string s = p.Do("show UI/Up_Upgrade_Panel/Move");
                Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(s, "Capacity: \"(600|599) / 600\"").Count);   // full, then counting down
                Assert.Contains("MaintainAll: sprite anniu (4) [off]", s);
                Assert.Contains("not reachable", p.Do("tap UI/Up_Upgrade_Panel/Move/MaintainAll"));
            }
        }

        // J02, J05 at the top of the tables: a pack at the last level pays without a level-up, and the tap level
        // upgrade says Max and stays off whatever the gold.
        [Fact]
        public void TopLevelsSellPacksAndShowMax()
        {
            using (Play p = Game())
            {
                Player d = PlayerDatabase.GetInstance().data;
                (d.level, d.tapLevel, d.tapsNum, d.gold) = (6, 6, 24m, 1000m);
                string s = p.Do(Pot, "wait 3", "show UI/HUD/Money", "show UI/Popup/Unlock", "tap UI/HUD/UpgradeButton", "wait 1",
                    "show UI/Up_Upgrade_Panel/Move");
                Assert.Contains("Gold: \"1.09K\"", s);
                Assert.Contains("Hotness: \"11 / 25\"", s);
                Assert.Contains("UI/Popup/Unlock inactive", s);
                Assert.Equal(6, d.level);
                Assert.Contains("TapLevel: sprite anniu (4) [off]", s);
                Assert.Contains("TapLevel/Label: \"Max\"", s);
                Assert.Contains("NextPerTap: \"Max\"", s);
            }
        }
    }
}
