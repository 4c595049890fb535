/*
 * Runs the application's lifecycle: the constructor hooks exception handling, builds the root
 * frame and prepares the first-run database, then Launching creates the remaining databases, loads
 * settings and decides the trial state. The static TextArea_Text holds the text being edited. On
 * deactivation or closing that text is stored in record 0 of Temp.fdb and copied to the clipboard
 * with a leading title block cut off, or a fixed message is copied instead for trial users.
 * Activation recomputes the trial flag, so an activated gift code keeps it false.
 */
namespace ChineseInput
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Marketplace;
    using Microsoft.Phone.Shell;
    using ChineseInput.Class;

    public partial class App : Application
    {
        /// <summary>
        /// Guards InitializePhoneApplication so the frame and its handlers are set up only once.
        /// </summary>
        private bool phoneApplicationInitialized = false;
        public PhoneApplicationFrame RootFrame { get; private set; }
        
        public App()
        {
            // 初始化程序代碼只能執行一次。
            UnhandledException += new EventHandler<ApplicationUnhandledExceptionEventArgs>(Application_UnhandledException);
            InitializeComponent();
            InitializePhoneApplication();
            //===Setting===
            NeedGoBack = false;
            // Runs in the constructor, so it happens before Application_Launching reads the Mode
            // field of FirstTime.fdb.
            FirstTimeRun.FirstTime_DB();

            // 將除錯已國訊顯示在執行 Silverlight 時。
            if (Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
                // Keeps the screen from locking while a debugger is attached.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        /// <summary>
        /// Shared by every page; Deactivated and Closing save and copy whatever it holds at that
        /// moment.
        /// </summary>
        public static string TextArea_Text { get; set; }
        /// <summary>
        /// True when the license reports a trial and no gift code is activated; set at launch and
        /// again on every activation.
        /// </summary>
        public static bool isTrial { get; set; }
        public static bool NeedGoBack { get; set; }
        /// <summary>
        /// Queried at launch and again on each activation.
        /// </summary>
        LicenseInformation licenseInfo = new LicenseInformation();

        /// <summary>
        /// Ends the app by throwing QuitException; Application_UnhandledException does not set
        /// Handled on it.
        /// </summary>
        public static void Quit()
        {
            //跳出程式
            throw new QuitException();
        }

        /// <summary>
        /// Private, so only App can throw it, and no shown code catches it by type.
        /// </summary>
        private class QuitException : Exception
        {
            public QuitException()
            {
                //不進行任何動作
            }
        }

        // 啟動期間執行的代碼 (您可以在此加入啟動程式碼)
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            // The notice appears only when Mode is true, and before the database setup calls below
            // run.
            if ((bool)Database.GetData("FirstTime.fdb", 0, "Mode"))
                MessageBox.Show("第一次啟動程序需要花一點時間設定資料庫，請您耐心稍候。", "程式資訊", MessageBoxButton.OK);
            Database.Temp_DB();
            GiftCode.AddValue_DB();
            Setting.Setting_DB();
            // Reads settings only after Setting_DB has run.
            Setting.GetSetting();
            SaveText.Notes_DB();
            isTrial = licenseInfo.IsTrial();
            // An activated gift code overrides the store license.
            if (GiftCode.Activated) isTrial = false;
            if (isTrial)
                MessageBox.Show("Nokia Windows Phone 用戶可以透過 Nokia Collection 免費下載 [中文輸入法+]。", "Nokia 優惠", MessageBoxButton.OK);
        }

        // 應用程式啟用 (切換到前景) 時執行的代碼
        // 除非應用程式已終結，否則不會叫用此代碼
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            isTrial = licenseInfo.IsTrial();
            if (GiftCode.Activated) isTrial = false;
        }
        // 應用程式停用 (傳送到背景) 時執行的代碼
        // 除非應用程式已終結，否則不會叫用此代碼
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            // Saved before the title is cut off, so Temp.fdb keeps the full text with any [Title]
            // block, while TextArea_Text itself is reassigned without it.
            Database.UpdateRecord("Temp.fdb", 0, "Value", TextArea_Text);
            // Here IndexOf > 0 just means the closing tag exists, because text starting with
            // "[Title]" cannot have "[/Title]" at index 0.
            if (TextArea_Text.StartsWith("[Title]") && TextArea_Text.IndexOf("[/Title]") > 0)
            {
                // The +9 skips the 8-character "[/Title]" tag plus one more character. With the
                // tag at index 10, the copied text starts at index 19, or is empty when nothing
                // follows the tag.
                TextArea_Text = TextArea_Text.Substring(Math.Min(TextArea_Text.IndexOf("[/Title]") + 9, TextArea_Text.Length));
            }
            // Trial users get a fixed message on the clipboard instead of their text. Others get
            // the text with every '│' removed, passed through Replace.ReplaceByTargetFile with an
            // emoji list file.
            if (isTrial) Clipboard.SetText("[筆劃輸入法+] 試用版不支援文字複製，請購買程式以解除限制。");
            else Clipboard.SetText(Class.Replace.ReplaceByTargetFile(TextArea_Text.Replace("│", ""), @"Data/Emoji/WhatsApp_All.txt"));
        }

        //===========下列為手機結束時的程式碼==========
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            // Same steps as Application_Deactivated, so the saved text and the clipboard end up
            // the same whichever way the app leaves.
            Database.UpdateRecord("Temp.fdb", 0, "Value", TextArea_Text);
            if (TextArea_Text.StartsWith("[Title]") && TextArea_Text.IndexOf("[/Title]") > 0)
            {
                TextArea_Text = TextArea_Text.Substring(Math.Min(TextArea_Text.IndexOf("[/Title]") + 9, TextArea_Text.Length));
            }
            if (isTrial) Clipboard.SetText("[筆劃輸入法+] 試用版不支援文字複製，請購買程式以解除限制。");
            else Clipboard.SetText(Class.Replace.ReplaceByTargetFile(TextArea_Text.Replace("│", ""), @"Data/Emoji/WhatsApp_All.txt"));
        }

        // 導覽失敗時執行的代碼
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Breaks into the debugger only when one is attached; otherwise the failure is ignored
            // here.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // 導覽失敗；中斷到偵錯工具
                System.Diagnostics.Debugger.Break();
            }
        }

        // 發生未處理的例外狀況時執行的代碼
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Without a debugger the exception is left as it is, since e.Handled is never set.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // 發生未處理的例外狀況；中斷到偵錯工具
                System.Diagnostics.Debugger.Break();
            }
        }

        #region Phone 應用程式初始化

        // 除非已針對快速啟動進行執行個體化或初始啟動，
        // 否則請勿新增任何其他下列初始化程式代碼
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // 建立框架但先不將它指派給 RootVisual；這可讓啟動畫面延續。
            RootFrame = new PhoneApplicationFrame();
            // CompleteInitializePhoneApplication sets RootVisual on the first Navigated event and
            // then unsubscribes itself.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 處理導覽失敗
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Set last, so any second call returns at the guard above.
            phoneApplicationInitialized = true;
        }

        // 除非已針對快速啟動進行執行個體化或初始啟動，
        // 否則請勿新增任何其他下列初始化程式代碼
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 設定 root visual 以允許應用程式據以轉譯影像到螢幕
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 移除此處理常式，因為在第一   次導覽後不會需要
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
