/*
 * Page of extra actions: each button handler vibrates, then opens another page, a system task or a
 * popup. The trial flag from App hides the buy and gift buttons once the app is bought, and blocks
 * search while in trial. The popup field links the technique button to the Back key, which closes
 * an open popup instead of leaving the page. OnNavigatedTo honours a one-shot App.NeedGoBack flag
 * by going straight back again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Devices;
using System.Device.Location;
using System.ComponentModel;
using System.Windows.Threading;
using ChineseInput.Class;

namespace ChineseInput
{
    public partial class Others : PhoneApplicationPage
    {
        /// <summary>
        /// Null until the technique button is first pressed; each press replaces it with a new
        /// popup.
        /// </summary>
        Popup popup;

        #region Main
        public Others()
        {
            InitializeComponent();

            SaveNote_Btn.Click += new RoutedEventHandler(SaveNote_Btn_Click);
            OpenNote_Btn.Click += new RoutedEventHandler(OpenNote_Btn_Click);
            Search_Btn.Click += new RoutedEventHandler(Search_Btn_Click);
            Technique_Btn.Click += new RoutedEventHandler(Technique_Btn_Click);
            BuyThisApp_Btn.Click += new RoutedEventHandler(BuyThisApp_Btn_Click);
            Gift_Btn.Click += new RoutedEventHandler(Gift_Btn_Click);

            if (!App.isTrial)
            {
                BuyThisApp_Btn.Visibility = Visibility.Collapsed;
                Gift_Btn.Visibility = Visibility.Collapsed;
            }
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // The flag is cleared before going back so it acts only once; a later visit to this
            // page stays put.
            if (App.NeedGoBack)
            {
                App.NeedGoBack = false;
                NavigationService.GoBack();
            }
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            base.OnBackKeyPress(e);

            try
            {
                // Before the first technique press popup is null, so this line throws. The empty
                // catch absorbs that, and Back then leaves the page as usual.
                if (popup.IsOpen == true)
                {
                    e.Cancel = true;
                    popup.IsOpen = false;
                }
            }
            catch { }
        }
        #endregion

        private void SaveNote_Btn_Click(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();
            this.NavigationService.Navigate(new Uri("/SaveText.xaml", UriKind.Relative));
        }

        private void OpenNote_Btn_Click(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();
            this.NavigationService.Navigate(new Uri("/OpenText.xaml", UriKind.Relative));
        }

        private void Search_Btn_Click(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();

            if (App.isTrial)
            {
                MessageBox.Show("對不起，此功能不能在試用版使用。\n請購買此程式以解除試用限制。", "試用限制", MessageBoxButton.OK);
            }
            else
            {
                // Reads the text kept in Temp.fdb. Every branch below removes the vertical bar "│"
                // from it before sending it anywhere.
                string temptext = Database.GetData("Temp.fdb", 0, "Value").ToString();
                // Drops a leading title block and one separator after it. For example,
                // "[Title]Ab[/Title]\nHi" has the closing tag at 9, so the text starts at 9 + 9 =
                // 18 and gives "Hi". A title block with nothing after it leaves no text.
                if (temptext.StartsWith("[Title]") && temptext.IndexOf("[/Title]") > 0)
                    temptext = temptext.Substring(Math.Min(temptext.IndexOf("[/Title]") + 9, temptext.Length));

                // DefaultIndex picks the search target: 0 opens the in-app SelectSearch page with
                // the text as query parameter q, 1 hands it to the phone's search task, and any
                // other value fills the user's DefaultSearch address template.
                if (Setting.DefaultIndex == 0)
                {
                    this.NavigationService.Navigate(new Uri("/SelectSearch.xaml?q=" + Uri.EscapeDataString(temptext.Replace("│", "")), UriKind.Relative));
                }
                else if (Setting.DefaultIndex == 1)
                {
                    SearchTask Task = new SearchTask();
                    Task.SearchQuery = temptext.Replace("│", "");
                    Task.Show();
                }
                else
                {
                    WebBrowserTask Browser = new WebBrowserTask();
                    // Spaces become %20 and the text replaces the SEARCHTEXT marker in the
                    // template before the whole address is escaped.
                    Browser.URL = Uri.EscapeDataString(Uri.EscapeUriString(Setting.DefaultSearch.Replace("SEARCHTEXT", temptext.Replace("│", "").Replace(" ", "%20"))));
                    Browser.Show();
                }
            }
        }

        private void Technique_Btn_Click(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();

            popup = new Popup();
            popup.Child = new PopupTechnique();
            popup.IsOpen = true;
        }

        private void BuyThisApp_Btn_Click(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();
            Marketplace.BuyNow();
        }

        private void Gift_Btn_Click(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();
            this.NavigationService.Navigate(new Uri("/GiftCode.xaml", UriKind.Relative));
        }
    }
}
