/**********************************************************************
 * Description:		SQLite 数据库进行简单封装
 **********************************************************************/
using System;
using System.IO;

/// <summary>
/// Thin wrapper over SQLiteImplAndroid on Android and SQLiteImpl elsewhere. The finalizer also
/// calls Close, on the GC's finalizer thread.
/// </summary>
public class CSQLite{
    /// <summary>
    /// Platform-specific backend that every public method below forwards to unchanged.
    /// </summary>
    internal interface IDatabase{
        bool Open(string file, OpenFlags flag);
        void Close();
        void ExecSQL(string sql);
		IStatement CreateStmt(string sql);
	}
	
    public interface IStatement {
        bool Step();
        void Reset();
        void Close();
        int ColumnCount();
        string ColumnName(int index);
        string ColumnValue(int index);
        void Bind(int index, object value);
	}

    /// <summary>
    /// Values match SQLite's open flag bits, so they can be OR-ed together; ReadWrite | Create
    /// gives 6.
    /// </summary>
    public enum OpenFlags {
        ReadOnly = 0x00000001,
        ReadWrite = 0x00000002,
        Create = 0x00000004,
    }

	IDatabase db;
	/// <summary>
	/// The backend is fixed at construction from the running platform and is never replaced.
	/// </summary>
	public CSQLite(){
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
            this.db = new SQLiteImplAndroid();
        else
            this.db = new SQLiteImpl();
	}

	~CSQLite(){
		LOG.Debug("##### ~CSQLite called");
		this.Close();
	}

	/// <summary>
	/// Defaults to ReadOnly, so callers that write must pass ReadWrite explicitly.
	/// </summary>
	public bool Open(string file, OpenFlags flag = OpenFlags.ReadOnly){
		return this.db.Open(file, flag);
	}

	public void Close(){
		this.db.Close();
	}

	public void ExecSQL(string sql){
		this.db.ExecSQL(sql);
	}

	public IStatement CreateStmt(string sql){
		return this.db.CreateStmt(sql);
	}

	public void CloseStmt(IStatement stmt){
		if (stmt != null)
			stmt.Close();
	}

	/// <summary>
	/// Wraps a name in backticks and doubles any inner backticks so it stays one identifier: a`b
	/// becomes `a``b`, and null becomes an empty quoted name.
	/// </summary>
	private static string QuoteName(string name){
		return "`" + (name ?? string.Empty).Replace("`", "``") + "`";
	}

	public bool UpdateTable(string tbl_name, string source){
		if(!File.Exists(source)){
			LOG.Trace("sqlite db update table error, source:{0} is not exist!!!", source);
			return false;
		}

		bool attached = false;
		try{
			// The drop runs before the transaction begins, so if a later step fails, tbl_name
			// stays absent rather than being restored.
			this.ExecSQL(string.Format("drop table if exists {0}", QuoteName(tbl_name)));

			this.ExecSQL(string.Format("attach database {0} as db_updater", QuoteName(source)));
			attached = true;
			this.ExecSQL("begin transaction");
			// Copies columns and rows from the attached file under the same table name, which is
			// why {0} appears twice in the format.
			this.ExecSQL(string.Format("create table {0} as select * from db_updater.{0}", QuoteName(tbl_name)));
			this.ExecSQL("commit transaction");
			this.ExecSQL("detach database db_updater");
			
			return true;
		}catch( Exception ex) {
			LOG.Trace("sqlite db update table failed, source:{0}  exception: {1}", source, ex.ToString());
			// Only an attached source has a transaction to roll back and an alias to detach.
			if(attached){
				this.ExecSQL("rollback transaction");
				this.ExecSQL("detach database db_updater");
			}
			return false;
		}
	}
}
