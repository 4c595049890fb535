using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace ChineseInput
{
    public partial class SelectSearch : PhoneApplicationPage
    {
        string query = "";

        /// <summary>
        /// Lists the providers of Setting.DefaultSearchList that have a link to open.
        /// </summary>
        public SelectSearch()
        {
            InitializeComponent();
            Search_ListBox.ItemsSource = Setting.DefaultSearchList.Where(x => !string.IsNullOrEmpty(x.Link)).ToList();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            if (NavigationContext.QueryString.ContainsKey("q")) query = NavigationContext.QueryString["q"];
        }

        /// <summary>
        /// Opens the browser on the provider's link with SEARCHTEXT replaced by the query, as Others
        /// does for the default provider.
        /// </summary>
        private void Search_ButtonClick(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();
            string Link = (string)((Button)sender).Tag;
            WebBrowserTask Browser = new WebBrowserTask();
            Browser.URL = Uri.EscapeDataString(Uri.EscapeUriString(Link.Replace("SEARCHTEXT", query.Replace(" ", "%20"))));
            Browser.Show();
        }
    }
}
