using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Customers, the thief, the offline popup, save and load, reset and quit, played through the start.
    [Collection("game")]
    public class PlayTests
    {
        const string Pot = "tap Play_UI/Pot/PotSprite";

        // Quits, moves the save's exit time back by the given seconds (and changes the save), and starts again on it.
        static string Away(Play p, long seconds, System.Action<Player> edit = null)
        {
            p.Do("quit");
            string f = Path.Combine(p.Save, "save.xml");
            Player d = ProtobufProxy.Load<Player>(f);
            d.curTime = (sLong)((decimal)d.curTime - seconds);
            edit?.Invoke(d);
            ProtobufProxy.Save(f, d);
            Host.Reset();
            Runner.Begin(p.Save);
            return p.Do("wait 5");
        }

        // Passers-by on the street (each shows its walking or its back sprite).
        static int Customers(Play p) => Regex.Matches(p.Do("show Play_UI/Street"), @"Customer\d+\(Clone\)/(Move|Back): sprite").Count;

        // Taps the pot `perSecond` times a second for the given seconds.
        static void TapFor(Play p, int perSecond, int seconds)
        {
            for (int s = 0; s < seconds; s++)
                p.Do(Enumerable.Repeat(Pot, perSecond).Append("wait " + (1 - perSecond / 30f)).ToArray());
        }

        // Keeps a thief due until one is on the street, then waits until his screen shows `until`
        // ("Pack active": he has stolen).
        static string Thief(Play p, string until)
        {
            string t = "";
            for (int i = 0; i < 120 && !(t = p.Do("show Play_UI/Street/Thief(Clone)", "show Play_UI/Street/Thief(Clone)/Pack")).Contains(until); i++)
            {
                if (!t.Contains("Thief(Clone) active"))
                    PlayerDatabase.GetInstance().data.preventThief.thiefTimeCountDown = 0;
                p.Do("wait 1");
            }
            return t;
        }

        // J07: passers-by walk in and stop at the stall (back turned); fast tapping lines up more buyers than the
        // seven passers-by of the old street.
        [Fact]
        public void CustomersStopAndQueueWhenTappingFast()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.level = 6);
                p.Do("wait 20");
                Assert.Contains("(Clone)/Back: sprite", p.Do("show Play_UI/Street"));
                Assert.InRange(Customers(p), 1, 7);
                TapFor(p, 4, 20);
                Assert.InRange(Customers(p), 8, 12);
            }
        }

        // J07: three taps a second are not fast enough for a queue.
        [Fact]
        public void NoQueueWhenTappingSlowly()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.level = 6);
                TapFor(p, 3, 40);
                Assert.InRange(Customers(p), 1, 7);
            }
        }

        // J08: the thief takes the level's steal gold; tapping him brings it back by coin, drops a coin worth a
        // pack, and earns the thief-catcher achievement (news on the menu).
        [Fact]
        public void ThiefStealsAndTapGetsItBack()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.gold = 100);
                Thief(p, "Pack active");
                Assert.Contains("Gold: \"95\"", p.Do("wait 2", "show UI/HUD/Money"));
                p.Do("tap Play_UI/Street/Thief(Clone)", "wait 3");
                string money = p.Do("show UI/HUD/Money");
                // The drop is a coin worth a level-1 pack, or now and then a diamond (one cash).
                Assert.True(money.Contains("Gold: \"110\"") || money.Contains("Gold: \"100\"") && money.Contains("Cash: \"11\""), money);
                Assert.Contains("Thief(Clone) inactive", p.Do("show Play_UI/Street/Thief(Clone)"));
                Assert.Contains("Achievement/New: sprite new", p.Do("show UI/Menu"));
                // The next thief is the same unit, taken again from the pool: he steals and is hit as the first was.
                decimal gold = PlayerDatabase.GetInstance().GetGold();
                Assert.Contains("Pack active", Thief(p, "Pack active"));
                Assert.Equal(gold - 5, PlayerDatabase.GetInstance().GetGold());
                Assert.Contains("Thief(Clone) inactive", p.Do("tap Play_UI/Street/Thief(Clone)", "wait 3", "show Play_UI/Street/Thief(Clone)"));
            }
        }

        // J08: a thief never takes more than the player has, and gives back only what he took.
        [Fact]
        public void ThiefTakesNoMoreThanThePlayerHas()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.gold = 3);
                Thief(p, "Pack active");
                Assert.Contains("Gold: \"0\"", p.Do("wait 2", "show UI/HUD/Money"));
                string money = p.Do("tap Play_UI/Street/Thief(Clone)", "wait 3", "show UI/HUD/Money");
                Assert.True(money.Contains("Gold: \"13\"") || money.Contains("Gold: \"3\"") && money.Contains("Cash: \"11\""), money);
            }
        }

        // J08: with the thief guard on (a diamond event), the thief is knocked down at the stall and steals nothing.
        [Fact]
        public void GuardedStallLosesNothing()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => { d.gold = 100; d.preventThief.isPreventThief = true; d.preventThief.preventThiefCountDown = 300; });
                Thief(p, "Thief(Clone) active");
                Assert.Contains("Thief(Clone) inactive", Thief(p, "Thief(Clone) inactive"));
                string money = p.Do("wait 2", "show UI/HUD/Money");
                Assert.True(money.Contains("Gold: \"110\"") || money.Contains("Gold: \"100\"") && money.Contains("Cash: \"11\""), money);
            }
        }

        // J08: a thief still on the street when the player left has stolen again by the return: the message
        // box tells how much, once.
        [Fact]
        public void ThiefLeftOnStreetIsSettledOnReturn()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => d.gold = 100);
                Thief(p, "Pack active");
                // Two seconds away, and no thief due for a while after.
                System.Action<Player> noThief = d => d.preventThief.thiefTimeCountDown = 600;
                string box = Away(p, 2, noThief) + p.Do("show UI/Popup/MessageBox");
                Assert.Contains("MessageBox active", box);
                Assert.Contains("thieves stole $5 gold", box);
                Assert.Contains("Gold: \"90\"", p.Do("show UI/HUD/Money"));
                string again = Away(p, 2, noThief) + p.Do("show UI/Popup/MessageBox", "show UI/HUD/Money");
                Assert.Contains("MessageBox inactive", again);
                Assert.Contains("Gold: \"90\"", again);
            }
        }

        // J09: 50 s of a stove's income while away (its capacity) are 50 taps: the popup sells them as 5 packs
        // over levels 1-3 (10 + 2 x 15 + 25 gold), leaving 8 of the 12 taps of a level-3 pack.
        [Fact]
        public void OfflineEarningsPopupSellsTapsForGold()
        {
            using (Play p = Play.Playing())
            {
                Away(p, 600, d => { d.upgradeItem[0].itemLevel = 1; d.upgradeItem[0].curCapacity = 50; });
                Assert.Contains("OfflineBonus active", p.Do("show UI/Notices/OfflineBonus"));
                p.Do("tap UI/Notices/OfflineBonus", "wait 3");
                string money = p.Do("show UI/HUD/Money");
                Assert.Contains("Gold: \"65\"", money);
                Assert.Contains("Hotness: \"8 / 12\"", money);
                Assert.Contains("OfflineBonus inactive", p.Do("show UI/Notices/OfflineBonus"));
            }
        }

        // J09: nothing earned while away, no popup.
        [Fact]
        public void NoOfflinePopupWithoutEarnings()
        {
            using (Play p = Play.Playing())
            {
                Away(p, 600);
                Assert.Contains("OfflineBonus inactive", p.Do("show UI/Notices/OfflineBonus"));
            }
        }

        // J11: progress, settings, news and game data (a raw pack in use) survive a restart.
        [Fact]
        public void SaveAndLoadSurviveRestart()
        {
            using (Play p = Play.Playing())
            {
                p.Do(Enumerable.Repeat(Pot, 15).ToArray());
                p.Do("tap UI/HUD/MenuButton", "wait 1", "tap UI/Menu/Content/Setting", "wait 1", "type UI/Popup/Config/Music 0.25",
                    "tap UI/Popup/Config/Notification", "tap UI/Popup/Config/Close", "wait 1", "tap UI/Menu/Content/Bag", "wait 1",
                    "tap UI/Popup/Bag/Type0/RawPackRow(Clone)", "wait 3");
                p.Restart();
                string money = p.Do("show UI/HUD/Money");
                Assert.Contains("Gold: \"10\"", money);
                Assert.Contains("Hotness: \"5 / 10\"", money);
                Assert.Contains("Achievement/New: sprite new", p.Do("show UI/Menu"));
                Assert.Equal(0.25f, ConfigManager.GetInstance().data.backgroundMusic);
                Assert.False(ConfigManager.GetInstance().data.notification);
                Assert.Equal(8, GamePlayManager.GetInstance().currentGame.currentRawPackID);
            }
        }

        // J26: the last level's unlock, dismissed, offers the reset; it restarts progress and keeps the cash.
        [Fact]
        public void ResetAfterLastLevelKeepsCash()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => { d.level = 5; d.packsNum = 14; d.tapsNum = 19; d.gold = 500; d.cash = 37; d.tapLevel = 3; });
                p.Do(Pot, "wait 2", "tap UI/Popup/Unlock/Content/Buttons/OK", "wait 1");
                Assert.Contains("Reset active", p.Do("show UI/Popup/Reset"));
                p.Do("tap UI/Popup/Reset/Reset", "wait 3");
                p.Restart();
                string hud = p.Do("show UI/HUD");
                Assert.Contains("Gold: \"0\"", hud);
                Assert.Contains("Cash: \"37\"", hud);
                Assert.Contains("Hotness: \"0 / 10\"", hud);
                Assert.Contains("Level: \"1\"", hud);
            }
        }

        // J27: the back key asks; No keeps playing, Yes saves and ends the program.
        [Fact]
        public void BackKeyAsksThenQuits()
        {
            using (Play p = Play.Playing())
            {
                Assert.Contains("Quit active", p.Do("key Escape", "show UI/Popup/Quit"));
                Assert.Contains("Quit inactive", p.Do("tap UI/Popup/Quit/No", "wait 1", "show UI/Popup/Quit"));
                p.Do("key Escape", Pot);
                Assert.Null(Runner.Run("tap UI/Popup/Quit/Yes"));
                Assert.Equal(1m, (decimal)ProtobufProxy.Load<Player>(Path.Combine(p.Save, "save.xml")).tapsNum);
            }
        }
    }
}
