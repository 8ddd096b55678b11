/*
 * Tests CSQLite on both of its paths. Off Android, statements are bound, stepped and reset
 * directly. On Android, the same calls go through SQLiteAndroid, and SQL errors come back as a
 * generic exception with a fixed message. The helpers open files with create rights and flatten
 * result rows into "column=value" strings for comparison. The later tests cover UpdateTable
 * copying a table between files and db_demo copying the packaged table.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SQLiteTests
{
	/// <summary>
	/// Opens read-write with Create so a missing file gets made; Open without these flags does not
	/// create one.
	/// </summary>
	static CSQLite OpenNew(string file)
	{
		CSQLite db = new CSQLite();
		Assert.True(db.Open(file, CSQLite.OpenFlags.ReadWrite | CSQLite.OpenFlags.Create));
		return db;
	}

	/// <summary>
	/// Joins each row's columns as name=value with commas, writing NULL for a null value, then
	/// closes the statement. For example, the row (7, 七, 1.5, null) gives
	/// id=7,name=七,score=1.5,data=NULL.
	/// </summary>
	static List<string> Rows(CSQLite db, string sql)
	{
		List<string> rows = new List<string>();
		CSQLite.IStatement stmt = db.CreateStmt(sql);
		while (stmt.Step())
		{
			List<string> values = new List<string>();
			for (int i = 0; i < stmt.ColumnCount(); i++)
			{
				values.Add(stmt.ColumnName(i) + "=" + (stmt.ColumnValue(i) ?? "NULL"));
			}
			rows.Add(string.Join(",", values));
		}
		db.CloseStmt(stmt);
		return rows;
	}

	[Fact]
	public void Statements_bind_step_and_reset_off_Android()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		CSQLite db = OpenNew(Path.Combine(root, "game.db"));
		db.ExecSQL("create table t (id integer, name text, score real, data blob)");
		CSQLite.IStatement insert = db.CreateStmt("insert into t values (?, ?, ?, ?)");
		// Bind indexes start at 1 and follow the order of the ? marks, and binding null stores SQL
		// NULL.
		insert.Bind(1, 7);
		insert.Bind(2, "七");
		insert.Bind(3, 1.5);
		insert.Bind(4, null);
		// An insert produces no row, so Step reports false.
		Assert.False(insert.Step());
		db.CloseStmt(insert);

		Assert.Equal(new[] { "id=7,name=七,score=1.5,data=NULL" }, Rows(db, "select * from t"));
		CSQLite.IStatement select = db.CreateStmt("select name from t");
		Assert.True(select.Step());
		Assert.False(select.Step());
		// Reset rewinds the statement, so the same single row can be stepped again.
		select.Reset();
		Assert.True(select.Step());
		Assert.Equal("七", select.ColumnValue(0));
		db.CloseStmt(select);
		db.Close();
	}

	[Fact]
	public void UpdateTable_copies_the_table_from_another_file_and_a_failed_one_leaves_both_files_as_they_were()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		string source = Path.Combine(root, "reference.db");
		CSQLite src = OpenNew(source);
		src.ExecSQL("create table Activity (name text, val integer, extra text); insert into Activity values ('a', 1, 'x'), ('b', 2, null)");
		src.Close();
		string[] copied = { "name=a,val=1,extra=x", "name=b,val=2,extra=NULL" };

		CSQLite db = OpenNew(Path.Combine(root, "game.db"));
		File.WriteAllText(Path.Combine(root, "text.db"), "not a database");
		// A file that is not a database and a table missing from the source both return false. The
		// later failure with a missing file must leave both the copied rows and the source rows as
		// they were.
		Assert.False(db.UpdateTable("Activity", Path.Combine(root, "text.db")));
		Assert.False(db.UpdateTable("Missing", source));
		Assert.True(db.UpdateTable("Activity", source));
		Assert.Equal(copied, Rows(db, "select * from Activity"));

		Assert.False(db.UpdateTable("Activity", Path.Combine(root, "missing.db")));
		Assert.Equal(copied, Rows(db, "select * from Activity"));
		db.Close();

		src = OpenNew(source);
		Assert.Equal(copied, Rows(src, "select * from Activity"));
		src.Close();
	}

	[Fact]
	public void Bad_SQL_throws_and_a_missing_file_does_not_open_read_only()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		CSQLite db = OpenNew(Path.Combine(root, "game.db"));
		SQLite.SQLiteException e = Assert.Throws<SQLite.SQLiteException>(() => db.ExecSQL("selec 1"));
		Assert.Contains("syntax error", e.Message);
		db.Close();

		// Without the Create flag, a missing file fails to open and is not created.
		Assert.False(new CSQLite().Open(Path.Combine(root, "missing.db")));
		Assert.False(File.Exists(Path.Combine(root, "missing.db")));
	}

	[Fact]
	public void On_Android_the_Java_helper_writes_and_reads()
	{
		string root = Host.Reset(RuntimePlatform.Android);
		CSQLite db = OpenNew(Path.Combine(root, "game.db"));
		db.ExecSQL("create table t (id integer, name text)");
		db.ExecSQL("insert into t values (1, 'one'), (2, null)");
		Assert.Equal(new[] { "id=1,name=one", "id=2,name=NULL" }, Rows(db, "select * from t"));
		// On Android the SQL error arrives as a generic exception with a fixed message rather than
		// as SQLiteException.
		Assert.Equal("ExecSQL error!", Assert.ThrowsAny<System.Exception>(() => db.ExecSQL("selec 1")).Message);
		db.Close();

		AndroidJavaObject handle = SQLiteAndroid.Open(Path.Combine(root, "game.db"), SQLiteAndroid.OpenFlag.OPEN_READONLY);
		// The ?1 and ?2 placeholders are numbered parameters, so name 'one' matches row 1 and id 2
		// matches row 2, giving a count of 2.
		AndroidJavaObject cursor = SQLiteAndroid.Query(handle, "select id from t where name = ?1 or id = ?2", "one", 2);
		Assert.Equal(2, SQLiteAndroid.Count(cursor));
		SQLiteAndroid.Close(handle);

		Assert.False(new CSQLite().Open(Path.Combine(root, "missing.db")));
	}

	[Fact]
	public void db_demo_copies_the_packaged_Activity_table_into_the_game_database()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		string reference = Path.Combine(root, "made.db");
		CSQLite src = OpenNew(reference);
		src.ExecSQL("create table Activity (name text, val text); insert into Activity values ('login', '5'), ('gift', '9')");
		src.Close();
		Application.dataPath = Path.Combine(root, "app.apk");
		// The reference database is packed under assets/res/resource inside the package zip
		// written to dataPath.
		File.WriteAllBytes(Application.dataPath, Host.Zip("assets/res/resource/reference.db", File.ReadAllBytes(reference)));

		// The second Reset moves to Android with a new persistent folder but leaves dataPath
		// alone, so db_demo still finds the package written above.
		Host.Reset(RuntimePlatform.Android);
		string log = Host.Capture(() => new GameObject("db").AddComponent<db_demo>().gameObject.SendMessage("Start"));

		// db_demo logs each Activity row as "name : val".
		Assert.Contains("login : 5", log);
		Assert.Contains("gift : 9", log);
		// A package without the database leaves the copied table as it was.
		File.WriteAllBytes(Application.dataPath, Host.Zip("assets/res/resource/other.txt", "x"));
		new GameObject("db").AddComponent<db_demo>().gameObject.SendMessage("Start");
		CSQLite db = new CSQLite();
		// The table copied by the first run stays in oldgamedata.db under the persistent path.
		Assert.True(db.Open(Path.Combine(Application.persistentDataPath, "oldgamedata.db")));
		Assert.Equal(new[] { "name=login,val=5", "name=gift,val=9" }, Rows(db, "select * from Activity"));
		db.Close();
	}
}
