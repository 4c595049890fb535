using Xunit;

namespace ChineseInput.Tests
{
    public class LaunchTests : PhoneTest
    {
        [Fact]
        public void FirstRunSetsUpAndOffersTipsThenLaterRunsRestoreTextAndMethod()
        {
            string first = Phone.Start();
            Assert.Contains("[程式資訊] 第一次啟動程序", first);
            Assert.Contains("[Nokia 優惠]", first);
            Assert.Contains("[使用小技巧] 由於您是第一次使用此程式", first);
            Assert.Contains("PivotItem 歡迎", Phone.Run("show"));

            Assert.Contains("App exit", Do("back", "tap Key_0_0", "tap Key_IME", "leave", "return", "back"));

            string second = Phone.Start();
            Assert.DoesNotContain("程式資訊", second);
            Assert.DoesNotContain("使用小技巧", second);
            string shown = Phone.Run("show");
            Assert.Contains("TextBox TextArea \"q│\"", shown);
            Assert.Contains("Button Key_IME \"倉\"", shown);
        }
    }
}
