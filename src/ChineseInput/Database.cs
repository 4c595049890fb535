/*
 * Keeps settings and temporary state in FileDb files. Setting_DB and Temp_DB run at start-up and
 * create their file with default rows only when it does not exist yet. The other methods are
 * static helpers that each open the named file, do one read, update or delete by key or by field
 * value, and close it again. No database object is kept between calls, so each call pays the cost
 * of opening the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using FileDbNs;
using System.IO;

namespace ChineseInput
{
    public sealed class Database
    {

        /// <summary>
        /// Only a missing file is created; any other failure to open is left to the caller. The new
        /// file gets four rows with IDs 0 to 3 (sound, vibrate, simple mode, default search), which
        /// are the keys callers pass to GetData and UpdateRecord. Sound starts on and the others off.
        /// </summary>
        public static void Setting_DB()
        {
            FileDb db = new FileDb();
            try
            {
                db.Open("Setting.fdb");
            }
            catch (FileNotFoundException)
            {
                // The capacity of 20 only reserves room in the list; four fields are added.
                List<Field> fieldlist = new List<Field>(20);

                Field F_ID = new Field("ID", DataType.Int);
                F_ID.IsPrimaryKey = true;
                fieldlist.Add(F_ID);

                Field F_Discriptiopn = new Field("Discription", DataType.String);
                fieldlist.Add(F_Discriptiopn);

                Field F_Mode = new Field("Mode", DataType.Bool);
                fieldlist.Add(F_Mode);

                Field F_Value = new Field("Value", DataType.Int);
                fieldlist.Add(F_Value);

                // The rows below are added through the same db object that Create just made,
                // before the Close after the catch block.
                db.Create("Setting.fdb", fieldlist.ToArray());

                FieldValues fieldvalues;
                fieldvalues = new FieldValues();
                fieldvalues.Add("ID", 0);
                fieldvalues.Add("Discription", "Sound Effect");
                fieldvalues.Add("Mode", true);
                fieldvalues.Add("Value", 0);
                db.AddRecord(fieldvalues);

                fieldvalues = new FieldValues();
                fieldvalues.Add("ID", 1);
                fieldvalues.Add("Discription", "Vibrate Effect");
                fieldvalues.Add("Mode", false);
                fieldvalues.Add("Value", 0);
                db.AddRecord(fieldvalues);

                fieldvalues = new FieldValues();
                fieldvalues.Add("ID", 2);
                fieldvalues.Add("Discription", "SimpleMode");
                fieldvalues.Add("Mode", false);
                fieldvalues.Add("Value", 0);
                db.AddRecord(fieldvalues);

                fieldvalues = new FieldValues();
                fieldvalues.Add("ID", 3);
                fieldvalues.Add("Discription", "DefaultSearch");
                fieldvalues.Add("Mode", false);
                fieldvalues.Add("Value", 0);
                db.AddRecord(fieldvalues);
            }
            // This line runs after a normal open and after a fresh create alike. An error other
            // than FileNotFoundException leaves the method before it is reached.
            db.Close();


        }
        /// <summary>
        /// Follows the same pattern as Setting_DB: it opens Temp.fdb and creates it only when the
        /// file is missing. The new file has one row, with ID 0, an empty Value string and IME 0.
        /// </summary>
        public static void Temp_DB()
        {
            FileDb db = new FileDb();
            try
            {
                db.Open("Temp.fdb");
            }
            catch (FileNotFoundException)
            {
                List<Field> fieldlist = new List<Field>(20);

                Field F_ID = new Field("ID", DataType.Int);
                F_ID.IsPrimaryKey = true;
                fieldlist.Add(F_ID);

                Field F_Value = new Field("Value", DataType.String);
                fieldlist.Add(F_Value);

                Field F_IME = new Field("IME", DataType.Int);
                fieldlist.Add(F_IME);

                db.Create("Temp.fdb", fieldlist.ToArray());

                FieldValues fieldvalues;
                fieldvalues = new FieldValues();
                fieldvalues.Add("ID", 0);
                fieldvalues.Add("Value", "");
                fieldvalues.Add("IME", 0);
                db.AddRecord(fieldvalues);

            }
            db.Close();


        }

        /// <summary>
        /// Returns the field as object, so callers cast it. For example, on a newly created
        /// Setting.fdb, (bool)GetData("Setting.fdb", 0, "Mode") is true, and the same call with ID
        /// 1 gives false. The record is read before Close, and its field is read afterwards.
        /// </summary>
        public static object GetData(string DatabaseName, int ID, string FieldName)
        {
            FileDb db = new FileDb();
            db.Open(DatabaseName);
            Record current = db.GetRecordByKey(ID, null, false);
            db.Close();
            return current[FieldName];
        }

        /// <summary>
        /// Only the named field is written; the other fields of the record keep their values. Close
        /// sits in finally, so the file is closed even when the update throws.
        /// </summary>
        public static void UpdateRecord(string Database, int ID, string FieldName, object Data)
        {
            FileDb db = new FileDb();
            db.Open(Database);
            FieldValues fieldvalues = new FieldValues();
            fieldvalues.Add(FieldName, Data);
            try
            {
                db.UpdateRecordByKey(ID, fieldvalues);
            }
            finally
            {
                db.Close();
            }
        }
        /// <summary>
        /// Removes the single row whose primary key equals ID.
        /// </summary>
        public static void DeleteRecordByKey(string Database, int ID)
        {
            FileDb db = new FileDb();
            db.Open(Database);
            db.DeleteRecordByKey(ID);
            db.Close();
        }

        /// <summary>
        /// Deletes every row whose field equals Value and returns how many were removed, which is 0
        /// when no row matches.
        /// </summary>
        public static int DeleteRecordMatching(string Database, string FieldName, object Value)
        {
            FileDb db = new FileDb();
            db.Open(Database);
            FilterExpression fe = new FilterExpression(FieldName, Value, Equality.Equals);
            int i = db.DeleteMatchingRecords(fe);
            db.Close();
            return i;
        }
    }
}
