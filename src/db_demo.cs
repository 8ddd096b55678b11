/*
 * On Start, reads reference.db from the APK's assets through a jar URL and writes it into the
 * persistent data path. It then opens oldgamedata.db and replaces its Activity table with a copy
 * taken from reference.db through ATTACH. Finally it logs the first two columns of each copied row
 * and closes the cursor and the database in that order.
 */
using UnityEngine;
using System.IO;	// Stream

public class db_demo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LOG.Debug ("database path = " + DBPatchPath);
		
		// 从asset 读取数据到. db文件中
		WWW ww = new WWW("jar:file://" + Application.dataPath +"!/assets/res/resource/reference.db" );
		// Spins on the main thread until the read finishes, so Start blocks until then.
		while(!ww.isDone)
		{
			// 等待写入完成
		}
		// A failed or empty read leaves the game database as it is.
		if(ww.bytes.Length == 0)
		{
			LOG.Debug("no data: reference.db");
			return;
		}
		// Overwrites any reference.db already in the persistent data path.
		File.WriteAllBytes( DBPatchPath,ww.bytes);
		
		// 验证文件是否存在
		if(File.Exists( DBPatchPath) == false)
		{
			LOG.Debug("no file: " + DBPatchPath );
			return;
		}
		LOG.Debug ( "reference.db is Exists");
		
		// 以android方式打开数据库
		UnityEngine.AndroidJavaObject db = SQLiteAndroid.Open( DBOldPath, SQLiteAndroid.OpenFlag.CREATE_IF_NECESSARY);
		SQLiteAndroid.ExecSQL( db, "drop table if exists Activity");
		// The path is wrapped in single quotes inside the SQL text.
		SQLiteAndroid.ExecSQL( db, string.Format( "attach database '{0}' as db_updater", DBPatchPath) );
		// CREATE TABLE AS copies columns and rows but not constraints or indexes.
		SQLiteAndroid.ExecSQL( db, "create table Activity as select * from db_updater.Activity");
		// Detached before the query, so the query only sees the copied table.
		SQLiteAndroid.ExecSQL( db, "detach database db_updater");
		
		// 查询reference里的Activity表
		UnityEngine.AndroidJavaObject cursor = SQLiteAndroid.Query(db , "select * from Activity" );
		while( SQLiteAndroid.MoveToNext(cursor) )
		{
			string name = SQLiteAndroid.ColumnValue(cursor , 0);
			string val = SQLiteAndroid.ColumnValue(cursor ,1);
			LOG.Debug ( name + " : " + val);

		}
            
		// The cursor is released before the database is closed.
		SQLiteAndroid.QueryOff(cursor);
		SQLiteAndroid.Close(db);
	}
	
	public string DataBaseDir
	{
		get{
			return Application.persistentDataPath ;
		}
	}
	
	public string DBPatchPath
	{
		get{
			return (DataBaseDir + "/reference.db") ;
		}
	}
	
	public string DBOldPath{
		get{
			return (DataBaseDir + "/oldgamedata.db") ;
		}
	}
}
