/*
 * Switches the scope form between its display modes (logic-analyzer, DSO and mixed timing, FFT, XY
 * and the cable-fault TDR view), and handles keyboard shortcuts and mouse hit-testing on the plot.
 * Each mode button handler first calls RestoreSettingsFromBeforeTDR if TDR was active, then sets
 * Disp.DisplayMode, and only after that calls SetupDispButtonsAndBars and CalcDataAreaSize, which
 * read the new mode. Entering TDR stores trigger, offset, sample-rate and pattern-generator
 * settings in tmpDSODSettings; leaving TDR writes them back and flags the hardware for
 * reconfiguring. The DataValid flag is read before the mode switch and written back after it, so a
 * capture keeps its validity across the switch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Drawing.Printing;

namespace MSO1800 {
	public partial class frmDSO : Form {
		
		/// <summary>
		/// Clears every mode button and every mode-specific toolbar, then adds the unit selectors,
		/// colours and enabled controls, and checks the button and shows the bars for the current
		/// Disp.DisplayMode. The caller must set DisplayMode first, because the switch at the end
		/// reads it.
		/// </summary>
		void SetupDispButtonsAndBars() {
			btnTimingLA.Checked = btnTimingDSO.Checked = btnFFT.Checked = btnTDR.Checked = btnTimingMSO.Checked = btnXY.Checked = false;
			toolStripTDR.Visible = toolStripFFTSetup2.Visible = toolStripFFTSetup.Visible = false;
			rdMSO6.Visible = rdMSO7.Visible = rdMSO4.Visible = rdMSO5.Visible = rdMSO3.Visible = rdMSO2.Visible = rdMSO1.Visible = rdMSO0.Visible = false;
			// With two or more units, the memory dropdown and the TDR button are hidden. Nothing
			// in this method shows them again when TotalMSO is 1.
			if (HW.vars.TotalMSO > 1) {
				toolStripDropDownMemoryBtn.Visible = false;
				btnTDR.Visible = false;
				// Inside this block TotalMSO is at least 2, so the first two selectors always
				// appear. Each later test adds one more; for example, TotalMSO 5 shows rdMSO0
				// through rdMSO4.
				if (HW.vars.TotalMSO >= 2) {
					rdMSO0.Visible = rdMSO1.Visible = true;
				}
				if (HW.vars.TotalMSO >= 3) {
					rdMSO2.Visible = true;
				}
				if (HW.vars.TotalMSO >= 4) {
					rdMSO3.Visible = true;
				}
				if (HW.vars.TotalMSO >= 5) {
					rdMSO4.Visible = true;
				}
				if (HW.vars.TotalMSO >= 6) {
					rdMSO5.Visible = true;
				}
				if (HW.vars.TotalMSO >= 7) {
					rdMSO6.Visible = true;
				}
				if (HW.vars.TotalMSO >= 8) {
					rdMSO7.Visible = true;
				}
				rdMSO0.BackColor = rdMSO1.BackColor = rdMSO2.BackColor = rdMSO3.BackColor = rdMSO4.BackColor = rdMSO5.BackColor = rdMSO6.BackColor = rdMSO7.BackColor = Setup.GetColor(0, 0, 6);
				rdMSO0.ForeColor = rdMSO1.ForeColor = rdMSO2.ForeColor = rdMSO3.ForeColor = rdMSO4.ForeColor = rdMSO5.ForeColor = rdMSO6.ForeColor = rdMSO7.ForeColor = Setup.GetColor(0, 0, 0);
				SizeF stringSize = new SizeF();
				// The width of an 18-character string in the display font sets the spacing.
				// Selector k sits (k+1) widths right of MultiMSODispArea's left edge; with a width
				// of 120, rdMSO0 lands at left+120 and rdMSO3 at left+480.
				stringSize = CreateGraphics().MeasureString("XXXXXXXXXXXXXXXXXX", Disp.FontText);
				// All selectors share one top edge, taken from GoCap's top plus a selector margin.
				rdMSO0.Top = rdMSO1.Top = rdMSO2.Top = rdMSO3.Top = rdMSO4.Top = rdMSO5.Top = rdMSO6.Top = rdMSO7.Top = GoCap.Top + rdMSO7.Margin.Top;
				rdMSO0.Left = Disp.MultiMSODispArea.Left + (int)stringSize.Width;
				rdMSO1.Left = rdMSO0.Left + (int)stringSize.Width;
				rdMSO2.Left = rdMSO1.Left + (int)stringSize.Width;
				rdMSO3.Left = rdMSO2.Left + (int)stringSize.Width;
				rdMSO4.Left = rdMSO3.Left + (int)stringSize.Width;
				rdMSO5.Left = rdMSO4.Left + (int)stringSize.Width;
				rdMSO6.Left = rdMSO5.Left + (int)stringSize.Width;
				rdMSO7.Left = rdMSO6.Left + (int)stringSize.Width;
			}
			// The channel button colours are looked up for the active unit, so they follow
			// ActiveMSO each time this method runs.
			btnCH1.BackColor = Setup.GetColor(0, ActiveMSO, 9);
			btnCH2.BackColor = Setup.GetColor(0, ActiveMSO, 14);
			SetupTrigModeButtons();
			// These trigger, vertical and rate controls are enabled for every mode. The TDR case
			// below disables them again, so only TDR leaves them off.
			gbTrigChan.Enabled = tabVertical.Enabled = knobTriggerLevel.Enabled = knobVDiv.Enabled = label3.Enabled = btnAuto.Enabled = btnNormal.Enabled = btnSingle.Enabled = knobOffset.Enabled = label1.Enabled = toolStrip4.Enabled = toolStrip3.Enabled = cbTrigDelay.Enabled = label5.Enabled = knobRate.Enabled = true;
			cbSPIMode.Enabled = tbTrigWord.Enabled = txtPulseWidthTitle.Enabled = txtPulseWidthTitle.Enabled = cbPulseWidth.Enabled = txtPulseWidthTitle.Enabled = cbPulseWidth.Enabled = labelSerialWord1.Enabled = labelSerialWord2.Enabled = labelSerialWord3.Enabled = labelSerialWord4.Enabled = tbSerialWd1.Enabled = tbSerialWd2.Enabled = tbSerialWd3.Enabled = tbSerialWd4.Enabled = true;
			switch (Disp.DisplayMode) {
				case (byte)DispModes.DISP_LA_TIMING:
					btnTimingLA.Checked = true;
				break;
				case (byte)DispModes.DISP_DSO_TIMING:
					btnTimingDSO.Checked = true;
				break;
				case (byte)DispModes.DISP_MSO_TIMING:
					btnTimingMSO.Checked = true;
				break;
				case (byte)DispModes.DISP_FFT:
					toolStripFFTSetup.Visible = true;
					// The second FFT setup bar depends on unit 0's analog channel count and
					// appears only when that count is above 1.
					if (HW.vars.DSOD[0].NumDSOCh > 1) {
						toolStripFFTSetup2.Visible = true;
					}
					btnFFT.Checked = true;
					// FFTMode 0 to 3 select list entries 1 to 4, and mode 4 selects entry 0; for
					// example, FFTMode 2 selects entry 3. Any other value leaves the selection as
					// it was.
					switch (HW.vars.DSOD[ActiveMSO].FFTMode) {
						case 0:
							toolStripFFTType.SelectedIndex = 1;
						break;
						case 1:
							toolStripFFTType.SelectedIndex = 2;
						break;
						case 2:
							toolStripFFTType.SelectedIndex = 3;
						break;
						case 3:
							toolStripFFTType.SelectedIndex = 4;
						break;
						case 4:
							toolStripFFTType.SelectedIndex = 0;
						break;
					}
						
				break;
				case (byte)DispModes.DISP_XY:
					btnXY.Checked = true;
				break;
				case (byte)DispModes.DISP_TDR:
					// TDR shows its own toolbar but hides the Step item. It then disables the
					// trigger, vertical, rate and serial-word controls that were enabled above.
					toolStripTDR.Visible = true;
					TDRstep.Visible = false;
					btnTDR.Checked = true;
					knobRate.Enabled = false;
					
					gbTrigChan.Enabled = tabVertical.Enabled = knobTriggerLevel.Enabled = knobVDiv.Enabled = label3.Enabled = btnAuto.Enabled = btnNormal.Enabled = btnSingle.Enabled = knobOffset.Enabled = label1.Enabled = toolStrip4.Enabled = toolStrip3.Enabled = cbTrigDelay.Enabled = label5.Enabled = knobRate.Enabled =  false;
					cbSPIMode.Enabled = tbTrigWord.Enabled = txtPulseWidthTitle.Enabled = txtPulseWidthTitle.Enabled = cbPulseWidth.Enabled = txtPulseWidthTitle.Enabled = cbPulseWidth.Enabled = labelSerialWord1.Enabled = labelSerialWord2.Enabled = labelSerialWord3.Enabled = labelSerialWord4.Enabled = tbSerialWd1.Enabled = tbSerialWd2.Enabled = tbSerialWd3.Enabled = tbSerialWd4.Enabled = false;
				break;
			}
		}
		
		/// <summary>
		/// Enters TDR mode. The mode is set before anything else, so the SetupDispButtonsAndBars
		/// call below sees TDR. The current settings are copied into tmpDSODSettings, and later the
		/// step or pulse choice is reapplied, the velocity list is filled, a running capture or
		/// pattern generator is clicked via its button, and the plot area is laid out again.
		/// </summary>
		void btnTDR_Click(object sender, EventArgs e) {
			helpProvider1.SetHelpKeyword(tbTrigWord, "1032");
			Disp.DisplayMode = (byte)DispModes.DISP_TDR;

			// Setting InitDone tells RestoreSettingsFromBeforeTDR that a saved copy exists.
			// Nothing here clears it, and each entry into TDR overwrites the copy, so leaving TDR
			// always restores the latest one.
			tmpDSODSettings.InitDone = true;
			tmpDSODSettings.TrigPosition = HW.vars.TrigPosition;
			tmpDSODSettings.LAThreshold = HW.vars.DSOD[ActiveMSO].LAThreshold;
			// Only the active channel's coupling and offset, and the trigger channel's level, are
			// saved as single values. They are restored to whichever channel is active or
			// triggering at restore time.
			tmpDSODSettings.ACDCMode = HW.vars.DSOD[ActiveMSO].ACDCMode[HW.vars.DSOD[ActiveMSO].ActiveCh];
			tmpDSODSettings.OffsetDbl = HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh];
			tmpDSODSettings.TrigLevel = HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan];
			tmpDSODSettings.TrigOutSrc = HW.vars.DSOD[ActiveMSO].TrigOutSrc;
			tmpDSODSettings.sampleInterval = HW.vars.sampleInterval;
			tmpDSODSettings.NumDataPointsPerDivision = HW.vars.NumDataPointsPerDivision;
			tmpDSODSettings.RisFactor = HW.vars.RisFactor;
			
			// Copies exactly 1024 pattern-generator entries. Both arrays need at least that many
			// elements, or an IndexOutOfRangeException is thrown.
			for (int i = 0; i < 1024; i++) {
				tmpDSODSettings.PGData[i] = HW.vars.DSOD[ActiveMSO].PGData[i];
			}
			tmpDSODSettings.PGStart = HW.vars.DSOD[ActiveMSO].PGStart;
			tmpDSODSettings.PGEnd = HW.vars.DSOD[ActiveMSO].PGEnd;
			tmpDSODSettings.PGLoopCnt = HW.vars.DSOD[ActiveMSO].PGLoopCnt;
			tmpDSODSettings.PGsampleInterval = HW.vars.DSOD[ActiveMSO].PGsampleInterval;
			tmpDSODSettings.PGStartMode = HW.vars.DSOD[ActiveMSO].PGStartMode;
			tmpDSODSettings.PGLoopCnt = HW.vars.DSOD[ActiveMSO].PGLoopCnt;

			// Sets up the cable-fault toolbar before the step or pulse choice below is clicked.
			// The toolbar hides Step, and on .NET Framework a hidden item ignores PerformClick, so
			// its handler is called directly.
			SetupDispButtonsAndBars();

			// TDRMode 0 reapplies the step choice and 1 the pulse choice; any other value selects
			// neither.
			if (HW.vars.DSOD[ActiveMSO].TDRMode == 0) {
				TDRstep_Click(TDRstep, EventArgs.Empty);
			} else if (HW.vars.DSOD[ActiveMSO].TDRMode == 1) {
				TDRpulse.PerformClick();
			}
			
			// The list holds 99 down to 1, so index = 99 - factor*100 rounded; a velocity factor of 0.66
			// selects index 33, the entry "66". It is filled on the first entry into this mode.
			for (int i = 99; i > 0 && toolStripComboBoxVOP.Items.Count < 99; i--) {
				toolStripComboBoxVOP.Items.Add(i.ToString());
			}
			// A velocity factor of 1.0 gives index -1, which clears the selection. A factor below
			// 0.005 rounds to index 99 or higher, which lies past the last of the 99 entries.
			toolStripComboBoxVOP.SelectedIndex = 99 - (int)Math.Round(HW.vars.DSOD[ActiveMSO].TDRVelocityFactor * 100);
		
			// The capture and pattern-generator buttons are clicked only when their status flags
			// are 1, so their own click handlers do the work instead of this method setting the
			// flags.
			if (HW.vars.GoStat == 1) {
				GoCap.PerformClick();
			}
			if (HW.vars.GoStatPG == 1) {
				btnPG_GO_STOP.PerformClick();
			}

			if (HW.vars.DSOD[ActiveMSO].PGStartMode == 3) {	// if a button, can't stop it
				btnPG_GO_STOP.Visible = false;
			}

			// The layout is computed again for the current form size, because the toolbars shown
			// for TDR change the space available to the plot.
			CalcDataAreaSize(Width, Height);

		}

		/// <summary>
		/// Does nothing unless TDR entry has saved a copy. Otherwise it writes each saved value
		/// back to the active unit and sets both HardwareNeedsConfiguring flags, so the acquisition
		/// and pattern generator are programmed again.
		/// </summary>
		void RestoreSettingsFromBeforeTDR() {
			if (tmpDSODSettings.InitDone) {
				HW.vars.TrigPosition = tmpDSODSettings.TrigPosition;
				HW.vars.DSOD[ActiveMSO].LAThreshold = tmpDSODSettings.LAThreshold;
				HW.vars.DSOD[ActiveMSO].ACDCMode[HW.vars.DSOD[ActiveMSO].ActiveCh] = tmpDSODSettings.ACDCMode;
				// Only a saved coupling of 0 also clicks the AC button; other values are written
				// to the field with no button click.
				if (tmpDSODSettings.ACDCMode == 0) toolStripCoupleAC.PerformClick();
				// The saved offset goes through FindNearestOffset for the channel that is active
				// now, instead of being stored as it was.
				HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].ActiveCh] = FindNearestOffset(tmpDSODSettings.OffsetDbl, HW.vars.DSOD[ActiveMSO].ActiveCh);
				HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] = tmpDSODSettings.TrigLevel;
				// The trigger knob is set up after the level is assigned, so it shows the restored
				// level.
				SetupknobTriggerLevel();
				HW.vars.DSOD[ActiveMSO].TrigOutSrc = tmpDSODSettings.TrigOutSrc;
				HW.vars.sampleInterval = tmpDSODSettings.sampleInterval;
				HW.vars.NumDataPointsPerDivision = tmpDSODSettings.NumDataPointsPerDivision;
				HW.vars.RisFactor = tmpDSODSettings.RisFactor;
				// The rate knob goes back to the step of the restored interval (time/div = interval
				// x points per division / RIS factor).
				for (int j = 0; j < HW.vars.NumSampleRates; j++) {
					// This is an exact equality test. If no list entry matches, the knob keeps its
					// current step; if several match, the last one wins. For example, an interval
					// of 10 with 50 points per division and a RIS factor of 1 matches an entry of
					// 500.
					if (Disp.TimeDivList[j] == HW.vars.sampleInterval * HW.vars.NumDataPointsPerDivision / HW.vars.RisFactor) knobRate.Value = j;
				}
				
				HW.vars.DSOD[ActiveMSO].PGStart = tmpDSODSettings.PGStart;
				HW.vars.DSOD[ActiveMSO].PGEnd = tmpDSODSettings.PGEnd;
				HW.vars.DSOD[ActiveMSO].PGLoopCnt = tmpDSODSettings.PGLoopCnt;
				HW.vars.DSOD[ActiveMSO].PGsampleInterval = tmpDSODSettings.PGsampleInterval;
				HW.vars.DSOD[ActiveMSO].PGStartMode = tmpDSODSettings.PGStartMode;
				HW.vars.DSOD[ActiveMSO].PGLoopCnt = tmpDSODSettings.PGLoopCnt;
				HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringMSO = true;
				
				for (int i = 0; i < 1024; i++) {
					HW.vars.DSOD[ActiveMSO].PGData[i] = tmpDSODSettings.PGData[i];
				}
				HW.vars.DSOD[ActiveMSO].HardwareNeedsConfiguringPG = true;
			}
		}
		
		/// <summary>
		/// The five mode buttons share one pattern: restore the TDR settings if needed, save
		/// DataValid, set the mode, rebuild the bars and the rate knob, put DataValid back, and lay
		/// out the plot again.
		/// </summary>
		void btnXY_Click(object sender, EventArgs e) {
			if (Disp.DisplayMode == (byte)DispModes.DISP_TDR) {
				RestoreSettingsFromBeforeTDR();
			}
			// DataValid is read after any TDR restore but before the mode change, and it is
			// written back after SetupKnobRate.
			bool dataV = HW.vars.DSOD[ActiveMSO].DataValid;
			helpProvider1.SetHelpKeyword(tbTrigWord, "1008");
			Disp.DisplayMode = (byte)DispModes.DISP_XY;
			SetupDispButtonsAndBars();
			SetupKnobRate();
			HW.vars.DSOD[ActiveMSO].DataValid = dataV;
			CalcDataAreaSize(Width, Height);
		}

		void btnFFT_Click(object sender, EventArgs e) {
			if (Disp.DisplayMode == (byte)DispModes.DISP_TDR) {
				RestoreSettingsFromBeforeTDR();
			}
			bool dataV = HW.vars.DSOD[ActiveMSO].DataValid;
			helpProvider1.SetHelpKeyword(tbTrigWord, "1009");
			Disp.DisplayMode = (byte)DispModes.DISP_FFT;
			SetupDispButtonsAndBars();
			SetupKnobRate();
			// FFT recomputes the spectrum for every unit, not just the active one. It gives each
			// unit the active unit's DataValid: if the active unit is valid and unit 1 is not,
			// both end up valid.
			for (int UnitNum = 0; UnitNum < HW.vars.TotalMSO; UnitNum++) {
				CalcFFT(UnitNum);
				HW.vars.DSOD[UnitNum].DataValid = dataV;
			}
			CalcDataAreaSize(Width, Height);
		}
		
		/// <summary>
		/// Logic-analyzer timing view; it follows the same sequence as btnXY_Click.
		/// </summary>
		void btnTimingLA_Click(object sender, EventArgs e) {
			if (Disp.DisplayMode == (byte)DispModes.DISP_TDR) {
				RestoreSettingsFromBeforeTDR();
			}
			bool dataV = HW.vars.DSOD[ActiveMSO].DataValid;
			helpProvider1.SetHelpKeyword(tbTrigWord, "1022");
			Disp.DisplayMode = (byte)DispModes.DISP_LA_TIMING;
			SetupDispButtonsAndBars();
			SetupKnobRate();
			HW.vars.DSOD[ActiveMSO].DataValid = dataV;
			CalcDataAreaSize(Width, Height);
		}
		
		/// <summary>
		/// Mixed-signal timing view; it follows the same sequence as btnXY_Click.
		/// </summary>
		void btnTimingMSO_Click(object sender, EventArgs e) {
			if (Disp.DisplayMode == (byte)DispModes.DISP_TDR) {
				RestoreSettingsFromBeforeTDR();
			}
			bool dataV = HW.vars.DSOD[ActiveMSO].DataValid;
			helpProvider1.SetHelpKeyword(tbTrigWord, "1008");
			Disp.DisplayMode = (byte)DispModes.DISP_MSO_TIMING;
			SetupDispButtonsAndBars();
			SetupKnobRate();
			HW.vars.DSOD[ActiveMSO].DataValid = dataV;
			CalcDataAreaSize(Width, Height);
		}

		/// <summary>
		/// Analog timing view; it follows the same sequence as btnXY_Click.
		/// </summary>
		void btnTimingDSO_Click(object sender, EventArgs e) {
			if (Disp.DisplayMode == (byte)DispModes.DISP_TDR) {
				RestoreSettingsFromBeforeTDR();
			}
			bool dataV = HW.vars.DSOD[ActiveMSO].DataValid;
			helpProvider1.SetHelpKeyword(tbTrigWord, "1008");
			Disp.DisplayMode = (byte)DispModes.DISP_DSO_TIMING;
			SetupDispButtonsAndBars();
			SetupKnobRate();
			HW.vars.DSOD[ActiveMSO].DataValid = dataV;
			CalcDataAreaSize(Width, Height);
		}
		
		/// <summary>
		/// Runs FFTR2Dif once for each analog channel of the given unit. The channel's offset is
		/// converted from volts to a raw value, and the sample spacing passed is sampleInterval
		/// divided by RisFactor; an interval of 100 with a RIS factor of 10 gives 10. FFTDCComp is
		/// passed by ref, so the call can update each channel's entry.
		/// </summary>
		public void CalcFFT(int UnitNum) {
			for (int ch = 0; ch < HW.vars.DSOD[UnitNum].NumDSOCh; ch++) {
				FFTDlg.FFTR2Dif(HW.vars.DSOD[UnitNum].AnalogData[ch], HW.vars.DSOD[UnitNum].FFTDataRe[ch], HW.vars.DSOD[UnitNum].FFTDataIm[ch], HW.vars.DSOD[UnitNum].FFTAvgRe[ch], HW.vars.DSOD[UnitNum].FFTMemRe[ch], HW.vars.DSOD[UnitNum].FFTDCSuppression, HW.CalcOffsetRawValueFromVoltage(timer1, HW.vars.DSOD[UnitNum].OffsetDbl[ch], (byte)ch, UnitNum), HW.vars.DSOD[UnitNum].FFTwindow, HW.vars.DSOD[UnitNum].FFTSamples, HW.GetVbit(timer1, (byte)ch, UnitNum), HW.vars.DSOD[UnitNum].vDiv[ch], ref HW.vars.DSOD[UnitNum].FFTDCComp[ch], HW.vars.DSOD[UnitNum].FFTMode, (double)HW.vars.sampleInterval / (double)HW.vars.RisFactor, HW.vars.DSOD[UnitNum].FFTAVGCaptureCount[ch], HW.vars.DSOD[UnitNum].FFTAvgStat[ch]);	// normal, averaged, and averaged memmory operateions in here
			}
		}

		void hScrollBar1_Scroll(object sender, ScrollEventArgs e) {
			helpProvider1.SetHelpKeyword(hScrollBar1, "1011");
			// ScrollPos is stored in unzoomed units. IsMouseOnCursor multiplies it by
			// HorzZoomFactor to get the pixel offset.
			Disp.ScrollPos = hScrollBar1.Value;
			RefreshScreen();
		}
		
		void frmDSO_KeyPress(object sender, KeyPressEventArgs e) {
			// The form sees keys through KeyPreview; a key typed into a text box stays the box's.
			if (ActiveControl is TextBox) return;
			char chr = e.KeyChar;
			switch (chr) {
				case '.':
					// Moves to the next channel tab and wraps around: with two channels, channel 1
					// goes back to 0.
					tabVertical.SelectedIndex = (HW.vars.DSOD[ActiveMSO].ActiveCh + 1) % HW.vars.DSOD[ActiveMSO].NumDSOCh;
				break;
				case '0':
				case 'g':
				case 'G':
					GoCap.PerformClick();
				break;
				case '+':
					// The rate knob steps only within 0 to NumSampleRates-1, so holding the key
					// stops at either end.
					if (knobRate.Value < (HW.vars.NumSampleRates - 1)) knobRate.Value++;
				break;
				case '-':
					if (knobRate.Value > 0) knobRate.Value--;
				break;
				case '7':
				case 'V':
					// The volts/div and offset keys act only on tabs 0 and 1; with any other tab
					// selected they do nothing.
					if (tabVertical.SelectedIndex == 0) {
						if (knobVDiv.Value < knobVDiv.Maximum) knobVDiv.Value++;
					} else if (tabVertical.SelectedIndex == 1) {
						if (knobVDiv2.Value < knobVDiv2.Maximum) knobVDiv2.Value++;
					}
				break;
				case '4':
				case 'v':
					if (tabVertical.SelectedIndex == 0) {
						if (knobVDiv.Value > knobVDiv.Minimum) knobVDiv.Value--;
					} else if (tabVertical.SelectedIndex == 1) {
						if (knobVDiv2.Value > knobVDiv2.Minimum) knobVDiv2.Value--;
					}
				break;
				case '9':
				case 'O':
					if (tabVertical.SelectedIndex == 0) {
						if (knobOffset.Value < knobOffset.Maximum) knobOffset.Value++;
					} else if (tabVertical.SelectedIndex == 1) {
						if (knobOffset2.Value < knobOffset2.Maximum) knobOffset2.Value++;
					}
				break;
				case '6':
				case 'o':
					if (tabVertical.SelectedIndex == 0) {
						if (knobOffset.Value > knobOffset.Minimum) knobOffset.Value--;
					} else if (tabVertical.SelectedIndex == 1) {
						if (knobOffset2.Value > knobOffset2.Minimum) knobOffset2.Value--;
					}
				break;
				case '8':
				case 'L':
					if (knobTriggerLevel.Value < knobTriggerLevel.Maximum) knobTriggerLevel.Value++;
				break;
				case '5':
				case 'l':
					if (knobTriggerLevel.Value > knobTriggerLevel.Minimum) knobTriggerLevel.Value--;
				break;
			}
			// Focus is cleared after every key that gets past the text-box check, whether or not
			// the key is mapped.
			ActiveControl = null;
		}

		void frmDSO_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
		}
		
		void frmDSO_KeyDown(object sender, KeyEventArgs e) {
			// F5 works the same as the 'g' key and clicks GoCap. Focus is cleared for every key
			// down.
			Keys KeyData = e.KeyCode;
			switch (KeyData) {
				case Keys.F5:
					GoCap.PerformClick();
				break;
			}
			ActiveControl = null;
		}

		/// <summary>
		/// Tests whether a mouse point lies within 4 pixels of a marker and returns a code for it.
		/// The codes are 0 for none, 1 and 2 for CurAPos and CurBPos, 3 for TrigPosition, 6 for the
		/// trigger-level row, and 4 and 5 for the A and B voltage rows. The first match in the
		/// order tested wins.
		/// </summary>
		byte IsMouseOnCursor(int xx, int yy) {
			byte ret = 0;
			int TrigAPos, TrigBPos, TrigALevel;
			int Buffer = 4;
			long tmp;
			
			if ((xx >= Disp.DataDSOArea.X) && (xx <= (Disp.DataDSOArea.X + Disp.DataDSOArea.Width)) && (yy >= Disp.DataDSOArea.Y) && (yy <= (Disp.DataDSOArea.Y + Disp.DataDSOArea.Height))) {
				if (Disp.DisplayMode == (byte)DispModes.DISP_FFT) {
					// In FFT mode the x value is shifted left by the FFT margin before any
					// horizontal comparison.
					xx -= Disp.MarginLeftFFT;
				}
				
				TrigAPos = CalcScreenPosFromRawCursorValue(Disp.DataDSOArea.Top, Disp.DataDSOArea.Height, Disp.CurAVoltsPosDbl);
				TrigBPos = CalcScreenPosFromRawCursorValue(Disp.DataDSOArea.Top, Disp.DataDSOArea.Height, Disp.CurBVoltsPosDbl);
				// The trigger-level row is computed only for trigger channels 0 and 1; otherwise
				// it is 0, and code 6 is guarded by the same test.
				if (HW.vars.DSOD[ActiveMSO].TrigChan == 0 || HW.vars.DSOD[ActiveMSO].TrigChan == 1) {
					TrigALevel = CalcScreenPosFromVoltage(Disp.DataDSOArea.Top, Disp.DataDSOArea.Height, HW.vars.DSOD[ActiveMSO].TrigLevel[HW.vars.DSOD[ActiveMSO].TrigChan] + HW.vars.DSOD[ActiveMSO].OffsetDbl[HW.vars.DSOD[ActiveMSO].TrigChan], HW.vars.DSOD[ActiveMSO].vDiv[HW.vars.DSOD[ActiveMSO].TrigChan], ActiveMSO);
				} else {
					TrigALevel = 0;
				}
				// Converts the pixel to the zoomed sample position. With ScrollPos 100, zoom 2 and
				// a point 50 pixels past the left edge, tmp is 250; a TrigPosition of 125 scales
				// to 250, which is within 4, so the result is code 3.
				tmp = (long)(Disp.ScrollPos * Disp.HorzZoomFactor) + (long)(xx - Disp.DataDSOArea.X);
				
				// In TDR only the A and B time cursors can be hit; the trigger and voltage markers
				// are ignored.
				if (Disp.DisplayMode != (byte)DispModes.DISP_TDR) {
					if ((tmp >= HW.vars.TrigPosition * Disp.HorzZoomFactor - Buffer) && (tmp <= HW.vars.TrigPosition * Disp.HorzZoomFactor + Buffer)) {
						ret = 3;
					} else if ((tmp >= Disp.CurAPos * Disp.HorzZoomFactor - Buffer) && (tmp <= Disp.CurAPos * Disp.HorzZoomFactor + Buffer)) {
						ret = 1;
					} else if ((tmp >= Disp.CurBPos * Disp.HorzZoomFactor - Buffer) && (tmp <= Disp.CurBPos * Disp.HorzZoomFactor + Buffer)) {
						ret = 2;
					} else if ((yy >= TrigALevel - Buffer) && (yy <= TrigALevel + Buffer) && (HW.vars.DSOD[ActiveMSO].TrigChan == 0 || HW.vars.DSOD[ActiveMSO].TrigChan == 1)) {
						ret = 6;
					} else if ((yy >= TrigAPos - Buffer) && (yy <= TrigAPos + Buffer)) {
						ret = 4;
					} else if ((yy >= TrigBPos - Buffer) && (yy <= TrigBPos + Buffer)) {
						ret = 5;
					}
				} else {
					if ((tmp >= Disp.CurAPos * Disp.HorzZoomFactor - Buffer) && (tmp <= Disp.CurAPos * Disp.HorzZoomFactor + Buffer)) {
						ret = 1;
					} else if ((tmp >= Disp.CurBPos * Disp.HorzZoomFactor - Buffer) && (tmp <= Disp.CurBPos * Disp.HorzZoomFactor + Buffer)) {
						ret = 2;
					}
				}
			} else if ((xx >= Disp.DataLAArea.Left) && (xx <= Disp.DataLAArea.Right) && (yy >= Disp.DataLAArea.Top) && (yy <= Disp.DataLAArea.Bottom)) {
				// The logic-analyzer area uses the DSO area's X as its horizontal origin, so
				// sample positions line up with the analog plot. Only the three vertical markers
				// are tested here.
				tmp = (long)(Disp.ScrollPos * Disp.HorzZoomFactor) + (long)(xx - Disp.DataDSOArea.X);
				if ((tmp >= HW.vars.TrigPosition * Disp.HorzZoomFactor - Buffer) && (tmp <= HW.vars.TrigPosition * Disp.HorzZoomFactor + Buffer)) {
					ret = 3;
				} else	if ((tmp >= Disp.CurAPos * Disp.HorzZoomFactor - Buffer) && (tmp <= Disp.CurAPos * Disp.HorzZoomFactor + Buffer)) {
					ret = 1;
				} else if ((tmp >= Disp.CurBPos * Disp.HorzZoomFactor - Buffer) && (tmp <= Disp.CurBPos * Disp.HorzZoomFactor + Buffer)) {
					ret = 2;
				}
			}
			return ret;
		}

		/// <summary>
		/// Win32 GetKeyState returns a SHORT whose high bit is set while the key is held down.
		/// </summary>
		[DllImport("user32")]
		public static extern int GetKeyState(Keys nVirtKey);

		public bool GetKeyStateTds(Keys key) {
			short keyStateBit = 2;

			// The short is widened with its sign kept and shifted right by 16, which leaves -1
			// when the high bit is set and 0 otherwise, so bit 0 is the key-down flag. A result of
			// -127 (down) gives true; a result of 1 (toggled but up) gives false.
			if ((((short)GetKeyState(key) >> (keyStateBit * 8)) & 1) == 1) return true;
			return false;
		}

	}
}
