using CytaLin.Commons.Interfaces;
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.IO;
using TorroVia.Core.Interfaces;

namespace TorroVia.Core.Models.Cookies
{
	/// <summary>
	/// Reads the distinct cookie hosts of one profile's SQLite cookie database, read-only.
	/// </summary>
	public class SqliteBasedProfileCookieProvider : ICookieInformationProvider
	{
		private readonly string _databasePath;
		private readonly string _tableName;
		private readonly ColumnNames _columnNames;
		private readonly ICytaLin _log;

		public SqliteBasedProfileCookieProvider(string databasePath, string tableName, ColumnNames columnNames, ICytaLin log)
		{
			_databasePath = databasePath;
			_tableName = tableName;
			_columnNames = columnNames;
			_log = log;
		}

		public IEnumerable<string> GetCookieHosts()
		{
			var hosts = new List<string>();
			// A missing database is a normal case: an empty list, with no log entry.
			if (!File.Exists(_databasePath))
				return hosts;

			try
			{
				// Native SQLite does not see Mono's path mapping, so the path gets the platform's separator.
				var connectionString = new SqliteConnectionStringBuilder { DataSource = _databasePath.Replace('\\', Path.DirectorySeparatorChar), Mode = SqliteOpenMode.ReadOnly, Pooling = false };
				using (var connection = new SqliteConnection(connectionString.ToString()))
				using (var command = connection.CreateCommand())
				{
					connection.Open();
					command.CommandText = $"SELECT DISTINCT {_columnNames.Host} FROM {_tableName}";
					using (var reader = command.ExecuteReader())
					{
						while (reader.Read())
							hosts.Add(reader.GetString(0));
					}
				}
			}
			catch (Exception e)
			{
				_log?.Error($"Error while reading cookie hosts from {_databasePath}", e);
				// A failure always gives an empty list, never the part read before it.
				hosts.Clear();
			}
			return hosts;
		}
	}
}
