/*
 * Owns four controller slots, each initially reading the pad with the same index, and polls them
 * all in Update. FindPlayerOne and FindPlayerTwo scan the pads for A or Start on a standard
 * gamepad. When asked, they rebind slot 0 or slot 1 to the first pad found, so later reads and
 * vibration for that slot follow that pad.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;


namespace Evade
{
    public class InputHandler
    {
        public const float TRIGGER_DEADZONE = 0.15f;                //Deadzone for the analog gas pedals
        public const float STICK_DEADZONE = 0.25f;                  //Deadzone for the analog sticks

        public ControllerState[] Controllers;                                       //Controllers' states

        public InputHandler()
        {
            Controllers = new ControllerState[4];

            // Elements are initialized and updated through the array index, so changes to the
            // structs persist.
            for (int i = 0; i < 4; i++)
            {
                Controllers[i].Initialize(i, TRIGGER_DEADZONE, STICK_DEADZONE);
            }
        }


        public bool FindPlayerOne(bool set)
        {
            GamePadState gState;

            for (int i = 0; i < 4; i++ )
            {
                gState = GamePad.GetState((PlayerIndex)i);

                // The lowest pad index pressing A or Start wins.
                if ((gState.IsButtonDown(Buttons.A) || gState.IsButtonDown(Buttons.Start)) && GamePad.GetCapabilities((PlayerIndex)i).GamePadType == GamePadType.GamePad)
                {
                    // With set false the scan only reports whether a pad is pressing.
                    if (set)
                        Controllers[0].ControllerIndex = i;
                    return true;
                }
            }
            return false;
        }

        public bool FindPlayerTwo(bool set)
        {
            GamePadState gState;

            for (int i = 0; i < 4; i++)
            {
                // Skips the pad bound to slot 0, so player two cannot claim it.
                if (Controllers[0].ControllerIndex != i)
                {
                    gState = GamePad.GetState((PlayerIndex)i);

                    if ((gState.IsButtonDown(Buttons.A) || gState.IsButtonDown(Buttons.Start)) && GamePad.GetCapabilities((PlayerIndex)i).GamePadType == GamePadType.GamePad)
                    {
                        if (set)
                            Controllers[1].ControllerIndex = i;
                        return true;
                    }
                }
            }
            return false;
        }

        public void Update()
        {
            for (int i = 0; i < 4; i++)
            {
                Controllers[i].Update();
            }
        }

        //Vibrate the controller for the player specificed
        public void SetControllerVibration(int i, float left, float right)
        {
            // i selects a slot, which may point at a different pad after rebinding, e.g. slot 0
            // bound to pad 2.
            PlayerIndex pi = (PlayerIndex)Controllers[i].ControllerIndex;
            GamePad.SetVibration(pi, left, right);
        }
    }

}
