/*
 * Holds the current question's keys and answer, loaded from the question database, and checks or
 * records solved progress in the game-state database. loadQuestion must run first, because every
 * other method uses category, stage and level as last loaded. The two remove methods delete rows
 * for the same three keys in the hint database.
 */
using System;
using UnityEngine;

/// <summary>
/// The question being played, shared by the play screen and the dialogs, and the solved state of
/// its level, stage and category, and of the game.
/// </summary>
public class MyQuestionManager : MonoBehaviour {
	/// <summary>
	/// Set only by loadQuestion: category, stage and level come from its arguments, while image,
	/// answerimagenumber and answertext come from the row.
	/// </summary>
	public int category, stage, level, image, answerimagenumber;
	public string answertext;

	public void loadQuestion(int category, int stage, int level) {
		// Query returns null when no question matches, so the indexing below needs a question that
		// exists for these three keys.
		object[] row = MyDatabaseManager.Query(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION,
			"SELECT image, answerimagenumber, answertext FROM question WHERE category = @p0 AND stage = @p1 AND level = @p2",
			category, stage, level);
		this.category = category;
		this.stage = stage;
		this.level = level;
		// Convert.ToInt32 is needed because SQLite hands integers back as 64-bit values.
		image = Convert.ToInt32(row[0]);
		answerimagenumber = Convert.ToInt32(row[1]);
		answertext = (string)row[2];
	}

	/// <summary>
	/// Each Verify method is true when at least one matching row exists. The level check uses all
	/// three keys, the stage check two, and the category check one.
	/// </summary>
	public bool VerifyIfSolvedLevelFromDB() {
		return MyDatabaseManager.Count(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE,
			"SELECT COUNT(*) FROM solvedlevel WHERE category = @p0 AND stage = @p1 AND level = @p2", category, stage, level) > 0;
	}

	public void SaveNewSolvedLevelToDB() {
		MyDatabaseManager.Query(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE,
			"INSERT INTO solvedlevel (category, stage, level) VALUES (@p0, @p1, @p2)", category, stage, level);
	}

	public bool VerifyIfSolvedStageFromDB() {
		return MyDatabaseManager.Count(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE,
			"SELECT COUNT(*) FROM solvedstage WHERE category = @p0 AND stage = @p1", category, stage) > 0;
	}

	public void SaveNewSolvedStageToDB() {
		MyDatabaseManager.Query(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE,
			"INSERT INTO solvedstage (category, stage) VALUES (@p0, @p1)", category, stage);
	}

	public bool VerifyIfSolvedCategoryFromDB() {
		return MyDatabaseManager.Count(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE,
			"SELECT COUNT(*) FROM solvedcategory WHERE category = @p0", category) > 0;
	}

	public void SaveNewSolvedCategoryToDB() {
		MyDatabaseManager.Query(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE,
			"INSERT INTO solvedcategory (category) VALUES (@p0)", category);
	}

	/// <summary>
	/// The solved-game check counts the whole table, with no keys.
	/// </summary>
	public bool VerifyIfSolvedGameFromDB() {
		return MyDatabaseManager.Count(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "SELECT COUNT(*) FROM solvedgame") > 0;
	}

	/// <summary>
	/// The end-game dialog records the game on every opening; the table keeps one row.
	/// </summary>
	public void SaveNewSolvedGameToDB() {
		MyDatabaseManager.Query(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "INSERT OR REPLACE INTO solvedgame (id) VALUES (1)");
	}

	/// <summary>
	/// Both remove methods delete only the current level's rows; where none exist, the DELETE
	/// changes nothing.
	/// </summary>
	public void removeOptionsState() {
		MyDatabaseManager.Query(MyGameConstants.DB_CONNECTION_STRING_FILE_HINT,
			"DELETE FROM optionsstate WHERE category = @p0 AND stage = @p1 AND level = @p2", category, stage, level);
	}

	public void removeSolveQuestionHint() {
		MyDatabaseManager.Query(MyGameConstants.DB_CONNECTION_STRING_FILE_HINT,
			"DELETE FROM solvequestionhint WHERE category = @p0 AND stage = @p1 AND level = @p2", category, stage, level);
	}
}
