/*
 * Turns finished swipe gestures into tower floor changes and up/down button presses, behind a
 * master on/off switch kept in saved data. Start builds one SwipeGestureRecognizer from the
 * inspector settings, subscribes Swipe_Updated and registers it with the shared FingersScript
 * instance. Swipe_Updated acts only on the Ended state. Even then it ignores input while a panel
 * drag is flagged, when the active UI is not the tower, combat or reinforcements screen, or when
 * the saved switch is off. ToggleSwipes and TurnSwipesOff write that switch, and IsSwipesOn reads
 * it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DigitalRubyShared
{
    /// <summary>
    /// Manages the swipes across the game.
    /// </summary>
    public class SwipeManager : GameClass
    {
        /// <summary>
        /// Copied into the recognizer's EndMode only in Start, so changing it afterwards has no
        /// effect on the live recognizer.
        /// </summary>
        [Tooltip("Controls how the swipe gesture ends. See SwipeGestureRecognizerSwipeMode enum for more details.")]
        public SwipeGestureRecognizerEndMode SwipeMode;

        /// <summary>
        /// Used as both the minimum and maximum touch count, so a swipe needs exactly this many
        /// touches.
        /// </summary>
        [Tooltip("Set the required touches for the swipe.")]
        [Range(1f, 10f)]
        public int SwipeTouchCount = 1;

        /// <summary>
        /// Swipes press these buttons with the directions crossed: an Up swipe invokes downButton
        /// and a Down swipe invokes upButton.
        /// </summary>
        public Button upButton;
        public Button downButton;

        /// <summary>
        /// leftSwipe must pass before a left swipe opens the reinforcement floor; rightSipe must
        /// pass before a right swipe opens the combat floor.
        /// </summary>
        public Requirement leftSwipe;
        public Requirement rightSipe;

        public GameObject Image;

        /// <summary>
        /// Created in Start; null until then.
        /// </summary>
        private SwipeGestureRecognizer swipe;

        /// <summary>
        /// Are the swipes active or not?
        /// </summary>
        /// <returns>Bool</returns>
        public bool IsSwipesOn()
        {
            // The key stores "off", so 0 means swipes are on and any other value, such as the 1
            // written by TurnSwipesOff(true), means off.
            if (GetSaveManager().GetSaveInt("MasterSwipesOff") == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Toggle the swipes for the game.
        /// </summary>
        public void ToggleSwipes()
        {
            // Flips the saved flag: on writes 1, off writes 0. The options panel is then refreshed
            // so it shows the new value.
            if (IsSwipesOn() == true)
            {
                TurnSwipesOff(true);
            }
            else
            {
                TurnSwipesOff(false);
            }

            GetUIManager().FindUI(UIID.UIOptions).UpdatePanel();
        }

        /// <summary>
        /// Turn the swipes off.
        /// </summary>
        /// <param name="state">Bool to set the swipe off status on or off.</param>
        public void TurnSwipesOff(bool state)
        {
            // True stores 1 (swipes off); false stores 0 (swipes on).
            if (state == true)
            {
                GetSaveManager().SetSaveInt("MasterSwipesOff", 1);
            }
            else
            {
                GetSaveManager().SetSaveInt("MasterSwipesOff", 0);
            }
        }

        // Use this for initialization
        void Start()
        {
            swipe = new SwipeGestureRecognizer();
            swipe.StateUpdated += Swipe_Updated;
            swipe.DirectionThreshold = 0f;
            swipe.EndMode = SwipeMode;
            // The chained assignment sets both limits; for example, 2 makes the gesture require
            // exactly two touches.
            swipe.MaximumNumberOfTouchesToTrack = swipe.MinimumNumberOfTouchesToTrack = SwipeTouchCount;
            swipe.PlatformSpecificView = Image;
            // The handler is subscribed before the recognizer is handed to the shared
            // FingersScript instance.
            FingersScript.Instance.AddGesture(swipe);
        }

        /// <summary>
        /// Bool to stop swipes when dragging panels.
        /// </summary>
        /// Need this so that if the mouse drags a panel while swiping it won't do anything.
        /// <param name="state">Bool to set the state for the swipe.</param>
        public void DraggingPanel(bool state)
        {
            // Callers must reset this to false after the drag, or every later swipe is dropped.
            draggingPanel = state;
        }

        private bool draggingPanel;

        private void Swipe_Updated(GestureRecognizer gesture)
        {
            // Checked before the gesture state, so every update is dropped while a panel is being
            // dragged.
            if (draggingPanel == true)
            {
                return;
            }

            // Only the recognizer built in Start is subscribed, so the cast is expected to
            // succeed.
            SwipeGestureRecognizer g = gesture as SwipeGestureRecognizer;
            // States such as Possible and Executing do nothing; only a completed swipe acts.
            if (g.State == GestureRecognizerState.Ended)
            {
                if (GetUIManager().activeUI.GetUIUD() != UIID.UITower &&
                    GetUIManager().activeUI.GetUIUD() !=  UIID.UICombat &&
                    GetUIManager().activeUI.GetUIUD() !=  UIID.UIReinforcements)
                {
                    return;
                }

                if (IsSwipesOn() == false)
                {
                    return;
                }

                // handle the swipe, perhaps based on direction
                switch (g.EndDirection)
                {
                    // Left: nothing on the reinforcement floor, a return to the previous floor
                    // from combat, and otherwise the reinforcement floor if leftSwipe passes.
                    case SwipeGestureRecognizerDirection.Left:

                        if (GetTowerManager().GetActiveFloor().GetEntityID() == EntityID.FloorReinforcement)
                        {
                            // No reinforcements from the reinforcement floor
                        }
                        else if (GetTowerManager().GetActiveFloor().GetEntityID() == EntityID.FloorCombat)
                        {
                            GetTowerManager().ReturnToLastFloorAfterCombat();
                        }
                        else
                        {
                            if (leftSwipe.CheckRequirements() == true)
                            {
                                GetTowerManager().SetReenforcementFloor();
                            }
                        }

                        break;

                    // Right mirrors Left: it returns from the reinforcement floor, does nothing in
                    // combat, and otherwise opens the combat floor if rightSipe passes.
                    case SwipeGestureRecognizerDirection.Right:

                        if (GetTowerManager().GetActiveFloor().GetEntityID() == EntityID.FloorReinforcement)
                        {
                            // Return to the last floor
                            GetTowerManager().ReturnToLastFloorAfterCombat();
                        }
                        else if (GetTowerManager().GetActiveFloor().GetEntityID() == EntityID.FloorCombat)
                        {
                            // No combat from the combat floor
                        }
                        else
                        {
                            if (rightSipe.CheckRequirements() == true)
                            {
                                GetTowerManager().SetCombatFloor();
                            }
                        }

                        break;

                    case SwipeGestureRecognizerDirection.Up:

                        // The interactable check stops a swipe from pressing a button the UI has
                        // disabled.
                        if (downButton.interactable == true)
                        {
                            downButton.onClick.Invoke();
                        }
                        break;

                    case SwipeGestureRecognizerDirection.Down:

                        if (upButton.interactable == true)
                        {
                            upButton.onClick.Invoke();
                        }


                        break;
                }
            }
        }
    }
}
