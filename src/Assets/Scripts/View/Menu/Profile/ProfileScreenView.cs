/*
 * Manages the profile screen's tabs. Content and Buttons children are matched by index, one tab
 * page per button. Start hides every page and then shows SelectedTab, and button clicks swap the
 * shown page. Close, from the button or Escape, goes out as ProfileScreenEvent.Close.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Menu.Profile
{
    public class ProfileScreenView : EventView
    {
        /// <summary>
        /// The enum value doubles as the child index in both Content and Buttons.
        /// </summary>
        public ProfileTabType SelectedTab;
        public Transform Content;
        public Transform Buttons;
        public Color ActiveColor;
        public Color PassiveColor;

        protected override void Start()
        {
            base.Start();
            // Loops over Content's children, so Buttons needs at least as many children as
            // Content.
            for (int i = 0; i < Content.childCount; i++)
            {
                ToggleTab(i, false);
            }
            ToggleTab((int) SelectedTab, true);
        }


        /// <summary>
        /// The int comes from the clicked button and must be a valid child index in both
        /// containers.
        /// </summary>
        public void OnChangeScreenClick(int type)
        {
            ToggleTab((int)SelectedTab, false);
            SelectedTab = (ProfileTabType) type;
            ToggleTab(type, true);
        }

        private void ToggleTab(int index, bool show)
        {
            Content.GetChild(index).gameObject.SetActive(show);
            // The shown tab's own button is disabled and takes ActiveColor. Every other button
            // stays clickable with PassiveColor.
            Buttons.GetChild(index).GetComponent<Button>().interactable = !show;
            
            if (show)
            {
		        Buttons.GetChild(index).GetComponent<Image>().color = ActiveColor;
            }
            else
            {
		        Buttons.GetChild(index).GetComponent<Image>().color = PassiveColor;
            }
        }

        public void OnCloseClick()
        {
            dispatcher.Dispatch(ProfileScreenEvent.Close);
        }

        [UsedImplicitly]
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(ProfileScreenEvent.Close);
            }
        }
    }
}
