/*
 * Launch tests drive whole app runs through the phone host: starting, leaving and returning, the
 * back key, rotation, the host's clock and the light theme. They assert on printed messages, the
 * clipboard and the screen dump. The first test starts twice to show what a first run sets up and
 * what a later run restores. The others start ready for typing and check one behaviour each.
 */
using Xunit;

namespace ChineseInput.Tests
{
    public class LaunchTests : PhoneTest
    {
        [Fact]
        public void FirstRunSetsUpAndOffersTipsThenLaterRunsRestoreTextAndMethod()
        {
            // A first start prints the information, offer and tip messages and creates five .fdb
            // files in the working folder.
            string first = Phone.Start();
            Assert.Contains("[程式資訊] 第一次啟動程序", first);
            Assert.Contains("[Nokia 優惠]", first);
            Assert.Contains("[使用小技巧] 由於您是第一次使用此程式", first);
            foreach (string db in new[] { "FirstTime", "Temp", "GiftCode", "Setting", "Notes" })
                Assert.True(System.IO.File.Exists(db + ".fdb"), db);
            Assert.Contains("PivotItem 歡迎", Phone.Run("show"));
            // A first run opens on the welcome pivot with no app bar.
            Assert.DoesNotContain("AppBar", Phone.Run("show"));

            // Back dismisses the first tip and brings up the second one.
            Assert.Contains("[使用小技巧] 您日後可到", Phone.Run("back"));
            Assert.DoesNotContain("Popup", Phone.Run("show"));
            // This leaves q typed and 倉 on the method key, which the second start must restore
            // without the first-run messages.
            Assert.Contains("App exit", Do("tap Key_0_0", "tap Key_IME", "leave", "return", "back"));

            string second = Phone.Start();
            Assert.DoesNotContain("程式資訊", second);
            Assert.DoesNotContain("使用小技巧", second);
            string shown = Phone.Run("show");
            Assert.Contains("TextBox TextArea \"q│\"", shown);
            Assert.Contains("Button Key_IME \"倉\"", shown);
        }
    
        [Fact]
        public void LeavingPutsTheTextOnTheClipboardAndReturningRechecksTheLicence()
        {
            Assert.Contains("[使用小技巧] 您日後可到 [功能表]＞[其他功能]＞[使用小技巧] 重新翻閱「使用小技巧」。", StartReady());
            Phone.Run("type TextArea [Title]甲[/Title]\n我❤你│");
            // In trial mode leaving puts a notice on the clipboard instead of the text.
            Assert.Contains("Clipboard \"[筆劃輸入法+] 試用版不支援文字複製", Phone.Run("leave"));
            // With the trial off, returning checks the licence again, so the next leave copies the
            // text. The copy drops the [Title] line and the caret mark and adds U+FE0F after the
            // heart.
            Phone.SetTrial(false);
            Phone.Run("return");
            Phone.Run("leave");
            Assert.Equal("我❤\ufe0f你", Phone.Clipboard);
        }

        [Fact]
        public void BackClosesEmojiThenExtendedResultsThenAsksToExit()
        {
            StartReady();
            Method(4);
            Keys("shi");
            Do("tap Result_Next", "bar 0");
            // Back closes the emoji panel first and leaves the extended results open; the next
            // back closes those.
            Phone.Run("back");
            string shown = Phone.Run("show");
            Assert.DoesNotContain("Emoji_Panel", shown);
            Assert.Contains("ResultsExt_Panel", shown);
            Phone.Run("back");
            Assert.DoesNotContain("ResultsExt_Panel", Phone.Run("show"));

            // The answer command sets what an OK/Cancel message box returns. Cancel keeps the
            // page, while OK exits through QuitException.
            Phone.Run("answer Cancel");
            Assert.Contains("[退出中文輸入法+]", Phone.Run("back"));
            Assert.Contains("Page /MainPage.xaml", Phone.Run("show"));
            Phone.Run("answer OK");
            Assert.Contains("App exit (ChineseInput.App+QuitException)", Phone.Run("back"));
        }

        [Fact]
        public void TurningTheCandidatesAndEmojiPanelToLandscapeAndBack()
        {
            StartReady();
            Method(4);
            Keys("shi");
            Do("bar 0", "rotate landscape");
            string landscape = Phone.Run("show");
            // Landscape shows slots up to Result_9, a second emoji panel and no title.
            Assert.Contains("Page /MainPage.xaml LandscapeLeft", landscape);
            Assert.Contains("Result_9", landscape);
            Assert.Contains("Emoji_Panel_2", landscape);
            Assert.DoesNotContain("ApplicationTitle", landscape);

            Phone.Run("rotate portrait");
            string portrait = Phone.Run("show");
            Assert.DoesNotContain("Result_7", portrait);
            Assert.Contains("Result_Next", portrait);
            // Requiring a line break after the name matches the plain Emoji_Panel and not
            // Emoji_Panel_2; carriage returns are stripped first.
            Assert.Contains("Grid Emoji_Panel\n", portrait.Replace("\r", ""));
        }

        [Fact]
        public void TheTitleFadesAfterFiveSeconds()
        {
            StartReady();
            // On the host's clock the title is still shown at 5000 ms and gone by 5600 ms.
            Phone.Run("wait 5000");
            Assert.Contains("ApplicationTitle", Phone.Run("show"));
            Phone.Run("wait 600");
            Assert.DoesNotContain("ApplicationTitle", Phone.Run("show"));
        }
    
        [Fact]
        public void TheLightThemeShowsTheDarkVariants()
        {
            Phone.UseLightTheme();
            StartReady();
            // The light theme swaps in variants whose names end in _W or _Black.
            Assert.Contains("TextAreaPin_W", Phone.Run("show"));
            Phone.Run("bar 發送短訊");
            Phone.Run("bar 0");
            string form = Phone.Run("show");
            Assert.Contains("Add_Select_Tel_Black", form);
            // The line break after the name rules out a match on the _Black variant.
            Assert.DoesNotContain("Add_Select_Tel\n", form.Replace("\r", ""));
        }
    }
}
