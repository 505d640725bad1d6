/*
 * Places the on-screen touch buttons around the screen's right-hand corners and drives them from
 * keyboard and gamepad input, so every input source ends in the same button presses. Init checks
 * the button references, positions them, links each selector to the action button it chooses,
 * greys out the three selectors and starts the pad controller. Update then runs every frame: it
 * turns Escape and pad buttons into simulated taps and unlocks each selector the first time the
 * player model reports its powerup. The shared state is currentState, which picks the input
 * mapping, and activePowerupButton, which the pad's X button fires.
 */
using UnityEngine;
using System;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;

namespace QuareDor.UI
{
	public class TouchControlsView : View
	{
		/// <summary>
		/// Init throws if any button from pauseButton through emptyButton is null.
		/// </summary>
		public TouchButtonView pauseButton;
		public TouchButtonView changeCameraButton;
		public TouchButtonView plantBombButton;
		public TouchButtonView detonateBombsButton;
		public TouchButtonView shieldButton;
		public TouchButtonView tntButton;
		public TouchButtonView detonatorSelector;
		public TouchButtonView shieldSelector;
		public TouchButtonView tntSelector;
		public TouchButtonView arrowButton;
		public TouchButtonView emptyButton;
		public SpecialsSelectorView specialsPanel;
		/// <summary>
		/// The button the pad's X fires. Init sets it to emptyButton, and Update switches it to
		/// detonateBombsButton or shieldButton when that powerup first appears.
		/// </summary>
		public TouchButtonView activePowerupButton;

		[Inject]
		public IPlayerModel playerModel { get; set;}

		/// <summary>
		/// Started once in Init and polled in Update only while currentState is GAME, RESUME or
		/// PAUSE_SHOP.
		/// </summary>
		public PadController padC = new PadController();
		/// <summary>
		/// Nothing in this class assigns it. It decides what Escape presses and whether the pad is
		/// polled.
		/// </summary>
		public UIState currentState = UIState.GAME;
		/// <summary>
		/// Tint for selectors that are still locked; brighter marks them as unlocked.
		/// </summary>
		private Color darker =new Color(0.3f,0.3f,0.3f);
		private Color brighter =new Color(1f,1f,1f);

		/// <summary>
		/// Must run before Update handles any pad input, because handleControllerInput presses
		/// activePowerupButton and only Init gives it a value.
		/// </summary>
		public void Init(IScreenUtil screenUtil)
		{
			if (pauseButton == null) {
				throw new System.ArgumentNullException("pauseButton cannot be null");
			}
			
			if (changeCameraButton == null) {
				throw new System.ArgumentNullException("changeCameraButton cannot be null");
			}
			
			if (plantBombButton == null) {
				throw new System.ArgumentNullException("plantBombButton cannot be null");
			}
			
			if (detonateBombsButton == null) {
				throw new System.ArgumentNullException("detonateBombsButton cannot be null");
			}
			if (shieldButton == null) {
				throw new System.ArgumentNullException("shieldButton cannot be null");
			}
			if (tntButton == null) {
				throw new System.ArgumentNullException("tntButton cannot be null");
			}
			if (detonatorSelector == null) {
				throw new System.ArgumentNullException("detonatorSelector cannot be null");
			}
			if (shieldSelector == null) {
				throw new System.ArgumentNullException("shieldSelector cannot be null");
			}
			if (tntSelector == null) {
				throw new System.ArgumentNullException("tntSelector cannot be null");
			}
			if (arrowButton == null) {
				throw new System.ArgumentNullException("arrowButton cannot be null");
			}

			if (emptyButton == null) {
				throw new System.ArgumentNullException("emptyButton cannot be null");
			}
			
			// Offsets are in world units from the bottom-right corner. Buttons that share a spot
			// differ only in z: plantBomb and tnt both sit at (-1.2, 1.2), and detonate, shield
			// and empty all sit at (-0.9, 3.5).
			Vector3 anchor = screenUtil.GetAnchorPosition(ScreenAnchor.RIGHT, ScreenAnchor.BOTTOM);
			plantBombButton.transform.position = anchor + new Vector3(-1.2f,1.2f,-0.5f);
			tntButton.transform.position = anchor + new Vector3(-1.2f,1.2f,-0.6f);
			detonateBombsButton.transform.position = anchor + new Vector3(-0.9f,3.5f,-1f);
			shieldButton.transform.position = anchor + new Vector3(-0.9f,3.5f,-1f);
			emptyButton.transform.position = anchor + new Vector3(-0.9f,3.5f,-0.5f);
			arrowButton.transform.position = anchor + new Vector3(-0.75f,5f,-2f);
			specialsPanel.transform.position = anchor + new Vector3(-1f,6.5f,0f);
			// Needs a child named BG, because FindChild returns null when there is none and the
			// assignment would then throw.
			transform.FindChild("BG").transform.position = anchor + new Vector3(-1.7f,3f,0f);
			detonatorSelector.transform.position = anchor + new Vector3(-1f,6.2f,-0.5f);
			shieldSelector.transform.position = anchor + new Vector3(-2.4f,5.6f,-0.5f);
			tntSelector.transform.position = anchor + new Vector3(-3f,4.2f,-0.5f);



			// Pause and camera buttons hang from the top-right corner, 1.5 units apart.
			Vector3 topAnchor = screenUtil.GetAnchorPosition(ScreenAnchor.RIGHT, ScreenAnchor.TOP);
			pauseButton.transform.position = topAnchor + new Vector3(-1f,-0.8f,0f);
			changeCameraButton.transform.position = topAnchor + new Vector3(-2.5f,-0.8f,0f);

			// The second argument ties each selector to the action button it activates, and the
			// arrow to the specials panel.
			pauseButton.SetupButton(1);
			changeCameraButton.SetupButton(1);
			plantBombButton.SetupButton(1);
			detonateBombsButton.SetupButton(1);
			tntButton.SetupButton(1);
			shieldButton.SetupButton(1);
			arrowButton.SetupButton(2,specialsPanel);
			emptyButton.SetupButton(1);
			detonatorSelector.SetupButton(1,detonateBombsButton);
			shieldSelector.SetupButton(1,shieldButton);
			tntSelector.SetupButton(1,tntButton);

			// Selectors start dark and disabled. Update lights each one only once the matching
			// powerup exists.
			shieldSelector.transform.renderer.material.color = darker;
			shieldSelector.enabled = false;
			detonatorSelector.transform.renderer.material.color = darker;
			detonatorSelector.enabled = false;
			tntSelector.transform.renderer.material.color = darker;
			tntSelector.enabled = false;

			activePowerupButton = emptyButton;

			padC.Start();	
		}

		public void Update(){
			// Escape becomes a full tap, with PressBegan and PressEnded in the same frame. In GAME
			// or RESUME it taps pause, in PAUSE_SHOP it taps the arrow, and in any other state it
			// does nothing.
			if(Input.GetKeyUp(KeyCode.Escape)){
				if(currentState == UIState.GAME || currentState == UIState.RESUME){
					if(pauseButton.enabled)
					{
						pauseButton.PressBegan();
						pauseButton.PressEnded();							
					}
				}
				else if(currentState == UIState.PAUSE_SHOP){
					if(arrowButton.enabled)
					{
						arrowButton.PressBegan();
						arrowButton.PressEnded();						
					}
				}
			}
			if(currentState == UIState.GAME || currentState == UIState.RESUME || currentState == UIState.PAUSE_SHOP){
				padC.Update();
				if(padC.PadCount()>0){	
					handleControllerInput();
				}
			}
			// The !enabled guard makes each unlock run once. If the detonator and a shield both
			// appear in the same frame, the shield block runs second, so activePowerupButton ends
			// up as shieldButton.
			if(playerModel.hasDetonator && !detonatorSelector.enabled){
				detonatorSelector.transform.renderer.material.color = brighter;
				detonatorSelector.enabled = true;
				detonatorSelector.selectButtonAsActive(detonateBombsButton);
				activePowerupButton = detonateBombsButton;
			}
			if(playerModel.shield>0 && !shieldSelector.enabled){
				shieldSelector.transform.renderer.material.color = brighter;
				shieldSelector.enabled = true;
				shieldSelector.selectButtonAsActive(shieldButton);
				activePowerupButton = shieldButton;
			}
			// Unlike the other selectors, TNT is not made the active powerup here.
			if(playerModel.hasTNT && !tntSelector.enabled){
				tntSelector.transform.renderer.material.color = brighter;
				tntSelector.enabled = true;
				tntSelector.selectButtonAsActive(tntButton);
			}
		}


		/// <summary>
		/// The pad checks are independent ifs, so several pad buttons can fire in one frame. A taps
		/// both plantBomb and tnt, and each tap happens only if that button is enabled.
		/// </summary>
		private void handleControllerInput(){
			if(padC.isPressed(ControllerButtons.BUTA)){
				if(plantBombButton.enabled){
					plantBombButton.PressBegan();
					plantBombButton.PressEnded();
				}
				if(tntButton.enabled){
					tntButton.PressBegan();
					tntButton.PressEnded();
				}
			}
			if(padC.isPressed(ControllerButtons.BUTB)){
				if(pauseButton.enabled){
					pauseButton.PressBegan();
					pauseButton.PressEnded();
				}
			}
			if(padC.isPressed(ControllerButtons.RIGHTTOP)){
				if(changeCameraButton.enabled){
					changeCameraButton.PressBegan();
					changeCameraButton.PressEnded();
				}
			}
			if(padC.isPressed(ControllerButtons.BUTY)){
				if(arrowButton.enabled){
					arrowButton.PressBegan();
					arrowButton.PressEnded();
				}
			}
			// X fires whichever powerup button Update last made active; until then that is
			// emptyButton.
			if(padC.isPressed(ControllerButtons.BUTX)){
				if(activePowerupButton.enabled){
					activePowerupButton.PressBegan();
					activePowerupButton.PressEnded();
				}
			}
		}
	}
}
