using System.IO;
using System.Linq;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The rules the jobs rest on: the event bus, the money text, the save's values and its gaps, earnings away.
    [Collection("game")]
    public class RuleTests
    {
        // A listener on a scene object.
        public class Ear : MonoBehaviour { public int heard; public void Hear() { heard++; } }

        // Quits, changes the save and moves its exit time back by the given seconds, and starts again on it.
        static void Away(Play p, long seconds, System.Action<Player> edit)
        {
            p.Do("quit");
            string f = Path.Combine(p.Save, "save.xml");
            Player d = ProtobufProxy.Load<Player>(f);
            edit(d);
            d.curTime = (sLong)((decimal)d.curTime - seconds);
            ProtobufProxy.Save(f, d);
            Host.Reset();
            Runner.Begin(p.Save);
            p.Do("wait 5");
        }

        // One event name, two signatures (as "ShowGardenPanel" from the menu and from the draw button): each
        // broadcast reaches only its own listener; a signature or a name nobody listens to does nothing.
        [Fact]
        public void MessengerKeepsSignaturesApart()
        {
            int plain = 0, flag = 0;
            Messenger.AddListener("Rule.Garden", () => plain++);
            Messenger.AddListener<bool>("Rule.Garden", b => flag += b ? 1 : 10);
            Messenger.Broadcast("Rule.Garden");
            Messenger.Broadcast("Rule.Garden", true);
            Messenger.Broadcast("Rule.Garden", 3);
            Messenger.Broadcast("Rule.Nobody");
            Assert.Equal((1, 1), (plain, flag));
        }

        // A listener whose object was destroyed is skipped; one added during a broadcast hears the next one.
        [Fact]
        public void MessengerSkipsDestroyedAndLateListeners()
        {
            Host.Reset();
            Ear gone = new GameObject("gone").AddComponent<Ear>(), kept = new GameObject("kept").AddComponent<Ear>();
            int late = 0;
            Messenger.AddListener("Rule.Dead", gone.Hear);
            Messenger.AddListener("Rule.Dead", kept.Hear);
            Messenger.AddListener("Rule.Dead", () => { if (late == 0) Messenger.AddListener("Rule.Dead", () => late++); });
            Object.Destroy(gone.gameObject);
            Host.Step();
            Messenger.Broadcast("Rule.Dead");
            Assert.Equal((0, 1, 0), (gone.heard, kept.heard, late));
            Messenger.Broadcast("Rule.Dead");
            Assert.Equal((2, 1), (kept.heard, late));
            Host.Reset();
        }

        // The short money text: plain under 1000, K keeps three decimals and higher tags five, trailing zeros
        // dropped, a value that rounds up to 1000 of a tier takes the next tag; gold beyond a long survives the save
        // and the money panel shows it in the top tag as formatGold does.
        [Fact]
        public void FormatGoldTiers()
        {
            using (Play p = Play.Playing())
            {
                Assert.Equal(new[] { "999", "1.234K", "12K", "1.23456M", "1B", "2.5T", "25Q" }, new[] { 999m, 1234m, 12000m, 1234567m,
                    999999999m, 2500000000000m, 25000000000000000000m }.Select(GamePlayManager.GetInstance().formatGold));
                p.Edit(d => d.gold = 25000000000000000000m);
                Assert.Contains("Gold: \"25Q\"", p.Do("show UI/HUD/Money"));
                Assert.Equal(25000000000000000000m, (decimal)PlayerDatabase.GetInstance().data.gold);
            }
        }

        // J11: a save whose item, style, handbook and upgrade lists are empty (protobuf stores them as absent)
        // loads: the upgrade items come from the defaults, a stove can be bought and earns, the bag opens.
        [Fact]
        public void SaveWithEmptyListsLoads()
        {
            using (Play p = Play.Playing())
            {
                p.Edit(d => { d.upgradeItem = new UpgradeItemSlot[0]; d.ownItem.Clear(); d.ownStyle.Clear(); d.ownHandbookID.Clear(); d.gold = 40; });
                PlayerDatabase.GetInstance().data.preventThief.thiefTimeCountDown = 180;
                string s = p.Do("tap UI/HUD/UpgradeButton", "wait 1", "tap UI/Up_Upgrade_Panel/Move/List/Rows/UpgradeRow(Clone)/Buy", "wait 2",
                    "show UI/HUD", "tap UI/Up_Upgrade_Panel/Close", "wait 1", "tap UI/HUD/MenuButton", "wait 1", "tap UI/Menu/Content/Bag", "wait 1",
                    "show UI/Popup/Bag");
                Assert.Contains("AutoGold: \"1/s\"", s);
                Assert.Contains("UI/Popup/Bag active", s);
            }
        }

        // J33 offline: with no game server the first sign-up fails and no login token is kept; the social panel's
        // lists then report the network error in the message box.
        [Fact]
        public void SocialPanelWithoutServerShowsNetworkError()
        {
            using (Play p = Play.Playing())
            {
                string s = p.Do("tap UI/HUD/MenuButton", "wait 1", "tap UI/Menu/Content/Social", "wait 2", "show UI/Popup/MessageBox");
                Assert.Contains("Text: \"網絡錯誤\"", s);
            }
        }

        // J33: a player's last activity in the social rows, by how long ago it was.
        [Fact]
        public void LastActiveBuckets()
        {
            long now = TimeUtils.GetCurrentUnixTimestampSeconds();
            Assert.Equal(new[] { "30秒前", "1分鐘前", "1天前", "數月前" }, new long[] { 10, 45, 7200, 100 * 86400 }.Select(s => TimeUtils.GetLastActiveMessage(now - s)));
        }

        // J09: an auto-click running while away taps for the time it had left (sold by the popup), then is over;
        // the unlimited one (the invite reward) taps for all the time away and goes on.
        [Fact]
        public void AutoClickTapsWhileAway()
        {
            using (Play p = Play.Playing())
            {
                Away(p, 600, d => { d.autoClickPot.isAutoClickPot = true; d.autoClickPot.autoClickPotCountTime = 30; });
                Assert.Contains("Gold: \"40\"", p.Do("tap UI/Notices/OfflineBonus", "wait 3", "show UI/HUD/Money"));   // 30 taps: 3 packs
                Assert.False(PlayerDatabase.GetInstance().data.autoClickPot.isAutoClickPot);
                Away(p, 12000, d => { d.autoClickPot.isAutoClickPot = d.autoClickPot.isUnlimit = true; d.autoClickPot.autoClickPotCountTime = 9999; });
                Assert.InRange(GamePlayManager.GetInstance().getOfflinTap(), 12000m, 12001m);   // the wall clock may tick between quit and start
                Assert.True(PlayerDatabase.GetInstance().data.autoClickPot.isAutoClickPot);
            }
        }
    }
}
