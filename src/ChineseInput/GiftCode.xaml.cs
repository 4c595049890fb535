/*
 * Records in GiftCode.fdb whether a gift code has unlocked the app, and lets the user send a code
 * to the licence service from this page. Activated and the completion handler expect the file that
 * AddValue_DB makes, since both reach its single record through the key 0 they pass to Database. A
 * tap on Activate checks that the box is not blank, shows the Checking indicator and disables the
 * button until Service_ActivateCompleted runs. A true result sets Mode and clears App.isTrial, so
 * the app stops counting as a trial.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using ChineseInput.Class;
using ChineseInput.GiftCodeService;

namespace ChineseInput
{
    public partial class GiftCode : PhoneApplicationPage
    {
        /// <summary>
        /// Creates GiftCode.fdb with its one record, not yet activated, when the file is missing.
        /// </summary>
        public static void AddValue_DB()
        {
            FileDbNs.FileDb db = new FileDbNs.FileDb();
            try
            {
                // If Open throws for any reason, control goes to the catch, which builds a fresh
                // file holding ID 0 with Mode false; an existing file that opens keeps its Mode.
                db.Open("GiftCode.fdb");
            }
            catch
            {
                List<FileDbNs.Field> fields = new List<FileDbNs.Field>(20);
                fields.Add(new FileDbNs.Field("ID", FileDbNs.DataType.Int) { IsPrimaryKey = true });
                fields.Add(new FileDbNs.Field("Discription", FileDbNs.DataType.String));
                fields.Add(new FileDbNs.Field("Mode", FileDbNs.DataType.Bool));
                db.Create("GiftCode.fdb", fields.ToArray());

                FileDbNs.FieldValues fieldValues = new FileDbNs.FieldValues();
                fieldValues.Add("ID", 0);
                fieldValues.Add("Discription", "Gift Code Activated");
                fieldValues.Add("Mode", false);
                db.AddRecord(fieldValues);
            }
            // Create leaves the new file open, so this one Close serves both paths.
            db.Close();
        }

        /// <summary>
        /// True only once the licence service has accepted a code on this page.
        /// </summary>
        public static bool Activated
        {
            get { return (bool)Database.GetData("GiftCode.fdb", 0, "Mode"); }
        }

        GiftCodeServiceClient Service = new GiftCodeServiceClient();

        public GiftCode()
        {
            InitializeComponent();
            Service.ActivateCompleted += new EventHandler<ActivateCompletedEventArgs>(Service_ActivateCompleted);
        }

        private void Activate_Btn_Click(object sender, RoutedEventArgs e)
        {
            Effects.Vibrate();
            if (string.IsNullOrWhiteSpace(Code_TextBox.Text))
            {
                MessageBox.Show("請輸入禮物碼。", "無效輸入", MessageBoxButton.OK);
                return;
            }
            Checking.Visibility = Visibility.Visible;
            // Disabled so a second tap cannot start another request while one is waiting;
            // Service_ActivateCompleted enables it again whatever the answer.
            Activate_Btn.IsEnabled = false;
            Service.ActivateAsync(Code_TextBox.Text.Trim());
        }

        private void Service_ActivateCompleted(object sender, ActivateCompletedEventArgs e)
        {
            Checking.Visibility = Visibility.Collapsed;
            Activate_Btn.IsEnabled = true;
            if (e.Result)
            {
                Database.UpdateRecord("GiftCode.fdb", 0, "Mode", true);
                App.isTrial = false;
                MessageBox.Show("禮物碼已啟用，感謝您的支持。", "禮物碼", MessageBoxButton.OK);
            }
            else
            {
                MessageBox.Show("此禮物碼無效或已被使用。", "禮物碼", MessageBoxButton.OK);
            }
        }
    }
}
