/*
 * Shows a draft note kept in record 0 of Temp.fdb, lets the user name it, and saves it as a new
 * row in Notes.fdb. The draft is stored as one string: "[Title]name[/Title]\n" followed by the
 * text. OnNavigatedTo splits that string into the name and text boxes, and OnNavigatedFrom joins
 * them back, so edits survive leaving the page. Notes_DB must create Notes.fdb before any save,
 * because SaveText_Click only opens the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using ChineseInput.Class;
using System.IO;

namespace ChineseInput
{
	public partial class SaveText : PhoneApplicationPage
	{		
		/// <summary>
		/// Opens and at once closes the notes database, only to make sure it exists with its
		/// four-field schema.
		/// </summary>
		public static void Notes_DB()
		{
			FileDbNs.FileDb DB=new FileDbNs.FileDb();
				try
				{
					// A missing file is created with its schema; any other failure to open is
					// left to the caller, so the saved notes are never overwritten.
					DB.Open("Notes.fdb");
				}
				catch (FileNotFoundException)
				{
					List<FileDbNs.Field> Fields=new List<FileDbNs.Field>(20);

					FileDbNs.Field filed = new FileDbNs.Field("ID", FileDbNs.DataType.Int);
					filed.IsPrimaryKey = true;
					// The first note gets ID 0 and later IDs come from the auto-increment, which
					// is why SaveText_Click never sets ID.
					filed.AutoIncStart = 0;
					Fields.Add(filed);

					filed = new FileDbNs.Field("CreateDate", FileDbNs.DataType.Double);
					Fields.Add(filed);

					filed = new FileDbNs.Field("FileName", FileDbNs.DataType.String);
					Fields.Add(filed);

					filed = new FileDbNs.Field("Content", FileDbNs.DataType.String);
					Fields.Add(filed);

					//创建数据库和表
					DB.Create("Notes.fdb", Fields.ToArray());
				}

			DB.Close();
		}
		string query;
		public SaveText()
		{
			InitializeComponent();

			FileName.Text = "未命名";

			this.TextArea.SizeChanged += this.TextArea_SizeChanged;
		}

		protected override void OnNavigatedTo(NavigationEventArgs e)
		{
			base.OnNavigatedTo(e);

			string Readstring = Database.GetData("Temp.fdb", 0, "Value").ToString().Replace("│", "");

			TextArea.Text = Readstring;

			if (Readstring.StartsWith("[Title]") == true && Readstring.IndexOf("[/Title]") > 0)
			{
		
				// "[Title]" is 7 characters and "[/Title]" plus its newline is 9, so
				// "[Title]a[/Title]\nb" gives name "a" and text "b", and "[Title]a[/Title]" an
				// empty text.
				FileName.Text = Readstring.Substring(7, Readstring.IndexOf("[/Title]") - 7);
				TextArea.Text = Readstring.Substring(Math.Min(Readstring.IndexOf("[/Title]") + 9, Readstring.Length));
			}
		}

		protected override void OnNavigatedFrom(NavigationEventArgs e)
		{
			base.OnNavigatedFrom(e);

			Database.UpdateRecord("Temp.fdb", 0, "Value", "[Title]" + FileName.Text + "[/Title]\n" + TextArea.Text);//避免忘記莫名奇妙消失
		}

		protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
		{
			base.OnBackKeyPress(e);
		}

		private void TextArea_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Scrolling to the box's own height keeps the end of the text in view as typing makes
			// the box grow.
			this.TextArea_ScrollViewer.ScrollToVerticalOffset(this.TextArea.ActualHeight);
			this.TextArea_ScrollViewer.UpdateLayout();
		}

		private void SaveText_Click(object sender, EventArgs e)
		{
			Effects.Vibrate();
			// Names or contents of only whitespace count as empty, and each rejection vibrates a
			// second time.
			if (string.IsNullOrWhiteSpace(FileName.Text) == true)
			{
				MessageBox.Show("請輸入筆記名稱。", "無效輸入", MessageBoxButton.OK);
				Effects.Vibrate();
			}
			else if (string.IsNullOrWhiteSpace(TextArea.Text) == true)
			{
				MessageBox.Show("請輸入筆記內容。", "無效輸入", MessageBoxButton.OK);
				Effects.Vibrate();
			}
			else
			{
				try
				{
					FileDbNs.FileDb DB = new FileDbNs.FileDb();
					DB.Open("Notes.fdb");

					FileDbNs.FieldValues Values = new FileDbNs.FieldValues();
					// The date is stored as an OLE Automation number to fit the Double field.
					Values.Add("CreateDate", DateTime.Now.ToOADate());
					Values.Add("FileName", FileName.Text);
					Values.Add("Content", TextArea.Text);

					DB.AddRecord(Values);

					DB.Close();

					MessageBox.Show("筆記已成功儲存。", "儲存成功", MessageBoxButton.OK);

					// The saved note is also kept as the draft, and App.NeedGoBack is set before
					// GoBack so it is already true when the previous page is shown.
					Database.UpdateRecord("Temp.fdb", 0, "Value", "[Title]" + FileName.Text + "[/Title]\n" + TextArea.Text);

					App.NeedGoBack = true;
					this.NavigationService.GoBack();
				}
				catch
				{
					// Any exception ends here, including a missing Notes.fdb, and the user stays
					// on the page with the text intact.
					MessageBox.Show("筆記儲存失敗，原因不明。", "儲存失敗", MessageBoxButton.OK);
				}
			}
		}
	}
}
