using Xunit;

namespace ChineseInput.Tests
{
    public class KeyboardTests : PhoneTest
    {
        [Fact]
        public void EnglishKeysTypeAtTheMarkAndShiftTogglesCapitals()
        {
            StartReady();
            // The first Key_Up turns capitals on for W and the second turns them off before e, so
            // the text reads qWe, then the comma, the full stop and the caret mark.
            Do("tap Key_0_0", "tap Key_Up", "tap Key_0_1", "tap Key_Up", "tap Key_0_2", "tap Key_Comma", "tap Key_Footstop");
            Assert.Contains("\"qWe,.│\"", Line("TextArea"));
        }

        /// <summary>
        /// Each row gives a method's place for Method, a code typed on its keys, a character the
        /// code must offer, and the badge Key_IME must show. A two-line badge prints its break as a
        /// backslash and n, hence the doubled backslash.
        /// </summary>
        [Theory]
        [InlineData(1, "ab", "明", "倉")]
        [InlineData(2, "ab", "明", "速")]
        [InlineData(3, "hou", "好", "廣")]
        [InlineData(4, "ming", "明", "拼\\n繁")]
        [InlineData(5, "ni", "你", "拼\\n简")]
        [InlineData(6, "wq", "你", "五\\n笔")]
        [InlineData(7, "dn", "大", "蝦\\n繁")]
        [InlineData(8, "due", "明", "虾\\n简")]
        public void EachMethodLooksUpItsCodeAndInsertsThePick(int place, string code, string pick, string badge)
        {
            StartReady();
            Method(place);
            Assert.Contains("\"" + badge + "\"", Line("Key_IME"));
            Keys(code);
            string shown = Phone.Run("show");
            Assert.Contains("TextBlock Phase", shown);
            // No red anywhere in the screen means the code is known to the method.
            Assert.DoesNotContain("#FFFF0000", shown);
            int slot = 0;
            while (!Line("Result_" + slot).Contains("\"" + pick + "\"")) slot++;
            Phone.Run("tap Result_" + slot);
            Assert.Contains("\"" + pick + "│\"", Line("TextArea"));
            // A pick empties the phrase as well as inserting the character.
            Assert.Contains("Phase \"\"", Line("Phase"));
        }

        [Fact]
        public void AnUnknownCodeTurnsThePhraseRedAndBackspaceShortensTheCode()
        {
            StartReady();
            Method(4);
            Keys("mingx");
            // The extra x makes the code unknown: the phrase turns red and no candidate slot
            // exists.
            Assert.Contains("\"mingx\" #FFFF0000", Line("Phase"));
            Assert.DoesNotContain("Result_0", Phone.Run("show"));

            // Backspace drops only the last letter, so ming is known again and its candidates
            // return.
            Phone.Run("tap Key_BackSpace");
            Assert.Contains("\"ming\"", Line("Phase"));
            Assert.DoesNotContain("#FFFF0000", Line("Phase"));
            Assert.Contains("Result_0", Phone.Run("show"));
        }

        [Fact]
        public void CantoneseLetterWithoutATableAndAnEmptyCodeShowNoCandidates()
        {
            StartReady();
            Method(3);
            // For this method i has no table behind it, so even one letter is red.
            Keys("i");
            Assert.Contains("\"i\" #FFFF0000", Line("Phase"));

            Phone.Run("tap Key_BackSpace");
            Keys("hou");
            Assert.Contains("Result_0", Phone.Run("show"));
            // Three backspaces empty hou; an empty code is not red and shows no candidates.
            Do("tap Key_BackSpace", "tap Key_BackSpace", "tap Key_BackSpace");
            Assert.Contains("Phase \"\"", Line("Phase"));
            Assert.DoesNotContain("Result_0", Phone.Run("show"));
        }

        [Fact]
        public void QuickTakesAtMostTwoKeys()
        {
            StartReady();
            Method(2);
            Keys("aba");
            // The check matches the whole quoted phrase, so after three keys it holds only the one
            // key label 日.
            Assert.Contains("\"日\"", Line("Phase"));
        }

        [Fact]
        public void MoreCandidatesOpenInRowsThenShowMoreThenBack()
        {
            StartReady();
            Method(4);
            Keys("shi");
            // The first row ends in a ≫ slot and stops before Result_7 in portrait.
            Assert.Contains("\"≫\"", Line("Result_Next"));
            Assert.DoesNotContain("Result_7", Phone.Run("show"));

            Phone.Run("tap Result_Next");
            string rows = Phone.Run("show");
            Assert.Contains("Button \"顯示更多...\"", rows);
            Assert.DoesNotContain("\"仕\"", rows);
            // Item 28 is the show-more button here: tapping it brings in 嗜 and the button
            // disappears.
            Phone.Run("tap ResultsExt 28");
            Assert.Contains("\"嗜\"", Phone.Run("show"));
            Assert.DoesNotContain("顯示更多", Phone.Run("show"));

            // Picking from the open list inserts 拾 and closes the panel.
            Phone.Run("tap ResultsExt 29");
            Assert.Contains("\"拾│\"", Line("TextArea"));
            Assert.DoesNotContain("ResultsExt_Panel", Phone.Run("show"));

            Keys("shi");
            // Result_Back leaves the panel without a pick and brings the keys back.
            Do("tap Result_Next", "tap Result_Back");
            string keyboard = Phone.Run("show");
            Assert.DoesNotContain("ResultsExt_Panel", keyboard);
            Assert.Contains("Key_0_0", keyboard);
        }

        [Fact]
        public void AssociatedWordsFollowAPickAndComeFromTheRegionChosen()
        {
            StartReady();
            Method(1);
            Keys("ab");
            // The pick 明 opens associated words, with a ≫ button for more.
            Phone.Run("tap Result_0");
            string words = Phone.Run("show");
            Assert.Contains("Button \"明天\"", words);
            Assert.Contains("Button \"≫\"", words);

            // TapButton picks a button by its text inside Assoc_Panel, and the word joins the text
            // after 明.
            TapButton("Assoc_Panel", "明天");
            Assert.Contains("\"明天│\"", Line("TextArea"));

            Keys("l");
            Phone.Run("tap Result_0");
            // ≫ opens the full list of associated words in ResultsExt_Panel.
            TapButton("Assoc_Panel", "≫");
            string full = Phone.Run("show");
            Assert.Contains("ResultsExt_Panel", full);
            Assert.Contains("Button \"中秋\"", full);
            Phone.Run("tap Result_Back");

            // After choosing the mainland region in settings, the same key and pick offer 中国 where
            // the list above held 中秋.
            Do("bar 設定", "tap 關聯字", "check Assoc_CN_Radio on", "back");
            Keys("l");
            Phone.Run("tap Result_0");
            Assert.Contains("Button \"中国\"", Phone.Run("show"));
        }

        [Fact]
        public void TheMethodKeyCyclesTheEnabledMethodsAndIsRemembered()
        {
            StartReady();
            // With three checkboxes cleared, one tap of Key_IME reaches the 拼/繁 method, whose keys
            // carry Latin letters.
            Do("bar 設定", "tap 輸入法", "check IME_CheckBox_2 off", "check IME_CheckBox_3 off", "check IME_CheckBox_4 off", "back");
            Phone.Run("tap Key_IME");
            Assert.Contains("\"拼\\n繁\"", Line("Key_IME"));
            Assert.Contains("\"s\"", Line("Key_1_1"));
            // Method(5) ends on En here, not on the badge it gives in the theory above, so cleared
            // methods are skipped.
            Method(5);
            Assert.Contains("\"En\"", Line("Key_IME"));
        }

        [Fact]
        public void SymbolsAndSmileysHaveTwoPagesAndTheSameKeyReturns()
        {
            StartReady();
            Method(1);
            Phone.Run("tap Key_Symbols");
            // On the symbols page Key_Up flips between its two pages: @ from the first, 《 from the
            // second, then # from the first again.
            Do("tap Key_1_0", "tap Key_Up", "tap Key_1_3", "tap Key_Up", "tap Key_1_1");
            // A second tap of Key_Symbols returns to the method's own keys.
            Phone.Run("tap Key_Symbols");
            Assert.Contains("\"日\"", Line("Key_1_0"));

            // The smiley page works the same way, giving :) then T_T, and its key also returns to
            // the method.
            Do("tap Key_Smile", "tap Key_0_1", "tap Key_Up", "tap Key_0_3", "tap Key_Smile");
            Assert.Contains("\"@《#:)T_T│\"", Line("TextArea"));
            Assert.Contains("\"倉\"", Line("Key_IME"));
            Assert.Contains("\"手\"", Line("Key_0_0"));
        }

        [Fact]
        public void EditingKeysAndTheAppBarMoveAndChangeTheText()
        {
            StartReady();
            Keys("ab");
            Do("tap Key_Space", "tap Key_Enter");
            Keys("cd");
            // Enter prints as a backslash and n in the quoted text.
            Assert.Contains("\"ab \\ncd│\"", Line("TextArea"));

            // App bar button 2 moves the caret back one place, twice to just after the line break,
            // so Backspace removes that break. Button 3 then moves the caret forward one place.
            Do("bar 2", "bar 2", "tap Key_BackSpace");
            Assert.Contains("\"ab │cd\"", Line("TextArea"));
            Phone.Run("bar 3");
            Assert.Contains("\"ab c│d\"", Line("TextArea"));

            // Clearing empties the text, and redo restores all of it with the caret at the end.
            Phone.Run("tap TextArea_RemoveBtn");
            Assert.Contains("\"│\"", Line("TextArea"));
            Phone.Run("tap TextArea_ReDoBtn");
            Assert.Contains("\"ab cd│\"", Line("TextArea"));

            // App bar button 1 hides the keyboard and shows the text alone; a second tap brings
            // the keys back.
            Phone.Run("bar 1");
            string typing = Phone.Run("show");
            Assert.Contains("TextArea \"ab cd\"", typing);
            Assert.DoesNotContain("Key_0_0", typing);
            Phone.Run("bar 1");
            Assert.Contains("Key_0_0", Phone.Run("show"));

            // Holding Backspace for 3000 ms repeats the delete until the text is empty.
            Do("hold Key_BackSpace 3000");
            Assert.Contains("\"│\"", Line("TextArea"));
        }

        [Fact]
        public void EmojiPanelLoadsAPageInsertsItsTextAndSwitchesPages()
        {
            StartReady();
            Phone.Run("bar 0");
            Assert.Contains("Emoji_Panel", Phone.Run("show"));
            Phone.Run("tap Emoji_S1_LoadBtn");
            Assert.DoesNotContain("Emoji_S1_LoadBtn", Phone.Run("show"));
            Phone.Run("tap Emoji_S1_Line_1 1");
            Assert.Contains("\"😊│\"", Line("TextArea"));

            // WhatsApp_S3 switches the pivot to page S3, whose item must be loaded in turn.
            Phone.Run("tap WhatsApp_S3");
            Assert.Contains("Emoji_PivotItem_S3", Phone.Run("show"));
            Do("tap Emoji_S3_LoadBtn", "tap Emoji_S3_Line_1 0");
            Assert.Contains("\"😊🌸│\"", Line("TextArea"));
            // App bar button 0 toggles the emoji panel, so a second tap closes it.
            Phone.Run("bar 0");
            Assert.DoesNotContain("Emoji_Panel", Phone.Run("show"));
        }
    }
}
