/*
 * Reads and writes the language column of the settings table in config.db.
 */
using System;

namespace QuareDor.Api {
public class LanguageApi {

		public LanguageApi ()
		{
    }

    public string getLanguage()
    {
            // Returned unchanged when the query yields no rows.
            string language = "None";
            SqliteDatabase sqlDB = new SqliteDatabase("config.db");
            string query = "SELECT language FROM `settings` LIMIT 1";
            DataTable result = sqlDB.ExecuteQuery(query);
            foreach (DataRow row in result.Rows)
            {
                language = (string)row["language"];
            }

            return language;
    }

    public void setLanguage(string Language)
    {

       SqliteDatabase sqlDB = new SqliteDatabase("config.db");
       // Single quotes are doubled so the name stays one SQL literal, and null is saved as empty.
       // With no WHERE clause, every settings row is set.
       string query = "UPDATE `settings` SET language = '" + (Language ?? string.Empty).Replace("'", "''") + "'";

       sqlDB.ExecuteNonQuery(query);
    }
}
}
