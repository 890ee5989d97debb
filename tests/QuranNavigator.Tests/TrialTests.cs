/*
 * Checks that page 49 still opens, while turning to page 50 raises a message and sends the board
 * back to page 1.
 */
using Xunit;

namespace QuranNavigator.Tests
{
    public class TrialTests
    {
        [Fact]
        public void PagePastTheTrialOpensPageOneWithTheActivationMessage()
        {
            TestBoard board = Board.Open();
            board.Page = 49;
            Assert.Equal(49, QuranSetting.Default.Page);
            Assert.NotEmpty(Board.Unattended(() => board.Page = 50));
            Assert.Equal(1, QuranSetting.Default.Page);
        }
    }
}
