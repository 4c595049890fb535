/*
 * Tests sharing, SMS and email sending, and traditional/simplified conversion on the main page.
 * They run through the phone commands from PhoneTest and assert on the printed tasks and element
 * lines. Sharing and sending show a trial notice unless SetTrial(false) is in force. The sent text
 * is what TextArea holds, without its title block and caret mark.
 */
using System;
using Xunit;

namespace ChineseInput.Tests
{
    public class SendTests : PhoneTest
    {
        [Fact]
        public void ShareIsATrialNoticeAndWhenPaidSharesTheTextWithoutTitleAndMark()
        {
            StartReady();
            Keys("hi");
            // In trial mode, sharing prints the notice and launches no task.
            string trial = Phone.Run("bar 發佈到社交網站");
            Assert.Contains("[試用限制]", trial);
            Assert.DoesNotContain("ShareStatusTask", trial);

            Phone.SetTrial(false);
            Do("leave", "return");
            Phone.Run("type TextArea [Title]筆記[/Title]\nhi│");
            // The status drops the title block and the caret mark, leaving "hi".
            Assert.Contains("Task ShareStatusTask Status=\"hi\"", Phone.Run("bar 發佈到社交網站"));
            Phone.Run("type TextArea [Title]筆記[/Title]");
            Assert.Contains("Task ShareStatusTask Status=\"\"", Phone.Run("bar 發佈到社交網站"));
        }

        [Fact]
        public void ContactsAreListedNewestFirstEditedMovedDeletedAndMessaged()
        {
            Phone.SetTrial(false);
            StartReady();
            Keys("hi");
            // "contact" adds an address-book entry. The first "bar 0" opens the add form, and the
            // next, with the name empty, is refused.
            Do("contact 陳大文 91234567 chan@example.com", "bar 發送短訊", "bar 0");
            Assert.Contains("[無效輸入] 請輸入聯絡人名稱。", Phone.Run("bar 0"));
            Phone.Run("type Add_Name 張三");
            Assert.Contains("[無效輸入] 請輸入聯絡人資料。", Phone.Run("bar 0"));
            // Adding 123 saves 張三, and the next "bar 0" opens a new form. Picking the filtered
            // contact fills both name and number, and Add_Tel reads 91234567.
            Do("type Add_Tel 123", "bar 0", "bar 0", "tap Add_Select_Name", "type contactFilterString 陳", "tap ContactResultsData 0");
            Assert.Contains("\"91234567\"", Line("Add_Tel"));
            // The queued number replaces the picked one when Add_Select_Tel is tapped, so the
            // saved contact has 98765432 and is listed above 張三.
            Do("choose 98765432", "tap Add_Select_Tel", "bar 0");
            string list = Phone.Run("show");
            Assert.True(list.IndexOf("陳大文") < list.IndexOf("張三"));
            Assert.Contains("98765432", list);

            // After the move, 張三 is at place 0, so the edit changes its number to 555, and tapping
            // it sends to 555 with the main text as body.
            Do("menu ListBox_SMS 1 移至最前", "menu ListBox_SMS 0 編輯", "type Edit_Tel 555", "bar 0");
            Assert.Contains("\"555\"", Phone.Run("show"));
            Assert.Contains("Task SmsComposeTask To=\"555\" Body=\"hi\"", Phone.Run("tap ListBox_SMS 0"));

            // Cancel keeps 陳大文 on the first delete; the OK queued next lets the second delete
            // remove it.
            Do("leave", "return", "answer Cancel", "menu ListBox_SMS 1 刪除");
            Assert.Contains("陳大文", Phone.Run("show"));
            Do("answer OK", "menu ListBox_SMS 1 刪除");
            Assert.DoesNotContain("陳大文", Phone.Run("show"));
            // "bar 1" composes an SMS with no recipient.
            Assert.Contains("Task SmsComposeTask Body=\"hi\"", Phone.Run("bar 1"));

            Do("back", "bar 發送電子郵件");
            string emails = Phone.Run("show");
            Assert.Contains("技術支援", emails);
            Assert.DoesNotContain("張三", emails);
            // The email list has its own support entry at place 0 and does not show the SMS
            // contacts.
            Assert.Contains("Task EmailComposeTask To=\"support@vendor.example\" Body=\"hi\"", Phone.Run("tap ListBox_Email 0"));
        }

        [Fact]
        public void SendingInTheTrialShowsTheNoticeOnly()
        {
            StartReady();
            Do("bar 發送電子郵件");
            // Both an email entry and "bar 1" give the trial notice and start no task.
            string sent = Do("tap ListBox_Email 0", "bar 1");
            Assert.Contains("[試用限制]", sent);
            Assert.DoesNotContain("Task", sent);
        }

        [Fact]
        public void TraditionalAndSimplifiedConvertTheWholeTextAndEmptyTextDoesNothing()
        {
            StartReady();
            Phone.Run("type TextArea 漢語的書│");
            Phone.Run("bar 繁體轉簡體");
            Assert.Contains("\"汉语的书│\"", Line("TextArea"));
            Phone.Run("bar 簡體轉繁體");
            Assert.Contains("\"漢語的書│\"", Line("TextArea"));

            // A failed request says so and leaves the text as it was.
            string path = Environment.GetEnvironmentVariable("PATH");
            // With PATH emptied, the conversion request fails. The finally restores PATH even if
            // the assertion throws, so later commands run normally.
            Environment.SetEnvironmentVariable("PATH", "");
            try { Assert.Contains("[未能連接到伺服器]", Phone.Run("bar 繁體轉簡體")); }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            Assert.Contains("\"漢語的書│\"", Line("TextArea"));

            // Text of spaces only is not sent: the caret stays before the space.
            Do("type TextArea │", "tap Key_Space", "bar 2", "bar 繁體轉簡體");
            // The caret stays before the typed space, and no LoadingBar appears, so no request was
            // made.
            Assert.Contains("\"│ \"", Line("TextArea"));
            Assert.DoesNotContain("LoadingBar", Phone.Run("show"));
        }
    }
}
