/*
 * Switches the phone's idle-detection modes. One setter controls whether the app keeps running
 * under the lock screen, the other whether the screen locks itself. Each Ask method shows an
 * OK/Cancel prompt, calls its setter with true on OK and false otherwise, and returns the same
 * value.
 */
using Microsoft.Phone.Shell;
using System.Windows;

namespace ChineseInput.Detection
{
    public sealed class DetectionMode
    {
        //设置是否在锁屏状态下运行
        public static void SetRunUnderScreenLock(bool IsEnabled)
        {
            if (IsEnabled)
            {
                // Both assignments sit in empty catches, so a mode change the platform rejects is
                // ignored and the method returns normally.
                try { PhoneApplicationService.Current.ApplicationIdleDetectionMode = IdleDetectionMode.Disabled; }
                catch { }
            }
            else
            {
                try { PhoneApplicationService.Current.ApplicationIdleDetectionMode = IdleDetectionMode.Enabled; }
                catch { }
            }
        }

        //设置阻止锁屏
        public static void SetDisableScreenLock(bool IsEnabled)
        {
            // No catch here, so any exception from setting the mode reaches the caller, including
            // AskDisableScreenLock.
            if (IsEnabled)
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            else
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Enabled;
        }

        //是否在锁屏状态下
        public static bool AskRunUnderScreenLock()
        {
            MessageBoxResult result = MessageBox.Show("本程序強烈建議閣下將程序設置為可於螢屏鎖上後運行。\n\n請按 [ok] 執行建議動作，或\n請按 [cancel] 忽略。",
                                                            "螢幕鎖上後運行", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                SetRunUnderScreenLock(true);
                return true;
            }
            else
            {
                SetRunUnderScreenLock(false);
                return false;
            }
        }

        //是否自动锁屏
        public static bool AskDisableScreenLock()
        {
            MessageBoxResult result = MessageBox.Show("本程序強烈建議閣下將程序設置為停止自動鎖上螢幕。\n\n請按 [ok] 執行建議動作，或\n請按 [cancel] 忽略。",
                                                          "停止自動鎖上螢幕", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                SetDisableScreenLock(true);
                return true;
            }
            else
            {
                SetDisableScreenLock(false);
                return false;
            }
        }
    }
}
