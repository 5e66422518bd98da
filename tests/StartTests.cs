using Xunit;

namespace Game.Tests
{
    // Tests share the engine's static state, so they run one at a time.
    [CollectionDefinition("game", DisableParallelization = true)]
    public class GameCollection { }

    [Collection("game")]
    public class StartTests
    {
        // J01: the loading scene, then the main scene; the money panel shows gold, cash and level.
        [Fact]
        public void LoadingThenMainSceneShowsMoney()
        {
            using (Play p = new Play())
            {
                Assert.Contains("Loading active", p.Do("show Loading"));
                string money = p.Do("wait 5", "show UI/HUD/Money", "show UI/HUD/Level");
                Assert.Contains("UI/HUD/Money active", money);
                Assert.Contains("Gold: \"0\"", money);
                Assert.Contains("Cash: \"10\"", money);
                Assert.Contains("UI/HUD/Level active", money);
                Assert.Contains(".: \"1\"", money);
                Assert.Contains("no object: Loading", p.Do("wait 1", "show Loading"));
            }
        }
    }
}
