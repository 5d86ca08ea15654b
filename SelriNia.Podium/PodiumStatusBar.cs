/*
 * Status bar for the main window showing free program status text and one panel each for the
 * reference and current laps. Each lap panel shows a small square in the lap's display colour plus
 * the session file name, lap and lap time, or a "no lap" string when cleared; GraphColoursChanged
 * redraws the squares for panels that are showing a lap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources; 

namespace SelriNia.Podium {
	public class PodiumStatusBar : StatusBar {
		#region Attributes
		private ResourceManager ResMgr;
		
		private StatusBarPanel sbpProgramStatus;
		private StatusBarPanel sbpReferenceLap;
		private StatusBarPanel sbpCurrentLap;
		private StatusBarPanel sbpRightHandFiller;
		
		private enum StatusBarPanels {ProgramStatus, ReferenceLap, CurrentLap};
		#endregion
		public PodiumStatusBar() {

			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings",typeof(PodiumPlus).Assembly);
			
			// Panels only appear when ShowPanels is true; otherwise only the bar's own Text would
			// show.
			ShowPanels = true;
			sbpProgramStatus = new StatusBarPanel();
			sbpReferenceLap = new StatusBarPanel();
			sbpCurrentLap = new StatusBarPanel();
			sbpRightHandFiller = new StatusBarPanel();
			
			sbpProgramStatus.BorderStyle = StatusBarPanelBorderStyle.None;
			// Spring panels share the width left over by the two 300-pixel lap panels, so the lap
			// panels stay between the status text and the right-hand filler.
			sbpProgramStatus.AutoSize = StatusBarPanelAutoSize.Spring;
			
			sbpReferenceLap.Width = (int) 300;
			sbpReferenceLap.Alignment = HorizontalAlignment.Center;
			sbpReferenceLap.ToolTipText = ResMgr.GetString("sbpReferenceLap");
			
			sbpCurrentLap.Width = (int) 300;
			sbpCurrentLap.Alignment = HorizontalAlignment.Center;
			sbpCurrentLap.ToolTipText = ResMgr.GetString("sbpCurrentLap");
			
			sbpRightHandFiller.BorderStyle = StatusBarPanelBorderStyle.None;
			sbpRightHandFiller.AutoSize = StatusBarPanelAutoSize.Spring;
			
			Panels.AddRange(new StatusBarPanel[] 
						{sbpProgramStatus,
						 sbpReferenceLap,
						 sbpCurrentLap,
 						 sbpRightHandFiller}); // this one stops our panels from docking on the right	
			
			// Both lap panels start in their empty state with no icon and the "no lap" text.
			CurrentLap = null;
			ReferenceLap = null;		
		}
		
		public string ProgramStatusText {
			set {
				sbpProgramStatus.Text = value;
			}
		}
		
		#region Accessors
		public LapSpecification CurrentLap {
			set {
				if (value==null) {
					sbpCurrentLap.Icon = null;
					sbpCurrentLap.Text = ResMgr.GetString("stsNoCurrentLap");
				} else {
					// The text is built from the resource prefix, session file name, a space, the
					// lap, two spaces and the lap time; the file's name is used because it may
					// differ from the session's own name.
					sbpCurrentLap.Icon = CreateLegendIcon(DisplaySettings.CurrentLapColour);
		
					SessionFile tempFile = new SessionFile(value.Session);
					string tempString = ResMgr.GetString("stsCurrentLap");
					
					tempString = tempString + tempFile.Name + " "; // tempFile.Name contains the name that the file was saved as, might not be Session.Name.
					tempString = tempString + value.Lap.ToString() + "  "; 
					tempString += value.Lap.Time.ToString();

					sbpCurrentLap.Text = tempString;
				}
			}	
		}
		
		
		public LapSpecification ReferenceLap {
			set {
				if (value==null) {
					sbpReferenceLap.Icon = null;
					sbpReferenceLap.Text = ResMgr.GetString("stsNoReferenceLap");
				} else {
					sbpReferenceLap.Icon = CreateLegendIcon(DisplaySettings.ReferenceLapColour);
		
					SessionFile tempFile = new SessionFile(value.Session);
					string tempString = ResMgr.GetString("stsReferenceLap");
		
					tempString = tempString + tempFile.Name + " "; // tempFile.Name contains the name that the file was saved as, might not be Session.Name.
					tempString = tempString + value.Lap.ToString() + "  ";
					tempString += value.Lap.Time.ToString();

					sbpReferenceLap.Text = tempString;
				}
			}
		}
		
		#endregion
		
		/**********************************************
		 *	GraphColoursChanged()
		 */
		public void GraphColoursChanged() {
			// A non-null icon means the panel currently shows a lap, since the null setters clear
			// it, so empty panels stay without icons.
			if (sbpCurrentLap.Icon!=null)
				sbpCurrentLap.Icon = CreateLegendIcon(DisplaySettings.CurrentLapColour);
			if (sbpReferenceLap.Icon!=null)
				sbpReferenceLap.Icon = CreateLegendIcon(DisplaySettings.ReferenceLapColour);
		}
		
		/**********************************************
		 *	CreateLegendIcon(Color colour)
		 *	This isn't pretty...
		 */
		private Icon CreateLegendIcon(Color colour) {
			Bitmap map = new Bitmap(16,16);
	
			int x,y;
			for (x=0; x<map.Width; x++) {
				for (y=0; y<map.Height; y++) {
					int left = 3;
					// On the 16×16 bitmap left is 3 and right is 13, so a black outline is drawn
					// on rows and columns 3 and 13 and the 9×9 inside from 4 to 12 is filled with
					// the colour; the outer border is left untouched.
					int right = map.Width-3;
					if ((x==left && (y>=left && y<=right)) ||
						(x==right && (y>=left && y<=right)) ||
						(y==left && (x>=left && x<=right)) ||
						(y==right && (x>=left && x<=right)) ) {
						map.SetPixel(x,y,Color.Black);
					}
					if (x>left && x<right && y>left && y<right) {
						map.SetPixel(x,y,colour);
					}
				}
			}
		
			IntPtr pHicon;
		 
			pHicon = map.GetHicon();
			// GetHicon makes a Windows icon handle from the bitmap and Icon.FromHandle wraps that
			// handle as the returned Icon.
			return Icon.FromHandle(pHicon);		
		}
	}
}
