/*
 * Implements the same database interface on Android by delegating to the SQLiteAndroid wrappers.
 * CreateStmt runs the query immediately and hands back a cursor, so Step only advances that cursor
 * to the next row. Reset and Bind are not supported and throw.
 */
using System;

class SQLiteImplAndroid : CSQLite.IDatabase
{
    private UnityEngine.AndroidJavaObject db = null;

	public bool Open( string file, CSQLite.OpenFlags flag )
	{
		int f = 0;
		if( ( flag & CSQLite.OpenFlags.ReadOnly ) != 0 )
		{
			f |= SQLiteAndroid.OpenFlag.OPEN_READONLY;
		}
		if( ( flag & CSQLite.OpenFlags.ReadWrite ) != 0 )
		{
			// OPEN_READWRITE is zero, so a ReadWrite request adds no bit. ReadWrite alone gives 0,
			// while ReadWrite with Create gives CREATE_IF_NECESSARY.
			f |= SQLiteAndroid.OpenFlag.OPEN_READWRITE;
		}
		if( ( flag & CSQLite.OpenFlags.Create ) != 0 )
		{
			f |= SQLiteAndroid.OpenFlag.CREATE_IF_NECESSARY;
		}
		try
		{
			db = SQLiteAndroid.Open( file, f );
			if( db == null )
			{
				return false;
			}
			return true;
		}
		catch( Exception )
		{
			// The exception from a failed open is swallowed and reported only as false.
			return false;
		}
	}

	public void Close()
	{
		if( db != null )
		{
			SQLiteAndroid.Close( db );
			db = null;
		}
	}

	public void ExecSQL( string sql )
	{
		if( db == null )
		{
			return;
		}
		SQLiteAndroid.ExecSQL(db, sql);
	}

	public CSQLite.IStatement CreateStmt( string sql )
	{
		if( db == null )
		{
			return null;
		}
		// Runs the query right away with null parameters, so nothing is substituted. Statement
		// then walks the rows of the returned cursor.
		return new Statement( SQLiteAndroid.Query( db, sql, null ) );
	}

    class Statement : CSQLite.IStatement
	{
        private UnityEngine.AndroidJavaObject stmt = null;
        public Statement(UnityEngine.AndroidJavaObject stmt)
		{
            this.stmt = stmt;
		}

		public bool Step()
		{
			// Each true result means the cursor is now on a row whose columns can be read.
			return SQLiteAndroid.MoveToNext( stmt );
		}

		public void Reset()
		{
			throw new Exception( "SQLiteImplAndroid.Statement.Reset is not implement" );
		}

		public void Close()
		{
			// Releases the cursor through the helper; the database stays open.
			SQLiteAndroid.QueryOff( stmt );
		}

		public int ColumnCount()
		{
			return SQLiteAndroid.ColumnCount( stmt );
		}

		public string ColumnName( int index )
		{
			return SQLiteAndroid.ColumnName( stmt, index );
		}

		public string ColumnValue( int index )
		{
			return SQLiteAndroid.ColumnValue( stmt, index );
		}

		public void Bind( int index, object value )
		{
			throw new Exception( "SQLiteImplAndroid.Statement.Bind not implement" );
		}
	}
}
