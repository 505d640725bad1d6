/*
 * Draws the settings window on each GUI pass and writes a toggle change to config.db as soon as it
 * happens. Closing gives control back to the parent selector by turning its colliders and camera
 * movement back on. The owner has to call OnGUI from its own OnGUI, because this class is not a
 * MonoBehaviour.
 */
namespace QuareDor.Menu
{
    using UnityEngine;

    /// <summary>
    /// The settings window of the level selector: music and sound toggles saved to `settings`, and
    /// Close (or the pad's B) to bring the map back.
    /// </summary>
    public class PopUpGUI
    {
        public PadController padC = new PadController();

        private LevelSelectorGUI parent;
        private Rect rect;
        private bool music;
        private bool sound;

        public PopUpGUI(PopUpType type, LevelSelectorGUI parent, Rect rect, bool music, bool sound)
        {
            this.parent = parent;
            this.rect = rect;
            this.music = music;
            this.sound = sound;
            // The pad is started once here and then updated on every OnGUI call.
            this.padC.Start();
        }

        public void OnGUI()
        {
            this.padC.Update();
            GUILayout.BeginArea(this.rect);
            bool newMusic = GUILayout.Toggle(this.music, "Music");
            if (newMusic != this.music)
            {
                this.music = newMusic;
                // Writes 1 or 0 to every `settings` row, the same encoding the mediator reads
                // back.
                new SqliteDatabase("config.db").ExecuteNonQuery("UPDATE `settings` SET music = @p0", newMusic ? 1 : 0);
            }

            bool newSound = GUILayout.Toggle(this.sound, "Sound");
            if (newSound != this.sound)
            {
                this.sound = newSound;
                new SqliteDatabase("config.db").ExecuteNonQuery("UPDATE `settings` SET sound = @p0", newSound ? 1 : 0);
            }

            // The pad's B closes the window only when a pad is connected.
            if (GUILayout.Button("Close") || (this.padC.PadCount() > 0 && this.padC.isPressed(ControllerButtons.BUTB)))
            {
                this.parent.popupShown = false;
                this.parent.toggleColliders(true);
                this.parent.cameraMovingScript.enabled = true;
            }

            GUILayout.EndArea();
        }
    }
}
