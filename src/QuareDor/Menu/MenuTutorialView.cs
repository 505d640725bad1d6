namespace QuareDor.Menu
{
    using strange.extensions.mediation.impl;
    using UnityEngine;

    /// <summary>
    /// The tutorial of a level marker, shown the first time the marker is opened. OK, or the pad's A
    /// or B, closes it and gives the marker its input back.
    /// </summary>
    public class MenuTutorialView : View
    {
        public Texture2D tutorialImage;

        private PadController padC = new PadController();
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
            // Starting the pad here makes the press that opened the tutorial an old one, so it does
            // not close it.
            this.padC.Start();
            return true;
        }

        /// <summary>
        /// While open with a pad connected, OK holds the focus here and in OnGUI, so the level selector
        /// leaves the pad to the tutorial whichever of the two scripts runs first.
        /// </summary>
        private void Update()
        {
            if (this.open)
            {
                this.padC.Update();
                this.FocusOk();
            }
        }

        private void OnGUI()
        {
            if (!this.open)
            {
                return;
            }

            GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.1f, Screen.width * 0.6f, Screen.height * 0.6f), this.tutorialImage);
            GUI.SetNextControlName("TUTORIALOK");
            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.75f, Screen.width * 0.1f, Screen.height * 0.08f), "OK") || this.padC.isPressed(ControllerButtons.BUTA) || this.padC.isPressed(ControllerButtons.BUTB))
            {
                this.open = false;
                this.collider.enabled = true;
            }
            else
            {
                this.FocusOk();
            }
        }

        private void FocusOk()
        {
            if (this.padC.PadCount() > 0)
            {
                GUI.FocusControl("TUTORIALOK");
            }
        }
    }
}
