/*
 * Holds the app's settings in public static fields and shows them on a settings page that writes
 * each change back to the FileDb file "Setting.fdb". Setting_DB makes sure the file exists,
 * creating it with default rows if needed. GetSetting then reads each row by ID into the statics
 * and fills the search-provider list, so both must run, in that order, before the page is shown.
 * Each control's Loaded handler first shows the stored value and only then attaches its change
 * handlers, so restoring the screen writes nothing. Each change handler updates the label, the
 * static field and the matching database row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using WP7BlocksPan;
using ChineseInput.Detection;
using ChineseInput.Class;

namespace ChineseInput
{
    public partial class Setting : PhoneApplicationPage
    {
        /// <summary>
        /// Shared with the page as the ListPicker's ItemsSource and filled by GetSetting. As a
        /// plain List it raises no change notifications, so entries added after the picker binds
        /// are not shown.
        /// </summary>
        public static List<DefaultSearch_Class> DefaultSearchList = new List<DefaultSearch_Class>();
        public static bool IsSoundEnabled = false;
        public static bool IsVibrateEnabled = false;
        /// <summary>
        /// The initial 20 matches the default row 2 that Setting_DB writes, and is used only until
        /// GetSetting reads the stored value.
        /// </summary>
        public static int VibrateStrength = 20;
        /// <summary>
        /// Read from row 3 "Value" and used directly as the picker's SelectedIndex, although the
        /// change handler stores the chosen provider's ID there.
        /// </summary>
        public static int DefaultIndex = 0;
        /// <summary>
        /// Holds the Link column of the chosen search provider, stored in row 3 "Path".
        /// </summary>
        public static string DefaultSearch = "";
        public static bool IsRunUnderSL = false;
        public static bool IsDisableSL = false;
        /// <summary>
        /// Holds the "Path" of row 6; this page writes "Assoc_HK" or "Assoc_TW", and the radio
        /// buttons compare against those exact strings.
        /// </summary>
        public static string AssocPath = "";
        /// <summary>
        /// Each entry is an input-method name that is matched against a CheckBox Tag. The
        /// initializer lists the same nine names as the default row 7, and GetSetting replaces the
        /// array with the stored one.
        /// </summary>
        public static string[] IME = { "English", "CangJie", "Quick", "Cantonese", "PinYin_TC", "PinYin_SC", "WuBi", "Boshiamy_TC", "Boshiamy_SC" };
        /// <summary>
        /// Read from row 6 "Mode", the same row whose "Path" holds AssocPath; this page never
        /// writes it.
        /// </summary>
        public static bool IsCHS = true;
        public static bool OrientationLock = false;
        /// <summary>
        /// 0 means portrait and any other value means landscape when the toggle is restored; the
        /// handlers only ever store 0 or 1.
        /// </summary>
        public static int OrientationLockStatus = 0;

        /// <summary>
        /// Because this is an instance field that starts as true, the restart notice appears at
        /// most once per page object, whichever way the toggle is flipped first.
        /// </summary>
        private bool RunUnderScreenLockReminder = true;

        public Setting()
        {
            InitializeComponent();

            // Binds to the static list, so GetSetting must already have filled it.
            DefaultSearch_ListPicker.ItemsSource = DefaultSearchList;

            // The change handlers are attached from Loaded rather than here, so that the initial
            // IsChecked and Value assignments made in Loaded do not fire them and rewrite the
            // database.
            Sound_Toggle.Loaded += Sound_Toggle_Loaded;
            Vibrate_Toggle.Loaded += Vibrate_Toggle_Loaded;
            Vibration_Sider.Loaded += Vibration_Sider_Loaded;
            RunUnderScreenLock_Toggle.Loaded += RunUnderScreenLock_Toggle_Loaded;
            DisableScreenLock_Toggle.Loaded += DisableScreenLock_Toggle_Loaded;
            OrientationLock_Toggle.Loaded += OrientationLock_Toggle_Loaded;
            Orientation_Toggle.Loaded += Orientation_Toggle_Loaded;

            Assoc_HK_Radio.Loaded += Assoc_HK_Radio_Loaded;
            Assoc_TW_Radio.Loaded += Assoc_TW_Radio_Loaded;
            DefaultSearch_ListPicker.Loaded += DefaultSearch_ListPicker_Loaded;

            IME_CheckBox_1.Loaded += IME_CheckBox_Loaded;
            IME_CheckBox_2.Loaded += IME_CheckBox_Loaded;
            IME_CheckBox_3.Loaded += IME_CheckBox_Loaded;
            IME_CheckBox_4.Loaded += IME_CheckBox_Loaded;
            IME_CheckBox_5.Loaded += IME_CheckBox_Loaded;
            IME_CheckBox_6.Loaded += IME_CheckBox_Loaded;
            IME_CheckBox_7.Loaded += IME_CheckBox_Loaded;
            IME_CheckBox_8.Loaded += IME_CheckBox_Loaded;
            IME_CheckBox_9.Loaded += IME_CheckBox_Loaded;


            // Sets the BlocksPan attached IsEnabled flag on these five controls; the orientation
            // toggles, radio buttons, picker and check boxes are not given it.
            BlocksPan.SetIsEnabled(Sound_Toggle, true);
            BlocksPan.SetIsEnabled(Vibrate_Toggle, true);
            BlocksPan.SetIsEnabled(Vibration_Sider, true);
            BlocksPan.SetIsEnabled(RunUnderScreenLock_Toggle, true);
            BlocksPan.SetIsEnabled(DisableScreenLock_Toggle, true);
        }

        #region Database

        /// <summary>
        /// Opening the file is tried first; a missing file is then created with one default row
        /// per setting. Any other failure to open is left to the caller, so the stored settings
        /// are never overwritten.
        /// </summary>
        public static void Setting_DB()
        {
            // Close runs after either a successful Open or a Create. If Open throws anything other
            // than FileNotFoundException, the exception leaves before Close is reached.
            FileDbNs.FileDb db = new FileDbNs.FileDb();
            try
            {
                db.Open("Setting.fdb");
            }
            catch (System.IO.FileNotFoundException)
            {
                // Six fields are defined; the 20 is only the list's starting capacity.
                // "Collection" is the one array field and holds the enabled input-method names.
                List<FileDbNs.Field> fields = new List<FileDbNs.Field>(20);
                FileDbNs.Field field = new FileDbNs.Field("ID", FileDbNs.DataType.Int) { IsPrimaryKey = true };
                fields.Add(field);
                field = new FileDbNs.Field("Discription", FileDbNs.DataType.String) { IsArray = false };
                fields.Add(field);
                field = new FileDbNs.Field("Mode", FileDbNs.DataType.Bool) { IsArray = false };
                fields.Add(field);
                field = new FileDbNs.Field("Value", FileDbNs.DataType.Int) { IsArray = false };
                fields.Add(field);
                field = new FileDbNs.Field("Path", FileDbNs.DataType.String) { IsArray = false };
                fields.Add(field);
                field = new FileDbNs.Field("Collection", FileDbNs.DataType.String) { IsArray = true };
                fields.Add(field);
                db.Create("Setting.fdb", fields.ToArray());

                // Row IDs are the keys GetSetting and the handlers use: 0 sound, 1 vibrate, 2
                // strength, 3 default search, 4 run under lock, 5 disable lock, 6 association, 7
                // input methods, 8 orientation. Each row sets only the fields its readers use.
                FileDbNs.FieldValues fieldValues = new FileDbNs.FieldValues();
                fieldValues.Add("ID", 0);
                fieldValues.Add("Discription", "Sound Effect");
                fieldValues.Add("Mode", true);
                db.AddRecord(fieldValues);
                fieldValues = new FileDbNs.FieldValues();
                fieldValues.Add("ID", 1);
                fieldValues.Add("Discription", "Vibrate Effect");
                fieldValues.Add("Mode", false);
                db.AddRecord(fieldValues);
                fieldValues = new FileDbNs.FieldValues();
                fieldValues.Add("ID", 2);
                fieldValues.Add("Discription", "VibrateStrength");
                fieldValues.Add("Value", 20);
                db.AddRecord(fieldValues);
                fieldValues = new FileDbNs.FieldValues();
                fieldValues.Add("ID", 3);
                fieldValues.Add("Discription", "DefaultSearch");
                fieldValues.Add("Value", 0);
                fieldValues.Add("Path", "");
                db.AddRecord(fieldValues);
                fieldValues = new FileDbNs.FieldValues();
                fieldValues.Add("ID", 4);
                fieldValues.Add("Discription", "Run Under Screen Lock");
                fieldValues.Add("Mode", false);
                db.AddRecord(fieldValues);
                fieldValues = new FileDbNs.FieldValues();
                fieldValues.Add("ID", 5);
                fieldValues.Add("Discription", "Disable Screen Lock");
                fieldValues.Add("Mode", false);
                db.AddRecord(fieldValues);
                fieldValues = new FileDbNs.FieldValues();
                fieldValues.Add("ID", 6);
                fieldValues.Add("Discription", "Assoc location");
                fieldValues.Add("Mode", false);
                fieldValues.Add("Path", "Assoc_HK");
                db.AddRecord(fieldValues);
                fieldValues = new FileDbNs.FieldValues();
                fieldValues.Add("ID", 7);
                fieldValues.Add("Discription", "IME");
                fieldValues.Add("Collection", new string[] { "English", "CangJie", "Quick", "Cantonese", "PinYin_TC", "PinYin_SC", "WuBi", "Boshiamy_TC", "Boshiamy_SC" });
                db.AddRecord(fieldValues);
                fieldValues = new FileDbNs.FieldValues();
                fieldValues.Add("ID", 8);
                fieldValues.Add("Discription", "Orientation Lock");
                fieldValues.Add("Value", 0);
                fieldValues.Add("Mode", false);
                db.AddRecord(fieldValues);
            }
            db.Close();
        }

        /// <summary>
        /// Each value comes from Database.GetData and is unboxed with a cast. If a row or field
        /// came back null, or as a different type, the cast would throw and later settings would
        /// not be read.
        /// </summary>
        public static void GetSetting()
        {
            IsSoundEnabled = (bool)Database.GetData("Setting.fdb", 0, "Mode");
            IsVibrateEnabled = (bool)Database.GetData("Setting.fdb", 1, "Mode");
            VibrateStrength = (int)Database.GetData("Setting.fdb", 2, "Value");
            DefaultIndex = (int)Database.GetData("Setting.fdb", 3, "Value");
            DefaultSearch = Database.GetData("Setting.fdb", 3, "Path").ToString();
            IsRunUnderSL = (bool)Database.GetData("Setting.fdb", 4, "Mode");
            IsDisableSL = (bool)Database.GetData("Setting.fdb", 5, "Mode");
            // Row 6 carries two settings: its Mode feeds IsCHS and its Path feeds AssocPath.
            IsCHS = (bool)Database.GetData("Setting.fdb", 6, "Mode");
            AssocPath = Database.GetData("Setting.fdb", 6, "Path").ToString();
            IME = (string[])Database.GetData("Setting.fdb", 7, "Collection");
            OrientationLock = (bool)Database.GetData("Setting.fdb", 8, "Mode");
            OrientationLockStatus = (int)Database.GetData("Setting.fdb", 8, "Value");

            // Each row of the provider file is read as four columns, taken in order as ID, Title,
            // Image and Link. Entries are appended to whatever the list already holds.
            string[,] s = ReadText.To2DArray("Data/TXT/SearchProvider.txt", 4);
            for (int i = 0; i < s.GetLength(0); i++)
            {
                DefaultSearchList.Add(new DefaultSearch_Class() { ID = s[i, 0], Title = s[i, 1], Image = s[i, 2], Link = s[i, 3] });
            }
        }

        #endregion

        #region 程序初始化

        /// <summary>
        /// Only the enabled case is applied to the control; when sound is off, the toggle keeps its
        /// starting state and label. Removing the handlers before adding them keeps exactly one
        /// subscription if Loaded fires again, and a removal that was never added does nothing.
        /// </summary>
        private void Sound_Toggle_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsSoundEnabled)
            {
                Sound_Toggle.Content = "開啟";
                Sound_Toggle.IsChecked = true;
            }

            Sound_Toggle.Checked -= Sound_Toggle_Checked;
            Sound_Toggle.Unchecked -= Sound_Toggle_Unchecked;
            Sound_Toggle.Checked += Sound_Toggle_Checked;
            Sound_Toggle.Unchecked += Sound_Toggle_Unchecked;
        }
        /// <summary>
        /// The slider is enabled here only when vibration is on, so its strength can be edited only
        /// while vibration is enabled.
        /// </summary>
        private void Vibrate_Toggle_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsVibrateEnabled)
            {
                Vibrate_Toggle.Content = "開啟";
                Vibrate_Toggle.IsChecked = true;
                Vibration_Sider.IsEnabled = true;
            }

            Vibrate_Toggle.Checked -= Vibrate_Toggle_Checked;
            Vibrate_Toggle.Unchecked -= Vibrate_Toggle_Unchecked;
            Vibrate_Toggle.Checked += Vibrate_Toggle_Checked;
            Vibrate_Toggle.Unchecked += Vibrate_Toggle_Unchecked;
        }
        /// <summary>
        /// The slider value is set before ValueChanged is attached, so restoring it does not write
        /// row 2. With a strength of 20 the label reads "20ms / 100ms".
        /// </summary>
        private void Vibration_Sider_Loaded(object sender, RoutedEventArgs e)
        {
            Vibration_Sider.Value = VibrateStrength;
            Vibration_Sider_Value.Text = VibrateStrength.ToString() + "ms / 100ms";

            Vibration_Sider.ValueChanged -= Vibration_Sider_ValueChanged;
            Vibration_Testing.Click -= Vibration_Testing_Click;
            Vibration_Sider.ValueChanged += Vibration_Sider_ValueChanged;
            Vibration_Testing.Click += Vibration_Testing_Click;
        }
        private void RunUnderScreenLock_Toggle_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsRunUnderSL)
            {
                RunUnderScreenLock_Toggle.Content = "開啟";
                RunUnderScreenLock_Toggle.IsChecked = true;
            }

            RunUnderScreenLock_Toggle.Checked -= RunUnderScreenLock_Toggle_Checked;
            RunUnderScreenLock_Toggle.Unchecked -= RunUnderScreenLock_Toggle_Unchecked;
            RunUnderScreenLock_Toggle.Checked += RunUnderScreenLock_Toggle_Checked;
            RunUnderScreenLock_Toggle.Unchecked += RunUnderScreenLock_Toggle_Unchecked;
        }
        private void DisableScreenLock_Toggle_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsDisableSL)
            {
                DisableScreenLock_Toggle.Content = "開啟";
                DisableScreenLock_Toggle.IsChecked = true;
            }

            DisableScreenLock_Toggle.Checked -= DisableScreenLock_Toggle_Checked;
            DisableScreenLock_Toggle.Unchecked -= DisableScreenLock_Toggle_Unchecked;
            DisableScreenLock_Toggle.Checked += DisableScreenLock_Toggle_Checked;
            DisableScreenLock_Toggle.Unchecked += DisableScreenLock_Toggle_Unchecked;
        }
        /// <summary>
        /// Both branches set the label, check state and the orientation toggle's IsEnabled, so the
        /// direction can be chosen only while the lock is on.
        /// </summary>
        private void OrientationLock_Toggle_Loaded(object sender, RoutedEventArgs e)
        {
            if (OrientationLock)
            {
                OrientationLock_Toggle.Content = "開啟";
                OrientationLock_Toggle.IsChecked = true;
                Orientation_Toggle.IsEnabled = true;
            }
            else
            {
                OrientationLock_Toggle.Content = "關閉";
                OrientationLock_Toggle.IsChecked = false;
                Orientation_Toggle.IsEnabled = false;
            }

            OrientationLock_Toggle.Checked -= OrientationLock_Toggle_Checked;
            OrientationLock_Toggle.Unchecked -= OrientationLock_Toggle_Unchecked;
            OrientationLock_Toggle.Checked += OrientationLock_Toggle_Checked;
            OrientationLock_Toggle.Unchecked += OrientationLock_Toggle_Unchecked;
        }
        /// <summary>
        /// Zero shows "縱向" (portrait) unchecked; any other stored value shows "橫向" (landscape)
        /// checked.
        /// </summary>
        private void Orientation_Toggle_Loaded(object sender, RoutedEventArgs e)
        {
            if (OrientationLockStatus == 0)
            {
                Orientation_Toggle.Content = "縱向";
                Orientation_Toggle.IsChecked = false;
            }
            else
            {
                Orientation_Toggle.Content = "橫向";
                Orientation_Toggle.IsChecked = true;
            }

            Orientation_Toggle.Checked -= Orientation_Toggle_Checked;
            Orientation_Toggle.Unchecked -= Orientation_Toggle_Unchecked;
            Orientation_Toggle.Checked += Orientation_Toggle_Checked;
            Orientation_Toggle.Unchecked += Orientation_Toggle_Unchecked;
        }
        /// <summary>
        /// The radio is checked before its Checked handler is attached, so restoring the saved
        /// choice does not vibrate or rewrite row 6.
        /// </summary>
        private void Assoc_HK_Radio_Loaded(object sender, RoutedEventArgs e)
        {
            if (AssocPath == "Assoc_HK")
            {
                Assoc_HK_Radio.IsChecked = true;
            }

            Assoc_HK_Radio.Checked -= Assoc_HK_Radio_Checked;
            Assoc_HK_Radio.Checked += Assoc_HK_Radio_Checked;
        }
        private void Assoc_TW_Radio_Loaded(object sender, RoutedEventArgs e)
        {
            if (AssocPath == "Assoc_TW")
            {
                Assoc_TW_Radio.IsChecked = true;
            }

            Assoc_TW_Radio.Checked -= Assoc_TW_Radio_Checked;
            Assoc_TW_Radio.Checked += Assoc_TW_Radio_Checked;
        }
        private void Assoc_CN_Radio_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Restores by position. This picks the same provider only when each provider's ID in the
        /// text file equals its row position; for example, ID "2" on the third row comes back as
        /// index 2.
        /// </summary>
        private void DefaultSearch_ListPicker_Loaded(object sender, RoutedEventArgs e)
        {
            DefaultSearch_ListPicker.SelectedIndex = DefaultIndex;

            DefaultSearch_ListPicker.SelectionChanged -= DefaultSearch_ListPicker_Changed;
            DefaultSearch_ListPicker.SelectionChanged += DefaultSearch_ListPicker_Changed;
        }
        /// <summary>
        /// Each of the nine check boxes shares this handler; its Tag holds the input-method name
        /// looked up in IME, so a box is checked exactly when its name is in the stored array.
        /// </summary>
        private void IME_CheckBox_Loaded(object sender, RoutedEventArgs e)
        {
            string str = (string)((CheckBox)sender).Tag;
            if (IME.Contains(str))
                ((CheckBox)sender).IsChecked = true;
            else
                ((CheckBox)sender).IsChecked = false;

            ((CheckBox)sender).Checked -= IME_CheckBox_Checked;
            ((CheckBox)sender).Unchecked -= IME_CheckBox_Unchecked;
            ((CheckBox)sender).Checked += IME_CheckBox_Checked;
            ((CheckBox)sender).Unchecked += IME_CheckBox_Unchecked;
        }

        #endregion

        #region 跳頁

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Clears BlocksPan's InternalPanningControl each time this page is navigated to,
            // before the base handling runs.
            BlocksPan.InternalPanningControl = null;
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
        }

        #endregion

        #region 效果

        private void Sound_Toggle_Checked(object sender, RoutedEventArgs e)
        {
            Sound_Toggle.Content = "開啟";
            IsSoundEnabled = true;
            Database.UpdateRecord("Setting.fdb", 0, "Mode", true);
        }

        private void Sound_Toggle_Unchecked(object sender, RoutedEventArgs e)
        {
            Sound_Toggle.Content = "關閉";
            IsSoundEnabled = false;
            Database.UpdateRecord("Setting.fdb", 0, "Mode", false);
        }

        /// <summary>
        /// Turning vibration on or off also enables or disables the strength slider, matching the
        /// state Vibrate_Toggle_Loaded restores.
        /// </summary>
        private void Vibrate_Toggle_Checked(object sender, RoutedEventArgs e)
        {
            Vibrate_Toggle.Content = "開啟";
            IsVibrateEnabled = true;
            Vibration_Sider.IsEnabled = true;
            Database.UpdateRecord("Setting.fdb", 1, "Mode", true);
        }

        private void Vibrate_Toggle_Unchecked(object sender, RoutedEventArgs e)
        {
            Vibrate_Toggle.Content = "關閉";
            IsVibrateEnabled = false;
            Vibration_Sider.IsEnabled = false;
            Database.UpdateRecord("Setting.fdb", 1, "Mode", false);
        }

        /// <summary>
        /// Row 2 is written on every ValueChanged, so dragging the slider issues one update per
        /// change. Convert.ToInt32 rounds halves to even: 20.5 becomes 20 and 21.5 becomes 22.
        /// </summary>
        private void Vibration_Sider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Vibration_Sider_Value.Text = Convert.ToInt32(e.NewValue).ToString() + "ms / 100ms";
            VibrateStrength = Convert.ToInt32(Vibration_Sider.Value);
            Database.UpdateRecord("Setting.fdb", 2, "Value", VibrateStrength);
        }

        /// <summary>
        /// The new flag goes to DetectionMode and to row 4 at once. The message tells the user,
        /// once, that the change only applies after the app restarts.
        /// </summary>
        private void RunUnderScreenLock_Toggle_Checked(object sender, RoutedEventArgs e)
        {
            RunUnderScreenLock_Toggle.Content = "開啟";
            IsRunUnderSL = true;
            DetectionMode.SetRunUnderScreenLock(true);
            Database.UpdateRecord("Setting.fdb", 4, "Mode", true);
            if (RunUnderScreenLockReminder == true)
            {
                MessageBox.Show("設定會於程序重新啟動後才會生效。", "注意", MessageBoxButton.OK);
                RunUnderScreenLockReminder = false;
            }
        }

        private void RunUnderScreenLock_Toggle_Unchecked(object sender, RoutedEventArgs e)
        {
            RunUnderScreenLock_Toggle.Content = "關閉";
            IsRunUnderSL = false;
            DetectionMode.SetRunUnderScreenLock(false);
            Database.UpdateRecord("Setting.fdb", 4, "Mode", false);
            if (RunUnderScreenLockReminder == true)
            {
                MessageBox.Show("設定會於程序重新啟動後才會生效。", "注意", MessageBoxButton.OK);
                RunUnderScreenLockReminder = false;
            }
        }

        private void DisableScreenLock_Toggle_Checked(object sender, RoutedEventArgs e)
        {
            DisableScreenLock_Toggle.Content = "開啟";
            IsDisableSL = true;
            DetectionMode.SetDisableScreenLock(true);
            Database.UpdateRecord("Setting.fdb", 5, "Mode", true);
        }

        private void DisableScreenLock_Toggle_Unchecked(object sender, RoutedEventArgs e)
        {
            DisableScreenLock_Toggle.Content = "關閉";
            IsDisableSL = false;
            DetectionMode.SetDisableScreenLock(false);
            Database.UpdateRecord("Setting.fdb", 5, "Mode", false);
        }

        /// <summary>
        /// Orientation lock and its direction share row 8: the lock is kept in "Mode" and the
        /// direction in "Value".
        /// </summary>
        private void OrientationLock_Toggle_Checked(object sender, RoutedEventArgs e)
        {
            OrientationLock_Toggle.Content = "開啟";
            OrientationLock = true;
            Orientation_Toggle.IsEnabled = true;
            Database.UpdateRecord("Setting.fdb", 8, "Mode", true);
        }

        private void OrientationLock_Toggle_Unchecked(object sender, RoutedEventArgs e)
        {
            OrientationLock_Toggle.Content = "關閉";
            OrientationLock = false;
            Orientation_Toggle.IsEnabled = false;
            Database.UpdateRecord("Setting.fdb", 8, "Mode", false);
        }

        /// <summary>
        /// Checked means landscape and is stored as 1; Unchecked stores 0 for portrait.
        /// </summary>
        private void Orientation_Toggle_Checked(object sender, RoutedEventArgs e)
        {
            Orientation_Toggle.Content = "橫向";
            OrientationLockStatus = 1;
            Database.UpdateRecord("Setting.fdb", 8, "Value", 1);
        }

        private void Orientation_Toggle_Unchecked(object sender, RoutedEventArgs e)
        {
            Orientation_Toggle.Content = "縱向";
            OrientationLockStatus = 0;
            Database.UpdateRecord("Setting.fdb", 8, "Value", 0);
        }

        /// <summary>
        /// Only AssocPath and row 6 "Path" change here; IsCHS, kept in the same row's Mode, is left
        /// as it is.
        /// </summary>
        private void Assoc_HK_Radio_Checked(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();
            AssocPath = "Assoc_HK";
            Database.UpdateRecord("Setting.fdb", 6, "Path", AssocPath);
        }

        private void Assoc_TW_Radio_Checked(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();
            AssocPath = "Assoc_TW";
            Database.UpdateRecord("Setting.fdb", 6, "Path", AssocPath);
        }

        private void Assoc_CN_Radio_Checked(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();
            AssocPath = "Assoc_CN";
            Database.UpdateRecord("Setting.fdb", 6, "Path", AssocPath);
        }

        /// <summary>
        /// The chosen item's ID text, not its list position, is stored as the index. A non-numeric
        /// ID makes Convert.ToInt32 throw, so the catch stores 0 instead. Both the index and the
        /// provider's Link are then written to row 3.
        /// </summary>
        private void DefaultSearch_ListPicker_Changed(object sender, SelectionChangedEventArgs e)
        {
            Effects.Vibrate();
            var obj = (DefaultSearch_Class)((ListPicker)sender).SelectedItem;
            try
            {
                DefaultIndex = Convert.ToInt32(obj.ID);
            }
            catch
            {
                DefaultIndex = 0;
            }
            DefaultSearch = obj.Link;

            Database.UpdateRecord("Setting.fdb", 3, "Value", DefaultIndex);
            Database.UpdateRecord("Setting.fdb", 3, "Path", DefaultSearch);
        }

        /// <summary>
        /// Builds a new array one longer with the name at the end, so IME keeps the order in which
        /// methods were enabled. For example, ["English", "CangJie"] plus "Quick" gives three
        /// entries. The Contains guard keeps each name at most once.
        /// </summary>
        private void IME_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();
            string str = (string)((CheckBox)sender).Tag;
            if (!IME.Contains(str))
            {
                string[] array = new string[IME.Length + 1];
                for (int i = 0; i < IME.Length; i++)
                    array[i] = IME[i];
                array[IME.Length] = str;
                IME = array;
                Database.UpdateRecord("Setting.fdb", 7, "Collection", IME);
            }
        }

        /// <summary>
        /// Copies every entry except the removed name into an array one shorter. The size Length -
        /// 1 relies on the name appearing exactly once, which the Checked handler keeps by refusing
        /// duplicates.
        /// </summary>
        private void IME_CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();
            string str = (string)((CheckBox)sender).Tag;
            if (IME.Contains(str))
            {
                string[] array = new string[IME.Length - 1];
                int k = 0;
                for (int i = 0; i < IME.Length; i++)
                {
                    if (IME[i] != str)
                    {
                        array[k] = IME[i];
                        k++;
                    }
                }
                IME = array;
                Database.UpdateRecord("Setting.fdb", 7, "Collection", IME);
            }
        }

        /// <summary>
        /// Passes the current sound and vibration flags and the saved strength, so the test follows
        /// the same settings the toggles and slider hold.
        /// </summary>
        private void Vibration_Testing_Click(object sender, RoutedEventArgs e)
        {
            Effects.PlaySound(IsSoundEnabled, "Button");
            Effects.Vibrate(IsVibrateEnabled, VibrateStrength);
        }

        #endregion
    }
}
