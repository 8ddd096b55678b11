/*
 * Static wrappers that forward each database and cursor operation, by method name, to static
 * methods of a Java helper class through Unity's Android bridge. Open yields a Java database
 * object and Query yields a cursor over it. Callers step the cursor with MoveToNext, read columns
 * by zero-based index, then pass it to QueryOff and finally pass the database to Close. Failures
 * from open, exec and query come back as exceptions rather than false or null.
 */
using System;
using System.Text;

class SQLiteAndroid
{
    public SQLiteAndroid()
    {

    }
    /// <summary>
    /// Integer codes for a column's storage type, running from null through blob.
    /// </summary>
    public static class FieldType {
        public const int FIELD_TYPE_NULL = 0;
        public const int FIELD_TYPE_INTEGER = 1;
        public const int FIELD_TYPE_FLOAT = 2;
        public const int FIELD_TYPE_STRING = 3;
        public const int FIELD_TYPE_BLOB = 4;
    }

    /// <summary>
    /// Bit values meant to be OR-ed together. OPEN_READWRITE is zero and adds no bit, so read-write
    /// simply means the OPEN_READONLY bit is clear.
    /// </summary>
    public static class OpenFlag
    {
        public const int OPEN_READWRITE = 0x00000000;
        public const int OPEN_READONLY = 0x00000001;  // Database opened with SQLiteDatabase.openDatabase() for reading only.
        /// <summary>
        /// Selects just the read-only bit from a combined flag value.
        /// </summary>
        private const int OPEN_READ_MASK = 0x00000001;   // Bit mask for open flags.
        public const int NO_LOCALIZED_COLLATORS = 0x00000010; // Java SQLiteDatabase中没有此属性
        public const int CREATE_IF_NECESSARY = 0x10000000;
        public const int ENABLE_WRITE_AHEAD_LOGGING = 0x20000000; // Java SQLiteDatabase中没有此属性
    }

    /// <summary>
    /// Created once, when the class is first used; every wrapper below calls its static methods by
    /// name.
    /// </summary>
    static public UnityEngine.AndroidJavaClass DataBaseHelper = new UnityEngine.AndroidJavaClass("com.gartara.sqlite_helper.DataBaseHelper");

    // Open 
    static public UnityEngine.AndroidJavaObject Open(string filename, int flag)
    {
        UnityEngine.AndroidJavaObject db = DataBaseHelper.CallStatic<UnityEngine.AndroidJavaObject>("openDB", filename, flag);
        // A null result becomes an SQLiteException with the CannotOpen result, so callers never
        // receive a null database.
        if (db == null)
        {
            throw SQLite.SQLiteException.New(SQLite.SQLite3.Result.CannotOpen, string.Format("can't open database:{0}", filename));
        }

        return db;
    }

    // Close
    static public void Close(UnityEngine.AndroidJavaObject db)
    {
        // A null database is ignored, so Close can be called on a database that was never opened.
        if (db == null)
        {
            return;
        }

        // 关闭数据库
        DataBaseHelper.CallStatic("closeDB", db);

        // DISPOSE db对象
        db.Dispose();
    }

    // execute sql
    static public bool ExecSQL(UnityEngine.AndroidJavaObject db, string sql)
    {
        bool flag = DataBaseHelper.CallStatic<bool>("execSQL", db, sql);

        // A false result throws, so any value this method returns is always true.
        if (flag == false)
            throw new Exception("ExecSQL error!");
        return flag;
    }
  //Query   
    static public UnityEngine.AndroidJavaObject Query(UnityEngine.AndroidJavaObject db, string sql, params object[] param)
    {
        StringBuilder sb = new StringBuilder();

        // Each string parameter is wrapped in single quotes and each int is written as-is, with a
        // comma between them, and any other type throws. For example, ("ab", 5) becomes 'ab',5.
        if (param != null)
        {
            for (int i = 0; i < param.Length; i++)
            {
                // The first value is written without a leading comma; each later one gets a comma
                // first.
                if (i == 0)
                {
                    if (param[i] is string)
                    {
                        sb.AppendFormat("'{0}'", param[i]);
                    }
                    else if (param[i] is int)
                    {
                        sb.Append((int)param[i]);
                    }
                    else
                        throw new Exception("Query bind error!");
                }
                else
                {
                    sb.Append(',');
                    if (param[i] is string)
                    {
                        sb.AppendFormat("'{0}'", param[i]);
                    }
                    else if (param[i] is int)
                    {
                        sb.Append((int)param[i]);
                    }
                    else
                        throw new Exception("Query bind error!");
                }
            }
        }
        
        
        // A null param sends null to the helper, while an empty array sends an empty string. For
        // example, Query(db, sql) with no extra arguments still passes an empty array.
        UnityEngine.AndroidJavaObject cursor = DataBaseHelper.CallStatic<UnityEngine.AndroidJavaObject>("query",db, sql,param == null ? null : sb.ToString());
        // A null cursor from the helper becomes an exception.
        if (cursor == null)
            throw new Exception("Query error!");
        return cursor;
    }

    // query off
    static public void QueryOff(UnityEngine.AndroidJavaObject cursor)
    {
        // Called once reading is done, before the database itself is closed.
        DataBaseHelper.CallStatic("queryOff", cursor);
    }

    // move next
    static public bool MoveToNext(UnityEngine.AndroidJavaObject cursor)
    {
        return DataBaseHelper.CallStatic<bool>("moveToNext", cursor);
    }

    // reset
    static public void Reset(UnityEngine.AndroidJavaObject cursor)
    {
        // Moves to position -1, before the first row, so the next MoveToNext lands on the first
        // row again. The returned bool is discarded.
        DataBaseHelper.CallStatic<bool>("moveToPosition", cursor, -1);
    }

    // count
    static public int Count(UnityEngine.AndroidJavaObject cursor)
    {
        // Number of rows in the cursor's result.
        return DataBaseHelper.CallStatic<int>("getCount", cursor);
    }

    // column count
    static public int ColumnCount(UnityEngine.AndroidJavaObject cursor)
    {
        return DataBaseHelper.CallStatic<int>("getColumnCount", cursor);
    }

    // column name
    static public string ColumnName(UnityEngine.AndroidJavaObject cursor, int index)
    {
        return DataBaseHelper.CallStatic<string>("getColumnName", cursor, index);
    }

    // column value
    static public string ColumnValue(UnityEngine.AndroidJavaObject cursor, int index)
    {
        // Returns the value as a string whatever its storage type; the typed getters below read it
        // as a specific type.
        return DataBaseHelper.CallStatic<string>("getColumnValue", cursor, index);
    }

    // get column type
    static public int GetFieldType(UnityEngine.AndroidJavaObject cursor, int index)
    {
        return DataBaseHelper.CallStatic<int>("getFieldType", cursor, index);
    }

    // get int
    static public int GetInt(UnityEngine.AndroidJavaObject cursor, int index)
    {
        return DataBaseHelper.CallStatic<int>("getInt", cursor, index);
    }
    // get float
    static public double GetFloat(UnityEngine.AndroidJavaObject cursor, int index)
    {
        // Returns a double even though the helper method is named getFloat.
        return DataBaseHelper.CallStatic<double>("getFloat", cursor, index);
    }
    // get string
    static public string GetString(UnityEngine.AndroidJavaObject cursor, int index)
    {
        return DataBaseHelper.CallStatic<string>("getString", cursor, index);
    }
    // get blob
    static public byte[] GetBlob(UnityEngine.AndroidJavaObject cursor, int index)
    {
        // The blob comes back marshalled as a managed byte array.
        return DataBaseHelper.CallStatic<byte[]>("getBlob", cursor, index);
    }

}
