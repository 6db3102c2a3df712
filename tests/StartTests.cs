using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void NewPlayerIsRegisteredAndSeesTheCoinsTheServerGave()
        {
            using (var game = new GameSession())
            {
                string screen = game.Run("wait 4", "show");
                Assert.Contains("MainPanel/m_TxtCoins  Text \"金币: 1000\"", screen);
                Assert.Contains("/app_login/api/v1/register?", game.ServerLog);
                Assert.Contains("mission_id=initial_coin", game.ServerLog);

                game.Run("wait 2");
                Assert.Contains("/app_login/api/v1/user_info?", game.ServerLog);
            }
        }
    }
}
