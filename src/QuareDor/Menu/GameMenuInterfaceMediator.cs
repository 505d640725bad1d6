/*
 * Reads music and sound from the first `settings` row, treating both as on when the table is
 * empty, and passes them to the injected level selector when the mediator registers.
 */
namespace QuareDor.Menu
{
    using System;
    using strange.extensions.mediation.impl;

    /// <summary>
    /// Hands the saved music and sound settings to the level selector.
    /// </summary>
    public class GameMenuInterfaceMediator : Mediator
    {
        [Inject]
        public LevelSelectorGUI view { get; set; }

        public override void OnRegister()
        {
            bool music = true;
            bool sound = true;
            SqliteDatabase sqlDB = new SqliteDatabase("config.db");
            DataTable result = sqlDB.ExecuteQuery("SELECT music, sound FROM `settings` LIMIT 1");
            foreach (DataRow row in result.Rows)
            {
                // A stored value counts as on only when it equals 1; 0 or 2 both mean off.
                music = Convert.ToInt32(row["music"]) == 1;
                sound = Convert.ToInt32(row["sound"]) == 1;
            }

            this.view.InitializeValues(music, sound);
        }
    }
}
