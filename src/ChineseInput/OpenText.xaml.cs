/*
 * Shows the notes saved in Notes.fdb as a list and lets the user open, delete, pin or send each
 * one. Opening a note writes its name and content into record 0 of Temp.fdb, which is the shared
 * hand-off to the input page. The same open step runs in two ways. From the list, the page sets
 * App.NeedGoBack and goes back. From a pinned tile, OnNavigatedTo reads the ID from the query
 * string and navigates forward to MainPage. Deleting and pinning both find a note's tile by the
 * "/OpenText.xaml?ID=n" suffix that pinning puts on the tile's URI.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Navigation;

namespace ChineseInput
{
    public partial class OpenText : PhoneApplicationPage
    {
        public partial class NotesList
        {
            public int ID { get; set; }
            public string Image { get; set; }
            public string CreateDate { get; set; }
            public string FileName { get; set; }
            public string Content { get; set; }
        }

        public OpenText()
        {
            InitializeComponent();

            Load_Notes();
        }

        /// <summary>
        /// Rebuilds the list from the database each time it is called, so it runs both at
        /// construction and after each delete.
        /// </summary>
        private void Load_Notes()
        {
            List<NotesList> list = new List<NotesList>();

            FileDbNs.FileDb db = new FileDbNs.FileDb();
            db.Open("Notes.fdb");
            // Sorts the records by CreateDate, then by FileName for notes created at the same
            // moment.
            FileDbNs.Table db_Note = db.GetAllRecords(null, false, new string[] { "!CreateDate", "!FileName" });
            db.Close();

            if (db_Note != null && db_Note.Records.Count > 0)
            {
                foreach (var row in db_Note.Records)
                {
                    // CreateDate is stored as an OLE Automation date (a double) and is shown with
                    // the "F" full date/time pattern. The dark icon is used on the light theme and
                    // the white icon otherwise.
                    list.Add(new NotesList()
                    {
                        ID = (int)row["ID"],
                        Image = Class.Effects.IsLightTheme() == true ? "Notepad/Icons/Notes_b.png" : "Notepad/Icons/Notes_w.png",
                        CreateDate = string.Format("{0:F}", DateTime.FromOADate((double)row["CreateDate"])),
                        FileName = row["FileName"].ToString(),
                        Content = row["Content"].ToString()
                    });
                }

                // Clearing ItemsSource first makes the ListBox drop its old items before the new
                // list is bound, as happens after a delete.
                Notes_ListBox.ItemsSource = null;
                Notes_ListBox.ItemsSource = list;
                Notes_ListBox.UpdateLayout();
                NoNotes.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Covers both a null table and one with no records, showing the "no notes"
                // placeholder instead of an empty list.
                Notes_ListBox.ItemsSource = null;
                NoNotes.Visibility = Visibility.Visible;
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            try
            {
                // An ordinary navigation has no ID key, so this throws and the empty catch below
                // skips the whole tile path. A non-numeric ID fails at Convert and is skipped the
                // same way.
                string ID = NavigationContext.QueryString["ID"];
                int ID_No = Convert.ToInt32(ID);

                Class.Effects.Vibrate();
                // The prompt warns that opening a note discards the text being typed, because the
                // write to Temp.fdb below replaces it.
                MessageBoxResult alert = MessageBox.Show("開啟筆記將會刪除輸入中的文字。\n您還要繼續嗎？", "開啟筆記", MessageBoxButton.OKCancel);

                if (alert == MessageBoxResult.OK)
                {
                    Class.Effects.Vibrate();

                    string name = Database.GetData("Notes.fdb", ID_No, "FileName").ToString();
                    string content = Database.GetData("Notes.fdb", ID_No, "Content").ToString();

                    // For example, a note named "Shop" with content "milk" is stored as
                    // "[Title]Shop[/Title]\nmilk".
                    Database.UpdateRecord("Temp.fdb", 0, "Value", "[Title]" + name + "[/Title]\n" + content);

                    // Both answers lead to MainPage, because a launch from a tile has no page in
                    // the app to go back to.
                    NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                }
                else
                {
                    Class.Effects.Vibrate();

                    NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                }
            }
            catch { } //Solve the force close issue that trigger uri which been not declare ID.
        }

        private void OpenNote_ButtonClick(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();
            MessageBoxResult alert = MessageBox.Show("開啟筆記將會刪除輸入中的文字。\n您還要繼續嗎？", "開啟筆記", MessageBoxButton.OKCancel);

            if (alert == MessageBoxResult.OK)
            {
                Class.Effects.Vibrate();

                // The direct (int) unbox needs the Button's Tag to be a boxed int. The menu
                // handlers below use Convert.ToInt32, which also accepts strings and other numeric
                // types.
                string name = Database.GetData("Notes.fdb", (int)((Button)sender).Tag, "FileName").ToString();
                string content = Database.GetData("Notes.fdb", (int)((Button)sender).Tag, "Content").ToString();

                Database.UpdateRecord("Temp.fdb", 0, "Value", "[Title]" + name + "[/Title]\n" + content);
                
                // The flag is set before GoBack so that it is already in place when the previous
                // page is shown again.
                App.NeedGoBack = true;
                NavigationService.GoBack();
            }
            else
            {
                Class.Effects.Vibrate();
            }
        }

        private void DeleteNote_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();
            int ID_No = System.Convert.ToInt32(((MenuItem)sender).Tag);

            MessageBoxResult alert = MessageBox.Show("你確認要永久刪除這個筆記嗎？", "刪除筆記", MessageBoxButton.OKCancel);

            if (alert == MessageBoxResult.OK)
            {
                Class.Effects.Vibrate();

                // The record is removed first, so the reload below no longer shows the note. Its
                // tile is then deleted, so no tile is left pointing at the missing ID.
                Database.DeleteRecordByKey("Notes.fdb", ID_No);
                Load_Notes();

                // EndsWith on the full "/OpenText.xaml?ID=n" text tells IDs apart. For example,
                // the tile for ID 15 does not match a search for ID 5.
                var tile = Microsoft.Phone.Shell.ShellTile.ActiveTiles
                    .FirstOrDefault(x => x.NavigationUri.ToString().EndsWith("/OpenText.xaml?ID=" + ID_No.ToString()));
                if (tile != null)
                {
                    tile.Delete();
                }
            }
            else
            {
                Class.Effects.Vibrate();
            }
        }

        private void PinToTile_Click(object sender, RoutedEventArgs e)
        {
            int ID_No = System.Convert.ToInt32(((MenuItem)sender).Tag);

            Microsoft.Phone.Shell.ShellTile tile = Microsoft.Phone.Shell.ShellTile.ActiveTiles
                    .FirstOrDefault(x => x.NavigationUri.ToString().EndsWith("/OpenText.xaml?ID=" + ID_No.ToString()));
            // Both branches create the same tile, so pinning a note that is already pinned
            // replaces its tile with one that holds the note's current name and content.
            if (tile == null)
            {
                // The note's name goes on both faces of the tile, and its content goes on the
                // back.
                Microsoft.Phone.Shell.StandardTileData TileData = new Microsoft.Phone.Shell.StandardTileData
                {
                    BackgroundImage = new Uri("icons/Notepad.png", UriKind.Relative),
                    Title = Database.GetData("Notes.fdb", ID_No, "FileName").ToString(),
                    BackTitle = Database.GetData("Notes.fdb", ID_No, "FileName").ToString(),
                    BackContent = Database.GetData("Notes.fdb", ID_No, "Content").ToString(),
                };

                Microsoft.Phone.Shell.ShellTile.Create(new Uri("/OpenText.xaml?ID=" + ID_No.ToString(), UriKind.Relative), TileData);
            }
            else
            {
                tile.Delete();

                Microsoft.Phone.Shell.StandardTileData TileData = new Microsoft.Phone.Shell.StandardTileData
                {
                    BackgroundImage = new Uri("icons/Notepad.png", UriKind.Relative),
                    Title = Database.GetData("Notes.fdb", ID_No, "FileName").ToString(),
                    BackTitle = Database.GetData("Notes.fdb", ID_No, "FileName").ToString(),
                    BackContent = Database.GetData("Notes.fdb", ID_No, "Content").ToString(),
                };

                Microsoft.Phone.Shell.ShellTile.Create(new Uri("/OpenText.xaml?ID=" + ID_No.ToString(), UriKind.Relative), TileData);
            }
        }

        private void SendSMS_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();
            // The Tag is bound to the note's Content, so the message body is carried, escaped, in
            // the Msg query value.
            string LinkText = (string)((MenuItem)sender).Tag;
            NavigationService.Navigate(new Uri("/SelectContact/SelectContact.xaml?type=SMS&Msg=" + Uri.EscapeDataString(LinkText), UriKind.Relative));
        }

        private void SendEmail_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();
            // Same scheme as the SMS handler, with type=Email. Escaping keeps characters such as
            // '&' or '#' in the note from breaking up the query string.
            string LinkText = (string)((MenuItem)sender).Tag;
            NavigationService.Navigate(new Uri("/SelectContact/SelectContact.xaml?type=Email&Msg=" + Uri.EscapeDataString(LinkText), UriKind.Relative));
        }
    }
}
