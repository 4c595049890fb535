/*
 * Makes sure FirstTime.fdb exists. If opening it throws, the database is created with an
 * ID/Discription/Mode/Value schema and one record, ID 0, with Mode true and the current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ChineseInput.Class
{
    public sealed class FirstTimeRun
    {
        public static void FirstTime_DB()
        {
            FileDbNs.FileDb db = new FileDbNs.FileDb();

            // Any exception from Open, not only one for a missing file, leads to the create path.
            try
            {
                db.Open("FirstTime.fdb");
            }
            catch
            {
                List<FileDbNs.Field> firstTime_DB = new List<FileDbNs.Field>(20)
                {
                    new FileDbNs.Field("ID", FileDbNs.DataType.Int) { IsPrimaryKey = true },
                    new FileDbNs.Field("Discription", FileDbNs.DataType.String),
                    new FileDbNs.Field("Mode", FileDbNs.DataType.Bool),
                    new FileDbNs.Field("Value", FileDbNs.DataType.Double)
                };

                db.Create("FirstTime.fdb", firstTime_DB.ToArray());

                FileDbNs.FieldValues firstTimeRun = new FileDbNs.FieldValues();
                firstTimeRun.Add("ID", 0);
                firstTimeRun.Add("Discription", "First time run?");
                firstTimeRun.Add("Mode", true);
                // The time is stored as an OLE Automation date, which fits the Double field.
                firstTimeRun.Add("Value", DateTime.Now.ToOADate());
                db.AddRecord(firstTimeRun);
            }
            // Runs on both paths, closing either the opened file or the one just created.
            db.Close();
        }
    }
}
