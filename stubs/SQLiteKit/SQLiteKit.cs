// Small replacement for the SQLiteKit plug-in, handing on to Microsoft.Data.Sqlite: a database
// opened from a stream (read into memory of its own, so one name may be opened more than once)
// and a query stepped row by row.
using System;
using System.IO;
using Microsoft.Data.Sqlite;

public class SQLiteDB
{
	internal SqliteConnection connection;

	public void OpenStream(string name, Stream stream)
	{
		string file = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N") + ".db");
		using (FileStream copy = File.Create(file))
		{
			stream.CopyTo(copy);
		}
		connection = new SqliteConnection("Data Source=:memory:");
		connection.Open();
		using (var source = new SqliteConnection("Data Source=" + file + ";Mode=ReadOnly;Pooling=False"))
		{
			source.Open();
			source.BackupDatabase(connection);
		}
		File.Delete(file);
	}
}

public class SQLiteQuery
{
	readonly SqliteDataReader reader;

	public SQLiteQuery(SQLiteDB db, string sql)
	{
		SqliteCommand command = db.connection.CreateCommand();
		command.CommandText = sql;
		reader = command.ExecuteReader();
	}

	public bool Step()
	{
		return reader.Read();
	}

	public double GetDouble(string column)
	{
		return Convert.ToDouble(reader[column], System.Globalization.CultureInfo.InvariantCulture);
	}

	public string GetString(string column)
	{
		return Convert.ToString(reader[column], System.Globalization.CultureInfo.InvariantCulture);
	}
}
