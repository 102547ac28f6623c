/*
 * Trigger and horizontal-zoom menu handlers for the form. Each trigger handler writes the choice
 * into the per-unit record HW.vars.DSOD (TrigChan, TrigModeDSO, TrigSlope) and shows only the
 * controls that choice uses. It then sets HardwareNeedsConfiguringMSO so the hardware is
 * reconfigured and calls DisplayBtns. Source handlers set TrigChan to a code (0 and 1 for the
 * analog inputs, 2 LA, 3 I2C, 4 SPI, 5 OR) and also clear DataValid. TrigSourceDSO_Body replays
 * the stored mode through the edge handlers, so those handlers must leave the state consistent.
 * Zoom handlers keep one zoom item checked, set Disp.HorzZoomStyle and then recompute the rate
 * knob and the data area.
 */
using System;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;
using MSO1800.Properties;

namespace MSO1800
{
    public partial class frmDSO : Form
    {
        /// <summary>
        /// Selects plain edge triggering (mode 0, the "Normal triggering" case below) with slope 1,
        /// the falling edge. The channel, mode and slope are written on ActiveMSO, and only the
        /// reconfigure flag on UnitNum.
        /// </summary>
        private void TrigEdgeFalling_Body(int UnitNum)
        {
            // The pulse-width pulldown and its title only apply to width modes 1 and 2, so plain
            // edge mode hides them.
            cbPulseWidth.Visible = txtPulseWidthTitle.Visible = false;

            // Slopes are only set for analog channels, so any other TrigChan is reset to 0 before
            // it indexes TrigSlope. For example, after the LA source TrigChan is 2, so this
            // handler writes TrigSlope[0].
            if (HW.vars.DSOD[ActiveMSO].TrigChan != 0 && HW.vars.DSOD[ActiveMSO].TrigChan != 1)
            {
                HW.vars.DSOD[ActiveMSO].TrigChan = 0;
            }

            HW.vars.DSOD[ActiveMSO].TrigModeDSO = 0;
            HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] = 1;
            HW.vars.DSOD[UnitNum].HardwareNeedsConfiguringMSO = true;
            DisplayBtns();
        }

        #region Trigger settings

        #region TriggerEdgeRisingWGE

        /// <summary>
        /// The click passes ActiveMSO. The Body is separate so that TrigSourceDSO_Body can call it
        /// directly with its own unit number.
        /// </summary>
        private void TrigEdgeRisingWGE_Click(object sender, EventArgs e)
        {
            TrigEdgeRisingWGE_Body(ActiveMSO);
        }

        private void TrigEdgeRisingWGE_Body(int UnitNum)
        {
            // Width modes show the pulse-width pulldown, which the source handlers hide.
            cbPulseWidth.Visible = txtPulseWidthTitle.Visible = true;

            if (HW.vars.DSOD[ActiveMSO].TrigChan != 0 && HW.vars.DSOD[ActiveMSO].TrigChan != 1)
            {
                HW.vars.DSOD[ActiveMSO].TrigChan = 0;
            }

            // Mode 1 is the width mode labelled "GE WIDTH" in TrigSourceDSO_Body, and slope 0 is
            // the rising edge.
            HW.vars.DSOD[UnitNum].TrigModeDSO = 1;
            HW.vars.DSOD[UnitNum].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] = 0;
            HW.vars.DSOD[UnitNum].HardwareNeedsConfiguringMSO = true;
            DisplayBtns();
        }

        #endregion

        #region TriggerEdgeRisingWLT

        private void TrigEdgeRisingWLT_Click(object sender, EventArgs e)
        {
            TrigEdgeRisingWLT_Body(ActiveMSO);
        }

        /// <summary>
        /// Same steps as the GE variant, but with mode 2, labelled "LT WIDTH" in
        /// TrigSourceDSO_Body.
        /// </summary>
        private void TrigEdgeRisingWLT_Body(int UnitNum)
        {
            cbPulseWidth.Visible = txtPulseWidthTitle.Visible = true;

            if (HW.vars.DSOD[ActiveMSO].TrigChan != 0 && HW.vars.DSOD[ActiveMSO].TrigChan != 1)
            {
                HW.vars.DSOD[ActiveMSO].TrigChan = 0;
            }

            HW.vars.DSOD[UnitNum].TrigModeDSO = 2;
            HW.vars.DSOD[UnitNum].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] = 0; // 0 for rising edge
            HW.vars.DSOD[UnitNum].HardwareNeedsConfiguringMSO = true;
            DisplayBtns();
        }

        #endregion

        #region TriggerEdgeFallingWGE

        /// <summary>
        /// Has no Body method, so it always acts on ActiveMSO. TrigSourceDSO_Body reaches it
        /// through PerformClick.
        /// </summary>
        private void TrigEdgeFallingWGE_Click(object sender, EventArgs e)
        {
            cbPulseWidth.Visible = txtPulseWidthTitle.Visible = true;

            if (HW.vars.DSOD[ActiveMSO].TrigChan != 0 && HW.vars.DSOD[ActiveMSO].TrigChan != 1)
            {
                HW.vars.DSOD[ActiveMSO].TrigChan = 0;
            }

            // Mode 1 with slope 1 is the falling-edge version of the GE width trigger.
            HW.vars.DSOD[ActiveMSO].TrigModeDSO = 1;
            HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] = 1;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            DisplayBtns();
        }

        #endregion

        #region TriggerEdgeFallingWLT

        /// <summary>
        /// Inline like the falling GE handler. It acts on ActiveMSO and is reached from
        /// TrigSourceDSO_Body by PerformClick.
        /// </summary>
        private void TrigEdgeFallingWLT_Click(object sender, EventArgs e)
        {
            cbPulseWidth.Visible = txtPulseWidthTitle.Visible = true;

            if (HW.vars.DSOD[ActiveMSO].TrigChan != 0 && HW.vars.DSOD[ActiveMSO].TrigChan != 1)
            {
                HW.vars.DSOD[ActiveMSO].TrigChan = 0;
            }

            // Mode 2 with slope 1 is the falling-edge version of the LT width trigger.
            HW.vars.DSOD[ActiveMSO].TrigModeDSO = 2;
            HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] = 1;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            DisplayBtns();
        }

        #endregion

        #region TrigOnEdgeFT

        /// <summary>
        /// Shown only for the LA, SPI and I2C sources, whose code values are 2 to 4. There is no
        /// channel clamp here, so the slope is stored at the TrigChan index itself, for example
        /// TrigSlope[2] after the LA source. Slope 0 is the same value the rising handlers use.
        /// </summary>
        private void TrigEdgeFT_Click(object sender, EventArgs e)
        {
            HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] = 0;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            DisplayBtns();
        }

        #endregion

        #region TrigOnEdgeTF

        /// <summary>
        /// Counterpart of the FT handler: it stores slope 1 at the current TrigChan index.
        /// </summary>
        private void TrigEdgeTF_Click(object sender, EventArgs e)
        {
            HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] = 1;
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            DisplayBtns();
        }

        #endregion

        #region TriggerSourceDSO

        private void TrigSourceDSO_Click(object sender, EventArgs e)
        {
            // Analog source 0. The second DSO item passes 1.
            TrigSourceDSO_Body(ActiveMSO, 0);
        }

        private void TrigSourceDSO2_Click(object sender, EventArgs e)
        {
            TrigSourceDSO_Body(ActiveMSO, 1);
        }

        /// <summary>
        /// Switches the trigger source to analog channel TrigChanVal. It shows the analog edge
        /// buttons, hides every logic and serial control, and then restores the stored mode's
        /// buttons. It must run on the UI thread, because it calls PerformClick and the edge
        /// handlers change control visibility.
        /// </summary>
        private void TrigSourceDSO_Body(int UnitNum, int TrigChanVal)
        {
            TrigEdgeRising.Visible = TrigEdgeFalling.Visible = TrigEdgeRisingWGE.Visible = TrigEdgeRisingWLT.Visible = true;
            TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = true;

            // The falling-then-rising and rising-then-falling buttons are only for the logic
            // sources.
            TrigEdgeTF.Visible = TrigEdgeFT.Visible = false;

            // Clearing every source item and then checking one makes the items act like a radio
            // group. A TrigChanVal other than 0 or 1 leaves none checked.
            TrigSourceDSO.Checked = TrigSourceDSO2.Checked = TrigSourceLA.Checked = TrigSourceSPI.Checked = TrigSourceI2C.Checked = TrigSourceOR.Checked = false;
            if (TrigChanVal == 0)
                TrigSourceDSO.Checked = true;
            else if (TrigChanVal == 1)
                TrigSourceDSO2.Checked = true;

            // The OR source item is drawn in the background colour, which hides its text, unless
            // FpgaVer is above 0. TrigSourceOR_Click checks the same test before it marks the item
            // checked.
            if (HW.vars.DSOD[ActiveMSO].FpgaVer > 0)
                TrigSourceOR.ForeColor = SystemColors.ControlText;
            else
                TrigSourceOR.ForeColor = SystemColors.Control; //'greys it out'

            knobTriggerLevel.Visible = true;

            // The width controls are hidden first. If the replay below runs a width-mode handler,
            // that handler shows them again.
            txtPulseWidthTitle.Visible = cbPulseWidth.Visible = false;
            SetupTrigWidthPulldown();

            tbTrigWord.Visible = false;

            labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = false;
            cbSPIMode.Visible = false;
            lLSB.Visible = false;


            // Replays the stored mode through the matching button logic so the visible controls
            // match it, with the slope of the analog channel it switches to.
            switch (HW.vars.DSOD[UnitNum].TrigModeDSO)
            {
                // Mode 1 with stored slope 0 calls the rising Body, and slope 1 clicks the falling
                // item. Any other slope value replays nothing. Example: stored slope 1 on channel
                // 1 clicks TrigEdgeFallingWGE. The slope is read from TrigSlope[TrigChanVal], but
                // TrigChan is assigned only after the replay, so the replayed handler still sees
                // the previous channel, reset to 0 if it was not 0 or 1.
                case 1: //'rising - GE WIDTH'
                    if (HW.vars.DSOD[UnitNum].TrigSlope[TrigChanVal] == 0)
                        TrigEdgeRisingWGE_Body(UnitNum);
                    else if (HW.vars.DSOD[UnitNum].TrigSlope[TrigChanVal] == 1)
                        TrigEdgeFallingWGE.PerformClick();
                    HW.vars.DSOD[UnitNum].TrigChan = TrigChanVal;
                    break;
                // Same pattern for mode 2, with both slopes replayed through PerformClick on the
                // LT items.
                case 2: //'rising - LT WIDTH'
                    if (HW.vars.DSOD[UnitNum].TrigSlope[TrigChanVal] == 0)
                        TrigEdgeRisingWLT.PerformClick();
                    else if (HW.vars.DSOD[UnitNum].TrigSlope[TrigChanVal] == 1)
                        TrigEdgeFallingWLT.PerformClick();
                    HW.vars.DSOD[UnitNum].TrigChan = TrigChanVal;
                    break;
                // Mode 0, and any value other than 1 or 2, only records the new channel.
                default: //'Normal triggering'
                    HW.vars.DSOD[UnitNum].TrigChan = TrigChanVal;
                    break;
            }

            // Runs once TrigChan holds the new channel, so the trigger-level knob is set up for
            // that channel before the screen and buttons are redrawn.
            SetupknobTriggerLevel();
            RefreshScreen();
            DisplayBtns();
            HW.vars.DSOD[UnitNum].HardwareNeedsConfiguringMSO = true;
            // After a source change the current capture no longer matches the trigger, so it is
            // marked not valid.
            HW.vars.DSOD[UnitNum].DataValid = false;
        }
        #endregion

        #region TrigSourceLA
        private void TrigSourceLA_Click(object sender, EventArgs e)
        {
            // Code 2 is the LA source. It uses a trigger word instead of a level, so the level
            // knob is hidden and the word box is shown.
            HW.vars.DSOD[ActiveMSO].TrigChan = 2;
            TrigEdgeRising.Visible = TrigEdgeFalling.Visible = TrigEdgeRisingWGE.Visible = TrigEdgeRisingWLT.Visible = false;
            TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = false;

            TrigEdgeTF.Visible = TrigEdgeFT.Visible = true;

            TrigSourceDSO.Checked = TrigSourceDSO2.Checked = TrigSourceLA.Checked = TrigSourceSPI.Checked = TrigSourceI2C.Checked = TrigSourceOR.Checked = false;
            TrigSourceLA.Checked = true;

            if (HW.vars.DSOD[ActiveMSO].FpgaVer > 0)
                TrigSourceOR.ForeColor = SystemColors.ControlText;
            else
                TrigSourceOR.ForeColor = SystemColors.Control; //'greys it out'

            knobTriggerLevel.Visible = false;
            txtPulseWidthTitle.Visible = cbPulseWidth.Visible = false;

            tbTrigWord.Visible = true;
            // The word box is loaded from the stored TrigLAWord each time this source is chosen.
            tbTrigWord.Text = HW.vars.DSOD[ActiveMSO].TrigLAWord;

            labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = false;
            cbSPIMode.Visible = false;
            // The LSB label is shown for the LA, SPI and I2C sources, which all enter words.
            lLSB.Visible = true;

            DisplayBtns();
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].DataValid = false;
        }
        #endregion

        #region TrigSourceSPI
        private void TrigSourceSPI_Click(object sender, EventArgs e)
        {
            // Code 4 is the SPI source. It shows the four serial word boxes and the SPI mode
            // pulldown.
            HW.vars.DSOD[ActiveMSO].TrigChan = 4;
            TrigEdgeRising.Visible = TrigEdgeFalling.Visible = TrigEdgeRisingWGE.Visible = TrigEdgeRisingWLT.Visible = false;
            TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = false;

            TrigEdgeTF.Visible = TrigEdgeFT.Visible = true;

            TrigSourceDSO.Checked = TrigSourceDSO2.Checked = TrigSourceLA.Checked = TrigSourceSPI.Checked = TrigSourceI2C.Checked = TrigSourceOR.Checked = false;
            TrigSourceSPI.Checked = true;

            if (HW.vars.DSOD[ActiveMSO].FpgaVer > 0)
                TrigSourceOR.ForeColor = SystemColors.ControlText;
            else
                TrigSourceOR.ForeColor = SystemColors.Control; //'greys it out'

            knobTriggerLevel.Visible = false;
            txtPulseWidthTitle.Visible = cbPulseWidth.Visible = false;

            tbTrigWord.Visible = false;

            labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = true;
            cbSPIMode.Visible = true;
            lLSB.Visible = true;

            DisplayBtns();
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].DataValid = false;
        }
        #endregion

        #region TrigSourceI2C
        private void TrigSourceI2C_Click(object sender, EventArgs e)
        {
            // Code 3 is the I2C source. It shows the same four serial word boxes as SPI, but no
            // SPI mode pulldown.
            HW.vars.DSOD[ActiveMSO].TrigChan = 3;
            TrigEdgeRising.Visible = TrigEdgeFalling.Visible = TrigEdgeRisingWGE.Visible = TrigEdgeRisingWLT.Visible = false;
            TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = false;

            TrigEdgeTF.Visible = TrigEdgeFT.Visible = true;

            TrigSourceDSO.Checked = TrigSourceDSO2.Checked = TrigSourceLA.Checked = TrigSourceSPI.Checked = TrigSourceI2C.Checked = TrigSourceOR.Checked = false;
            TrigSourceI2C.Checked = true;

            if (HW.vars.DSOD[ActiveMSO].FpgaVer > 0)
                TrigSourceOR.ForeColor = SystemColors.ControlText;
            else
                TrigSourceOR.ForeColor = SystemColors.Control; //'greys it out'

            knobTriggerLevel.Visible = false;
            txtPulseWidthTitle.Visible = cbPulseWidth.Visible = false;

            tbTrigWord.Visible = false;

            labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = true;
            // The SPI mode pulldown stays hidden for I2C. This is the only visible difference from
            // the SPI handler.
            cbSPIMode.Visible = false;
            lLSB.Visible = true;

            DisplayBtns();
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].DataValid = false;
        }
        #endregion

        #region TrigSourceOR
        private void TrigSourceOR_Click(object sender, EventArgs e)
        {
            // Code 5 is the OR source. TrigChan is set to 5 even when FpgaVer is 0 or less, and
            // then no source item is shown checked.
            HW.vars.DSOD[ActiveMSO].TrigChan = 5;
            TrigEdgeRising.Visible = TrigEdgeFalling.Visible = TrigEdgeRisingWGE.Visible = TrigEdgeRisingWLT.Visible = false;
            TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = false;

            TrigEdgeTF.Visible = TrigEdgeFT.Visible = false;

            TrigSourceDSO.Checked = TrigSourceDSO2.Checked = TrigSourceLA.Checked = TrigSourceSPI.Checked = TrigSourceI2C.Checked = TrigSourceOR.Checked = false;

            if (HW.vars.DSOD[ActiveMSO].FpgaVer > 0)
            {
                TrigSourceOR.Checked = true;
                TrigSourceOR.ForeColor = SystemColors.ControlText;
            }
            else
            {
                TrigSourceOR.Checked = false;
                TrigSourceOR.ForeColor = SystemColors.Control; //'greys it out'
            }

            // The OR source uses no level, word or serial fields, so every source-specific control
            // is hidden.
            knobTriggerLevel.Visible = false;

            txtPulseWidthTitle.Visible = cbPulseWidth.Visible = false;

            tbTrigWord.Visible = false;

            labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = false;
            cbSPIMode.Visible = false;
            lLSB.Visible = false;

            DisplayBtns();
            HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
            HW.vars.DSOD[ActiveMSO].DataValid = false;

        }
        #endregion
        #endregion

        #region Zoom controls

        /// <summary>
        /// Fit zoom is the only zoom that also returns the scroll position to 0 and sets a
        /// 10-division width. The fixed ratios keep the current ScrollPos.
        /// </summary>
        private void ZoomFit_Click(object sender, EventArgs e)
        {
            Zoom1to1.Checked = false;
            Zoom1to2.Checked = false;
            Zoom1to5.Checked = false;
            Zoom1to10.Checked = false;
            ZoomFit.Checked = true;
            ZoomControl.Image = Resources.zoomfit;
            // HorzZoomStyle runs from 0 for fit through 4 for the 1:10 item. SetupKnobRate is
            // called after it is set.
            Disp.HorzZoomStyle = 0;
            SetupKnobRate();
            Disp.ScrollPos = 0;
            Disp.NumDivisionsWide = 10;
            // The data area is recomputed from the form's current Width and Height, so the new
            // zoom style takes effect in the layout.
            CalcDataAreaSize(Width, Height);
        }

        private void Zoom1to1_Click(object sender, EventArgs e)
        {
            ZoomFit.Checked = false;
            Zoom1to2.Checked = false;
            Zoom1to5.Checked = false;
            Zoom1to10.Checked = false;
            Zoom1to1.Checked = true;
            ZoomControl.Image = Resources.zoom100;
            // Style 1 goes with the 1:1 item. The image on ZoomControl shows the selected zoom.
            Disp.HorzZoomStyle = 1;
            SetupKnobRate();
            CalcDataAreaSize(Width, Height);
        }

        private void Zoom1to2_Click(object sender, EventArgs e)
        {
            ZoomFit.Checked = false;
            Zoom1to1.Checked = false;
            Zoom1to5.Checked = false;
            Zoom1to10.Checked = false;
            Zoom1to2.Checked = true;
            ZoomControl.Image = Resources.zoom200;
            // Style 2 goes with the 1:2 item. The check, image, style and recompute steps are the
            // same as in the other ratio handlers.
            Disp.HorzZoomStyle = 2;
            SetupKnobRate();
            CalcDataAreaSize(Width, Height);
        }

        private void Zoom1to5_Click(object sender, EventArgs e)
        {
            ZoomFit.Checked = false;
            Zoom1to1.Checked = false;
            Zoom1to2.Checked = false;
            Zoom1to10.Checked = false;
            Zoom1to5.Checked = true;
            ZoomControl.Image = Resources.zoom500;
            // Style 3 goes with the 1:5 item.
            Disp.HorzZoomStyle = 3;
            SetupKnobRate();
            CalcDataAreaSize(Width, Height);
        }

        private void Zoom1to10_Click(object sender, EventArgs e)
        {
            ZoomFit.Checked = false;
            Zoom1to1.Checked = false;
            Zoom1to2.Checked = false;
            Zoom1to5.Checked = false;
            Zoom1to10.Checked = true;
            ZoomControl.Image = Resources.zoom1000;
            // Style 4, the highest value, goes with the 1:10 item.
            Disp.HorzZoomStyle = 4;
            SetupKnobRate();
            CalcDataAreaSize(Width, Height);
        }

        #endregion
    }
}
