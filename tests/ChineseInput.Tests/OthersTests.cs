/*
 * Drives a simulated phone through the "other functions" page, the settings pages and the about
 * box, then asserts on what the phone prints. Each test starts in a fresh storage directory from
 * PhoneTest. StartReady declines the first-run tips before any command runs. Without
 * Phone.SetTrial(false) the app runs as a trial, so several tests check a trial notice first and
 * the paid behaviour after. Answers to dialogs are queued before the command that raises the
 * dialog. Line reads one element's line from `show`, which prints newlines as \n and the caret as
 * │.
 */
using System.IO;
using Xunit;

namespace ChineseInput.Tests
{
    public class OthersTests : PhoneTest
    {
        [Fact]
        public void NotesAreSavedListedOpenedDeletedPinnedSentAndStartedFromATile()
        {
            // The paid state is set before the first start, so saving, pinning and sending are not
            // stopped by trial notices.
            Phone.SetTrial(false);
            StartReady();
            Keys("one");
            // "bar 0" is the save button; with both fields empty the name is checked first, and
            // the content is checked only once a name is given.
            Do("bar 其他功能", "tap SaveNote_Btn", "type FileName");
            Assert.Contains("[無效輸入] 請輸入筆記名稱。", Phone.Run("bar 0"));
            Do("type FileName 甲", "type TextArea");
            Assert.Contains("[無效輸入] 請輸入筆記內容。", Phone.Run("bar 0"));
            Phone.Run("type TextArea one");
            // A successful save goes back to the main page, and TextArea then holds the title
            // block, a newline and the text, with the caret at the end.
            string saved = Phone.Run("bar 0");
            Assert.Contains("[儲存成功]", saved);
            Assert.Contains("Navigated /MainPage.xaml", saved);
            Assert.Contains("\"[Title]甲[/Title]\\none│\"", Line("TextArea"));

            Do("bar 其他功能", "tap SaveNote_Btn", "type FileName 乙", "type TextArea two&2", "bar 0");
            Do("bar 其他功能", "tap OpenNote_Btn");
            string list = Phone.Run("show");
            // The note saved second is listed first, so the list runs newest first.
            Assert.True(list.IndexOf("\"乙\"") < list.IndexOf("\"甲\""));

            // Place 1 in the list is 甲, the first note saved, and its tile carries ID=0, so note
            // IDs follow save order and not list position.
            Assert.Contains("Tile pinned /OpenText.xaml?ID=0 \"甲\"", Phone.Run("menu Notes_ListBox 1 釘選到開始畫面"));
            Phone.Run("menu Notes_ListBox 0 以簡訊傳送");
            // The SMS body is the note text alone, with no title block, and the & passes through
            // unescaped.
            Assert.Contains("Task SmsComposeTask Body=\"two&2\"", Phone.Run("bar 1"));
            Do("leave", "return", "back");
            // The queued Cancel answers the first delete's confirmation, so 乙 stays; the OK waits
            // for the next delete, which then removes it.
            Do("answer Cancel", "menu Notes_ListBox 0 刪除筆記", "answer OK");
            Assert.Contains("\"乙\"", Phone.Run("show"));
            Phone.Run("menu Notes_ListBox 0 刪除筆記");
            Assert.DoesNotContain("\"乙\"", Phone.Run("show"));

            Do("answer Cancel", "tap Notes_ListBox 0", "answer OK");
            Assert.Contains("Page /OpenText.xaml", Phone.Run("show"));
            // With 乙 gone, 甲 is at place 0, and opening it restores its title block and text in
            // TextArea.
            Do("tap Notes_ListBox 0");
            Assert.Contains("\"[Title]甲[/Title]\\none│\"", Line("TextArea"));

            // Starting from the pinned tile opens the note page with the tile's ID and loads the
            // same note.
            string started = Phone.Run("tile 0");
            Assert.Contains("Navigated /OpenText.xaml?ID=0", started);
            Assert.Contains("[開啟筆記]", started);
            Assert.Contains("\"[Title]甲[/Title]\\none│\"", Line("TextArea"));

            // Deleting the last note empties the list.
            Do("bar 其他功能", "tap OpenNote_Btn", "menu Notes_ListBox 0 刪除筆記");
            Assert.DoesNotContain("\"甲\"", Phone.Run("show"));
        }

        [Fact]
        public void SearchIsATrialNoticeAndWhenPaidGoesToTheDefaultProvider()
        {
            // No SetTrial call here, so the app starts in trial mode.
            StartReady();
            Keys("hi");
            Do("bar 其他功能");
            Assert.Contains("[試用限制]", Phone.Run("tap Search_Btn"));

            Phone.SetTrial(false);
            // The trial flag changes after start, so the page round trip is needed before search
            // sees the paid state.
            Do("back", "leave", "return", "bar 其他功能");
            Assert.Contains("Navigated /SelectSearch.xaml?q=hi", Phone.Run("tap Search_Btn"));
            Assert.Contains("Task WebBrowserTask URL=\"https%3A%2F%2Fwww.google.com%2Fsearch%3Fq%3Dhi\"", Phone.Run("tap Search_ListBox 1"));

            // Once a default provider is picked, Search_Btn skips the provider list; picker place
            // 1 launches the built-in SearchTask with the raw query.
            Do("back", "back", "bar 設定", "tap 搜尋", "pick DefaultSearch_ListPicker 1", "back", "bar 其他功能");
            Assert.Contains("Task SearchTask SearchQuery=\"hi\"", Phone.Run("tap Search_Btn"));

            Do("back", "bar 設定", "tap 搜尋", "pick DefaultSearch_ListPicker 5", "back", "bar 其他功能");
            Assert.Contains("Task WebBrowserTask URL=\"https%3A%2F%2Fwww.baidu.com%2Fs%3Fwd%3Dhi\"", Phone.Run("tap Search_Btn"));

            // A title block with nothing after it searches for no text.
            Do("back", "type TextArea [Title]筆記[/Title]", "bar 其他功能");
            Assert.Contains("Task WebBrowserTask URL=\"https%3A%2F%2Fwww.baidu.com%2Fs%3Fwd%3D\"", Phone.Run("tap Search_Btn"));
        }

        [Fact]
        public void TipsOpenInAPopupThatBackCloses()
        {
            StartReady();
            Do("bar 其他功能", "tap Technique_Btn");
            Assert.Contains("Popup", Phone.Run("show"));
            // Back closes the popup first and leaves the Others page in place.
            Phone.Run("back");
            string shown = Phone.Run("show");
            Assert.DoesNotContain("Popup", shown);
            Assert.Contains("Page /Others/Others.xaml", shown);
        }

        [Fact]
        public void BuyingShowsTheStoreAndGiftCodesAreRefusedSoTheTrialStays()
        {
            StartReady();
            Phone.Run("bar 其他功能");
            // Buying opens the store page as a task.
            Assert.Contains("Task MarketplaceDetailTask", Phone.Run("tap BuyThisApp_Btn"));
            Do("tap Gift_Btn");
            // An empty code is refused before any check of the code itself.
            Assert.Contains("[無效輸入] 請輸入禮物碼。", Phone.Run("tap Activate_Btn"));
            Phone.Run("type Code_TextBox ABCD-1234");
            Assert.Contains("[禮物碼] 此禮物碼無效或已被使用。", Phone.Run("tap Activate_Btn"));

            // After leaving and returning, the buy button is still shown, so a refused code does
            // not end the trial.
            Do("back", "back", "leave", "return", "bar 其他功能");
            Assert.Contains("BuyThisApp_Btn", Phone.Run("show"));
        }

        [Fact]
        public void BuyAndGiftAreHiddenWhenPaid()
        {
            // The paid state is set before start, so the Others page is built without the buy and
            // gift buttons.
            Phone.SetTrial(false);
            StartReady();
            Phone.Run("bar 其他功能");
            string shown = Phone.Run("show");
            Assert.Contains("Page /Others/Others.xaml", shown);
            Assert.DoesNotContain("BuyThisApp_Btn", shown);
            Assert.DoesNotContain("Gift_Btn", shown);
        }

        [Fact]
        public void SettingsAreStoredAndTakeEffect()
        {
            StartReady();
            Do("bar 設定", "check Sound_Toggle off");
            // The vibration slider starts at 20 and stays disabled until vibration is turned on.
            Assert.Contains("Vibration_Sider \"20\" (disabled)", Phone.Run("show"));
            Do("check Vibrate_Toggle on", "slide Vibration_Sider 50", "tap Vibration_Testing");
            // Setting the slider to 50 updates its label to "50ms / 100ms".
            Assert.Contains("\"50ms / 100ms\"", Line("Vibration_Sider_Value"));
            Do("tap 顯示方向", "check OrientationLock_Toggle on", "check Orientation_Toggle on");
            // Only turning RunUnderScreenLock on shows a notice; turning it off is silent.
            Assert.Contains("[注意]", Phone.Run("check RunUnderScreenLock_Toggle on"));
            Assert.DoesNotContain("[注意]", Phone.Run("check RunUnderScreenLock_Toggle off"));
            Do("check DisableScreenLock_Toggle on", "tap 關聯字", "check Assoc_TW_Radio on", "tap 輸入法", "check IME_CheckBox_2 off");
            // With orientation locked and landscape on, the main page shows LandscapeLeft, and a
            // later portrait rotation does not turn it.
            Assert.Contains("Page /MainPage.xaml LandscapeLeft", Phone.Run("back") + Phone.Run("show"));
            Assert.Contains("The page does not turn", Phone.Run("rotate portrait"));

            // The app is closed and started again in the same storage directory, so every value
            // below must come back from storage.
            Do("leave", "close");
            Phone.Start();
            Do("bar 設定");
            Assert.Contains("按鍵音效: 關閉 [off]", Line("Sound_Toggle"));
            Assert.Contains("震動效果: 開啟 [on]", Line("Vibrate_Toggle"));
            Assert.Contains("\"50\"", Line("Vibration_Sider"));
            Phone.Run("tap 顯示方向");
            Assert.Contains("[on]", Line("OrientationLock_Toggle"));
            Assert.Contains("橫向 [on]", Line("Orientation_Toggle"));
            Assert.Contains("[off]", Line("RunUnderScreenLock_Toggle"));
            Assert.Contains("[on]", Line("DisableScreenLock_Toggle"));
            Phone.Run("tap 關聯字");
            Assert.Contains("[x]", Line("Assoc_TW_Radio"));
            Phone.Run("tap 輸入法");
            Assert.Contains("[ ]", Line("IME_CheckBox_2"));
        }

        [Fact]
        public void AboutShowsNameAndVersion()
        {
            StartReady();
            // The version must be four dotted numbers, and \\n matches the newline as `show`
            // prints it.
            Assert.Matches(@"\[關於\] 中文輸入法\+\\n版本 \d+\.\d+\.\d+\.\d+ ", Phone.Run("bar 關於"));
        }
    }
}
