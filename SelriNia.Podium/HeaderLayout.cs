using System;
using System.IO;
using System.Drawing;

namespace SelriNia.Podium
{
	/// <summary>
	/// Encapsulates methods to create the header of a layout for printing graphs
	/// </summary>
	public class HeaderLayout : PrintLayout
	{
		/// <summary>Offset from top of paper to the frame that contains the layout header</summary>
		private const int HEADER_FRAME_TOP = 20;
		/// <summary>Width of SelriNia logo in mm</summary>
		private const int HEADER_LOGO_WIDTH = 75;
		/// <summary>Height of SelriNia logo in mm</summary>
		private const int HEADER_LOGO_HEIGHT = 50;
		/// <summary>Gap between layout frame and SelriNia logo and between SelriNia logos on the dividing line</summary>
		private const int HEADER_LOGO_GAP = 15;
		/// <summary>Height of header frame</summary>
		private const int HEADER_FRAME_HEIGHT = 80;
		/// <summary>Gap between lap information and lap frame</summary>
		private const int HEADER_TEXT_GAP = 5;
		/// <summary>Width of legend bounding box</summary>
		private const int LEGEND_BOX_WIDTH = 10;
		/// <summary>Height of legend bounding box</summary>
		private const int LEGEND_BOX_HEIGHT = 10;

		/// <summary>
		/// Creates the header band at the top of the page frame
		/// </summary>
		/// <param name="frame">Page frame for printing</param>
		public HeaderLayout( Rectangle frame )
		{
			// The header band spans the full page width, starts HEADER_FRAME_TOP below the page
			// frame's top and is always HEADER_FRAME_HEIGHT tall. For a frame top of 100 it runs
			// from 120 to 200.
			m_frame = new Rectangle( frame.Left, frame.Top + HEADER_FRAME_TOP, frame.Width, HEADER_FRAME_HEIGHT );
			ResMgr = new System.Resources.ResourceManager( "SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly );
		}

		/// <summary>
		/// Draws the SelriNia logo and required information about the lap(s) to be plotted on a graph
		/// </summary>
		/// <param name="g">Graphics context for printing/previewing</param>
		override public void Draw( Graphics g )
		{
			// Load SelriNia logo

			Image image = Image.FromFile( Path.Combine( ProgramSettings.WorkingDirectory, "polylogic.jpg" ) );
			
			// Draw SelriNia logo

			Rectangle rc = new Rectangle( Frame.Left + HEADER_LOGO_GAP,
					   					  Frame.Top  + HEADER_LOGO_GAP,
										  HEADER_LOGO_WIDTH,
										  HEADER_LOGO_HEIGHT );
			g.DrawImage( image, rc );
			// The divider sits one logo gap to the right of the logo and spans the full header
			// height. Both lap boxes are placed to its right.
			g.DrawLine( Pens.Black, new Point( rc.Right  + HEADER_LOGO_GAP, Frame.Top      ),
									new Point( rc.Right  + HEADER_LOGO_GAP, Frame.Bottom   ) );
			
			// Draw Lap Information

			// Calculate width available for lap information (allowing a gap for lap frames)
			
			int w = (Frame.Right - rc.Right - HEADER_LOGO_GAP)/2 - 2*HEADER_TEXT_GAP;

			// w is half the width right of the divider, less two text gaps. With Frame.Left 0 and
			// Frame.Right 800 the logo ends at 90 and the divider is at 105. Then w = 695/2 - 10 =
			// 337, so box one runs from 110 to 447 and box two from 452 to 789.
			Rectangle rcLap1 = new Rectangle( rc.Right + HEADER_LOGO_GAP + HEADER_TEXT_GAP,
				                              Frame.Top + HEADER_TEXT_GAP,
											  w,
											  Frame.Height - 2*HEADER_TEXT_GAP );
			Rectangle rcLap2 = new Rectangle( rcLap1.Right + HEADER_TEXT_GAP,
											  Frame.Top + HEADER_TEXT_GAP,
											  w,
											  Frame.Height - 2*HEADER_TEXT_GAP );

			// With a reference lap, it takes the left box and the current lap takes the right.
			// Without one, the current lap takes the left box and the right box stays empty.
			if (this.ReferenceLap != null)
			{
                DrawLapInfo( g, rcLap1, @ResMgr.GetString("stsReferenceLap"), ReferenceLap, DisplaySettings.ReferenceLapColour );
				DrawLapInfo( g, rcLap2, @ResMgr.GetString("stsCurrentLap"), CurrentLap, DisplaySettings.CurrentLapColour );
			}
			else
			{
				DrawLapInfo( g, rcLap1, @ResMgr.GetString("stsCurrentLap"), CurrentLap, DisplaySettings.CurrentLapColour );
			}

			// Draw frame around header

			g.DrawRectangle( Pens.Black, Frame );
		}

		/// <summary>
		/// Creates a lap information box and fills it with the given information
		/// </summary>
		/// <param name="g">Graphics context for printing/previewing</param>
		/// <param name="frame">Bounding frame for printed information</param>
		/// <param name="title">Title of lap</param>
		/// <param name="lap">Lap information</param>
		/// <param name="colour">Colour of title legend</param>
		private void DrawLapInfo(Graphics g, Rectangle frame, string title, LapSpecification lap, Color colour)
		{
			Font font = new Font( "Trebuchet MS", 10f );

			// Draw colour box

			SizeF size = g.MeasureString( title, font );

			// The legend square is as wide and tall as one line of title text, so it lines up with
			// the first row.
			Rectangle rcColour = new Rectangle( frame.Left, frame.Top, (int)size.Height, (int)size.Height );

            SolidBrush brush = new SolidBrush(colour);
			g.FillRectangle( brush, rcColour );
			g.DrawRectangle( Pens.Black, rcColour );

			// Draw details

			// Lap time
			
			int xStart = rcColour.Right + HEADER_TEXT_GAP;
			// xEnd is halfway between the text start and the box's right edge. Driver and track
			// are drawn there as a second column.
			int xEnd   = xStart + (frame.Right - xStart)/2;
			int y      = rcColour.Top;

            SessionFile sessionFile = new SessionFile(lap.Session);
			title += sessionFile.Name + ", " + lap.Lap.ToString() + ", " + lap.Lap.Time.ToString();
			g.DrawString( title, font, Brushes.Black, xStart, y );

			// Other details

			SessionDetails details = new SessionDetails(lap.Circuit, sessionFile.Name);
			// The object built above only supplies the circuit and session keys; the result of
			// Read replaces it.
			details = SessionDetailsFile.Read(details.Circuit, details.Session);
			
			FileInfo fileInfo = new FileInfo(lap.Session);
			// The date printed is the session file's last write time.
			DateTime dtSaved = fileInfo.LastWriteTime;

			y += (int)size.Height;
			g.DrawString( "Date: " + dtSaved.ToString("dddd, dd MMMM yyyy"), font, Brushes.Black, xStart, y );

			if (details.Driver != string.Empty)
			{
                g.DrawString(@ResMgr.GetString("lblDriver") + " " + details.Driver, font, Brushes.Black, xEnd, y);
			}

			y += (int)size.Height;
			if (details.Weather != string.Empty)
			{
                g.DrawString(@ResMgr.GetString("lblWeather") + " " + details.Weather, font, Brushes.Black, xStart, y);
			}
			if (details.Track != string.Empty)
			{
                g.DrawString(@ResMgr.GetString("lblTrack") + " " + details.Track, font, Brushes.Black, xEnd, y);
			}
			// The weather and track row is kept only when one of them was drawn; otherwise the
			// comment moves up into that row.
			if (details.Weather != string.Empty || details.Track != string.Empty)
			{
				y += (int)size.Height;
			}
			if (details.Comment != string.Empty)
			{
                g.DrawString(@ResMgr.GetString("lblComment") + " " + details.Comment, font, Brushes.Black, xStart, y);
			}
		}
	}
}
