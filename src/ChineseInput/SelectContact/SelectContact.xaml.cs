/*
 * Lets the user pick a contact saved in the local FileDb file "Contact.fdb" and send a message to
 * them by SMS or email, and lets them add, edit, reorder or delete those contacts. Navigation
 * supplies a "type" of SMS or Email, and the message comes either from the query string or from
 * the first record of "Temp.fdb". Loading_Data then lists the contacts that have a non-empty Tel
 * or Email, with the most recent UpdateTime first. Four panels (Select_Contact, Add_Contact,
 * Edit_Contact and Search_Contact) are swapped by toggling Visibility, and the application bar
 * buttons are rebuilt to match each panel. Sending to a contact, or moving it, refreshes its
 * UpdateTime so it rises to the top of the list.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FileDbNs;

namespace ChineseInput
{
    public partial class SelectContact : PhoneApplicationPage
    {
        /// <summary>
        /// Holds "Add" or "Edit", copied from the Tag of the lookup button in People_Lookup_Click.
        /// OnBackKeyPress and ContactResultsData_Tap read it to decide which form to restore and
        /// fill. It is null until a lookup button is pressed, and then neither form is chosen.
        /// </summary>
        string Target;
        /// <summary>
        /// Holds "SMS" or "Email" from the query string. It picks the list filter, the list box,
        /// the icons and the send handler on the bar. Loading_Data treats any value other than
        /// "SMS" as email, but Appbar_Menu rebuilds the buttons only for those two exact values.
        /// </summary>
        string type = null;
        /// <summary>
        /// The text handed to the compose tasks as the body, kept after any leading
        /// "[Title]...[/Title]" block is stripped in OnNavigatedTo.
        /// </summary>
        string Msg = null;

        /// <summary>
        /// Builds the page with only the selection panel showing, after making sure the contact
        /// file exists.
        /// </summary>
        public SelectContact()
        {
            InitializeComponent();

            // Runs before anything else on the page so that Contact.fdb exists, with its schema,
            // by the time OnNavigatedTo calls Loading_Data.
            Contact_DB();

            Select_Contact.Visibility = Visibility.Visible;
            Add_Contact.Visibility = Visibility.Collapsed;
            Edit_Contact.Visibility = Visibility.Collapsed;
            Search_Contact.Visibility = Visibility.Collapsed;
                       
            // Connect events to the handler
            contactFilterString.TextChanged += new TextChangedEventHandler(contactFilterString_TextChanged);

            // On a light theme, each picker button is replaced by its "_Black" twin. Only one of
            // each pair is visible at a time.
            if (Class.Effects.IsLightTheme())
            {
                Add_Select_Name.Visibility = Visibility.Collapsed;
                Add_Select_Name_Black.Visibility = Visibility.Visible;
                Add_Select_Tel.Visibility = Visibility.Collapsed;
                Add_Select_Tel_Black.Visibility = Visibility.Visible;
                Add_Select_Email.Visibility = Visibility.Collapsed;
                Add_Select_Email_Black.Visibility = Visibility.Visible;

                Edit_Select_Name.Visibility = Visibility.Collapsed;
                Edit_Select_Name_Black.Visibility = Visibility.Visible;
                Edit_Select_Tel.Visibility = Visibility.Collapsed;
                Edit_Select_Tel_Black.Visibility = Visibility.Visible;
                Edit_Select_Email.Visibility = Visibility.Collapsed;
                Edit_Select_Email_Black.Visibility = Visibility.Visible;

            }

            // Both twins of every button are wired to the same handler. The handlers tell the add
            // form from the edit form by the sender's Name (Select_Tel, Select_Email) or by its
            // Tag (People_Lookup_Click), not by which twin was pressed.
            Add_Select_Name.Click += new RoutedEventHandler(People_Lookup_Click);
            Add_Select_Name_Black.Click += new RoutedEventHandler(People_Lookup_Click);
            Edit_Select_Name.Click += new RoutedEventHandler(People_Lookup_Click);
            Edit_Select_Name_Black.Click += new RoutedEventHandler(People_Lookup_Click);
            Add_Select_Tel.Click += new RoutedEventHandler(Select_Tel);
            Add_Select_Email.Click += new RoutedEventHandler(Select_Email);
            Edit_Select_Tel.Click += new RoutedEventHandler(Select_Tel);
            Edit_Select_Email.Click += new RoutedEventHandler(Select_Email);

            Add_Select_Tel_Black.Click += new RoutedEventHandler(Select_Tel);
            Add_Select_Email_Black.Click += new RoutedEventHandler(Select_Email);
            Edit_Select_Tel_Black.Click += new RoutedEventHandler(Select_Tel);
            Edit_Select_Email_Black.Click += new RoutedEventHandler(Select_Email);

        }

        /// <summary>
        /// Reads the navigation parameters, rebuilds the bar and the list, and then decides whether
        /// the bar should show. This also runs on return from a compose task or a chooser.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            IDictionary<string, string> parameters = NavigationContext.QueryString;

            // When both keys are present the message comes straight from the query string. When
            // only "type" is present it comes from the "Value" column of record 0 in Temp.fdb.
            // With no "type" key, the list and the bar are left as they were.
            if (parameters.ContainsKey("type") && parameters.ContainsKey("Msg"))
            {
                type = parameters["type"];
                // The strip keeps the text after "[/Title]" and one more character, since the tag
                // is 8 characters long and the start adds 9. For "[Title]AB[/Title]\nHi" the tag
                // starts at 9, so the kept text starts at 18 and is "Hi". With nothing after the
                // tag the kept text is empty.
                Msg = parameters["Msg"];

                // 摘要：如果實心黑網查詢時，要清除網址。
                if (Msg.StartsWith("[Title]") && (Msg.IndexOf("[/Title]") > 0))
                    Msg = Msg.Substring(Math.Min(Msg.IndexOf("[/Title]") + 9, Msg.Length));

                // The bar is rebuilt only while it holds at least two buttons. With one button, as
                // the add and edit forms leave it, the save button is kept.
                if (ApplicationBar.Buttons.Count > 1)
                    Appbar_Menu(type);
                Loading_Data(type);
            }
            else
                if (parameters.ContainsKey("type"))
                {
                    type = parameters["type"];

                    // This is the second source of the message, used when the caller passes only
                    // the type.
                    Msg = Database.GetData("Temp.fdb", 0, "Value").ToString();

                    // 摘要：如果實心黑網查詢時，要清除網址。
                    if (Msg.StartsWith("[Title]") && (Msg.IndexOf("[/Title]") > 0))
                        Msg = Msg.Substring(Math.Min(Msg.IndexOf("[/Title]") + 9, Msg.Length));


                    if (ApplicationBar.Buttons.Count > 1)
                        Appbar_Menu(type);
                    Loading_Data(type);
                }

            // Cleared on every arrival, because the send handlers show Loading before they open a
            // compose task.
            Loading.Visibility = Visibility.Collapsed;

            // Keeps the bar hidden while the search panel is open, matching People_Lookup_Click.
            if (Search_Contact.Visibility == Visibility.Visible)
                ApplicationBar.IsVisible = false;
            else
                ApplicationBar.IsVisible = true;

        }

        /// <summary>
        /// Makes the Back key go back one panel at a time: from search to the form named by Target,
        /// and from a form to the list. Only when the list is showing does Back leave the page.
        /// </summary>
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            if (Search_Contact.Visibility == Visibility.Visible)
            {
                e.Cancel = true;
                Search_Contact.Visibility = Visibility.Collapsed;

                Add_Contact.Visibility = Visibility.Collapsed;
                Edit_Contact.Visibility = Visibility.Collapsed;
                if (Target == "Add")
                    Add_Contact.Visibility = Visibility.Visible;
                if (Target == "Edit")
                    Edit_Contact.Visibility = Visibility.Visible;

                // Keeps a name the user typed into the search box but never matched, by copying it
                // into the name field of the form being returned to.
                if (!string.IsNullOrWhiteSpace(contactFilterString.Text))
                    (Target == "Edit" ? Edit_Name : Add_Name).Text = contactFilterString.Text;

                ApplicationBar.IsVisible = true;
            }
            else
                if (Add_Contact.Visibility == Visibility.Visible || Edit_Contact.Visibility == Visibility.Visible)
                {
                    e.Cancel = true;
                    Add_Contact.Visibility = Visibility.Collapsed;
                    Edit_Contact.Visibility = Visibility.Collapsed;
                    Select_Contact.Visibility = Visibility.Visible;
                    // Restores the add and send buttons that were replaced when the form opened.
                    Appbar_Menu(type);
                }


        }

        /// <summary>
        /// For "SMS" or "Email", slot 0 becomes the add-contact button and slot 1 becomes a send
        /// button with no recipient. Everything from slot 2 on is removed. For any other value only
        /// the menu items are cleared.
        /// </summary>
        private void Appbar_Menu(string type)
        {
            if (type == "SMS")
            {
                UpdateAppbarButton(0, "SelectContact/Icons/add_w.png", "", "新增聯絡人", true, true, Add_Contact_Click);
                UpdateAppbarButton(1, "SelectContact/Icons/SendSMS48x48.png", "", "直接發送", true, true, SendSMS_Click);
                RemoveAppbarButton(2);
            }
            else
                if (type == "Email")
                {
                    UpdateAppbarButton(0, "SelectContact/Icons/add_w.png", "", "新增聯絡人", true, true, Add_Contact_Click);
                    UpdateAppbarButton(1, "SelectContact/Icons/SendEmail48x48.png", "", "直接發送", true, true, SendEmail_Click);
                    RemoveAppbarButton(2);
                }
            // Called with 0, so every menu item is removed.
            RemoveMenuItem(0);
        }

        // 作用：依據給予的陣列中斷值，清除指定的按鈕。
        // 輸入：index 為按鈕的順序 
        // 備註：Left ~ 被清除的左邊最少按鈕數
        private void RemoveAppbarButton(int Left)
        {
            // Removes every button from index Left to the end. For example, with 3 buttons and
            // Left = 1, it removes index 2 and then index 1, leaving only button 0. When Left is
            // at or past Count, nothing changes.
            if (Left < ApplicationBar.Buttons.Count)  // 只清除有存在的功能。
            {
                // 只能在這裡，以及多工作業時進行初始化，如果在按鈕重填前進行初始化，程式反而不能順跑。
                var oldButton = new ApplicationBarIconButton();

                // Counts down so that removing one button does not shift the indices still to be
                // visited.
                for (int Index = ApplicationBar.Buttons.Count - 1; Index >= Left; Index--)
                {
                    oldButton = ApplicationBar.Buttons[Index] as ApplicationBarIconButton;
                    ApplicationBar.Buttons.Remove(oldButton);
                }
            }
        }

        /// <summary>
        /// Works like RemoveAppbarButton, but on the menu items.
        /// </summary>
        private void RemoveMenuItem(int Left)
        {
            if (Left < ApplicationBar.MenuItems.Count)  // 只清除有存在的功能。
            {
                // 只能在這裡，以及多工作業時進行初始化，如果在按鈕重填前進行初始化，程式反而不能順跑。
                var oldMenu = new ApplicationBarMenuItem();

                for (int Index = ApplicationBar.MenuItems.Count - 1; Index >= Left; Index--)
                {
                    oldMenu = ApplicationBar.MenuItems[Index] as ApplicationBarMenuItem;
                    ApplicationBar.MenuItems.Remove(oldMenu);
                }
            }
        }


        // 摘要：更新按鈕的設定項目。
        // 參數：index-按鈕的左右順序；iconuri-圖片位置；uriString-移動到的地址；visibility-是否要顯示該按鈕；IsEnabled-
        private void UpdateAppbarButton(Int32 index, string iconuri, string uriString, string text, bool visibility, bool IsEnabled, EventHandler handler)
        {
            // Replaces whatever sits at index. The old button is removed, and when visibility is
            // true a new one is built and inserted at the same index. Each rebuild therefore
            // carries only the handler passed in, and click handlers never pile up on a reused
            // button. When visibility is false, the slot is simply removed and later buttons shift
            // left.
            ApplicationBarIconButton button = null;

            if (ApplicationBar.Buttons.Count > index)
                button = ApplicationBar.Buttons[index] as ApplicationBarIconButton;


            if (button != null)
                ApplicationBar.Buttons.Remove(button);

            if (visibility)
            {
                // The Uri built from uriString only satisfies the constructor. The icon actually
                // shown comes from IconUri on the next line, and every caller here passes "".
                button = new ApplicationBarIconButton(new Uri(uriString, UriKind.Relative)); // 建立選項按鈕併顯示
                button.IconUri = new Uri(iconuri, UriKind.Relative);
                button.Text = text;
                button.IsEnabled = IsEnabled;
                button.Click += handler;
                ApplicationBar.Buttons.Insert(index, button);
            }

        }

        // 摘要：更新按鈕的設定項目。
        // 參數：index-按鈕的左右順序；text-選項文字；visibility-是否要顯示該選項；IsEnabled-
        private void UpdateMenuItem(Int32 index, string text, bool visibility, bool IsEnabled, EventHandler handler)
        {
            // Follows the same remove-then-insert pattern as UpdateAppbarButton, for menu items at
            // the given index.
            ApplicationBarMenuItem button = null;

            if (ApplicationBar.MenuItems.Count > index)
                button = ApplicationBar.MenuItems[index] as ApplicationBarMenuItem;


            if (button != null)
                ApplicationBar.MenuItems.Remove(button);

            if (visibility)
            {
                button = new ApplicationBarMenuItem(text); // 建立選項按鈕併顯示
                button.IsEnabled = IsEnabled;
                button.Click += handler;
                ApplicationBar.MenuItems.Insert(index, button);
            }

        }

        #region == 列出資料 ==

        /// <summary>
        /// Lists the contacts that can receive the current type. It filters Contact.fdb on a
        /// non-empty Tel (SMS) or Email (anything else) and sorts by UpdateTime in descending
        /// order. Add, edit, send, move and delete all call it to refresh the list.
        /// </summary>
        private void Loading_Data(string type)
        {

            List<ContactInfo> Items = new List<ContactInfo>();

            FileDb db = new FileDb();
            db.Open("Contact.fdb");
            FilterExpression filter = null;
            if (type == "SMS")
                filter = new FilterExpression("Tel", "", Equality.NotEqual);
            else
                filter = new FilterExpression("Email", "", Equality.NotEqual);

            // The "!" prefix on UpdateTime sorts in descending order, so the newest time comes
            // first. MoveContact_Click and the send handlers rely on this to put a contact at the
            // top.
            Table table = db.GetMatchingRecords(filter, null, false, new string[] { "!UpdateTime" });
            // The file is closed before the loop. The records are read from the returned table.
            db.Close();


            // 如果連絡人中有記錄

            if (table != null && table.Records.Count > 0)
            {
                // Each record becomes one row. Data takes Tel or Email according to type, and the
                // icon uses the "_b" file on a light theme and "_w" otherwise.
                foreach (Record rec in table.Records)
                {
                    if (type == "SMS")
                    {
                        Items.Add(new ContactInfo() { ID = (int)rec["ID"], Image = (Class.Effects.IsLightTheme()) ? "/SelectContact/Icons/Message48x48_b.png" : "/SelectContact/Icons/Message48x48_w.png", Name = rec["Name"].ToString(), Data = rec["Tel"].ToString() });
                    }
                    else
                    {
                        Items.Add(new ContactInfo() { ID = (int)rec["ID"], Image = (Class.Effects.IsLightTheme()) ? "/SelectContact/Icons/Email48x48_b.png" : "/SelectContact/Icons/Email48x48_w.png", Name = rec["Name"].ToString(), Data = rec["Email"].ToString() });
                    }

                }
                // Only one list box holds items at a time. The other is emptied and collapsed, so
                // switching type never shows stale rows.
                if (type == "SMS")
                {
                    ListBox_SMS.ItemsSource = Items;
                    ListBox_SMS.Visibility = Visibility.Visible;

                    ListBox_Email.ItemsSource = null;
                    ListBox_Email.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ListBox_SMS.ItemsSource = null;
                    ListBox_SMS.Visibility = Visibility.Collapsed;

                    ListBox_Email.ItemsSource = Items;
                    ListBox_Email.Visibility = Visibility.Visible;
                }

                NoRecord.Visibility = Visibility.Collapsed;
            }
            else
            {
                // With no matching record, both sources are cleared and the NoRecord notice is
                // shown instead.
                ListBox_SMS.ItemsSource = null;
                ListBox_Email.ItemsSource = null;
                NoRecord.Visibility = Visibility.Visible;
            }

        }

        #endregion

        #region ==加入、修改、與移除連絡人資料==

        #region ==新增連絡人==
        /// <summary>
        /// Opens the add form. Slot 0 turns into a save button wired to Save_Contact_Click, and the
        /// remaining buttons are dropped so no send can start while the form is open.
        /// </summary>
        private void Add_Contact_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();

            Select_Contact.Visibility = Visibility.Collapsed;
            Add_Contact.Visibility = Visibility.Visible;

            UpdateAppbarButton(0, "SelectContact/Icons/Save.png", "", "儲存", true, true, Save_Contact_Click);

            RemoveAppbarButton(1);
        }


        /// <summary>
        /// Only an OK result writes the number, so cancelling the chooser leaves the field as it
        /// was.
        /// </summary>
        private void Add_TelChooser_Completed(object sender, Microsoft.Phone.Tasks.PhoneNumberResult e)
        {
            if (e.TaskResult == Microsoft.Phone.Tasks.TaskResult.OK)
            {
                Add_Tel.Text = e.PhoneNumber;
            }
        }

        /// <summary>
        /// Fills the edit form's phone field, on an OK result only.
        /// </summary>
        private void Edit_TelChooser_Completed(object sender, Microsoft.Phone.Tasks.PhoneNumberResult e)
        {
            if (e.TaskResult == Microsoft.Phone.Tasks.TaskResult.OK)
            {
                Edit_Tel.Text = e.PhoneNumber;
            }
        }


        /// <summary>
        /// Opens the phone's number chooser. A new task is made on each press, so each one carries
        /// a single Completed handler. The handler, which decides the target form, is picked from
        /// the sender's Name. Any other name shows the chooser with no handler attached.
        /// </summary>
        private void Select_Tel(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();

            // Every button wired to this handler is a Button, so the cast holds for them.
            Button b = (Button)sender;

            var phoneNumberChooser = new Microsoft.Phone.Tasks.PhoneNumberChooserTask();

            if (b.Name == "Add_Select_Tel" || b.Name == "Add_Select_Tel_Black")
                phoneNumberChooser.Completed += new EventHandler<Microsoft.Phone.Tasks.PhoneNumberResult>(Add_TelChooser_Completed);
            else if (b.Name == "Edit_Select_Tel" || b.Name == "Edit_Select_Tel_Black")
                phoneNumberChooser.Completed += new EventHandler<Microsoft.Phone.Tasks.PhoneNumberResult>(Edit_TelChooser_Completed);
            phoneNumberChooser.Show();
        }




        /// <summary>
        /// Fills the add form's email field, on an OK result only.
        /// </summary>
        private void Add_EmailChooser_Completed(object sender, Microsoft.Phone.Tasks.EmailResult e)
        {
            if (e.TaskResult == Microsoft.Phone.Tasks.TaskResult.OK)
            {
                Add_Email.Text = e.Email;
            }
        }

        /// <summary>
        /// Fills the edit form's email field, on an OK result only.
        /// </summary>
        private void Edit_EmailChooser_Completed(object sender, Microsoft.Phone.Tasks.EmailResult e)
        {
            if (e.TaskResult == Microsoft.Phone.Tasks.TaskResult.OK)
            {
                Edit_Email.Text = e.Email;
            }
        }


        /// <summary>
        /// Works like Select_Tel, but uses the email address chooser and the Add/Edit email
        /// handlers.
        /// </summary>
        private void Select_Email(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();

            Button b = (Button)sender;

            var emailAddressChooser = new Microsoft.Phone.Tasks.EmailAddressChooserTask();
            if (b.Name == "Add_Select_Email" || b.Name == "Add_Select_Email_Black")
                emailAddressChooser.Completed += new EventHandler<Microsoft.Phone.Tasks.EmailResult>(Add_EmailChooser_Completed);
            else if (b.Name == "Edit_Select_Email" || b.Name == "Edit_Select_Email_Black")
                emailAddressChooser.Completed += new EventHandler<Microsoft.Phone.Tasks.EmailResult>(Edit_EmailChooser_Completed);
            emailAddressChooser.Show();
        }
        #endregion


        #region ==編輯聯絡人==

        /// <summary>
        /// Opens the edit form for the contact whose ID is in the Tag of the menu item that was
        /// pressed. Each field is read with its own Database.GetData call.
        /// </summary>
        private void Edit_Contact_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();

            Select_Contact.Visibility = Visibility.Collapsed;
            Edit_Contact.Visibility = Visibility.Visible;
            int ID = (int)((MenuItem)sender).Tag;

            Edit_Name.Text = Database.GetData("Contact.fdb", ID, "Name").ToString();
            // The key is kept in Edit_Name.Tag for Update_Contact_Click. A contact lookup only
            // changes Text, so the record saved stays the one that was opened.
            Edit_Name.Tag = ID;
            Edit_Tel.Text = Database.GetData("Contact.fdb", ID, "Tel").ToString();
            Edit_Email.Text = Database.GetData("Contact.fdb", ID, "Email").ToString();

            // The save button is wired to Update_Contact_Click here, not to Save_Contact_Click, so
            // an edit updates the record instead of adding one.
            UpdateAppbarButton(0, "SelectContact/Icons/Save.png", "", "儲存", true, true, Update_Contact_Click);

            RemoveAppbarButton(1);

        }

        #endregion

        /// <summary>
        /// Adds a contact from the add form. A name is required, along with at least one of phone
        /// or email. A failed check vibrates, shows a message and focuses the field to fill.
        /// </summary>
        private void Save_Contact_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();


            if (string.IsNullOrWhiteSpace(Add_Name.Text))
            {
                MessageBox.Show("請輸入聯絡人名稱。", "無效輸入", MessageBoxButton.OK);
                Class.Effects.Vibrate();
                Add_Name.Focus();
            }
            else
                if (string.IsNullOrWhiteSpace(Add_Tel.Text) && string.IsNullOrWhiteSpace(Add_Email.Text))
                {
                    MessageBox.Show("請輸入聯絡人資料。", "無效輸入", MessageBoxButton.OK);
                    Class.Effects.Vibrate();
                    // Within this branch both fields are blank, so focus goes to the phone field.
                    if (string.IsNullOrWhiteSpace(Add_Tel.Text))
                    {
                        Add_Tel.Focus();
                    }
                    else
                    {
                        Add_Email.Focus();
                    }
                }
                else
                {
                    FileDb db = new FileDb();
                    db.Open("Contact.fdb");

                    FieldValues f = new FieldValues();
                    f.Add("ID", 0);
                    f.Add("Name", Add_Name.Text);
                    f.Add("Tel", Add_Tel.Text);
                    f.Add("Email", Add_Email.Text);
                    // UpdateTime is stored as an OLE Automation date (a double, matching the
                    // Double column). A new contact therefore sorts to the top.
                    f.Add("UpdateTime", DateTime.Now.ToOADate());

                    db.AddRecord(f);
                    db.Close();

                    // 清除暫存
                    Add_Name.Text = "";
                    // The fields are cleared so the next add starts empty.
                    Add_Tel.Text = "";
                    Add_Email.Text = "";

                    // 顯示狀態
                    Add_Contact.Visibility = Visibility.Collapsed;
                    Select_Contact.Visibility = Visibility.Visible;

                    // The list is reloaded first, then the add and send buttons that replaced the
                    // save button are restored.
                    Loading_Data(type);
                    Appbar_Menu(type);
                }

        }

        /// <summary>
        /// Saves the edit form under the key kept in Edit_Name.Tag, using the same checks as
        /// Save_Contact_Click. Only the four listed columns are written.
        /// </summary>
        private void Update_Contact_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();


            if (string.IsNullOrWhiteSpace(Edit_Name.Text))
            {
                MessageBox.Show("請輸入聯絡人名稱。", "無效輸入", MessageBoxButton.OK);
                Class.Effects.Vibrate();
                Edit_Name.Focus();
            }
            else
                if (string.IsNullOrWhiteSpace(Edit_Tel.Text) && string.IsNullOrWhiteSpace(Edit_Email.Text))
                {
                    MessageBox.Show("請輸入聯絡人資料。", "無效輸入", MessageBoxButton.OK);
                    Class.Effects.Vibrate();
                    if (string.IsNullOrWhiteSpace(Edit_Tel.Text))
                    {
                        Edit_Tel.Focus();
                    }
                    else
                    {
                        Edit_Email.Focus();
                    }

                }
                else
                {
                    FileDb db = new FileDb();
                    db.Open("Contact.fdb");

                    FieldValues f = new FieldValues();
                    f.Add("Name", Edit_Name.Text);
                    f.Add("Tel", Edit_Tel.Text);
                    f.Add("Email", Edit_Email.Text);
                    f.Add("UpdateTime", DateTime.Now.ToOADate());
                    // Edit_Name.Tag is the boxed int ID set in Edit_Contact_Click.
                    db.UpdateRecordByKey(Edit_Name.Tag, f);
                    db.Close();

                    // 清除暫存
                    Edit_Name.Text = "";
                    Edit_Tel.Text = "";
                    Edit_Email.Text = "";

                    // 顯示狀態
                    Edit_Contact.Visibility = Visibility.Collapsed;
                    Select_Contact.Visibility = Visibility.Visible;

                    Loading_Data(type);
                    Appbar_Menu(type);
                }
        }


        #region == 傳送簡訊與電子郵件 ==

        /// <summary>
        /// Opens the SMS composer with the message and no recipient. The trial check blocks sending
        /// with a notice. Loading stays on and the bar stays hidden until OnNavigatedTo runs on
        /// return.
        /// </summary>
        private void SendSMS_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();


            if (App.isTrial)
            {
                MessageBox.Show("對不起，此功能不能在試用版使用。\n請購買此程式以解除試用限制。", "試用限制", MessageBoxButton.OK);
            }
            else
            {
                ApplicationBar.IsVisible = false;
                Loading.Visibility = Visibility.Visible;

                Microsoft.Phone.Tasks.SmsComposeTask smsComposeTask = new Microsoft.Phone.Tasks.SmsComposeTask();
                // Removes every "│" segment marker from the text before it is sent.
                smsComposeTask.Body = Msg.Replace("│", ""); //2011/09/14  3.5.8.9  加入分段符號
                smsComposeTask.Show();
            }
        }

        /// <summary>
        /// The email counterpart of SendSMS_Click: it opens the composer with the message and no
        /// recipient.
        /// </summary>
        private void SendEmail_Click(object sender, EventArgs e)
        {
            Class.Effects.Vibrate();

            if (App.isTrial)
            {
                MessageBox.Show("對不起，此功能不能在試用版使用。\n請購買此程式以解除試用限制。", "試用限制", MessageBoxButton.OK);
            }
            else
            {
                ApplicationBar.IsVisible = false;
                Loading.Visibility = Visibility.Visible;

                Microsoft.Phone.Tasks.EmailComposeTask emailComposeTask = new Microsoft.Phone.Tasks.EmailComposeTask();
                emailComposeTask.Body = Msg.Replace("│", ""); //2011/09/14  3.5.8.9  加入分段符號
                emailComposeTask.Show();

            }
        }
        #endregion

        #region ==加入記錄與直接發送傳送簡訊與電子郵件==

        /// <summary>
        /// Sets the UpdateTime of one record in the named file to the current time, written with
        /// the "F" full date/time pattern. Inside this method the name Database refers to the
        /// string parameter, not to the Database class.
        /// </summary>
        private void UpdateRecord(string Database, int ID)
        {// 摘要：更新最後點選記錄時間。
            FileDb db = new FileDb();
            db.Open(Database);
            FieldValues f = new FieldValues();
            f.Add("UpdateTime", string.Format("{0:F}", DateTime.Now));
            db.UpdateRecordByKey(ID, f);
            db.Close();
        }


        /// <summary>
        /// Sends to one listed contact whose ID is in the pressed button's Tag. It refreshes the
        /// contact's UpdateTime, reloads the list so the contact moves to the top, then reads the
        /// contact's Tel and opens the composer.
        /// </summary>
        private void SendSMS_ByContact_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();


            if (App.isTrial)
            {
                MessageBox.Show("對不起，此功能不能在試用版使用。\n請購買此程式以解除試用限制。", "試用限制", MessageBoxButton.OK);
            }
            else
            {
                Loading.Visibility = Visibility.Visible;
                ApplicationBar.IsVisible = false;

                int ID = (int)((Button)sender).Tag;

                // 摘要：更新搜尋時間。
                FileDb db = new FileDb();
                db.Open("Contact.fdb");
                FieldValues f = new FieldValues();
                f.Add("UpdateTime", DateTime.Now.ToOADate());
                db.UpdateRecordByKey(ID, f);
                db.Close();

                // The list is reloaded before the composer opens, so the new order is already
                // showing when the user returns.
                Loading_Data(type);
                                
                Microsoft.Phone.Tasks.SmsComposeTask smsComposeTask = new Microsoft.Phone.Tasks.SmsComposeTask();
                // The number is read after the update, from the same record by ID.
                smsComposeTask.To = Database.GetData("Contact.fdb", ID, "Tel").ToString();
                smsComposeTask.Body = Msg.Replace("│", ""); //2011/09/14  3.5.8.9  加入分段符號
                smsComposeTask.Show();
            }


        }

        /// <summary>
        /// The email counterpart of SendSMS_ByContact_Click: it refreshes UpdateTime, reloads the
        /// list, then addresses the mail to the stored Email.
        /// </summary>
        private void SendEmail_ByContact_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();


            if (App.isTrial)
            {
                MessageBox.Show("對不起，此功能不能在試用版使用。\n請購買此程式以解除試用限制。", "試用限制", MessageBoxButton.OK);
            }
            else
            {
                Loading.Visibility = Visibility.Visible;
                ApplicationBar.IsVisible = false;

                int ID = (int)((Button)sender).Tag;

                // 摘要：更新搜尋時間。
                FileDb db = new FileDb();
                db.Open("Contact.fdb");
                FieldValues f = new FieldValues();
                f.Add("UpdateTime", DateTime.Now.ToOADate());
                db.UpdateRecordByKey(ID, f);
                db.Close();

                Loading_Data(type);

                Microsoft.Phone.Tasks.EmailComposeTask emailComposeTask = new Microsoft.Phone.Tasks.EmailComposeTask();
                emailComposeTask.To = Database.GetData("Contact.fdb", ID, "Email").ToString();
                emailComposeTask.Body = Msg.Replace("│", ""); //2011/09/14  3.5.8.9  加入分段符號
                emailComposeTask.Show();
            }
        }
        #endregion




        #region == 刪除連絡人 ==

        /// <summary>
        /// Deletes the contact named by the menu item's Tag, but only after the user confirms with
        /// OK, and then reloads the list. Cancel leaves the file unchanged. The phone vibrates on
        /// the press and again on either answer.
        /// </summary>
        private void RemoveContact_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();

            int ID = (int)((MenuItem)sender).Tag;

            MessageBoxResult m = MessageBox.Show("你確定要永久刪除此聯絡人嗎？", "刪除聯絡人", MessageBoxButton.OKCancel);
            if (m == MessageBoxResult.OK)
            {
                // 確定之前才震動
                Class.Effects.Vibrate();

                // Create an instance of FileDb.
                FileDb db = new FileDb();

                // Open the database file.
                db.Open("Contact.fdb");

                // Delete the selected contact.
                db.DeleteRecordByKey(ID);

                // Close the database file.
                db.Close();

                Loading_Data(type);
            }
            else
            {
                Class.Effects.Vibrate();
            }

        }
        #endregion


        #region == 搶先查閱連絡人 ==

        /// <summary>
        /// Moves a contact to the top without sending, by setting its UpdateTime to now.
        /// Loading_Data sorts newest first, so the contact is listed first.
        /// </summary>
        private void MoveContact_Click(object sender, RoutedEventArgs e)
        {
            Class.Effects.Vibrate();
            int ID = (int)((MenuItem)sender).Tag;

            // Create an instance of FileDb.
            FileDb db = new FileDb();

            // Open the database file.
            db.Open("Contact.fdb");

            // Move the contact to the top.
            FieldValues f = new FieldValues();
            f.Add("UpdateTime", DateTime.Now.ToOADate());
            db.UpdateRecordByKey(ID, f);

            // Close the database file.
            db.Close();
            Loading_Data(type);

        }
        #endregion


        #region === 聯絡人相關設定 ===

        /// <summary>
        /// Opens the phone-contacts search for the form named by the button's Tag. The search box
        /// is seeded with that form's current name, and the bar is hidden until a result is chosen
        /// or Back is pressed.
        /// </summary>
        private void People_Lookup_Click(object sender, RoutedEventArgs e)
        {
            Target = (string)((Button)sender).Tag;

            Class.Effects.Vibrate();
            // 切換到搜尋畫面
            Search_Contact.Visibility = Visibility.Visible;
            Add_Contact.Visibility = Visibility.Collapsed;
            Edit_Contact.Visibility = Visibility.Collapsed;

            if (Target == "Add")
            {
                // Setting Text raises contactFilterString_TextChanged, so a non-blank name starts
                // a search at once.
                contactFilterString.Text = Add_Name.Text;
            }
            if (Target == "Edit")
            {
                contactFilterString.Text = Edit_Name.Text;
            }

            // A blank or whitespace name is reset to "" and the box gets focus so the user can
            // type.
            if (string.IsNullOrWhiteSpace(contactFilterString.Text))
            {
                contactFilterString.Text = "";
                contactFilterString.Focus();
            }

            ApplicationBar.IsVisible = false;
        }


        /// <summary>
        /// Every change to non-blank text starts a new search of the phone's contacts by display
        /// name. The text is passed as the state so the completion can tell whether its results
        /// still match the box. Blank text shows the prompt and hides the progress bar.
        /// </summary>
        private void contactFilterString_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(contactFilterString.Text))
            {
                ContactResultsLabel.Text = "請輸入聯絡人名稱。";
                ContactResultsData.DataContext = null;
                ProgressBar_ContactResult.Visibility = Visibility.Collapsed;
            }
            else
            {
                ContactResultsLabel.Text = "搜尋中...";
                ContactResultsData.DataContext = null;
                ProgressBar_ContactResult.Visibility = Visibility.Visible;

                // A new Contacts object with its own handler is made for each search, so each
                // search reports back once.
                var contacts = new Microsoft.Phone.UserData.Contacts();  // 實例化

                contacts.SearchCompleted +=
                    new EventHandler<Microsoft.Phone.UserData.ContactsSearchEventArgs>(Contacts_SearchCompleted);  // 宣告連接端

                contacts.SearchAsync(contactFilterString.Text,
                    Microsoft.Phone.UserData.FilterKind.DisplayName, contactFilterString.Text);   // StateName：記錄此次搜尋的名稱

            }

        }


        /// <summary>
        /// Shows the results of one search. If the box has become blank, the prompt is shown
        /// instead. If the text changed after this search began, another search is started, but
        /// these results are still shown until that one finishes. For example, typing "A" then "Al"
        /// shows the results for "A" first, then those for "Al".
        /// </summary>
        private void Contacts_SearchCompleted(object sender, Microsoft.Phone.UserData.ContactsSearchEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(contactFilterString.Text))
            {
                ContactResultsLabel.Text = "請輸入聯絡人名稱。";
                ContactResultsData.DataContext = null;
                ProgressBar_ContactResult.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (contactFilterString.Text != e.State.ToString())  // 檢查如果此次輸入的文字與搜尋的文字不同時，則重新搜尋
                {
                    ContactResultsLabel.Text = "搜尋中...";
                    ContactResultsData.DataContext = null;
                    ProgressBar_ContactResult.Visibility = Visibility.Visible;

                    var contacts = new Microsoft.Phone.UserData.Contacts();  // 實例化

                    contacts.SearchCompleted +=
                        new EventHandler<Microsoft.Phone.UserData.ContactsSearchEventArgs>(Contacts_SearchCompleted);  // 宣告連接端

                    contacts.SearchAsync(contactFilterString.Text,
                        Microsoft.Phone.UserData.FilterKind.DisplayName, contactFilterString.Text);   // StateName：記錄此次搜尋的名稱
                }

                try
                {
                    // Any exception raised while binding is swallowed. The label below then
                    // reflects whatever the list holds.
                    ContactResultsData.DataContext = e.Results;
                }
                catch (Exception)
                {
                }

                // The label and progress bar follow the number of items the result list shows once
                // bound.
                if (ContactResultsData.Items.Count > 0)
                {
                    ContactResultsLabel.Text = "搜尋完成，請選擇聯絡人。";
                    ProgressBar_ContactResult.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ContactResultsLabel.Text = "沒有結果，請重新搜尋。";
                    ProgressBar_ContactResult.Visibility = Visibility.Collapsed;
                }
            }

        }


        // === 摘要：點選後的搜尋結果 ===
        private void ContactResultsData_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // === 根據點選結果，直接帶入相關資訊 ===
            Microsoft.Phone.UserData.Contact f = (sender as ListBox).SelectedValue as Microsoft.Phone.UserData.Contact;

            // SelectedValue is null when the tap did not select a contact, and then nothing
            // changes. Otherwise the chosen phone contact fills the form named by Target, and the
            // page returns to that form.
            if (f != null)
            {
                Class.Effects.Vibrate();

                // === 切換畫面 ===
                Search_Contact.Visibility = Visibility.Collapsed;
                Add_Contact.Visibility = Visibility.Collapsed;
                Edit_Contact.Visibility = Visibility.Collapsed;
                ApplicationBar.IsVisible = true;

                // Clearing the box raises TextChanged with blank text, which resets the label and
                // the results.
                contactFilterString.Text = "";
                ContactResultsData.DataContext = null;

                // The display name is copied, along with the first phone number and first email.
                // FirstOrDefault gives null for an empty list, so reading its member throws, and
                // the catch sets the field to "".
                if (Target == "Add")
                {
                    Add_Contact.Visibility = Visibility.Visible;
                    Add_Name.Text = f.DisplayName;
                    try
                    {
                        Add_Tel.Text = f.PhoneNumbers.FirstOrDefault().PhoneNumber;
                    }
                    catch
                    {
                        Add_Tel.Text = "";
                    }
                    try
                    {
                        Add_Email.Text = f.EmailAddresses.FirstOrDefault().EmailAddress;
                    }
                    catch
                    {
                        Add_Email.Text = "";
                    }
                }

                // Works as the "Add" branch does, but fills the edit form. Edit_Name.Tag is not
                // touched, so the same record is still the one updated.
                if (Target == "Edit")
                {
                    Edit_Contact.Visibility = Visibility.Visible;
                    Edit_Name.Text = f.DisplayName;
                    try
                    {
                        Edit_Tel.Text = f.PhoneNumbers.FirstOrDefault().PhoneNumber;
                    }
                    catch
                    {
                        Edit_Tel.Text = "";
                    }
                    try
                    {
                        Edit_Email.Text = f.EmailAddresses.FirstOrDefault().EmailAddress;
                    }
                    catch
                    {
                        Edit_Email.Text = "";
                    }
                }



            }

        }


        #endregion

        // 摘要：聯絡人資料庫
        public static void Contact_DB()
        {
            // Create an instance of FileDb.
            FileDb db = new FileDb();

            // Open the database file.
            try
            {
                // A missing file is created with its schema and one default contact; any other
                // failure to open is left to the caller. This runs on every page construction; an
                // existing file is only opened and closed.
                db.Open("Contact.fdb");
            }
            catch (System.IO.FileNotFoundException) //若資料庫不存在，則新增之
            {
                // Create an array with Field objects.
                var fields = new List<Field>(20);

                // The schema: ID is an auto-incrementing int primary key starting at 0, Name, Tel
                // and Email are strings, and UpdateTime is a double holding an OLE Automation
                // date, which Loading_Data sorts on.
                Field field = new Field("ID", DataType.Int);
                field.IsPrimaryKey = true;
                field.AutoIncStart = 0;
                fields.Add(field);

                field = new Field("Name", DataType.String);
                fields.Add(field);

                field = new Field("Tel", DataType.String);
                fields.Add(field);

                field = new Field("Email", DataType.String);
                fields.Add(field);

                field = new Field("UpdateTime", DataType.Double);
                fields.Add(field);

                // Create the new database file.
                db.Create("Contact.fdb", fields.ToArray());

                // The default contact has an empty Tel, so it appears only in the email list,
                // where Loading_Data filters on a non-empty Email.
                FieldValues f = new FieldValues();
                // 摘要：預設資料
                f.Add("Name", "技術支援");
                f.Add("Tel", "");
                f.Add("Email", "support@vendor.example");
                f.Add("UpdateTime", DateTime.Now.ToOADate());
                // The record goes into the file just created, and the Close below serves both the
                // opened file and the newly created one.
                db.AddRecord(f);
            }

            // Close the database file.
            db.Close();
        }


        #endregion


        /// <summary>
        /// One row of the SMS or email list. ID is the Contact.fdb key, Image is the theme-specific
        /// icon path, and Data holds Tel or Email depending on type.
        /// </summary>
        public class ContactInfo
        {
            public int ID { get; set; }
            public string Image { get; set; }
            public string Name { get; set; }
            public string Data { get; set; }

        }

    }
}
