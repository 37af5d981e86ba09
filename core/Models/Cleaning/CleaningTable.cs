using System;

namespace TorroVia.Core.Models.Cleaning
{
	/// <summary>
	/// A table in a profile's SQLite database, with an optional where clause that selects the rows
	/// to delete; asked for each time the table is cleaned.
	/// </summary>
	public class CleaningTable
	{
		public string DatabaseFileName { get; }
		public string TableName { get; }
		public Func<string> WhereClause { get; }

		public CleaningTable(string databaseFileName, string tableName, Func<string> whereClause = null)
		{
			DatabaseFileName = databaseFileName;
			TableName = tableName;
			WhereClause = whereClause;
		}
	}
}
