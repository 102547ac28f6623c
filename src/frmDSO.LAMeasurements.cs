/*
 * Draws a row of logic-analyser readouts as text columns, each with a label line and a value line
 * beneath it: the knob-selected rate, cursor A time, cursor B time, their A-B difference and the
 * trigger position. Each enabled column moves LeftEdge right by one MarginLeft and draws at the
 * old edge. A column is skipped once the moved edge reaches the data area's right side.
 */
using KnobControl;
using System.Drawing;
using System.Windows.Forms;

namespace MSO1800
{
    public partial class frmDSO : Form
    {
        public void DisplayLAMeasurements(Graphics ggg, int LeftEdge, int Top, int Width, int Height, int ScrollPos,
            double pDivWidth, System.Drawing.Pen vGridPenLA, System.Drawing.Brush TextBrush)
        {
            int ForeColour = 0;

            ggg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // Starts half a text line above Top, so the label row is centred on Top.
            int y = Top - Disp.FontText.Height / 2;
            int EndY = y;

            // Despite its name, this holds a horizontal pixel limit that the column checks below
            // compare LeftEdge against.
            int YLimit = Disp.DataArea.Right;

            // The rate text does not advance LeftEdge, so it shares its x position with the next
            // column drawn.
            if (Disp.Measurements[13])
            {
                ggg.DrawString(knobRate.ItemStgList[knobRate.Value], Disp.FontText,
                     Setup.GetBrush(0, ForeColour, 0), LeftEdge - Disp.MarginLeft, y);
                if (HW.vars.RisFactor != 1)
                    y += Disp.FontText.Height;
            }
            // Each column resets y so its label starts on the same row as the others.
            y = EndY;
            if (Disp.Measurements[0])
            {
                LeftEdge += Disp.MarginLeft;
                ggg.DrawString("A", Disp.FontText,
                    Setup.GetBrush(0, ForeColour, 1), LeftEdge - Disp.MarginLeft, y);
                y += Disp.FontText.Height;
                ggg.DrawString(CalcTimeFromPosition(Disp.CurAPos, Disp.TimeOrSamples, Disp.AbsoluteTime), Disp.FontText,
                    Setup.GetBrush(0, ForeColour, 1), LeftEdge - Disp.MarginLeft, y);
            }
            y = EndY;
            if (Disp.Measurements[1])
            {
                // Example: with LeftEdge 10 and MarginLeft 80, A draws at 10 and B at 90, or A-B
                // takes 90 if B is off.
                LeftEdge += Disp.MarginLeft;
                if (LeftEdge < YLimit)
                {
                    ggg.DrawString("B", Disp.FontText,
                        Setup.GetBrush(0, ForeColour , 2), LeftEdge - Disp.MarginLeft, y);
                    y += Disp.FontText.Height;
                    ggg.DrawString(CalcTimeFromPosition(Disp.CurBPos, Disp.TimeOrSamples, Disp.AbsoluteTime), Disp.FontText,
                        Setup.GetBrush(0, ForeColour , 2), LeftEdge - Disp.MarginLeft, y);
                }
            }
            y = EndY;
            if (Disp.Measurements[2])
            {
                LeftEdge += Disp.MarginLeft;
                if (LeftEdge < YLimit)
                {
                    ggg.DrawString("A-B", Disp.FontText, TextBrush,
                        LeftEdge - Disp.MarginLeft, y);
                    y += Disp.FontText.Height;
                    // The difference and trigger values pass true instead of Disp.AbsoluteTime.
                    ggg.DrawString(CalcTimeFromPosition((Disp.CurAPos - Disp.CurBPos), Disp.TimeOrSamples, true), Disp.FontText, TextBrush,
                        LeftEdge - Disp.MarginLeft, y);
                }
            }
            y = EndY;
            // The trigger column has no Measurements flag and is drawn whenever it fits.
            LeftEdge += Disp.MarginLeft;
            if (LeftEdge < YLimit)
            {
                ggg.DrawString("Trigger", Disp.FontText,
                    Setup.GetBrush(0, ForeColour, 8), LeftEdge - Disp.MarginLeft, y);
                y += Disp.FontText.Height;
                ggg.DrawString(CalcTimeFromPosition(HW.vars.TrigPosition, Disp.TimeOrSamples, true), Disp.FontText,
                    Setup.GetBrush(0, ForeColour, 8), LeftEdge - Disp.MarginLeft, y);
            }
            y = EndY;
        }
    }
}
