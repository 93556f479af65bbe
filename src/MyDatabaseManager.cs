/*
 * Runs parameterized SQL against three SQLite files and counts rows for game progress.
 * PrepareDatabases must run before any query, because it fills the three connection strings in
 * MyGameConstants that every other method reads. Query opens a fresh connection on each call and
 * hands back only the first row. Count reads that row as an integer, and the write methods ignore
 * it.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// SQLite access to the question, game-state and hint databases. The shipped files are copied to
/// persistentDataPath when missing, so progress is never written into the shipped ones.
/// </summary>
public static class MyDatabaseManager {

	public static void PrepareDatabases() {
		MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION = PrepareDatabase(MyGameConstants.FILE_QUESTION_NAME);
		MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE = PrepareDatabase(MyGameConstants.FILE_GAMESTATE_NAME);
		MyGameConstants.DB_CONNECTION_STRING_FILE_HINT = PrepareDatabase(MyGameConstants.FILE_HINT_NAME);
	}

	/// <summary>
	/// Copies only when the file is absent, so an existing copy holding saved progress is never
	/// overwritten; CreateDirectory does nothing if the folder exists.
	/// </summary>
	private static string PrepareDatabase(string fileName) {
		string path = Path.Combine(Application.persistentDataPath, fileName);
		if (!File.Exists(path)) {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.Copy(Path.Combine(Application.streamingAssetsPath, fileName), path);
		}
		return new SqliteConnectionStringBuilder { DataSource = path }.ToString();
	}

	/// <summary>
	/// Runs sql with the values bound to @p0, @p1, ... and returns its first row, or null when it
	/// has none.
	/// </summary>
	public static object[] Query(string connectionString, string sql, params object[] values) {
		// The connection is disposed when the method returns, including the early null return.
		using (SqliteConnection connection = new SqliteConnection(connectionString)) {
			connection.Open();
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			// Values bind by position, values[0] to @p0 and values[1] to @p1, so the SQL's
			// placeholders must follow the argument order.
			for (int i = 0; i < values.Length; i++) {
				command.Parameters.AddWithValue("@p" + i, values[i]);
			}
			using (SqliteDataReader reader = command.ExecuteReader()) {
				// INSERT and DELETE statements yield no rows, so writes get null here.
				if (!reader.Read()) {
					return null;
				}
				object[] row = new object[reader.FieldCount];
				reader.GetValues(row);
				return row;
			}
		}
	}

	public static int Count(string connectionString, string sql, params object[] values) {
		// Meant for statements that yield a row, such as COUNT(*), which yields exactly one.
		// SQLite returns the count as a 64-bit integer, which is converted to int here.
		return Convert.ToInt32(Query(connectionString, sql, values)[0]);
	}

	public static void SaveLastPlayLevelToDB(int category, int stage, int level) {
		Query(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE,
			"INSERT OR REPLACE INTO lastplaylevel (category, stage, level) VALUES (@p0, @p1, @p2)", category, stage, level);
	}

	public static int LoadNumberOfLevelsFromDB(int category, int stage) {
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION,
			"SELECT COUNT(*) FROM question WHERE category = @p0 AND stage = @p1", category, stage);
	}

	public static int GetNumberOfSolvedLevelFromDB(int category, int stage) {
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE,
			"SELECT COUNT(*) FROM solvedlevel WHERE category = @p0 AND stage = @p1", category, stage);
	}

	/// <summary>
	/// Stages and categories are counted as distinct values in the question table, while solved
	/// ones are counted as rows in their own game-state tables.
	/// </summary>
	public static int LoadNumberOfStagesFromDB(int category) {
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION,
			"SELECT COUNT(DISTINCT stage) FROM question WHERE category = @p0", category);
	}

	public static int GetNumberOfSolvedStagesFromDB(int category) {
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE,
			"SELECT COUNT(*) FROM solvedstage WHERE category = @p0", category);
	}

	public static int LoadNumberOfCategoriesFromDB() {
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION, "SELECT COUNT(DISTINCT category) FROM question");
	}

	public static int GetNumberOfSolvedCategoriesFromDB() {
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "SELECT COUNT(*) FROM solvedcategory");
	}
}
