using System.Windows;
using Microsoft.Phone.Tasks;

namespace ChineseInput
{
    /// <summary>
    /// The app's store entries: its about information and its page in the store.
    /// </summary>
    public sealed class Marketplace
    {
        public static void About()
        {
            string Version = typeof(Marketplace).Assembly.GetName().Version.ToString();
            MessageBox.Show("中文輸入法+\n版本 " + Version, "關於", MessageBoxButton.OK);
        }

        /// <summary>
        /// With no content identifier the store shows this app's own page.
        /// </summary>
        public static void BuyNow()
        {
            MarketplaceDetailTask Task = new MarketplaceDetailTask();
            Task.ContentType = MarketplaceContentType.Applications;
            Task.Show();
        }
    }
}
