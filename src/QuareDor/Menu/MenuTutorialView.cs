namespace QuareDor.Menu
{
    using strange.extensions.mediation.impl;
    using UnityEngine;

    /// <summary>
    /// The tutorial of a level marker, shown the first time the marker is opened. OK closes it and
    /// gives the marker its input back.
    /// </summary>
    public class MenuTutorialView : View
    {
        public Texture2D tutorialImage;

        private bool shown;
        private bool open;

        /// <returns>True when the tutorial opened, false when it had been shown before.</returns>
        public bool Open()
        {
            if (this.shown)
            {
                return false;
            }

            this.shown = true;
            this.open = true;
            return true;
        }

        private void OnGUI()
        {
            if (!this.open)
            {
                return;
            }

            GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.1f, Screen.width * 0.6f, Screen.height * 0.6f), this.tutorialImage);
            GUI.SetNextControlName("TUTORIALOK");
            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.75f, Screen.width * 0.1f, Screen.height * 0.08f), "OK"))
            {
                this.open = false;
                this.collider.enabled = true;
            }
        }
    }
}
