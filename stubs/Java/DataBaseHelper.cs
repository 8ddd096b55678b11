// Stand-in for the Java SQLite helper of the Android plug-in (com.gartara.sqlite_helper
// .DataBaseHelper), which SQLiteAndroid calls through the JNI stand-in. The work is handed on to
// Microsoft.Data.Sqlite; it answers null or false where the Java helper would.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace com.gartara.sqlite_helper
{
	public static class DataBaseHelper
	{
		const int OPEN_READONLY = 0x00000001;
		const int CREATE_IF_NECESSARY = 0x10000000;

		public static SqliteConnection openDB(string file, int flag)
		{
			// These two bits have the same values as Android's SQLiteDatabase open flags, but here
			// no other flag has any effect, though Android acts on several more; flag 0 opens
			// read-write, as Android's OPEN_READWRITE does.
			SqliteOpenMode mode = (flag & OPEN_READONLY) != 0 ? SqliteOpenMode.ReadOnly
				: (flag & CREATE_IF_NECESSARY) != 0 ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadWrite;
			SqliteConnection db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = mode, Pooling = false }.ToString());
			try
			{
				db.Open();
				return db;
			}
			catch (SqliteException)
			{
				db.Dispose();
				return null;
			}
		}

		public static void closeDB(SqliteConnection db)
		{
			db.Dispose();
		}

		public static bool execSQL(SqliteConnection db, string sql)
		{
			try
			{
				using (SqliteCommand cmd = db.CreateCommand())
				{
					cmd.CommandText = sql;
					cmd.ExecuteNonQuery();
				}
				return true;
			}
			catch (SqliteException e)
			{
				UnityEngine.Debug.LogError("execSQL: " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// The bind string lists the values of ?1, ?2, ... as SQLiteAndroid.Query writes them: 'text'
		/// or a whole number, separated by commas.
		/// </summary>
		public static Cursor query(SqliteConnection db, string sql, string bind)
		{
			try
			{
				using (SqliteCommand cmd = db.CreateCommand())
				{
					cmd.CommandText = sql;
					if (bind != null)
					{
						foreach (Match m in Regex.Matches(bind, @"\G(?:'([^']*)'|(-?\d+))(?:,|$)"))
						{
							cmd.Parameters.AddWithValue("?" + (cmd.Parameters.Count + 1), m.Groups[1].Success ? (object)m.Groups[1].Value : long.Parse(m.Groups[2].Value));
						}
					}
					using (SqliteDataReader reader = cmd.ExecuteReader())
					{
						return new Cursor(reader);
					}
				}
			}
			catch (SqliteException e)
			{
				UnityEngine.Debug.LogError("query: " + e.Message);
				return null;
			}
		}

		/// <summary>
		/// Empty here because there is nothing left to release: query copied every row into the
		/// Cursor and disposed the reader and command before returning.
		/// </summary>
		public static void queryOff(Cursor cursor)
		{
		}

		public static bool moveToNext(Cursor cursor)
		{
			return moveToPosition(cursor, cursor.position + 1);
		}

		public static bool moveToPosition(Cursor cursor, int position)
		{
			cursor.position = Math.Max(-1, Math.Min(position, cursor.rows.Count));
			return cursor.position == position && position >= 0 && position < cursor.rows.Count;
		}

		public static int getCount(Cursor cursor)
		{
			return cursor.rows.Count;
		}

		public static int getColumnCount(Cursor cursor)
		{
			return cursor.names.Length;
		}

		public static string getColumnName(Cursor cursor, int index)
		{
			return cursor.names[index];
		}

		public static string getColumnValue(Cursor cursor, int index)
		{
			return getString(cursor, index);
		}

		/// <summary>
		/// SQLiteAndroid.FieldType codes.
		/// </summary>
		public static int getFieldType(Cursor cursor, int index)
		{
			object value = cursor.Value(index);
			return value == null ? 0 : value is long ? 1 : value is double ? 2 : value is string ? 3 : 4;
		}

		public static int getInt(Cursor cursor, int index)
		{
			return Convert.ToInt32(cursor.Value(index));
		}

		public static double getFloat(Cursor cursor, int index)
		{
			return Convert.ToDouble(cursor.Value(index));
		}

		public static string getString(Cursor cursor, int index)
		{
			object value = cursor.Value(index);
			return value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static byte[] getBlob(Cursor cursor, int index)
		{
			return cursor.Value(index) as byte[];
		}
	}

	/// <summary>
	/// The rows of a query, read at once, with a position before the first row.
	/// </summary>
	public class Cursor
	{
		internal readonly string[] names;
		internal readonly List<object[]> rows = new List<object[]>();
		internal int position = -1;

		internal Cursor(SqliteDataReader reader)
		{
			names = new string[reader.FieldCount];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = reader.GetName(i);
			}
			while (reader.Read())
			{
				object[] row = new object[names.Length];
				reader.GetValues(row);
				rows.Add(row);
			}
		}

		internal object Value(int index)
		{
			object value = rows[position][index];
			return value is DBNull ? null : value;
		}
	}
}
