/*
 * Runs the wardrobe screen as a game manager. Startup takes the eye items from the database and
 * marks the manager started. WardrobeMode then swaps the wardrobe UI with the normal room UI, and
 * leaving the mode applies and saves every wardrobe slot. CicleEyes steps through the eye list in
 * a loop and puts matching textures on two materials. JebiSe hides the room icons, plays the
 * wardrobe animation and enters the mode shortly after.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Managers;


namespace Assets.Scripts.Managers
{
    using Managers = global::Managers;
    public class WardrobeMenager : MonoBehaviour, IGameManager
    {
        public GameObject WardrobeCanvas;
        public GameObject ExitWardrobeMode;
        public GameObject PlayerUI;
        public GameObject EnterArrangementMode;       
        public GameObject EnterWardrobeMode;
        public GameObject MiniGames;
        public GameObject Guitar;
        public GameObject ArrangementPanel;
        public Animator WarderobeAnim;

        public ManagerStatus status { get; private set; }

        public bool isActiveWarderobe;

        public Material leftEye;
        public Material rightEye;

        private List<Item> _eyesList;
        private int _eyesCNT;
        private int _eyesCNTMax;
        
        public void Startup()
        {
            _eyesList = Managers.Database.eyesList;
            // Starts at -1 so that the first CicleEyes call lands on index 0.
            _eyesCNT = -1;
            status = ManagerStatus.Started;
        }

      

        public void WardrobeMode(bool isActive)
        {
            isActiveWarderobe = isActive;
            Managers.Room.GoToGymIcon.SetActive(!isActive);
            // The upper bound is refreshed on every toggle, so CicleEyes wraps at the list size as
            // it stood at the last toggle.
            _eyesCNTMax = _eyesList.Count;

            if (isActive)
            {
                // In the bedroom, entering stops here: the flag is set and the gym icon hidden,
                // but the canvases and buttons keep their current state.
                if (Managers.Room.BedRoom.activeInHierarchy == true)
                {
                    return;
                }
            }

			else
			{
				ArrangementPanel.SetActive(false);
				GameObject[] GoWardrobeContainer = GameObject.FindGameObjectsWithTag("wardrobe-container");

				
				// Each object tagged "wardrobe-container" that has an InstantiateItems gets its
				// selected item applied and saved. Tagged objects without the component are
				// skipped.
				for (int i = 0; i < GoWardrobeContainer.Length; i++)
				{
					InstantiateItems slot = GoWardrobeContainer[i].GetComponent<InstantiateItems>();
					if (slot != null)
					{
						slot.InstantiateSelectedItem();
						slot.SaveItemsUsed();
					}
				}
                
				// The wardrobe idle animation plays only when Buyed is exactly 1.
				if (Managers.Arrangement.Buyed == 1f)
				{
					Managers.Player.anim.Play("Wardrobe Iddle");
				}
			}
			// The wardrobe canvas and exit button follow isActive, and every other listed object
			// takes the opposite state.
			WardrobeCanvas.SetActive(isActive);
			ExitWardrobeMode.SetActive(isActive);
			PlayerUI.SetActive(!isActive);
			EnterArrangementMode.SetActive(!isActive);			
			EnterWardrobeMode.SetActive(!isActive);
			MiniGames.SetActive(!isActive);
			Guitar.SetActive(!isActive);
        }

        public void CicleEyes()
        {
            // With three eyes the index goes -1→0, 0→1, 1→2, then 2→0.
            if (_eyesCNT < _eyesCNTMax - 1)
            {
                _eyesCNT += 1;
            }
            else 
            {
                _eyesCNT = 0;
            }
            // The texture path is built from the item's ID. Resources.Load returns null for a
            // missing path, which leaves the material without a texture.
            leftEye.mainTexture = Resources.Load("Textures/wardrobe/eyes/" + _eyesList[_eyesCNT].ID + "/right", typeof(Texture)) as Texture;
            rightEye.mainTexture = Resources.Load("Textures/wardrobe/eyes/" + _eyesList[_eyesCNT].ID + "/left", typeof(Texture)) as Texture;
        }
        public void JebiSe()
        {
            // The delay argument is passed along to Waith1.
            StartCoroutine(Waith1(0.3f));
        }

        /// <summary>
        /// Applies and saves every wardrobe slot the same way leaving the mode does, but leaves the
        /// mode and UI unchanged.
        /// </summary>
        public void VracajNormalno()
        {
            GameObject[] GoWardrobeContainer = GameObject.FindGameObjectsWithTag("wardrobe-container");

            for (int i = 0; i < GoWardrobeContainer.Length; i++)
            {
                InstantiateItems slot = GoWardrobeContainer[i].GetComponent<InstantiateItems>();
                if (slot != null)
                {
                    slot.InstantiateSelectedItem();
                    slot.SaveItemsUsed();
                }
            }
        }
        public IEnumerator Waith1(float Time)
        {
			Managers.Room.GoToGymIcon.SetActive(false);
			Managers.Room.Guitar.SetActive(false);
			Managers.Room.Play.SetActive(false);
			Managers.Room.HudIkoniceDole.SetActive(false);

            WarderobeAnim.Play("warderobe");
			

            // The short wait lets the wardrobe animation start before WardrobeMode(true) swaps the
            // UI.
            yield return new WaitForSeconds(0.2f);
            WardrobeMode(true);
        }
    }
}
