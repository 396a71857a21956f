/*
 * Holds one gamepad's input for a frame, read by Update from the pad at ControllerIndex. Digital
 * buttons become hold counters that rise by one per update while pressed and drop to 0 on release,
 * so a value of 1 marks the first frame of a press. Triggers and sticks are read without the
 * framework's deadzone and filtered here. MenuUp and MenuDown fold the D-pad and mostly vertical
 * stick pushes into the same kind of counter. Being a struct, it must be updated through its array
 * element or field, since calling Update on a copy leaves the stored state unchanged.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Evade
{
    public struct ControllerState
    {
        //General button counters
        public Int32 ButtonA;
        public Int32 ButtonB;
        public Int32 ButtonX;
        public Int32 ButtonY;
        public Int32 ButtonLB;
        public Int32 ButtonLT;
        public Int32 ButtonRB;
        public Int32 ButtonRT;
        public Int32 ButtonStart;
        public Int32 ButtonBack;
        public Int32 ButtonRClick;
        public Int32 ButtonLClick;
        public Int32 DPadLeft;
        public Int32 DPadRight;
        public Int32 DPadUp;
        public Int32 DPadDown;

        //Gestures
        public Int32 MenuUp;
        public Int32 MenuDown;

        //Analogs
        public float TriggerDeadzone;
        public float LTrigger;
        public float RTrigger;
        /// <summary>
        /// Applied per axis on each stick, and at 1.5 times its value for the menu gestures.
        /// </summary>
        public float StickDeadzone;
        public Vector2 LeftStick;
        public Vector2 RightStick;

        //Controller details
        public Int32 ControllerIndex;
        /// <summary>
        /// Set true by Initialize before any poll; Update sets it false when the pad is missing or
        /// is not a standard gamepad.
        /// </summary>
        public Boolean Connected;

        //Gamepad state
        GamePadState GPState;
        GamePadCapabilities GPCapabilities;

        public void Initialize(Int32 CIndex, float TDeadzone, float SDeadzone)
        {

            ControllerIndex = CIndex;

            ButtonA = 0;
            ButtonB = 0;
            ButtonX = 0;
            ButtonY = 0;
            ButtonLB = 0;
            ButtonLT = 0;
            ButtonRB = 0;
            ButtonRT = 0;
            ButtonStart = 0;
            ButtonBack = 0;
            ButtonLClick = 0;
            ButtonRClick = 0;
            DPadLeft = 0;
            DPadRight = 0;
            DPadUp = 0;
            DPadDown = 0;
            MenuUp = 0;
            MenuDown = 0;

            TriggerDeadzone = TDeadzone;
            RTrigger = 0;
            LTrigger = 0;

            StickDeadzone = SDeadzone;
            LeftStick.X = 0;
            LeftStick.Y = 0;
            RightStick.X = 0;
            RightStick.Y = 0;

            Connected = true;
        }

        public void Update()
        {
            // GamePadDeadZone.None returns raw values, so the deadzones below are the only
            // filtering.
            GPState = GamePad.GetState((PlayerIndex)ControllerIndex, GamePadDeadZone.None);
            GPCapabilities = GamePad.GetCapabilities((PlayerIndex)ControllerIndex);

            // Other device types are treated like a disconnected pad.
            if (GPState.IsConnected && GPCapabilities.GamePadType == GamePadType.GamePad)
            {

                // E.g. A held for three updates reads 3, and reads 0 on the first update after
                // release.
                ButtonA = (GPState.IsButtonDown(Buttons.A)) ? ButtonA + 1 : 0;
                ButtonB = (GPState.IsButtonDown(Buttons.B)) ? ButtonB + 1 : 0;
                ButtonX = (GPState.IsButtonDown(Buttons.X)) ? ButtonX + 1 : 0;
                ButtonY = (GPState.IsButtonDown(Buttons.Y)) ? ButtonY + 1 : 0;
                ButtonLB = (GPState.IsButtonDown(Buttons.LeftShoulder)) ? ButtonLB + 1 : 0;
                ButtonRB = (GPState.IsButtonDown(Buttons.RightShoulder)) ? ButtonRB + 1 : 0;
                ButtonStart = (GPState.IsButtonDown(Buttons.Start)) ? ButtonStart + 1 : 0;
                ButtonBack = (GPState.IsButtonDown(Buttons.Back)) ? ButtonBack + 1 : 0;
                ButtonLClick = (GPState.IsButtonDown(Buttons.LeftStick)) ? ButtonLClick + 1 : 0;
                ButtonRClick = (GPState.IsButtonDown(Buttons.RightStick)) ? ButtonRClick + 1 : 0;
                DPadLeft = (GPState.IsButtonDown(Buttons.DPadLeft)) ? DPadLeft + 1 : 0;
                DPadRight = (GPState.IsButtonDown(Buttons.DPadRight)) ? DPadRight + 1 : 0;
                DPadUp = (GPState.IsButtonDown(Buttons.DPadUp)) ? DPadUp + 1 : 0;
                DPadDown = (GPState.IsButtonDown(Buttons.DPadDown)) ? DPadDown + 1 : 0;

                float tl, tr;
                Vector2 tls, trs;

                tl = GPState.Triggers.Left;
                tr = GPState.Triggers.Right;

                // Past the deadzone the trigger counts as a held button and its value is rescaled
                // to start at 0: with deadzone 0.15, a reading of 0.575 gives 0.5 and full travel
                // gives 1.
                if (tl > TriggerDeadzone)
                {
                    ButtonLT++;
                    LTrigger = (tl - TriggerDeadzone) / (1 - TriggerDeadzone);
                }
                else
                {
                    ButtonLT = 0;
                    LTrigger = 0;
                }

                if (tr > TriggerDeadzone)
                {
                    ButtonRT++;
                    RTrigger = (tr - TriggerDeadzone) / (1 - TriggerDeadzone);
                }
                else
                {
                    ButtonRT = 0;
                    RTrigger = 0;
                }

                tls = GPState.ThumbSticks.Left;
                trs = GPState.ThumbSticks.Right;

                // Square deadzone: if either axis exceeds it, the raw vector is kept whole. With
                // deadzone 0.25, (0.1, 0.3) passes unchanged while (0.2, 0.2) becomes zero.
                if (Math.Abs(tls.X) > StickDeadzone || Math.Abs(tls.Y) > StickDeadzone)
                {
                    LeftStick = tls;
                }
                else
                {
                    LeftStick.X = 0;
                    LeftStick.Y = 0;
                }
                if (Math.Abs(trs.X) > StickDeadzone || Math.Abs(trs.Y) > StickDeadzone)
                {
                    RightStick = trs;
                }
                else
                {
                    RightStick.X = 0;
                    RightStick.Y = 0;
                }

                // Up counts while the D-pad is held, or while either stick points up past 1.5
                // times the deadzone (0.375 with the default) and more vertically than
                // horizontally; stick Y is positive upward.
                if (DPadUp > 0 || (LeftStick.Y > StickDeadzone*1.5f && (Math.Abs(LeftStick.Y) > Math.Abs(LeftStick.X))) || (RightStick.Y > StickDeadzone * 1.5f && (Math.Abs(RightStick.Y) > Math.Abs(RightStick.X))))
                {
                    MenuUp++;
                }
                else
                {
                    MenuUp = 0;
                }

                if (DPadDown > 0 || (LeftStick.Y < StickDeadzone * -1.5f && (Math.Abs(LeftStick.Y) > Math.Abs(LeftStick.X))) || (RightStick.Y < StickDeadzone * -1.5f && (Math.Abs(RightStick.Y) > Math.Abs(RightStick.X))))
                {
                    MenuDown++;
                }
                else
                {
                    MenuDown = 0;
                }

                Connected = true;
            }
            else
            {
                // All counters and analog values keep their last readings while disconnected.
                Connected = false;
            }
        }
    }
}
