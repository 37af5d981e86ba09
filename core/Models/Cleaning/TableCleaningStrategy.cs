using CytaLin.Commons.Interfaces;
using Microsoft.Data.Sqlite;
using System.IO;
using TorroVia.Core.Enums;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models.Cleaning
{
	/// <summary>
	/// Deletes the rows of each table, or those its where clause selects; a missing database is
	/// skipped.
	/// </summary>
	public class TableCleaningStrategy : CleaningStrategyBase
	{
		private readonly CleaningTable[] _tables;

		public TableCleaningStrategy(IBrowser browser, CleaningDataType type, CleaningTable[] tables, ICytaLin log)
			: base(browser, type, log)
		{
			_tables = tables;
		}

		protected override bool DoCleanUp()
		{
			var success = true;
			foreach (var basePath in GetBasePaths())
			{
				foreach (var table in _tables)
				{
					var databasePath = Path.Combine(basePath, table.DatabaseFileName);
					if (!File.Exists(databasePath))
						continue;
					success &= TryDelete($"{table.TableName} in {databasePath}", () => DeleteRows(databasePath, table));
				}
			}
			return success;
		}

		private static void DeleteRows(string databasePath, CleaningTable table)
		{
			// Native SQLite does not see Mono's path mapping, so the path gets the platform's separator.
			var connectionString = new SqliteConnectionStringBuilder { DataSource = databasePath.Replace('\\', Path.DirectorySeparatorChar), Mode = SqliteOpenMode.ReadWrite, Pooling = false };
			using (var connection = new SqliteConnection(connectionString.ToString()))
			using (var command = connection.CreateCommand())
			{
				connection.Open();
				var whereClause = table.WhereClause?.Invoke();
				command.CommandText = whereClause == null ? $"DELETE FROM {table.TableName}" : $"DELETE FROM {table.TableName} WHERE {whereClause}";
				command.ExecuteNonQuery();
			}
		}
	}
}
