/*
 * Checks table lookups against fixed expected values: one test creates a SQLiteReader, confirms it
 * is the shared Instance and queries grades, level rows, texts, bets and pick patterns; the other
 * sets a text asset on a PrefabManager, calls LoadTables and reads back popup, message and help
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TableTests : EngineTest
{
	[Fact]
	public void SQLiteReaderLoadsEveryTableInAwakeAndAnswersFromThem()
	{
		SQLiteReader reader = Make<SQLiteReader>("SQLiteReader");
		Assert.Same(reader, SQLiteReader.Instance);

		Assert.Equal(1, reader.GetStarClassGrade(5));
		Assert.Equal(2, reader.GetStarClassGrade(10));
		// A value far past the listed grades is expected to give 0 rather than throw.
		Assert.Equal(0, reader.GetStarClassGrade(1000));
		Assert.Equal(300f, reader.GetLevelInfoTable_Exp(3));
		Assert.Equal(300f, reader.GetLevelInfoTable_ExpInterval(3));
		Assert.Equal(1000f, reader.GetLevelInfoTable_ExpInterval(99));
		Assert.Equal(200f, reader.GetLevelInfoTable_LineMaxBet(3));
		Assert.Equal("Welcome\nto the casino", reader.GetMainText(1));
		// Placeholders come back unformatted, so callers fill {0} and {1} themselves.
		Assert.Equal("{1} won {0} coins!", reader.GetMainText(73));
		// Id 0 is expected to yield an empty string.
		Assert.Equal(string.Empty, reader.GetMainText(0));
		Assert.Equal(25, reader.GetMaxLines(2));
		Assert.Equal(new List<double> { 100, 200, 500 }, reader.GetAbleBetByLevel(4));
		Assert.Equal(3, reader.GetPickPatternCnt(3, 10));
		Assert.Equal(new List<int> { 20, 30, 10 }, reader.GetPickPatternValue(3, 10, 2));
	}

	[Fact]
	public void TableManagerLoadsThePopupTableAndHelpTexts()
	{
		// The text asset is assigned before LoadTables runs on the next line.
		Make<PrefabManager>("PrefabManager").btdtabletext = Resources.Load("btdtabletext") as TextAsset;
		TableManager.Instance.LoadTables();
		Assert.Equal("Wrong password.", TableManager.Instance.PopupTextTable.Datas[14].Text_USA);
		Assert.Equal("Your bet is over this table's maximum.", TableManager.Instance.TableMessage.Datas[3].Text_USA);
		Assert.Equal(2, TableManager.Instance.HelpText.Datas.Count);
	}
}
