using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using Microsoft.Win32;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	public class CircuitMapTabPage : TabPage 
	{
		/// <summary>
		/// These values are also the button image indices and tooltip resource suffixes, and the
		/// click handler casts ImageIndex back to this enum, so the image order must match.
		/// </summary>
		private enum CircuitMapButton
		{
			ShowSegments = 0,
			EditSegments = 1,
			RotateMap = 2,
			Last = 3
		}

		private static CircuitMapTabPage m_instance = null;
		private LapSpecification m_currentlap = null;
		private float m_cursor = 0F;

		// Controls for tabpage
		private Panel pnlHeading = null;
		private CircuitMapPanel pnlCircuitMap = null;
		private ToolBar tooCircuitMap = null;
		private ContextMenu mnuCircuitMap = null;

		// Resources for internationalisation
		private ResourceManager ResMgr = null;

		public CircuitMapTabPage()
		{

			//
			// Set the singleton pointer
			m_instance = this;

			// Load the resources for internationalisation
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings",Assembly.GetAssembly(typeof(PodiumPlus)));

			//
			// Set the tabpage's title
			Text = ResMgr.GetString("tabCircuitMap");

			//
			// Create the circuitmappanel
			pnlCircuitMap = new CircuitMapPanel();
			pnlCircuitMap.Dock = DockStyle.Fill;
			pnlCircuitMap.BackColor = Color.White;
			pnlCircuitMap.BorderStyle = BorderStyle.Fixed3D;
			pnlCircuitMap.PenWidth = 6F;
			pnlCircuitMap.ShowBeacon = true;
			pnlCircuitMap.ShowCursor = true;
			pnlCircuitMap.ShowSegments = true;
			CircuitMapPanel.CursorMovedEventHandler cmh = null;
			cmh = new CircuitMapPanel.CursorMovedEventHandler(pnlCircuitMap_OnCursorMoved);
			pnlCircuitMap.AddOnCursorMoved(cmh); 
			pnlCircuitMap.Parent = this;

			//
			// Create the context menu for the circuitmap panel
			mnuCircuitMap = new ContextMenu();
			pnlCircuitMap.ContextMenu = mnuCircuitMap;
			mnuCircuitMap.Popup += new EventHandler(mnuCircuitMap_OnPopup);
					
			//
			// Load the tool bar button images
			Bitmap buttons = new Bitmap(this.GetType(),
				"circuitmaptoolbar.bmp");
			ImageList list = new ImageList();
			list.Images.AddStrip(buttons);
			// AddStrip cuts the bitmap into square images by its height. Magenta pixels show as
			// transparent.
			list.TransparentColor = Color.Magenta;

			//
			// Create the circuitmap tool bar
			tooCircuitMap = new ToolBar();
			tooCircuitMap.Parent = this;
			tooCircuitMap.Dock = DockStyle.Top;
			tooCircuitMap.ButtonClick += new ToolBarButtonClickEventHandler(tooCircuitMap_OnClick);
			tooCircuitMap.ImageList = list;
			tooCircuitMap.ShowToolTips = true;
			tooCircuitMap.Appearance = ToolBarAppearance.Flat;

			// Add button definitions
			for (int i=0; i<(int) CircuitMapButton.Last; i++)
			{
				//
				// Add a button
				ToolBarButton button1 = new ToolBarButton();
				button1.ImageIndex = i;
				button1.ToolTipText = ResMgr.GetString("btnCircuitMap" + i);
				// Buttons stay disabled until a circuit map is loaded.
				button1.Enabled = false;
				button1.Tag = i;
				if (i == (int) CircuitMapButton.ShowSegments)
				{
					button1.Style = ToolBarButtonStyle.ToggleButton;
					button1.Pushed = true;
				}
				tooCircuitMap.Buttons.Add(button1);
			
				//
				// Add a separator
				if (i < (int) CircuitMapButton.RotateMap)
				{
					ToolBarButton button2 = new ToolBarButton();
					button2.Style = ToolBarButtonStyle.Separator;
					tooCircuitMap.Buttons.Add(button2);
				}
			}

			//
			// Create the heading panel for the tab page
			pnlHeading = new Panel();
			// Docked controls are laid out from the last added inward, so this heading sits above
			// the tool bar and the map panel fills what remains.
			pnlHeading.Parent = this;
			pnlHeading.Dock = DockStyle.Top;
			pnlHeading.Height = 20;
			pnlHeading.BackColor = SystemColors.ControlDark;
		
			//
			// Create the heading label and add it to the heading panel
			Label lblHeading = new Label();
			lblHeading.Parent = pnlHeading;
			lblHeading.Height = 20;
			lblHeading.TextAlign = ContentAlignment.MiddleLeft;
			lblHeading.ForeColor = Color.White;
			lblHeading.Text = ResMgr.GetString("tabCircuitMap");

			//
			// Add handlers
			this.GotFocus += new EventHandler(tabCircuitMap_OnGotFocus);
			// Focus changes on the panel recolour the heading, so the heading shows which pane is
			// active.
			pnlCircuitMap.LostFocus += new EventHandler(tabCircuitMap_OnLostFocus);
			pnlCircuitMap.GotFocus += new EventHandler(tabCircuitMap_OnGotFocus);
			pnlCircuitMap.MouseDown += new MouseEventHandler(tabCircuitMap_OnMouseDown);
			tooCircuitMap.MouseDown += new MouseEventHandler(tabCircuitMap_OnMouseDown);
			pnlHeading.MouseDown += new MouseEventHandler(tabCircuitMap_OnMouseDown);
			lblHeading.MouseDown += new MouseEventHandler(tabCircuitMap_OnMouseDown);
		}

		public static CircuitMapTabPage Instance()
		{
			return m_instance; 
		}

		#region Public properties and methods

		public LapSpecification CurrentLap
		{
			get { return m_currentlap; }
			set 
			{
				LapSpecification last = m_currentlap;
				m_currentlap = value; 
				
				//
				// Set segments if lap is not null and in different circuit
				if (m_currentlap != null)
				{
					// The map file is reloaded only when the circuit changes. A new lap on the
					// same circuit keeps the map, segments and cursor.
					if ((last == null) ||
						(m_currentlap.Circuit != last.Circuit))
					{
						CircuitMapFile file = new CircuitMapFile(m_currentlap.Circuit);
						if (file.Exists)
						{
							file.Read();
							if (file.Map != null)
							{
								pnlCircuitMap.CircuitMap = file.Map;
								pnlCircuitMap.Segments.Clear();
								pnlCircuitMap.Segments.AddRange(file.Segments);
								pnlCircuitMap.MapAngle =
									SessionDetailsFile.ReadMapAngle(CurrentLap.Circuit);
								// Refresh paints synchronously and builds the screen points.
								// Without it, MoveCursor would only store the index and draw no
								// cursor.
								pnlCircuitMap.Refresh();
								pnlCircuitMap.MoveCursor(pnlCircuitMap,0);
								foreach (ToolBarButton button in tooCircuitMap.Buttons)
								{
									button.Enabled = true;
								}
							}
							else
							{
								pnlCircuitMap.CircuitMap = null;
								pnlCircuitMap.Invalidate();
								foreach (ToolBarButton button in tooCircuitMap.Buttons)
								{
									button.Enabled = false;
								}
							}
						}
						else
						{
							pnlCircuitMap.CircuitMap = null;
							pnlCircuitMap.Invalidate();
							foreach (ToolBarButton button in tooCircuitMap.Buttons)
							{
								button.Enabled = false;
							}
						}
					}
				}
				else
				{
					pnlCircuitMap.CircuitMap = null;
					pnlCircuitMap.Invalidate();
					foreach (ToolBarButton button in tooCircuitMap.Buttons)
					{
						button.Enabled = false;
					}
				}
			}
		}

		public void MapColoursChanged()
		{
			pnlCircuitMap.Invalidate();
		}

		public void MapChanged()
		{
			if (m_currentlap != null)
			{
				CircuitMapFile file = new CircuitMapFile(m_currentlap.Circuit);
				if (file.Exists)
				{
					file.Read();
					pnlCircuitMap.CircuitMap = file.Map;
					pnlCircuitMap.Segments.Clear();
					pnlCircuitMap.Segments.AddRange(file.Segments);
					pnlCircuitMap.MapAngle =
						SessionDetailsFile.ReadMapAngle(CurrentLap.Circuit);
					pnlCircuitMap.Refresh();
					// The stored distance puts the cursor back where it was before the reload.
					MoveCursor(this,m_cursor);
					foreach (ToolBarButton button in tooCircuitMap.Buttons)
					{
						button.Enabled = true;
					}
				}
			}
		}

		public void RotateMap()
		{
			// The angle grows by 90 each time and is saved per circuit, so the next load of this
			// circuit restores it.
			pnlCircuitMap.MapAngle += 90;
			SessionDetailsFile.WriteMapAngle(CurrentLap.Circuit, pnlCircuitMap.MapAngle);
		}


		public bool ShowCursor
		{
			get { return pnlCircuitMap.ShowCursor; }
			set { pnlCircuitMap.ShowCursor = value; }
		}

		public void MoveCursor(object requester, float distance)
		{
			m_cursor = distance;
			pnlCircuitMap.MoveCursor(requester,distance);
		}

		public CircuitMapPanel CircuitMapPanel
		{
			get { return pnlCircuitMap; }
		}

		public bool HasMap
		{
			get { return (pnlCircuitMap.CircuitMap != null); }
		}

		#endregion Public properties and methods

		#region Private properties and methods

		private PodiumPlus MainForm
		{
			get { return PodiumPlus.Instance(); }
		}

		#endregion Private properties and methods

		#region Event handlers

		public bool ShowSegments
		{
			get { return pnlCircuitMap.ShowSegments; }
			set { 
				pnlCircuitMap.ShowSegments = value; 
				// This keeps the tool bar toggle in step with the panel whichever way the setting
				// changed.
				tooCircuitMap.Buttons[0].Pushed = value;
			}
		}


		private void tabCircuitMap_OnGotFocus(object sender, EventArgs e)
		{
			pnlHeading.BackColor = SystemColors.ActiveCaption;
			pnlCircuitMap.Select();
			// Passing the tab page as requester means the panel does not raise CursorMoved, so the
			// charts are not told of a move they already know.
			pnlCircuitMap.MoveCursor(this,m_cursor);
		}

		private void tabCircuitMap_OnLostFocus(object sender, EventArgs e)
		{
			pnlHeading.BackColor = SystemColors.ControlDark;
		}

		// Manage attempts by the user to change the focus by the
		// mouse
		private void tabCircuitMap_OnMouseDown(object sender, MouseEventArgs mea)
		{
			Focus();
		}

		private void tooCircuitMap_OnClick(object sender, ToolBarButtonClickEventArgs e)
		{
			Focus();

			// Extract tool bar button and action
			ToolBarButton button = e.Button;
			// The action comes from ImageIndex, not Tag, so the two must stay equal.
			CircuitMapButton action = (CircuitMapButton) button.ImageIndex;
			switch (action)
			{
				case CircuitMapButton.ShowSegments:
					pnlCircuitMap.ShowSegments = button.Pushed; 
					pnlCircuitMap.Invalidate();
					// The toggle's state is applied to the panel and the charts alike.
					ChartTabControl.Instance().ShowSegments = button.Pushed;
					break;
				case CircuitMapButton.EditSegments:
					EditSegmentsDialog esd = new EditSegmentsDialog();
					esd.Circuit = CurrentLap.Circuit;
					if (esd.ShowDialog() == DialogResult.OK)
						MainForm.MapSegmentsChanged();
					else
					{
						// On cancel nothing is reloaded; the panel is repainted and the cursor put
						// back at the stored distance.
						pnlCircuitMap.Invalidate();
						MoveCursor(this,m_cursor);
					}
					break;
				case CircuitMapButton.RotateMap:
					pnlCircuitMap.MapAngle += 90;
					SessionDetailsFile.WriteMapAngle(CurrentLap.Circuit,
						pnlCircuitMap.MapAngle);
					break;
			}
		}

		// Manage cursor movements on map
		private void pnlCircuitMap_OnCursorMoved(object sender, CursorMovedEventArgs e)
		{
			ChartTabControl.Instance().MapCursorMoved(sender,e.Distance);
		}

		private void mnuCircuitMap_OnPopup(object sender, EventArgs e)
		{
			//
			// Clear the context menu
			mnuCircuitMap.MenuItems.Clear();

			//
			// Populate with a show segments option
			if (CircuitMapPanel.CircuitMap != null)
			{

				// Show segments menu
				MenuItem mnuShowSegments = new MenuItem(ResMgr.GetString("mnuShowSegments"));
				mnuShowSegments.Click += new EventHandler(mnuShowSegments_OnClick);
				mnuShowSegments.Checked = pnlCircuitMap.ShowSegments;
				mnuCircuitMap.MenuItems.Add(mnuShowSegments);

				// Edit segments menu
				MenuItem mnuEditSegments = new MenuItem(ResMgr.GetString("mnuEditSegments"));
				mnuEditSegments.Click += new EventHandler(mnuEditSegments_OnClick);
				mnuCircuitMap.MenuItems.Add(mnuEditSegments);
				mnuCircuitMap.MenuItems.Add("-");

				// Rotate map menu
				MenuItem mnuRotateMap = new MenuItem(ResMgr.GetString("mnuRotateMap"));
				mnuRotateMap.Click += new EventHandler(mnuRotateMap_OnClick);
				mnuCircuitMap.MenuItems.Add(mnuRotateMap);
				mnuCircuitMap.MenuItems.Add("-");

				// Map colours menu
				MenuItem mnuMapColours = new MenuItem(ResMgr.GetString("mnuSetupMapColours"));
				mnuMapColours.Popup += new EventHandler(mnuMapColours_OnPopup);
				mnuCircuitMap.MenuItems.Add(mnuMapColours);
				// A submenu raises Popup only when it has items, so this disabled placeholder lets
				// mnuMapColours_OnPopup run and replace it with the real entries.
				MenuItem empty = new MenuItem(ResMgr.GetString("mnuEmpty"));
				empty.Enabled = false;
				mnuMapColours.MenuItems.Add(empty);
				mnuCircuitMap.MenuItems.Add("-");

				// Print map menu
				MenuItem mnuPrintMap = new MenuItem(ResMgr.GetString("mnuFilePrint"));
				mnuPrintMap.Click += new EventHandler(mnuPrintMap_OnClick);
				mnuCircuitMap.MenuItems.Add(mnuPrintMap);
			}
		}

		private void mnuShowSegments_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem) sender;
			// Checked holds the state when the menu opened, so the click sets the opposite and
			// keeps the panel, the charts and the tool bar toggle in step.
			if (item.Checked)
			{
				pnlCircuitMap.ShowSegments = false; 
				ChartTabControl.Instance().ShowSegments = false;
				tooCircuitMap.Buttons[0].Pushed = false;
			}
			else
			{
				pnlCircuitMap.ShowSegments = true; 
				ChartTabControl.Instance().ShowSegments = true;
				tooCircuitMap.Buttons[0].Pushed = true;

			}
			pnlCircuitMap.Invalidate();
		}

		private void mnuEditSegments_OnClick(object sender, EventArgs e)
		{
			EditSegmentsDialog esd = new EditSegmentsDialog();
			esd.Circuit = CurrentLap.Circuit;
			if (esd.ShowDialog() == DialogResult.OK)
				MainForm.MapSegmentsChanged();
			else
			{
				pnlCircuitMap.Invalidate();
				MoveCursor(this,m_cursor);
			}
		}

		private void mnuRotateMap_OnClick(object sender, EventArgs e)
		{
			pnlCircuitMap.MapAngle += 90;
			SessionDetailsFile.WriteMapAngle(CurrentLap.Circuit,
				pnlCircuitMap.MapAngle);
		}

		private void mnuMapColours_OnPopup(object sender, EventArgs e)
		{
			//
			// Clear the menu popup
			MenuItem mnuMapColours = (MenuItem) sender;
			mnuMapColours.MenuItems.Clear();

			//
			// Add colour setup options
			MenuItem mnuTrackColour = new MenuItem(ResMgr.GetString("mnuSetupMapColoursTrack"));
			mnuTrackColour.Click += new EventHandler(mnuTrackColour_OnClick);
			mnuMapColours.MenuItems.Add(mnuTrackColour);
			MenuItem mnuSegmentColour = new MenuItem(ResMgr.GetString("mnuSetupMapColoursSegment"));
			mnuSegmentColour.Click += new EventHandler(mnuSegmentColour_OnClick);
			mnuMapColours.MenuItems.Add(mnuSegmentColour);
		}

		private void mnuTrackColour_OnClick(object sender, EventArgs e)
		{
			ColorDialog dialog = new ColorDialog();
			dialog.SolidColorOnly = true;
			dialog.Color = DisplaySettings.CircuitMapTrackColour;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				DisplaySettings.CircuitMapTrackColour = dialog.Color;
				MainForm.MapColoursChanged();
			}
		}

		private void mnuSegmentColour_OnClick(object sender, EventArgs e)
		{
			ColorDialog dialog = new ColorDialog();
			dialog.SolidColorOnly = true;
			dialog.Color = DisplaySettings.CircuitMapSegmentColour;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				DisplaySettings.CircuitMapSegmentColour = dialog.Color;
				MainForm.MapColoursChanged();
			}
		}

		private void mnuPrintMap_OnClick(object sender, EventArgs e)
		{
			// The print manager takes the singleton pages and prints the map only.
			PrintManager.Instance().CircuitMap = CircuitMapTabPage.Instance();
			PrintManager.Instance().CursorValues = CursorValuesTabPage.Instance();
			PrintManager.Instance().Style = PrintManager.OutputStyle.CircuitMapOnly;
			PrintManager.Instance().Print();
		}

		#endregion Event handlers
	}
}
