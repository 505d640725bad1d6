namespace QuareDor.Menu
{
    using System;
    using QuareDor.Api;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    /// <summary>
    /// A level marker on the menu map. Markers sort by world * 10 + level; a marker is unlocked up to
    /// the level the player has reached. Clicking an unlocked marker selects its level and shows a Play
    /// popup that loads the game through the loading scene; clicking it again while its level is the one
    /// picked and Play shows, as the pad does, plays too.
    /// </summary>
    public class LevelSelectorView : View, IComparable<LevelSelectorView>
    {
        public int world;
        public int level;

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        public bool popupShown { get; set; }

        public bool isUnlocked
        {
            get
            {
                string[] reached = this.commonConfig.levelCompleted.Split('-');
                return this.Index() <= (Convert.ToInt32(reached[0]) * 10) + Convert.ToInt32(reached[1]);
            }
        }

        public int CompareTo(LevelSelectorView other)
        {
            return this.Index().CompareTo(other.Index());
        }

        public void performClick()
        {
            if (!this.isUnlocked)
            {
                return;
            }

            string picked = this.world + "-" + this.level;
            if (this.popupShown && GameWorldLevel.currentWorldLevel == picked)
            {
                this.Play();
                return;
            }

            GameWorldLevel.currentWorldLevel = picked;
            this.popupShown = true;
        }

        public void disableInputForPopup()
        {
            this.collider.enabled = false;
        }

        private int Index()
        {
            return (this.world * 10) + this.level;
        }

        private void OnMouseDown()
        {
            this.performClick();
        }

        private void OnGUI()
        {
            if (this.popupShown && GUI.Button(new Rect(Screen.width * 0.6f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), "Play"))
            {
                this.Play();
            }
        }

        private void Play()
        {
            LoaderData.scenesToLoad = LoaderData.Scenes.GAME;
            Application.LoadLevel("LoadingScene");
        }
    }
}
