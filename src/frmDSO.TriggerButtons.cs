/*
 * Mirrors the trigger settings stored for the active instrument in HW.vars.DSOD[ActiveMSO] onto
 * the trigger controls of the DSO form, and toggles a separate Statelist window. DisplayBtns
 * branches first on TrigChan to pick the source: 0 or 1 are the analog inputs, 2 is LA, 3 is I2C,
 * 4 is SPI, and 5 is the combined A1/A2 source, which is accepted only when FpgaVer is above zero.
 * For the analog inputs, TrigModeDSO then picks the edge, WGE or WLT layout. In every handled
 * case, the per-channel TrigSlope value picks the list image and which item is checked. The method
 * only reads the stored settings and writes control properties. btnStatelist_Click uses the
 * button's Checked state to decide whether to build and show a new dialog or dispose the open one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MSO1800
{
	public partial class frmDSO : Form
	{
		/// <summary>
		/// If TrigChan matches no branch (for example 6, or 5 while FpgaVer is 0), or an analog
		/// channel has a TrigModeDSO other than 0, 1 or 2, no control is touched and the panel
		/// keeps its previous layout.
		/// </summary>
		private void DisplayBtns()		//configures the trigger source button
		{		
			// Both analog inputs share one block, and the layout inside it is chosen by
			// TrigModeDSO: 0 for edge, 1 for WGE, 2 for WLT.
			if ((HW.vars.DSOD[ActiveMSO].TrigChan == 0) || (HW.vars.DSOD[ActiveMSO].TrigChan == 1))  
			{ //must be set to a DSO mode so either DSO or DSO2 based on TrigDSOMode
				if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 0)	//set it to DSO trigger mode
				{
					// In edge mode only the matching source item is set to checked here; the WGE
					// and WLT branches below also clear the other analog item explicitly.
					if (HW.vars.DSOD[ActiveMSO].TrigChan == 0)
					{
						TrigSourceDSO.Checked = true;
					}
					else if (HW.vars.DSOD[ActiveMSO].TrigChan == 1)
					{
						TrigSourceDSO2.Checked = true;
					}

					if (HW.vars.DSOD[ActiveMSO].TrigChan == 0)
					{
						// The A1 suffix appears only when more than one analog channel exists, so
						// NumDSOCh of 2 with TrigChan 0 shows "DSO (A1)", and NumDSOCh of 1 shows
						// "DSO".
						if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1) {
							TrigSource.Text = "DSO (A1)";
						} else {
							TrigSource.Text = "DSO";
						}
					}
					else if (HW.vars.DSOD[ActiveMSO].TrigChan == 1)
					{
						TrigSource.Text = "DSO (A2)";
					}
					// All six analog edge items stay visible in every analog mode, so the user can
					// move between edge, WGE and WLT from one list; the LA-style transition items
					// are hidden.
					TrigEdgeRising.Visible = TrigEdgeFalling.Visible =
					TrigEdgeRisingWGE.Visible =
					TrigEdgeRisingWLT.Visible = 
					TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = true;
					TrigEdgeTF.Visible = TrigEdgeFT.Visible = false;
					// Every item is cleared before the slope test below checks one, so exactly one
					// analog item ends up checked.
					TrigEdgeRising.Checked = TrigEdgeFalling.Checked =
					TrigEdgeRisingWGE.Checked = TrigEdgeRisingWLT.Checked =
					TrigEdgeFallingWGE.Checked = TrigEdgeFallingWLT.Checked = false;
					// Plain edge mode takes no pulse width, so the width pulldown and its title
					// are hidden and disabled; the title copies the pulldown's Enabled state.
					txtPulseWidthTitle.Visible = cbPulseWidth.Visible = false;
					cbPulseWidth.Enabled = false;
					txtPulseWidthTitle.Enabled = cbPulseWidth.Enabled;

					TrigEdgeList.Visible = true;
					tbTrigWord.Visible = false;
					labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = false;
					cbSPIMode.Visible = false;
					lLSB.Visible = false;
					// TrigSlope is indexed by channel, so A1 and A2 keep separate slopes; 0
					// selects the rising image and item, and any other value selects falling.
					if (HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
						TrigEdgeList.Image = MSO1800.Properties.Resources.R_EDGE;
						TrigEdgeRising.Checked = true;
					} else {
						TrigEdgeList.Image = MSO1800.Properties.Resources.F_EDGE;
						TrigEdgeFalling.Checked = true;
					}
				}
				else if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 1)	//set it to WGE trigger mode
				{
					if (HW.vars.DSOD[ActiveMSO].TrigChan == 0) {
						TrigSourceDSO.Checked = true;
						TrigSourceDSO2.Checked = false;
						if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1) {
							TrigSource.Text = "DSO (A1)";
						} else {
							TrigSource.Text = "DSO";
						}
					}
					else if (HW.vars.DSOD[ActiveMSO].TrigChan == 1) {
						TrigSourceDSO.Checked = false;
						TrigSourceDSO2.Checked = true;
						TrigSource.Text = "DSO (A2)";
					}
					TrigEdgeRising.Visible = TrigEdgeFalling.Visible =
					TrigEdgeRisingWGE.Visible =
					TrigEdgeRisingWLT.Visible =
					TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = true;
					TrigEdgeTF.Visible = TrigEdgeFT.Visible = false;
					TrigEdgeRising.Checked = TrigEdgeFalling.Checked =
					TrigEdgeRisingWGE.Checked = TrigEdgeRisingWLT.Checked =
					TrigEdgeFallingWGE.Checked = TrigEdgeFallingWLT.Checked = false;

					// Unlike edge mode, which hides the width pulldown, WGE mode calls
					// SetupTrigWidthPulldown to prepare it.
					SetupTrigWidthPulldown();

					TrigEdgeList.Visible = true;
					tbTrigWord.Visible = false;
					labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = false;
					cbSPIMode.Visible = false;
					lLSB.Visible = false;
					// Slope 0 pairs the btnWGE image with the rising WGE item; any other value
					// pairs btnWGEneg with the falling one.
					if (HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
						TrigEdgeList.Image = MSO1800.Properties.Resources.btnWGE;
						TrigEdgeRisingWGE.Checked = true;
					} else {
						TrigEdgeList.Image = MSO1800.Properties.Resources.btnWGEneg;
						TrigEdgeFallingWGE.Checked = true;
					}
				}
				else if (HW.vars.DSOD[ActiveMSO].TrigModeDSO == 2)	//set it to WLT trigger mode
				{
					if (HW.vars.DSOD[ActiveMSO].TrigChan == 0) {
						TrigSourceDSO.Checked = true;
						TrigSourceDSO2.Checked = false;
						if (HW.vars.DSOD[ActiveMSO].NumDSOCh > 1) {
							TrigSource.Text = "DSO (A1)";
						} else {
							TrigSource.Text = "DSO";
						}
					}
					else if (HW.vars.DSOD[ActiveMSO].TrigChan == 1) {
						TrigSourceDSO.Checked = false;
						TrigSourceDSO2.Checked = true;
						TrigSource.Text = "DSO (A2)";
					}
                    TrigEdgeRising.Visible = TrigEdgeFalling.Visible =
                    TrigEdgeRisingWGE.Visible =
                    TrigEdgeRisingWLT.Visible =
					TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = true;
					TrigEdgeTF.Visible = TrigEdgeFT.Visible = false;
                    TrigEdgeRising.Checked = TrigEdgeFalling.Checked =
                    TrigEdgeRisingWGE.Checked = TrigEdgeRisingWLT.Checked =
					TrigEdgeFallingWGE.Checked = TrigEdgeFallingWLT.Checked = TrigSourceOR.Checked = false;

					// WLT mode prepares the width pulldown the same way WGE mode does.
					SetupTrigWidthPulldown();
						
					TrigEdgeList.Visible = true;
					tbTrigWord.Visible = false;
					labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = false;
					cbSPIMode.Visible = false;
					lLSB.Visible = false;
					if (HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
						TrigEdgeList.Image = MSO1800.Properties.Resources.btnWLT;
						TrigEdgeRisingWLT.Checked = true;
					} else {
						TrigEdgeList.Image = MSO1800.Properties.Resources.btnWLTneg;
						TrigEdgeFallingWLT.Checked = true;
					}
				}
			}
			else if (HW.vars.DSOD[ActiveMSO].TrigChan == 2)	//set it to LA source
			{
				// For the LA source the six analog items are hidden, and the two transition items,
				// the pattern word box and the LSB label are shown.
				TrigSourceLA.Checked = true;
				TrigSource.Text = "LA";
				TrigEdgeRising.Visible = TrigEdgeFalling.Visible =
				TrigEdgeRisingWGE.Visible =
				TrigEdgeRisingWLT.Visible =
				TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = false;
				TrigEdgeTF.Visible = TrigEdgeFT.Visible = true;
				TrigEdgeTF.Checked = TrigEdgeFT.Checked = false;

				TrigEdgeList.Visible = true;
				tbTrigWord.Visible = true;
				labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = false;
				cbSPIMode.Visible = false;
				lLSB.Visible = true;
				// Slope 0 selects the FT image and item, and any other value selects TF; the SPI
				// and I2C branches use the same pairing.
				if (HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
					TrigEdgeList.Image = MSO1800.Properties.Resources.btnFT;
					TrigEdgeFT.Checked = true;
				} else {
					TrigEdgeList.Image = MSO1800.Properties.Resources.btnTF;
					TrigEdgeTF.Checked = true;
				}
			}
			else if (HW.vars.DSOD[ActiveMSO].TrigChan == 4)	//SPI bus source
			{
				// SPI shows the four serial word boxes instead of the single pattern word box.
				TrigSourceSPI.Checked = true;
				TrigSource.Text = "SPI";
				TrigEdgeRising.Visible = TrigEdgeFalling.Visible =
				TrigEdgeRisingWGE.Visible =
				TrigEdgeRisingWLT.Visible =
				TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = false;
				TrigEdgeTF.Visible = TrigEdgeFT.Visible = true;
				TrigEdgeTF.Checked = TrigEdgeFT.Checked = false;

				// The edge list is hidden for serial sources, but the TF/FT items and the list
				// image are still updated below.
				TrigEdgeList.Visible = false;
				lLSB.Visible = true;
				tbTrigWord.Visible = false;
				labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = true;
				// These four reads need TrigSpiTrigWords to hold at least four entries.
				tbSerialWd1.Text = HW.vars.DSOD[ActiveMSO].TrigSpiTrigWords[0];
				tbSerialWd2.Text = HW.vars.DSOD[ActiveMSO].TrigSpiTrigWords[1];
				tbSerialWd3.Text = HW.vars.DSOD[ActiveMSO].TrigSpiTrigWords[2];
				tbSerialWd4.Text = HW.vars.DSOD[ActiveMSO].TrigSpiTrigWords[3];
				// TrigSPIMode must be a valid item index for cbSPIMode, or the WinForms combo box
				// throws ArgumentOutOfRangeException.
				cbSPIMode.SelectedIndex = HW.vars.DSOD[ActiveMSO].TrigSPIMode;
				if (HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
					TrigEdgeList.Image = MSO1800.Properties.Resources.btnFT;
					TrigEdgeFT.Checked = true;
				} else {
					TrigEdgeList.Image = MSO1800.Properties.Resources.btnTF;
					TrigEdgeTF.Checked = true;
				}
			}
			else if (HW.vars.DSOD[ActiveMSO].TrigChan == 3)	//I2C bus source
			{
				TrigSourceI2C.Checked = true;
				TrigSource.Text = "I2C";
				TrigEdgeRising.Visible = TrigEdgeFalling.Visible =
				TrigEdgeRisingWGE.Visible =
				TrigEdgeRisingWLT.Visible =
				TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = false;
				TrigEdgeTF.Visible = TrigEdgeFT.Visible = true;
				TrigEdgeTF.Checked = TrigEdgeFT.Checked = false;
						
				TrigEdgeList.Visible = false;
				tbTrigWord.Visible = false;
				labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = true;
				cbSPIMode.Visible = false;
				// I2C fills the same four word boxes from its own TrigI2CTrigWords array, so
				// switching source swaps the shown words without losing either set.
				tbSerialWd1.Text = HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[0];
				tbSerialWd2.Text = HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[1];
				tbSerialWd3.Text = HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[2];
				tbSerialWd4.Text = HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[3];
				lLSB.Visible = true;
				if (HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
					TrigEdgeList.Image = MSO1800.Properties.Resources.btnFT;
					TrigEdgeFT.Checked = true;
				} else {
					TrigEdgeList.Image = MSO1800.Properties.Resources.btnTF;
					TrigEdgeTF.Checked = true;
				}
			}
			else if (HW.vars.DSOD[ActiveMSO].TrigChan == 5 && HW.vars.DSOD[ActiveMSO].FpgaVer > 0)
			{
				TrigSourceOR.Checked = true;
				TrigSource.Text = "A1 or A2";
                TrigEdgeRising.Visible = TrigEdgeFalling.Visible =
				TrigEdgeRisingWGE.Visible =
				TrigEdgeRisingWLT.Visible =
				TrigEdgeFallingWGE.Visible = TrigEdgeFallingWLT.Visible = false;
                TrigEdgeTF.Visible = TrigEdgeFT.Visible = false;
                TrigEdgeTF.Checked = TrigEdgeFT.Checked = false;
								
				// Every slope and word control is hidden for this source; the I2C words are still
				// loaded into the hidden boxes.
				TrigEdgeList.Visible = false;
				tbTrigWord.Visible = false;
				labelSerialWord1.Visible = labelSerialWord2.Visible = labelSerialWord3.Visible = labelSerialWord4.Visible = tbSerialWd1.Visible = tbSerialWd2.Visible = tbSerialWd3.Visible = tbSerialWd4.Visible = false;
				cbSPIMode.Visible = false;
				tbSerialWd1.Text = HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[0];
				tbSerialWd2.Text = HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[1];
				tbSerialWd3.Text = HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[2];
				tbSerialWd4.Text = HW.vars.DSOD[ActiveMSO].TrigI2CTrigWords[3];
				lLSB.Visible = false;
				// Here the slope test only swaps the list image; both transition items stay
				// unchecked.
				if (HW.vars.DSOD[ActiveMSO].TrigSlope[HW.vars.DSOD[ActiveMSO].TrigChan] == 0) {
					TrigEdgeList.Image = MSO1800.Properties.Resources.btnFT;
					TrigEdgeFT.Checked = false;
				} else {
					TrigEdgeList.Image = MSO1800.Properties.Resources.btnTF;
					TrigEdgeTF.Checked = false;
				}
			}
		}

		/// <summary>
		/// Toggles the Statelist window, using btnStatelist.Checked to record whether one is open.
		/// </summary>
		private void btnStatelist_Click(object sender, EventArgs e)
		{
			// The help keyword for tbTrigWord is set again on every click, whether the window is
			// opening or closing.
			helpProvider1.SetHelpKeyword(tbTrigWord, "1007");
			if (btnStatelist.Checked == true) {
				btnStatelist.Checked = false;
				// Disposing closes the window, so the next click must build a new Statelist,
				// because a disposed form cannot be shown again.
				StatelistDlg.Dispose();
			} else {
				StatelistDlg = new Statelist();
				// frm1 gives the dialog a reference back to this form before it is shown.
				StatelistDlg.frm1 = this;
				StatelistDlg.Show();
				btnStatelist.Checked = true;
			}
		}
	}
}
