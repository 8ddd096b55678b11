/*
 * Implements the database interface over a native SQLite handle, with a zero handle meaning
 * closed. Open translates the interface's flags to native open flags, ExecSQL runs statements with
 * no result, and CreateStmt prepares a statement that the nested Statement type steps, reads,
 * binds and finalizes. Calls made while closed do nothing or return null.
 */
using System;

class SQLiteImpl : CSQLite.IDatabase
{
	private IntPtr db = IntPtr.Zero;
	
	public SQLiteImpl()
	{
		
	}
	
	public bool Open( string file, CSQLite.OpenFlags flag )
	{
		// Each interface flag is tested and mapped separately, so any combination carries over.
		SQLite.SQLiteOpenFlags f = 0;
		if( ( flag & CSQLite.OpenFlags.ReadOnly ) != 0 )
		{
			f |= SQLite.SQLiteOpenFlags.ReadOnly;
		}
		if( ( flag & CSQLite.OpenFlags.ReadWrite ) != 0 )
		{
			f |= SQLite.SQLiteOpenFlags.ReadWrite;
		}
		if( ( flag & CSQLite.OpenFlags.Create ) != 0 )
		{
			f |= SQLite.SQLiteOpenFlags.Create;
		}
		try
		{
			db = SQLite.Open( file, f );
			if( db == IntPtr.Zero )
			{
				return false;
			}
			return true;
		}
		catch( Exception e )
		{
			// Any exception is logged and reported as false.
			LOG.Debug(e.ToString());
			return false;
		}
	}
	
	public void Close()
	{
		if( db != IntPtr.Zero )
		{
			SQLite.Close( db );
			// Clearing the handle makes a second Close a no-op.
			db = IntPtr.Zero;
		}
	}
	
	public void ExecSQL( string sql )
	{
		if( db == IntPtr.Zero )
		{
			return;
		}
		SQLite.ExecuteNoQuery( db, sql );
	}
	
	public CSQLite.IStatement CreateStmt( string sql )
	{
		if( db == IntPtr.Zero )
		{
			return null;
		}
		// The new Statement owns the prepared handle until its Close finalizes it.
		return new Statement( SQLite.Prepare( db, sql ) );
	}
	
	class Statement : CSQLite.IStatement
	{
		private IntPtr stmt = IntPtr.Zero;
		
		public Statement( IntPtr stmt )
		{
			this.stmt = stmt;
		}
		
		public bool Step()
		{
			return SQLite.Step( stmt );
		}
		
		public void Reset()
		{
			SQLite.Reset( stmt );
		}
		
		public void Close()
		{
			SQLite.Finalize( stmt );
			stmt = IntPtr.Zero;
		}
		
		public int ColumnCount()
		{
			return SQLite.ColumnCount( stmt );
		}
		
		public string ColumnName( int index )
		{
			return SQLite.ColumnName( stmt, index );
		}
		
		public string ColumnValue( int index )
		{
			return SQLite.ColumnValue( stmt, index );
		}
		
		public void Bind( int index, object value )
		{
			SQLite.Bind( stmt, index, value );
		}
	}
}
