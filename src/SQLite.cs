/*
 * Calls SQLite's C library directly through P/Invoke and hands raw handles back to the caller.
 * Open yields a database handle and Prepare a statement handle; the caller owns both and releases
 * them with Close and Finalize. A query runs as Prepare, optional Bind calls, then Step until it
 * returns false, reading columns while a row is current, and Reset lets the same statement run
 * again. Close, Reset and Finalize ignore the result codes they receive.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Native SQLite through its C API (libsqlite3). Every failure throws SQLiteException with
/// SQLite's own message.
/// </summary>
public class SQLite
{
	/// <summary>
	/// Values match SQLite's open flags and combine with |, e.g. ReadWrite | Create is 6, which
	/// Open passes to sqlite3_open_v2 as a plain int.
	/// </summary>
	[Flags]
	public enum SQLiteOpenFlags
	{
		ReadOnly = 1,
		ReadWrite = 2,
		Create = 4,
	}

	public class SQLiteException : Exception
	{
		protected SQLiteException(string message) : base(message)
		{
		}

		/// <summary>
		/// r is not stored, so the exception carries only the message text.
		/// </summary>
		public static SQLiteException New(SQLite3.Result r, string message)
		{
			return new SQLiteException(message);
		}
	}

	public static class SQLite3
	{
		/// <summary>
		/// These are SQLite's primary result codes; sqlite3_step returns Row (100) while a row is
		/// ready and Done (101) once the statement has finished.
		/// </summary>
		public enum Result : int
		{
			OK = 0,
			CannotOpen = 14,
			Mismatch = 20,
			Row = 100,
			Done = 101,
		}

		public enum ColType : int
		{
			/// <summary>
			/// 5 is SQLite's NULL column type, the only type ColumnValue needs to tell apart.
			/// </summary>
			Null = 5,
		}

		const string LIB = "sqlite3";
		/// <summary>
		/// SQLITE_TRANSIENT: SQLite copies a bound value at once.
		/// </summary>
		internal static readonly IntPtr Transient = new IntPtr(-1);

		/// <summary>
		/// LPUTF8Str sends file names and SQL as UTF-8, the encoding these C functions expect.
		/// </summary>
		[DllImport(LIB)]
		public static extern Result sqlite3_open_v2([MarshalAs(UnmanagedType.LPUTF8Str)] string filename, out IntPtr db, int flags, IntPtr zvfs);
		[DllImport(LIB)]
		public static extern Result sqlite3_close(IntPtr db);
		[DllImport(LIB)]
		public static extern Result sqlite3_exec(IntPtr db, [MarshalAs(UnmanagedType.LPUTF8Str)] string sql, IntPtr callback, IntPtr arg, IntPtr errmsg);
		/// <summary>
		/// Returned as IntPtr rather than string because SQLite owns this buffer; a string return
		/// type would make the marshaller free it.
		/// </summary>
		[DllImport(LIB)]
		public static extern IntPtr sqlite3_errmsg(IntPtr db);
		[DllImport(LIB)]
		public static extern IntPtr sqlite3_db_handle(IntPtr stmt);
		[DllImport(LIB)]
		public static extern Result sqlite3_prepare_v2(IntPtr db, [MarshalAs(UnmanagedType.LPUTF8Str)] string sql, int nBytes, out IntPtr stmt, IntPtr tail);
		[DllImport(LIB)]
		public static extern Result sqlite3_step(IntPtr stmt);
		[DllImport(LIB)]
		public static extern Result sqlite3_reset(IntPtr stmt);
		[DllImport(LIB)]
		public static extern Result sqlite3_finalize(IntPtr stmt);
		[DllImport(LIB)]
		public static extern int sqlite3_column_count(IntPtr stmt);
		[DllImport(LIB)]
		public static extern IntPtr sqlite3_column_name(IntPtr stmt, int index);
		[DllImport(LIB)]
		public static extern ColType sqlite3_column_type(IntPtr stmt, int index);
		[DllImport(LIB)]
		public static extern IntPtr sqlite3_column_text(IntPtr stmt, int index);
		[DllImport(LIB)]
		public static extern Result sqlite3_bind_null(IntPtr stmt, int index);
		[DllImport(LIB)]
		public static extern Result sqlite3_bind_int(IntPtr stmt, int index, int value);
		[DllImport(LIB)]
		public static extern Result sqlite3_bind_int64(IntPtr stmt, int index, long value);
		[DllImport(LIB)]
		public static extern Result sqlite3_bind_double(IntPtr stmt, int index, double value);
		[DllImport(LIB)]
		public static extern Result sqlite3_bind_text(IntPtr stmt, int index, byte[] value, int n, IntPtr free);
		[DllImport(LIB)]
		public static extern Result sqlite3_bind_blob(IntPtr stmt, int index, byte[] value, int n, IntPtr free);

		public static string ErrorMessage(IntPtr db)
		{
			return Marshal.PtrToStringUTF8(sqlite3_errmsg(db));
		}
	}

	public static IntPtr Open(string file, SQLiteOpenFlags flags)
	{
		IntPtr db;
		// IntPtr.Zero selects SQLite's default VFS.
		SQLite3.Result r = SQLite3.sqlite3_open_v2(file, out db, (int)flags, IntPtr.Zero);
		if (r != SQLite3.Result.OK)
		{
			// SQLite hands out a handle even when it can't open, and it must be closed.
			string message = SQLite3.ErrorMessage(db);
			SQLite3.sqlite3_close(db);
			throw SQLiteException.New(r, string.Format("can't open database {0}: {1}", file, message));
		}
		return db;
	}

	public static void Close(IntPtr db)
	{
		SQLite3.sqlite3_close(db);
	}

	public static void ExecuteNoQuery(IntPtr db, string sql)
	{
		// Runs every statement in sql in turn with no row callback and no error buffer, so any
		// message is read afterwards through sqlite3_errmsg.
		SQLite3.Result r = SQLite3.sqlite3_exec(db, sql, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
		if (r != SQLite3.Result.OK)
		{
			throw SQLiteException.New(r, SQLite3.ErrorMessage(db));
		}
	}

	public static IntPtr Prepare(IntPtr db, string sql)
	{
		IntPtr stmt;
		// -1 makes SQLite read sql up to its terminating NUL; with tail at IntPtr.Zero only the
		// first statement is compiled and any that follow are dropped.
		SQLite3.Result r = SQLite3.sqlite3_prepare_v2(db, sql, -1, out stmt, IntPtr.Zero);
		if (r != SQLite3.Result.OK)
		{
			throw SQLiteException.New(r, SQLite3.ErrorMessage(db));
		}
		return stmt;
	}

	/// <summary>
	/// True when a row is ready, false when the statement is done.
	/// </summary>
	public static bool Step(IntPtr stmt)
	{
		SQLite3.Result r = SQLite3.sqlite3_step(stmt);
		if (r == SQLite3.Result.Row)
		{
			return true;
		}
		if (r == SQLite3.Result.Done)
		{
			return false;
		}
		// Any other code, such as a busy or constraint error, throws; sqlite3_db_handle finds the
		// statement's database so its message can be read.
		throw SQLiteException.New(r, SQLite3.ErrorMessage(SQLite3.sqlite3_db_handle(stmt)));
	}

	public static void Reset(IntPtr stmt)
	{
		// sqlite3_reset repeats the last step's error code, which Step has already thrown, so its
		// result is discarded.
		SQLite3.sqlite3_reset(stmt);
	}

	public static void Finalize(IntPtr stmt)
	{
		// The handle is invalid after this and must not be stepped or reset again.
		SQLite3.sqlite3_finalize(stmt);
	}

	public static int ColumnCount(IntPtr stmt)
	{
		return SQLite3.sqlite3_column_count(stmt);
	}

	public static string ColumnName(IntPtr stmt, int index)
	{
		// SQLite owns the name buffer only until the statement is finalized, so it is copied into
		// a managed string at once.
		return Marshal.PtrToStringUTF8(SQLite3.sqlite3_column_name(stmt, index));
	}

	/// <summary>
	/// The value as text; null for NULL.
	/// </summary>
	public static string ColumnValue(IntPtr stmt, int index)
	{
		// The type is read before column_text, because asking for text can convert the value and
		// change what the type call reports afterwards.
		if (SQLite3.sqlite3_column_type(stmt, index) == SQLite3.ColType.Null)
		{
			return null;
		}
		// Numbers come back in SQLite's text form, e.g. an integer column holding 42 yields "42".
		return Marshal.PtrToStringUTF8(SQLite3.sqlite3_column_text(stmt, index));
	}

	/// <summary>
	/// Binds by the value's type: null, int, long, float or double, string, byte[].
	/// </summary>
	public static void Bind(IntPtr stmt, int index, object value)
	{
		SQLite3.Result r;
		if (value == null)
		{
			r = SQLite3.sqlite3_bind_null(stmt, index);
		}
		else if (value is int)
		{
			r = SQLite3.sqlite3_bind_int(stmt, index, (int)value);
		}
		else if (value is long)
		{
			r = SQLite3.sqlite3_bind_int64(stmt, index, (long)value);
		}
		else if (value is float || value is double)
		{
			// A float is widened to double, e.g. 0.1f binds as 0.100000001490116..., not as 0.1.
			r = SQLite3.sqlite3_bind_double(stmt, index, Convert.ToDouble(value));
		}
		else if (value is string)
		{
			// Bound with an explicit byte length, so text holding NUL characters keeps its full
			// length; Transient makes SQLite copy the bytes before the managed array can move.
			byte[] text = System.Text.Encoding.UTF8.GetBytes((string)value);
			r = SQLite3.sqlite3_bind_text(stmt, index, text, text.Length, SQLite3.Transient);
		}
		else if (value is byte[])
		{
			byte[] blob = (byte[])value;
			r = SQLite3.sqlite3_bind_blob(stmt, index, blob, blob.Length, SQLite3.Transient);
		}
		else
		{
			// Any other type, such as bool or decimal, is refused before SQLite is called.
			throw SQLiteException.New(SQLite3.Result.Mismatch, "can't bind a value of type " + value.GetType());
		}
		// Bind failures land here, such as an index outside 1 to the parameter count, since SQLite
		// numbers parameters from 1.
		if (r != SQLite3.Result.OK)
		{
			throw SQLiteException.New(r, SQLite3.ErrorMessage(SQLite3.sqlite3_db_handle(stmt)));
		}
	}
}
