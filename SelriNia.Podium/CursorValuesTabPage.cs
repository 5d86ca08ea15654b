/*
 * Shows, in a three-column list, the cursor values of a reference lap and a current lap side by
 * side. Rows 0 and 1 always hold time and distance, and each later row belongs to one entry of
 * m_values in the same order, so a style at list position n sits in row n + 2. Callers pick rows
 * through AddValue, RemoveValue, ChangeValue and ClearValues, and push cursor samples through the
 * two lap setters, which refill their own column. Time-difference rows are filled only by
 * UpdateDifferenceValues. The most recently built page is kept in a static field for Instance().
 */
namespace SelriNia.Podium
{
	using System;
	using System.Collections;
	using System.Drawing; 
	using System.Windows.Forms;

	public class CursorValuesTabPage : TabPage
	{

		public CursorValuesTabPage()
		{
			// Each new page replaces the stored static instance, so Instance() returns the last
			// one constructed.
			m_instance = this;

			// The tab text and the title label below both come from the same resource key.
			ResMgr = new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
			Text = ResMgr.GetString("tabCursorValues");

			// List View of cursor values
			lvuCursorValues = new ListView();
			lvuCursorValues.Parent = this;
			lvuCursorValues.BackColor = Color.White;
			lvuCursorValues.BorderStyle = BorderStyle.Fixed3D;
			lvuCursorValues.Dock = DockStyle.Fill;
			lvuCursorValues.View = View.Details;
			lvuCursorValues.HeaderStyle = ColumnHeaderStyle.Clickable;
			lvuCursorValues.GridLines = true;
			// A width of -2 sizes a column to its header text; OnResize later sets the widths to
			// thirds of the page.
			lvuCursorValues.Columns.Add("Item", -2, HorizontalAlignment.Left);
			lvuCursorValues.Columns.Add("Reference", -2, HorizontalAlignment.Center);
			lvuCursorValues.Columns.Add("Current", -2, HorizontalAlignment.Center);

			// Title Strip
			this.pnlCursorValues = new System.Windows.Forms.Panel();
			this.pnlCursorValues.Parent = this;
			this.pnlCursorValues.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlCursorValues.Height = 20;
			this.pnlCursorValues.BackColor = System.Drawing.SystemColors.ControlDark;
			System.Windows.Forms.Label lblCursorValues = new Label();
			lblCursorValues.Parent = this.pnlCursorValues;
			lblCursorValues.Height = 20;
			lblCursorValues.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			lblCursorValues.ForeColor = System.Drawing.Color.White;
			lblCursorValues.Text = ResMgr.GetString("tabCursorValues");
						
			// Event handlers
			this.GotFocus += new System.EventHandler(this.tabCursorValues_OnGotFocus);
			lvuCursorValues.GotFocus += new System.EventHandler(this.tabCursorValues_OnGotFocus);
			lvuCursorValues.LostFocus += new System.EventHandler(this.tabCursorValues_OnLostFocus);
			pnlCursorValues.MouseDown += new MouseEventHandler(this.tabCursorValues_OnMouseDown);
			lblCursorValues.MouseDown += new MouseEventHandler(this.tabCursorValues_OnMouseDown);

			// Member variable
			m_values = new ArrayList();

			// Time row
			ListViewItem time = new ListViewItem("Time");
			// Turning off the item style lets each sub-item keep its own colour: column 1 uses the
			// reference lap colour and column 2 the current lap colour.
			time.UseItemStyleForSubItems = false;
			time.SubItems.Add("-");
			time.SubItems.Add("-");
			time.SubItems[1].ForeColor = DisplaySettings.ReferenceLapColour;
			time.SubItems[2].ForeColor = DisplaySettings.CurrentLapColour;
			// Time is added first and distance second, so they take rows 0 and 1 ahead of every
			// value row.
			lvuCursorValues.Items.Add(time);

			// Distance row
			ListViewItem distance = new ListViewItem("Distance");
			distance.UseItemStyleForSubItems = false;
			distance.SubItems.Add("-");
			distance.SubItems.Add("-");
			distance.SubItems[1].ForeColor = DisplaySettings.ReferenceLapColour;
			distance.SubItems[2].ForeColor = DisplaySettings.CurrentLapColour;
			lvuCursorValues.Items.Add(distance);

		}

		/// <summary>
		/// Returns null until a page has been constructed.
		/// </summary>
		public static CursorValuesTabPage Instance()
		{
			return m_instance;
		}

		#region Get/Set methods

		public CursorValues ReferenceLapValues
		{
			set 
			{ 
				// The value is stored before any checks so that SettingsChanged and the other
				// setter can reuse it, including null.
				m_referencelapvalues = value; 
				if (value != null) 
				{
					// When the current lap has a nonzero sample but this one is 0, the whole
					// reference column shows "-". For example, current Sample 120 with reference
					// Sample 0 blanks time, distance and every value row.
					if (m_currentlapvalues != null && m_currentlapvalues.Sample != 0 && value.Sample == 0) 
					{
						foreach (ListViewItem item in lvuCursorValues.Items) 
						{
							item.SubItems[1].Text = "-";
						}
					} 
					else 
					{
						lvuCursorValues.Items[0].SubItems[1].Text = value.LapTime.ToString();
						lvuCursorValues.Items[1].SubItems[1].Text = value.LapDistance.ToString();
						// Starts at row 2 and steps one row per style, which relies on rows and
						// m_values staying aligned. Time-difference rows get "-" here, because
						// GetCursorValueString has no case for them.
						int i = 2;
						foreach (GraphPanel.YAxisStyles style in m_values)
						{
							lvuCursorValues.Items[i].SubItems[1].Text = GetCursorValueString(style, value);
							i++;
						}
					}
				} 
				else 
				{
					// A null lap blanks the whole column, time and distance rows included.
					foreach (ListViewItem item in lvuCursorValues.Items) 
					{
						item.SubItems[1].Text = "-";
					}
				}
			}
		}

		public CursorValues CurrentLapValues 
		{ 
			get { return m_currentlapvalues; }
			set 
			{ 
				m_currentlapvalues = value; 
				if (value != null) 
				{
					// Same rule as the reference setter with the roles swapped: a nonzero
					// reference sample paired with a current sample of 0 blanks the current
					// column.
					if (m_referencelapvalues != null && m_referencelapvalues.Sample != 0 && value.Sample == 0) 
					{
						foreach (ListViewItem item in lvuCursorValues.Items) 
						{
							item.SubItems[2].Text = "-";
						}
					} 
					else 
					{
						lvuCursorValues.Items[0].SubItems[2].Text = value.LapTime.ToString();
						lvuCursorValues.Items[1].SubItems[2].Text = value.LapDistance.ToString();
						int i = 2;
						foreach(GraphPanel.YAxisStyles style in m_values)
						{
							lvuCursorValues.Items[i].SubItems[2].Text = GetCursorValueString(style, value);
							i++;
						}
					}
				} 
				else 
				{
					foreach(ListViewItem item in lvuCursorValues.Items) 
					{
						item.SubItems[2].Text = "-";
					}
				}
			}
		}
	
		#endregion
		
		/// <summary>
		/// The setters leave time-difference rows at "-", so this must run after them to fill those
		/// rows. Rows are skipped when there is no current lap. Without a reference lap, reftime
		/// stays LapTime(0), only the current column is written, and the reference cell keeps its
		/// old text.
		/// </summary>
		public void UpdateDifferenceValues()
		{
			int row = 2;
			foreach(GraphPanel.YAxisStyles style in m_values)
			{
				if (style == GraphPanel.YAxisStyles.TimeDifference && m_currentlapvalues != null)
				{
					LapTime reftime = new LapTime(0);
					if (m_referencelapvalues != null) 
					{
						reftime = m_referencelapvalues.LapTime;
						TimeDifference refdiff = new TimeDifference(reftime, m_currentlapvalues.LapTime);
						lvuCursorValues.Items[row].SubItems[1].Text = refdiff.ToString();
					}
					// The current column gets the current lap time paired against the reference
					// time, or against zero when there is no reference.
					TimeDifference curdiff = new TimeDifference(m_currentlapvalues.LapTime, reftime);
					lvuCursorValues.Items[row].SubItems[2].Text = curdiff.ToString();
				}
				row++;
			}
		}

		/// <summary>
		/// The row and the style are both appended at the end, keeping row = index + 2. Adding a
		/// style twice gives two rows.
		/// </summary>
		public void AddValue(GraphPanel.YAxisStyles style) 
		{
			string heading = GetHeadingForStyle(style);
			ListViewItem lvi = new ListViewItem(heading);
			lvi.UseItemStyleForSubItems = false;
			lvi.SubItems.Add("-");
			lvi.SubItems.Add("-");
			lvi.SubItems[1].ForeColor = DisplaySettings.ReferenceLapColour;
			lvi.SubItems[2].ForeColor = DisplaySettings.CurrentLapColour;
			lvuCursorValues.Items.Add(lvi);
			m_values.Add(style);
		}

		public void RemoveValue(GraphPanel.YAxisStyles style) 
		{
			// Only the first match is removed, both from the rows and from m_values. For example,
			// with [EngineSpeed, LateralG], removing LateralG deletes row 3.
			if (m_values.IndexOf(style) >= 0) 
			{
				int row = m_values.IndexOf(style) + 2;
				lvuCursorValues.Items[row].Remove();
				m_values.Remove(style);
			}
		}

		public void ClearValues()
		{
			for (int i = 0; i < m_values.Count; i++)
			{
				// Row 2 is removed once per style because each removal shifts the later rows up.
				// Time and distance stay.
				lvuCursorValues.Items[2].Remove();
			}
			m_values.Clear();
		}

		public void ChangeValue(GraphPanel.YAxisStyles oldstyle, GraphPanel.YAxisStyles newstyle)
		{
			if (m_values.IndexOf(oldstyle) >= 0) 
			{
				// Only the first match is replaced, and only in m_values. The row's heading and
				// cells keep their old text until SettingsChanged or a setter refreshes them.
				m_values[m_values.IndexOf(oldstyle)] = newstyle;
			}
		}

		public void SettingsChanged()
		{
			// The loop works on a copy because RemoveValue and AddValue change m_values, and
			// changing an ArrayList while enumerating it throws. Each pass moves one row to the
			// end, so the original order returns with fresh headings. For example, [A, B] becomes
			// [B, A] and then [A, B].
			ArrayList values = new ArrayList(m_values);
			foreach(GraphPanel.YAxisStyles style in values) 
			{
				RemoveValue(style);
				AddValue(style);
			}
			// Reassigning the stored laps refills every cell of the rebuilt rows. Time-difference
			// rows stay at "-" until UpdateDifferenceValues runs.
			CurrentLapValues = m_currentlapvalues;
			ReferenceLapValues = m_referencelapvalues;
		}

		public void GraphColoursChanged()
		{
			// Recolours every row, including time and distance.
			foreach (ListViewItem item in lvuCursorValues.Items) 
			{
				item.SubItems[1].ForeColor = DisplaySettings.ReferenceLapColour;
				item.SubItems[2].ForeColor = DisplaySettings.CurrentLapColour;
			}
		}

		public ListView ListView
		{
			get { return lvuCursorValues; }
		}
		
		/// <summary>
		/// Any style without a case here returns "-".
		/// </summary>
		private string GetCursorValueString(GraphPanel.YAxisStyles style, CursorValues cursor)
		{
			string res = "-";
			switch (style)
			{
				case GraphPanel.YAxisStyles.BatteryVoltage:
					res = cursor.BatteryVoltage.ToString();
					break;
				case GraphPanel.YAxisStyles.EngineSpeed:
					res = cursor.EngineSpeed.ToString();
					break;
				case GraphPanel.YAxisStyles.FuelLevel:
					res = cursor.FuelLevel.ToString();
					break;
				case GraphPanel.YAxisStyles.GearRatio:
					res = cursor.GearRatio.ToString();
					break;
				case GraphPanel.YAxisStyles.LateralG:
					res = cursor.LateralG.ToString();
					break;
				case GraphPanel.YAxisStyles.LongitudinalG:
					res = cursor.LongitudinalG.ToString();
					break;
				case GraphPanel.YAxisStyles.OilPressure:
					res = cursor.OilPressure.ToString();
					break;
				case GraphPanel.YAxisStyles.OilTemperature:
					res = cursor.OilTemperature.ToString();
					break;
				case GraphPanel.YAxisStyles.UserChannel1:
					res = cursor.UserChannel1.ToString();
					break;
				case GraphPanel.YAxisStyles.UserChannel2:
					res = cursor.UserChannel2.ToString();
					break;
				case GraphPanel.YAxisStyles.WaterTemperature:
					res = cursor.WaterTemperature.ToString();
					break;
				case GraphPanel.YAxisStyles.WheelSpeed:
					res = cursor.WheelSpeed.ToString();
					break;
			}
			return res;
		}
		
		/// <summary>
		/// A style without a case gets an empty heading.
		/// </summary>
		private string GetHeadingForStyle(GraphPanel.YAxisStyles style)
		{
			string res = string.Empty;
			switch (style)
			{
				case GraphPanel.YAxisStyles.BatteryVoltage:
					res = BatteryVoltageInput.Name;
					break;
				case GraphPanel.YAxisStyles.EngineSpeed:
					res = EngineSpeedInput.Name;
					break;
				case GraphPanel.YAxisStyles.GearRatio:
					res = GearRatioInput.Name;
					break;
				case GraphPanel.YAxisStyles.FuelLevel:
					res = FuelLevelInput.Name;
					break;
				case GraphPanel.YAxisStyles.LateralG:
					res = LateralGInput.Name;
					break;
				case GraphPanel.YAxisStyles.LongitudinalG:
					res = LongitudinalGInput.Name;
					break;
				case GraphPanel.YAxisStyles.OilPressure:
					res = OilPressureInput.Name;
					break;
				case GraphPanel.YAxisStyles.OilTemperature:
					res = OilTemperatureInput.Name;
					break;
				case GraphPanel.YAxisStyles.TimeDifference:
					res = TimeDifferenceInput.Name;
					break;
				case GraphPanel.YAxisStyles.UserChannel1:
					res = UserChannel1Input.Name;
					break;
				case GraphPanel.YAxisStyles.UserChannel2:
					res = UserChannel2Input.Name;
					break;
				case GraphPanel.YAxisStyles.WaterTemperature:
					res = WaterTemperatureInput.Name;
					break;
				case GraphPanel.YAxisStyles.WheelSpeed:
					res = WheelSpeedInput.Name;
					break;
			}
			return res;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			foreach(ColumnHeader heading in lvuCursorValues.Columns) 
			{
				if (heading.Index == 0) 
				{
					// Each column takes a third of the page, and the two value columns are 2
					// pixels narrower. For example, a width of 300 gives columns of 100, 98 and
					// 98.
					heading.Width = Width / 3;
				} 
				else 
				{
					heading.Width = (Width / 3) - 2;
				}
			}
		}

		private void tabCursorValues_OnGotFocus(object sender, System.EventArgs e)
		{
			this.pnlCursorValues.BackColor = SystemColors.ActiveCaption;
			// Highlights the title strip and passes focus on to the list.
			this.lvuCursorValues.Select();
		}

		private void tabCursorValues_OnLostFocus(object sender, System.EventArgs e)
		{
			this.pnlCursorValues.BackColor = SystemColors.ControlDark;
		}

		private void tabCursorValues_OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs mea)
		{
			// Clicks on the title strip or its label focus the page, so the got-focus handler
			// highlights the strip.
			this.Focus();
		}

		private System.Windows.Forms.Panel pnlCursorValues;
		private System.Windows.Forms.ListView lvuCursorValues;
		/// <summary>
		/// Holds one style per value row, in row order starting at row 2.
		/// </summary>
		private ArrayList m_values;
		private CursorValues m_referencelapvalues;
		private CursorValues m_currentlapvalues;
		private static CursorValuesTabPage m_instance = null;
		private System.Resources.ResourceManager ResMgr;

		private const int TIME_ROW = 0;
		private const int DISTANCE_ROW = 1;
		private const int FIRST_VALUE_ROW = 2;
		private const int ITEM_COLUMN = 0;
		private const int REFERENCE_COLUMN = 1;
		private const int CURRENT_COLUMN = 2;
		
	}
}
