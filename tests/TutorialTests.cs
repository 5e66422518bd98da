using System.Linq;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class TutorialTests
    {
        static string[] Taps(string path, int n) => Enumerable.Repeat("tap " + path, n).ToArray();
        const string Pot = "Play_UI/Pot/PotSprite", Menu = "tap UI/HUD/MenuButton", Unlock = "UI/Popup/Unlock/Content/Buttons/";

        // J10: a fresh save plays the tutorial from the comic to its end by taps on what each step points at
        // (surplus pot taps hit a disabled pot once its step is done); the finished tutorial stays finished.
        [Fact]
        public void TutorialRunsFromFirstStartToItsEnd()
        {
            using (Play p = new Play())
            {
                Assert.Contains("Comic(Clone)/Page1: sprite comic1", p.Do("wait 5", "show UI/Tutorial"));
                Assert.Contains("Welcome to the chestnut street!", p.Do("tap UI/Tutorial/Comic(Clone)", "tap UI/Tutorial/Comic(Clone)", "show UI/Tutorial"));
                Assert.Contains("not reachable", p.Do(Menu));   // Step1: only the background answers
                Assert.Contains("Tap the pot.", p.Do("tap UI/Tutorial/Background", "show UI/Tutorial"));
                p.Do(Taps(Pot, 12));
                Assert.Contains("Your first chestnut!", p.Do("wait 5", "show UI/Tutorial"));
                p.Do("tap " + Unlock + "OK");
                p.Do(Taps(Pot, 12));
                Assert.Contains("Open the menu.", p.Do("wait 1", "show UI/Tutorial"));
                // Menu, upgrade, tap level (its unlocks are dismissed), menu, pot to the next chestnut, OK, menu.
                p.Do(Menu, "wait 1", "tap UI/Menu/Content/Upgrade", "wait 1", "tap UI/Up_Upgrade_Panel/Move/TapLevel", "wait 3",
                    "tap " + Unlock + "Equip", "wait 3", "tap " + Unlock + "Equip", "wait 3", Menu, "wait 1");
                p.Do(Taps(Pot, 12));
                Assert.Contains("Open the egg.", p.Do("wait 5", "tap " + Unlock + "OK", "wait 1", Menu, "wait 1", "show UI/Tutorial"));
                // The business agenda: the notice, then the egg, whose animation ends in the activity offer.
                Assert.Contains("First customer", p.Do("tap UI/Notices/Business", "wait 1", "drag UI/Agenda/Egg 0 -50", "wait 6", "show UI/Popup/Activity"));
                Assert.Contains("Buy a stove.", p.Do("tap UI/Popup/Activity/Confirm", "wait 1", Menu, "wait 1", "show UI/Tutorial"));
                p.Do("tap UI/HUD/UpgradeButton", "wait 1", "tap UI/Up_Upgrade_Panel/Move/List/Rows/UpgradeRow(Clone)/Buy", "wait 1", Menu, "wait 1");
                p.Do(Taps(Pot, 12));
                Assert.Contains("A thief! Tap him!", p.Do("wait 3", "show UI/Tutorial"));
                Assert.Contains("Get some diamonds.", p.Do("tap Play_UI/Street/Thief(Clone)", "wait 1", "show UI/Tutorial"));
                p.Do("tap UI/HUD/Money/CashButton", "wait 1", "tap UI/AddCash/EventTab", "wait 1", "tap UI/AddCash/EventBuy", "wait 1",
                    "tap UI/Popup/AddCashConfirm/Yes", "wait 1");
                p.Do(Taps(Pot, 12));
                Assert.Contains("Well done, tap to finish.", p.Do("wait 5", "show UI/Tutorial"));
                string end = p.Do("tap UI/Tutorial/Background", "wait 1", "show UI/Tutorial", "show UI/Popup/MessageBox");
                Assert.Contains("UI/Tutorial inactive", end);
                Assert.Contains("The tutorial is over.", end);
                p.Restart();
                Assert.Contains("UI/Tutorial inactive", p.Do("show UI/Tutorial"));
            }
        }

        // A tutorial quit with the egg open resumes at the business notice, and the egg can be opened again.
        [Fact]
        public void QuitTutorialResumesAtItsReentryStep()
        {
            using (Play p = new Play())
            {
                p.Do("wait 5");
                p.Edit(d => d.tutorialStep = TutorialStep.Step9);
                Assert.Contains("Open the egg.", p.Do("show UI/Tutorial"));
                Assert.Contains("First customer", p.Do("tap UI/Notices/Business", "wait 1", "drag UI/Agenda/Egg 0 -50", "wait 6", "show UI/Popup/Activity"));
            }
        }
    }
}
