// Database replacement (not the original helper): the named database in Application.persistentDataPath,
// first copied there from StreamingAssets when absent, run through Microsoft.Data.Sqlite. Values given
// after the SQL are bound in order as @p0, @p1, ...
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
	private readonly string path;

	public SqliteDatabase(string dbName)
	{
		path = Path.Combine(Application.persistentDataPath, dbName);
		if (!File.Exists(path))
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.Copy(Path.Combine(Application.streamingAssetsPath, dbName), path);
		}
	}

	/// <summary>The rows the SQL selects, NULL as null; an empty table for other statements.</summary>
	public DataTable ExecuteQuery(string query, params object[] values)
	{
		DataTable table = new DataTable();
		using (SqliteConnection connection = Open())
		using (SqliteDataReader reader = Command(connection, query, values).ExecuteReader())
		{
			for (int i = 0; i < reader.FieldCount; i++)
			{
				table.Columns.Add(reader.GetName(i));
			}
			while (reader.Read())
			{
				object[] row = new object[reader.FieldCount];
				reader.GetValues(row);
				table.AddRow(Array.ConvertAll(row, v => v is DBNull ? null : v));
			}
		}
		return table;
	}

	public void ExecuteNonQuery(string query, params object[] values)
	{
		using (SqliteConnection connection = Open())
		{
			Command(connection, query, values).ExecuteNonQuery();
		}
	}

	private SqliteConnection Open()
	{
		SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Pooling=False");
		connection.Open();
		return connection;
	}

	private static SqliteCommand Command(SqliteConnection connection, string query, object[] values)
	{
		SqliteCommand command = connection.CreateCommand();
		command.CommandText = query;
		for (int i = 0; i < values.Length; i++)
		{
			command.Parameters.AddWithValue("@p" + i, values[i]);
		}
		return command;
	}
}
