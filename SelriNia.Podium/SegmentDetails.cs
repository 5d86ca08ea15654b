/*
 * Finds the samples that bound a lap segment from its start and end distances. It records the
 * channel values at entry and exit, and the per-channel minimum and maximum over the samples in
 * between. Callers pass the lap data and the two distances, then read the four CursorValues
 * snapshots, or the elapsed time derived from them.
 */
namespace SelriNia.Podium
{
	/// <summary>
	/// Stores the boundaries of a lap segment.
	/// </summary>
	public class SegmentDetails
	{
		/// <summary>
		/// Each field is a full set of channel values. Minimum and maximum mix values taken from
		/// different samples.
		/// </summary>
		private CursorValues m_entry;
		private CursorValues m_exit;
		private CursorValues m_minimum;
		private CursorValues m_maximum;
				
		public SegmentDetails(LapData data, float start, float end)
		{
			// Both distances are converted to sample indices by LapData. Only the end index gets
			// the zero fallback below.
			int startposition = data.GetSampleFromDistance(start);
			
			int endposition = data.GetSampleFromDistance(end);
			if (endposition == 0)
			{
				// This may happen as numerical approximations could have
				// been made during processing of the segments file.
				// GetSampleFromDistance will return 0 if the distance is
				// less than the start of data (i.e. don't know if the
				// calculated value is greater or less than end).
				// Setting the end position value to the last sample will
				// cause the details to be calculated to the end of the lap.
				endposition = data.Samples - 1;
			}
							
			Entry = new CursorValues(data, startposition);
			Exit = new CursorValues(data, endposition);

			// Minimum starts as a copy of the start sample's values and Maximum as a copy of the
			// end sample's values. Only the listed channels are updated afterwards, so every other
			// field keeps that boundary sample's value.
			Minimum = new CursorValues(data, startposition);
			Maximum = new CursorValues(data, endposition);
			// Both ends are inclusive. For example, start sample 50 and end sample 150 inspect 101
			// samples. If the start index exceeds the end index the loop does not run, and the
			// results stay as the boundary samples.
			for (int index = startposition; index <= endposition; ++index)
			{
				CursorValues values = new CursorValues(data, index);

				if (values.BatteryVoltage < Minimum.BatteryVoltage)
				{
					Minimum.BatteryVoltage = values.BatteryVoltage;
				}

				if (values.EngineSpeed < Minimum.EngineSpeed)
				{
					Minimum.EngineSpeed = values.EngineSpeed;
				}

				if (values.FuelLevel < Minimum.FuelLevel)
				{
					Minimum.FuelLevel = values.FuelLevel;
				}
				
				if (values.LateralG < Minimum.LateralG)
				{
					Minimum.LateralG = values.LateralG;
				}

				if (values.LongitudinalG < Minimum.LongitudinalG)
				{
					Minimum.LongitudinalG = values.LongitudinalG;
				}

				if (values.OilPressure < Minimum.OilPressure)
				{
					Minimum.OilPressure = values.OilPressure;
				}

				if (values.OilTemperature < Minimum.OilTemperature)
				{
					Minimum.OilTemperature = values.OilTemperature;
				}

				if (values.UserChannel1 < Minimum.UserChannel1)
				{
					Minimum.UserChannel1 = values.UserChannel1;
				}

				if (values.UserChannel2 < Minimum.UserChannel2)
				{
					Minimum.UserChannel2 = values.UserChannel2;
				}

				if (values.WaterTemperature < Minimum.WaterTemperature)
				{
					Minimum.WaterTemperature = values.WaterTemperature;
				}

				if (values.WheelSpeed < Minimum.WheelSpeed)
				{
					Minimum.WheelSpeed = values.WheelSpeed;
				}


				if (values.BatteryVoltage > Maximum.BatteryVoltage)
				{
					Maximum.BatteryVoltage = values.BatteryVoltage;
				}

				if (values.EngineSpeed > Maximum.EngineSpeed)
				{
					Maximum.EngineSpeed = values.EngineSpeed;
				}

				if (values.FuelLevel > Maximum.FuelLevel)
				{
					Maximum.FuelLevel = values.FuelLevel;
				}
				
				if (values.LateralG > Maximum.LateralG)
				{
					Maximum.LateralG = values.LateralG;
				}

				if (values.LongitudinalG > Maximum.LongitudinalG)
				{
					Maximum.LongitudinalG = values.LongitudinalG;
				}

				if (values.OilPressure > Maximum.OilPressure)
				{
					Maximum.OilPressure = values.OilPressure;
				}

				if (values.OilTemperature > Maximum.OilTemperature)
				{
					Maximum.OilTemperature = values.OilTemperature;
				}

				if (values.UserChannel1 > Maximum.UserChannel1)
				{
					Maximum.UserChannel1 = values.UserChannel1;
				}

				if (values.UserChannel2 > Maximum.UserChannel2)
				{
					Maximum.UserChannel2 = values.UserChannel2;
				}

				if (values.WaterTemperature > Maximum.WaterTemperature)
				{
					Maximum.WaterTemperature = values.WaterTemperature;
				}

				if (values.WheelSpeed > Maximum.WheelSpeed)
				{
					Maximum.WheelSpeed = values.WheelSpeed;
				}
			}
		}

		public CursorValues Entry
		{
			get { return m_entry; }
			set { m_entry = value; }
		}

		public CursorValues Exit
		{
			get { return m_exit; }
			set { m_exit = value; }
		}
		
		public CursorValues Minimum
		{
			get { return m_minimum; }
			set { m_minimum = value; }
		}

		public CursorValues Maximum
		{
			get { return m_maximum; }
			set { m_maximum = value; }
		}
		
		/// <summary>
		/// LapTime is never updated in the loop, so this is the end sample's lap time minus the
		/// start sample's lap time.
		/// </summary>
		public LapTime ElapsedTime
		{
			get { return Maximum.LapTime - Minimum.LapTime; }
		}
		
		/// <summary>
		/// Prints the four snapshots in order, each under an upper-case label, with newline
		/// separators.
		/// </summary>
		public override string ToString()
		{
			string result = "ENTRY:" + "\n" + Entry.ToString() + "\n";
			result += "EXIT:" + "\n" + Exit.ToString() + "\n";
			result += "MINIMUM:" + "\n" + Minimum.ToString() + "\n";
			result += "MAXIMUM:" + "\n" + Maximum.ToString() + "\n";
			
			return result;
		}
	}
}
