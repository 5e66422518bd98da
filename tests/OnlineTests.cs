using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.IO;
using System.Threading;
using Start;
using Xunit;

namespace Game.Tests
{
    // Starts the game server stand-in (built with the tests) for the online tests and stops it after them.
    public sealed class GameServer : IDisposable
    {
        readonly Process server;

        public GameServer()
        {
            string dll = typeof(GameServer).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ServerDll").Value;
            server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\"") { RedirectStandardOutput = true, UseShellExecute = false });
            server.OutputDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
                try { new TcpClient("localhost", 3000).Dispose(); return; } catch (SocketException) { }
        }

        public void Dispose() => server.Kill();
    }

    [Collection("game")]
    public class OnlineTests : IClassFixture<GameServer>, IDisposable
    {
        const string Open = "tap UI/HUD/MenuButton|wait 1|tap UI/Menu/Content/Social|wait 1", Box = "show UI/Popup/MessageBox";
        const string Search = "UI/Social/Move/Search/Rows/UserRow(Clone)/", Row = "/UserRow(Clone)/";
        readonly string n = new Random().Next(100000, 999999).ToString();

        public OnlineTests(GameServer server) { }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("FB_USER_ID", null);
            Environment.SetEnvironmentVariable("FB_INVITE_TO", null);
        }

        static string[] Lines(string s) => s.Split('|');
        // The screen must (or must not) show the text; a failure prints the screen.
        static void Has(string text, string screen) => Assert.True(screen.Contains(text), screen);
        static void HasNot(string text, string screen) => Assert.False(screen.Contains(text), screen);

        // A player signed in to Facebook (and so to the game server) as the given Facebook user; a fresh game past
        // the tutorial, or the game in the given save folder.
        static Play As(string fbId, string save = null)
        {
            Environment.SetEnvironmentVariable("FB_USER_ID", fbId);
            if (save == null) return Play.Playing();
            Play p = new Play(save);
            p.Do("wait 5");
            return p;
        }

        // In the open social panel: searches the name and taps the first row's add button.
        static string AddBySearch(Play p, string name) =>
            p.Do("type UI/Social/Move/Search/Field " + name, "wait 1", "tap " + Search + "Add", "wait 1", Box, "tap UI/Popup/MessageBox/OK");

        static NetworkSave Kept(Play p) => ProtobufProxy.Load<NetworkSave>(Path.Combine(p.Save, "lk"));

        // J31: Facebook login from the social panel sends the invite; 20 recipients grant the unlimited auto-click once.
        [Fact]
        public void FacebookInviteOfTwentyGrantsUnlimitedAutoClick()
        {
            using (Play p = As("f" + n))
            {
                Environment.SetEnvironmentVariable("FB_INVITE_TO", string.Join(",", Enumerable.Range(1, 19)));
                Has("MessageBox inactive", p.Do(Lines(Open + "|tap UI/Social/Move/Facebook|wait 1|" + Box)));
                Assert.False(PlayerDatabase.GetInstance().data.autoClickPot.isUnlimit);
                Environment.SetEnvironmentVariable("FB_INVITE_TO", string.Join(",", Enumerable.Range(1, 20)));
                Has("20 friends invited: unlimited auto-fry!", p.Do("tap UI/Social/Move/Facebook", "wait 1", Box));
                Assert.True(PlayerDatabase.GetInstance().data.autoClickPot.isUnlimit);
                Has("MessageBox inactive", p.Do("tap UI/Popup/MessageBox/OK", "tap UI/Social/Move/Facebook", "wait 1", Box));
            }
        }

        // J32: the first start signs up on the game server with the Facebook token and keeps the login token ("lk");
        // after a restart the kept token signs the requests (no error on opening the lists); a token the server refuses is
        // shown in the message box.
        [Fact]
        public void SignUpKeepsLoginTokenForLaterRequests()
        {
            using (Play p = As("k" + n))
            {
                string token = Kept(p).loginToken;
                Assert.False(string.IsNullOrEmpty(token));
                p.Restart();
                Assert.Equal(token, Kept(p).loginToken);
                Has("MessageBox inactive", p.Do(Lines(Open + "|" + Box)));
                ProtobufProxy.Save(Path.Combine(p.Save, "lk"), new NetworkSave { loginToken = "stale" });
                p.Restart();
                Has("bad login_token", p.Do(Lines(Open + "|" + Box)));
            }
        }

        // J33: the social panel's lists load on its first opening; search by name, add a friend, the request list
        // shows it and its cancel removes it; of searches sent at once that allow no repeat only the last is answered.
        [Fact]
        public void SocialPanelSearchAddAndCancelRequest()
        {
            using (As("b" + n)) { }
            using (Play p = As("a" + n))
            {
                Has("Name: \"Player b" + n + "\"", p.Do(Lines(Open + "|show UI/Social/Move/Random")));
                Has("加好友成功", AddBySearch(p, "b" + n));
                Has("Name: \"Player b" + n + "\"", p.Do("tap UI/Social/Move/Refresh", "wait 1", "show UI/Social/Move/Requests"));
                Has("取消成功", p.Do("tap UI/Social/Move/Requests" + Row + "Add", "wait 1", Box));
                HasNot("Player b", p.Do("show UI/Social/Move/Requests"));
                int answers = 0;
                NetworkDriver driver = new NetworkDriver(new ChestnutServerConfig());
                for (int i = 0; i < 3; i++)   // without allowRepeat, each aborts the one before
                    driver.PostForm(new RequestObject { actionName = "search_user", form = new UnityEngine.WWWForm(), allowRepeat = false }, r => answers++);
                p.Do("wait 1");
                Assert.Equal(1, answers);
            }
        }

        // J33: the one asked sees the request in the response list; asking back makes friends, who are listed and
        // can be visited; asking a friend again is refused by the server, shown in the message box; a response
        // denied goes from the list.
        [Fact]
        public void SocialPanelFriendsVisitDenyAndServerError()
        {
            string bob;
            using (Play b = As("b" + n)) bob = b.Save;
            using (Play c = As("c" + n)) { c.Do(Lines(Open)); AddBySearch(c, "b" + n); }
            using (Play a = As("a" + n)) { a.Do(Lines(Open)); AddBySearch(a, "b" + n); }
            using (Play p = As("b" + n, bob))
            {
                string responses = p.Do(Lines(Open + "|show UI/Social/Move/Responses"));
                Has("Player a" + n, responses);
                Has("Player c" + n, responses);
                AddBySearch(p, "a" + n);
                Has("Name: \"Player a" + n + "\"", p.Do("tap UI/Social/Move/Refresh", "wait 1", "show UI/Social/Move/Friends"));
                Has("Loading inactive", p.Do("tap UI/Social/Move/Friends" + Row + "Visit", "wait 1", Box, "show UI/Social/Loading"));
                Has("already friends", p.Do("tap UI/Social/Move/Friends" + Row + "Add", "wait 1", Box));
                Has("取消成功", p.Do("tap UI/Popup/MessageBox/OK", "tap UI/Social/Move/Responses" + Row + "Add", "wait 1", Box));
                HasNot("Player c", p.Do("show UI/Social/Move/Responses"));
            }
        }

        // J34: the social panel's upload sends the save; a fresh install signed up with the same Facebook user loads it
        // and plays it in the same run (no tutorial over it).
        [Fact]
        public void UploadedSaveLoadsOnFreshInstall()
        {
            using (Play p = As("s" + n))
            {
                p.Edit(d => d.gold = 4321);
                p.Do(Lines(Open + "|tap UI/Social/Move/Upload|wait 1"));
            }
            using (Play p = new Play())
            {
                string s = p.Do("wait 5", "show UI/HUD/Money", "show UI/Tutorial");
                Has("Gold: \"4.3", s);
                Has("UI/Tutorial inactive", s);
            }
        }

        // J34: a friend's gift is sent, listed, and taken once.
        [Fact]
        public void GiftsBetweenFriends()
        {
            string bob, ann, gift = null;
            ResponseObject sent = null, got = null, again = null;
            using (Play b = As("b" + n)) bob = b.Save;
            using (Play a = As("a" + n)) { a.Do(Lines(Open)); AddBySearch(a, "b" + n); ann = a.Save; }
            using (Play b = As("b" + n, bob))
            {
                b.Do(Lines(Open)); AddBySearch(b, "a" + n);
                b.Do("tap UI/Social/Move/Refresh", "wait 1");
                NetworkManager.instance.SendGift(Runner.Find("UI/Social/Move/Friends/UserRow(Clone)").GetComponent<UIUserGrid>().id, 1, "100", "hi", r => sent = r);
                b.Do("wait 1");
            }
            Assert.Null(sent.error);
            using (Play a = As("a" + n, ann))
            {
                NetworkManager.instance.ListGift(r => gift = r.returnMessage["gift"][0]["_id"]);
                a.Do("wait 1");
                NetworkManager.instance.GetGift(gift, r => got = r);
                a.Do("wait 1");
                NetworkManager.instance.GetGift(gift, r => again = r);
                a.Do("wait 1");
            }
            Assert.Equal("100", (string)got.returnMessage["gift_amount"]);
            Assert.Contains("unknown gift_id", again.error.GetMessage());
        }

        // J35: ads for rewards: maintain all shows an ad and refills the slots; the activity's ad applies the
        // activity; the tree's video opens the lottery and starts the 4 h wait.
        [Fact]
        public void AdsRewardMaintainActivityAndTree()
        {
            using (Play p = As("d" + n))
            {
                p.Edit(d => d.upgradeItem[0].curCapacity = 0);
                p.Do("tap UI/HUD/UpgradeButton", "wait 1", "tap UI/Up_Upgrade_Panel/Move/MaintainAll", "wait 1", "tap UI/Up_Upgrade_Panel/Close", "wait 1");
                Assert.Equal(600, PlayerDatabase.GetInstance().data.upgradeItem[0].curCapacity);
                ActivityDatabase.GetInstance().invitationActivity.RemoveAll(a => a.effect_name != "Fan club");
                Has("Fan club", p.Do("wait 80", "tap UI/Notices/Invitation", "wait 1", "tap UI/Popup/Activity/AD", "wait 1", "show UI/Buffs"));
                Has("UI/Lottery active", p.Do("tap UI/HUD/MenuButton", "wait 1", "tap UI/Menu/Content/Tree", "wait 1", "tap UI/Tree/Move/Video", "wait 1", "show UI/Lottery"));
                Assert.True(PlayerDatabase.GetInstance().data.TreeAdEnableTime > GamePlayManager.GetInstance().getUnbiasedRemaining() + 4 * 3600 - 60);
            }
        }

        // J36: the social panel's leaderboard opens Play Games' board (its leaderboardID); analytics sends its events 10 s after the start.
        [Fact]
        public void LeaderboardAndAnalytics()
        {
            using (Play p = As("l" + n))
            {
                StringWriter log = new StringWriter();
                TextWriter stdout = Console.Out;
                Console.SetOut(log);
                try { p.Do(Lines(Open + "|tap UI/Social/Move/Leaderboard|wait 11")); }
                finally { Console.SetOut(stdout); }
                Has("PlayGames: ShowLeaderboardUI " + UnityEngine.GameObject.Find("UI/Social/Move/Leaderboard").GetComponent<Leaderboard>().leaderboardID + "\n", log.ToString());
                Has("GoogleAnalytics: LogEvent Gold / You have / In Level1 / 0", log.ToString());
            }
        }

        // J37: the editor's Import reads the base items, their modifiers and chestnut groups from data/*.csv.
        [Fact]
        public void ImportBaseItemsFromCsv()
        {
            using (Play p = Play.Playing())
            {
                Assert.Equal("", p.Do("menu Data/BaseItemDatabase Import"));
                BaseItemDatabase db = BaseItemDatabase.GetInstance();
                Assert.Equal("Iron pot", db.FindItemByID(10).name);
                Assert.Equal(ModifierType.Ratio, db.FindItemByID(10).modifier[0].type);
                Assert.Equal(2, db.FindItemByID(9).group.Count);
            }
        }

        // J38: the FPS display draws the smoothed frame time; the store example's handler hears the store's errors.
        [Fact]
        public void FpsDisplayAndStoreExample()
        {
            using (Play p = Play.Playing())
            {
                p.Do("wait 5");
                Has("  .: gui \"33.3 ms (30 fps)\"", p.Do("show Managers/FPS"));
                StringWriter log = new StringWriter();
                TextWriter stderr = Console.Error;
                Console.SetError(log);
                try { Soomla.Store.StoreEvents.OnUnexpectedStoreError(7); }
                finally { Console.SetError(stderr); }
                Has("ExampleEventHandler error with code: 7", log.ToString());
            }
        }
    }
}
