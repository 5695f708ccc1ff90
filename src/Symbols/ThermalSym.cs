/*
 * Draws a bar graph of up to four thermals, one column per thermal. Each column is a stack of
 * bands whose width shows the climb rate in that altitude band, drawn against a shared altitude
 * grid. Each column has its climb rate printed below it, and the average climb is printed at the
 * bottom edge. Thermal records live in a fixed 50-slot ring buffer (CThermals), and the
 * constructor seeds two of them. The whole graph is rendered once into the cached bitmap
 * m_surface. OnPaint calls Calculate only while that cache is null, and the colour setters and
 * OnResize clear it to force a redraw.
 */
using System;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

using GalveDex.XML.Structure.Base;
using GalveDex.GUI.Drawing;
using GalveDex.Core;
using GalveDex.Core.Enums;
using GalveDex.GUI.Editors.ColorEditor;

namespace GalveDex.Symbols
{
	[Serializable]
	internal class ThermalSym : Base.NavSym
	{
		#region "Member Declarations"
			/// <summary>
			/// Upper bound on altitude bands per thermal. GetVarioBands clamps band indexes to it,
			/// and Calculate's point buffer holds N_BANDS + 2 points.
			/// </summary>
			private const int N_BANDS					= 20;
			/// <summary>
			/// Capacity of the CThermals ring buffer; GetAt wraps its indexes modulo this value.
			/// </summary>
			private const int N_THERMALS				= 50;
			private const int BAND_MINHEIGHT			= 50;
			private const int THERMALSYM_PADDING		= 5;
		
			/// <summary>
			/// Pixel width of one horizontal slot. Calculate sets it to a twelfth of the graph
			/// width, giving each of four thermals three slots.
			/// </summary>
			private float m_xpp;

			private CThermals Thermals = new CThermals();

			/// <summary>
			/// Climb threshold that GetMcFill compares against when choosing a fill.
			/// </summary>
			private double m_dMc = 0.5;
			
			SeeFill m_VarioFillNeg = new SeeFill(Color.FromArgb(93, 93, 93, 93), Globals.COLOR_DARKGRAY);
			SeeFill m_VarioFillBelowMc = new SeeFill(Color.FromArgb(93, 93, 93, 93), Globals.COLOR_BLUE);
			SeeFill m_VarioFillMc = new SeeFill(Color.FromArgb(93, 93, 93, 93), Globals.COLOR_ORANGE);
			SeeFill m_VarioFillPos = new SeeFill(Color.FromArgb(93, 93, 93, 93), Globals.COLOR_RED);

			/// <summary>
			/// Cached image of the whole graph. While it is null, the next OnPaint runs Calculate.
			/// </summary>
			private Image m_surface = null;
			private Color m_colGrid;
		#endregion

		#region "Nested Thermal classes"
			[Serializable]
				class Thermal
			{
				public float m_AltIn;
				public float m_AltOut;
				public double m_TimeIn;
				public double m_TimeOut;
				public float m_vario;
				public float m_BandHgt;
				/// <summary>
				/// Read as cumulative seconds at which each band was finished; GetVarioBands
				/// subtracts neighbouring entries to get the time spent in one band.
				/// </summary>
				public short[] m_BandTime = new short[N_BANDS];
			}

			[Serializable]
				class CThermals
			{
				public int m_iCount;
				public int m_iLast;
				public Thermal[] m_data = new Thermal[N_THERMALS];

				public CThermals()
				{
					Init();
				}

				public void Init()
				{
					m_iCount = 0;
					m_iLast = 0;

					for(int i = 0; i < N_THERMALS; i++)
					{
						Thermal pt = new Thermal();

						pt.m_AltIn = Globals.NODATA;
						pt.m_AltOut = Globals.NODATA;
						pt.m_TimeIn = Globals.NODATA;
						pt.m_TimeOut = Globals.NODATA;
						pt.m_vario = Globals.NODATA;

						for(int j = 0; j < N_BANDS; j++)
						{
							pt.m_BandTime[j] = 0;
						}

						pt.m_BandHgt = Globals.NODATA;

						m_data[i] = pt;
					}
				}

				/// <summary>
				/// Counts backwards from the slot just before m_iLast, wrapping round the buffer.
				/// With m_iLast = 2, GetAt(0) is m_data[1] and GetAt(1) is m_data[0]. Any index
				/// outside 0..m_iCount-1 gives null.
				/// </summary>
				public Thermal GetAt(int nIndex)
				{
					if ((nIndex >= 0) && (nIndex < m_iCount))
					{
						return m_data[(m_iLast + N_THERMALS - nIndex - 1) % N_THERMALS];
					}
					else
					{
						return null;
					}
				}

				public int GetCount()
				{
					return(m_iCount);
				}



				/// <summary>
				/// Fills pts with (climb rate × 100, altitude) pairs. The first band adds its
				/// bottom and top, middle bands add their top, and the last band ends at AltOut.
				/// Bands with no elapsed time are skipped. maxVario returns the largest whole-band
				/// climb, also × 100.
				/// </summary>
				public int GetVarioBands(Thermal pt, Point[] pts, ref double maxVario)
				{
					int iLastTime = 0;
					int iCount = 0;
					
					double t;
					double vario;
					double h;
					int iBand;

					t = (pt.m_TimeOut - pt.m_TimeIn) * 86400;
		
					// Number of whole bands climbed, clamped to 0..N_BANDS-1. For the second
					// seeded thermal, (1518.355 - 1325.174) / 50 = 3.86, so iBand = 3.
					iBand = (int)((pt.m_AltOut - pt.m_AltIn) / pt.m_BandHgt);
					if(iBand < 0)
						iBand = 0;
					if(iBand >= N_BANDS)
						iBand = N_BANDS - 1;

					iLastTime = 0;
					iCount = 0;
					maxVario = 0;

					for(int i = 0; i <= iBand; i++)
					{
						t = pt.m_BandTime[i] - iLastTime;
						if(t > 0)
						{
							// Seeded example: band 0 takes 54 s, so 50 / 54 = 0.93 and X = 92;
							// band 1 takes 82 - 54 = 28 s, giving X = 178, which becomes maxVario.
							vario = pt.m_BandHgt / t;
							if(vario > maxVario)
								maxVario = vario;

							h = (pt.m_AltIn + ((i+1) * pt.m_BandHgt));
							// Band 0 emits two points so the first bar has both a bottom (AltIn)
							// and a top edge.
							if(i == 0)
							{
								pts[iCount].X = (int)(vario * 100); 
								pts[iCount].Y = (int)(pt.m_AltIn);
								iCount++;
								pts[iCount].X = (int)(vario * 100); 
								pts[iCount].Y = (int)(h);
							}
							else if(i == iBand)
							{
								// The last band uses the total elapsed time (days × 86400 =
								// seconds) minus the time already counted. Seeded: 173.3 - 114 =
								// 59.3 s for 43.2 m, giving X = 72.
								t = (pt.m_TimeOut - pt.m_TimeIn) * 86400 - iLastTime;
								vario = ((pt.m_AltOut - pt.m_AltIn) - (iBand * pt.m_BandHgt)) / t;
								pts[iCount].X = (int)(vario * 100); 
								pts[iCount].Y = (int)(pt.m_AltOut);
							}
							else
							{
								pts[iCount].X = (int)(vario * 100); 
								pts[iCount].Y = (int)(h);
							}
			
							iCount++;
						}

						// Advanced even for skipped bands, so the next band's time is measured
						// from this entry.
						iLastTime = (int)pt.m_BandTime[i];
					}

					maxVario *= 100;

					return iCount;
				}



				/// <summary>
				/// Total altitude gain divided by total elapsed seconds over the first iCount
				/// entries from GetAt. Elapsed time is added even when the altitudes are NODATA.
				/// Seeded: 278.5 m over 269.2 s ≈ 1.03.
				/// </summary>
				public double GetAverage(int iCount)
				{
					Thermal pt;
					double hdiff, tdiff;
					hdiff = tdiff = 0;
					for(int i = 0; i < Math.Min(iCount, m_iCount); i++)
					{
						pt = GetAt(i);
						if(pt != null)
						{
							if(pt.m_AltOut != Globals.NODATA && pt.m_AltIn != Globals.NODATA)
								hdiff += pt.m_AltOut - pt.m_AltIn;
							tdiff += pt.m_TimeOut - pt.m_TimeIn;
						}
					}
		
					if (tdiff != 0) 
						return hdiff/(tdiff*86400);
		
					return Globals.NODATA;
				}

			}
		#endregion
		
		#region "Constructors"
			public ThermalSym(PageBase parent): base(parent, false, 0, 0, 300, 150)
			{
				// Default
				int h = Device.ScreenSize.Height / 4;
				// Default placement is the bottom quarter of the screen at full width.
				this.Bounds = new Rectangle(0, Device.ScreenSize.Height - h, Device.ScreenSize.Width, h);
				this.MinimumSize = new Size(300, 150);
				
				m_xpp = 1;
				
				m_canvas.SetBrushColor(Globals.COLOR_BLACK);
				m_canvas.SetPenColor(Globals.COLOR_BLACK);
				
				m_colGrid = Globals.COLOR_DARKGRAY;
					visibleProperties.Add("GridColor");
					visibleProperties.Remove("FontSize");
					visibleProperties.Remove("FontFlags");
					visibleProperties.Remove("UseParentStyle");
					visibleProperties.Remove("CurrentStyle");

				// Default
				Thermals.m_iCount = 2;
				Thermals.m_iLast = 2;

				Thermal pt = Thermals.m_data[0];
				pt.m_AltIn = 1445.055f;
				pt.m_AltOut = 1530.396f;
				pt.m_TimeIn = 40669.3656238842;
				pt.m_TimeOut = 40669.3667341797;
				pt.m_vario = 0.888967f;
				pt.m_BandTime[0] = 58;
				pt.m_BandHgt = 50;
		
				pt = Thermals.m_data[1];
				pt.m_AltIn = 1325.174f;
				pt.m_AltOut = 1518.355f;
				pt.m_TimeIn = 40669.3723150579;
				pt.m_TimeOut = 40669.3743210417;
				pt.m_vario = 1.11653554f;
				pt.m_BandTime[0] = 54;
				pt.m_BandTime[1] = 82;
				pt.m_BandTime[2] = 114;
				pt.m_BandTime[3] = 155;
				pt.m_BandHgt = 50;
			}
		#endregion

		#region "Properties"
			[
				Category("Color"),
				Browsable(true), 
				DisplayName("Grid"),
				Editor(typeof(CustomColorEditor), typeof(UITypeEditor))
			]
			public Color GridColor
			{
				get { return(m_colGrid); }
				set
				{
					m_colGrid = value;
					// Clearing the cache makes the next paint redraw with the new colour.
					m_surface = null;
					Invalidate();
				}
			}
			
			[GalveDex.Core.SRCategory("Category_Color")]
			[Browsable(true)]
			[GalveDex.Core.SRDisplayName("DisplayName_TextColor")]
			[GalveDex.Core.SRDescription("Description_TextColor")]
			[Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
			public override Color TextColor
			{
				get { return base.TextColor; }
				set
				{
					base.TextColor = value;
					m_surface = null;
					Invalidate();
				}
			}
		#endregion

		#region "Overridden Members"
			protected internal override Base.Style GetParentStyle()
			{
				return null;
			}

			public override string ToString()
			{
				return("Thermal Graph");
			}

			protected override void OnPaint(Graphics g)
			{
				m_canvas.SetSurface(g);
				m_canvas.Rectangle(Bounds);

				// If Calculate returns early because the area is too small, m_surface stays null,
				// nothing is drawn, and the next paint tries again.
				if(m_surface == null)
					Calculate();

				if(m_surface != null)
					g.DrawImageUnscaled(m_surface, Bounds.Location);
			}

			protected override void OnResize(EventArgs e)
			{
				base.OnResize (e);
				// A new size needs a new bitmap, so the cache is dropped.
				m_surface = null;
			}
		#endregion

		#region "Misc. Functions"
			private void Calculate()
			{
				int nMax = 12;
				int nSmaller = (int)(Device.GUI_TEXT_BTNSIZE * 1.0f);
				int nSmallest= (int)(Device.GUI_TEXT_SIZE * 1.0f);
		
				float altMin = Globals.NODATA; // min altitude
				float altMax = Globals.NODATA; // max altitude
				int nIndex = 0;
				bool bDrawn = false;
				
				double x_scale, y_scale, y_delta, alt, skip, step, x0;
				double tank;
				int y0, i, j, gap, n;

				Thermal pt = null;

				#region "Misc. Variables"
					Point[] pts = new Point[4];
					String s;
		
					Point[] ptsVarioBands = new Point[N_BANDS + 2];
				#endregion
		
				// Get markup height
				m_canvas.SetFont(CCanvas.GetFont(nSmaller));
				Size rectText = m_canvas.GetTextExtent("M");			

				// Drawing area is Bounds less 10 px in each dimension, in bitmap coordinates.
				CRect rect = new CRect(0, 0, Bounds.Width - 10, Bounds.Height - 10);

				// If we've got less than 10 pixels to draw, don't display anything.
				if (rect.Height < 2 * rectText.Height || rect.Width < 10 || rect.Height < 10)
				{
					return;
				}

				#region "Pen and Canvas Coloring"
					Color cTextColor = m_canvas.GetTextColor();
					Color cPenColor = m_canvas.GetPenColor();
					Color cBrushColor = m_canvas.GetBrushColor();
		
					if(	m_surface == null || 
						m_surface.Width != rect.Width || 
						m_surface.Height != rect.Height)
					{
						// Recreated when the size differs; the canvas then draws into this bitmap
						// instead of the window.
						m_canvas.SetSurface(Graphics.FromImage(m_surface = new Bitmap(rect.Width, rect.Height)));
					}
		
					m_canvas.GetSurface().Clear(Globals.COLOR_TRANSPARENT);

					// Hide the rectangle outline
					m_canvas.SetPenColor(Globals.COLOR_TRANSPARENT);
				#endregion

				if (Thermals != null)
				{
					#region "Find Max and Min Thermal Values"
						// Scans at most four thermals and stops at the first whose entry altitude
						// is NODATA, so nIndex ends as the number of columns.
						while((pt = Thermals.GetAt(nIndex)) != null && nIndex < 4)
						{
							if(pt.m_AltIn == Globals.NODATA)
								break;

							if(altMin == Globals.NODATA || pt.m_AltIn < altMin)
								altMin = pt.m_AltIn;

							if(altMax == Globals.NODATA || pt.m_AltOut > altMax)
								altMax = pt.m_AltOut;

							nIndex++;
						}
					#endregion

					// Needs at least one thermal and an altitude span of at least 1 to build a
					// scale.
					if(nIndex != 0 && altMin != Globals.NODATA && altMax != Globals.NODATA && altMax - altMin >= 1)
					{
						#region "Size and Scale"
							CRect rectGraph = new CRect(rect.ToRectangle());

							// Make some room on the left for drawing altitude markup
							m_canvas.SetFont(CCanvas.GetFont(nMax));
							rectGraph.Left += m_canvas.GetTextExtent(Units.AltToStr(9999, eUnitStyle.eusShort, UnitsDistance.M)).Width - 5;
							
							m_canvas.SetFont(CCanvas.GetFont(nSmallest));
							rectGraph.Right -= m_canvas.GetTextExtent(Units.VertSpeedToStr(9.9, eUnitStyle.eusShort, UnitsSpeed.Ms)).Width - 15;
							
							rectGraph.Bottom -= rectText.Height;

							// 4 Thermals visible at most
							m_xpp = rectGraph.Width / (4 * 3f);

							// Voffset
							y0 = rect.Height - rectText.Height;
							
							// Seeded example: 1325.2 rounds down to 1300, and 1530.4 becomes
							// (int)(15.30 + 0.5) × 100 = 1500. altMax is forced above altMin if
							// needed.
							altMin = (int)(altMin/100)*100;
							altMax = (int)(altMax/100+0.5f)*100;
							if(altMax <= altMin)
								altMax = altMin + 100;
							
							// Pixel y = y0 + y_scale × (alt - altMin), so altMin sits at y0 and
							// altMax at 0.
							y_scale = (double)(-y0) / (altMax - altMin);
							y_delta = y0 - y_scale * altMin;

							// We need altitude->pixel
							tank = 1.0/-y_scale;
							step = Units.AutoFitUnits(20, tank, 1);
					
							m_canvas.SetPenWidth(1);
							m_canvas.SetTextAlign(TextAlign.TA_RIGHT | TextAlign.TA_BASELINE);
							m_canvas.SetPenColor(m_colGrid);
				
							m_canvas.SetTextColor(Color.FromArgb(255, m_colGrid));
				
							m_canvas.SetFont(CCanvas.GetFont(nMax));
						#endregion
				
						#region "Draw altitude markup"
							int i0;
							// "step" is in altimeter units
							// These intervals are in altimeter units and represent pixel area
							int[] ih = {1000, 500, 200, 100, 50};
							
							alt = Globals.NODATA;

							// Picks the coarsest interval with a multiple lying between altMin and
							// altMax. It starts at that multiple, steps down by step to altMin or
							// below, then steps back up once if below. For 1300..1500: 1000 fails,
							// 500 gives 1500, and a step of 100 yields 1300.
							for(i = 0; i < ih.Length; i++)
							{
								if((int)(altMax/ih[i]) > (int)(altMin/ih[i]))
								{
									alt = ((int)(altMax/ih[i]))*ih[i];
									while(alt > altMin) 
										alt -= step;

									if(alt < altMin) 
										alt += step;

									break;
								}
							}

							if(alt == Globals.NODATA)
								alt = altMin;

							// Pixel offset of the first grid line above y0 (negative or zero).
							i0 = -(int)((alt-altMin)/tank);
						#endregion

						if(i0+y0 > 0)
						{
							#region "Draw altitude lines"
								// Grid lines go upward gap pixels apart until they pass the top
								// edge, each labelled at the left margin.
								gap = (int)(step/tank);
								i = y0 + i0; 
					
								while(i > rect.Top)
								{
									m_canvas.MoveTo(rectGraph.Left, i);
									m_canvas.LineTo(rectGraph.Right, i);
									m_canvas.ExtTextOut(rectGraph.Left - 1, i, false, Bounds, Units.AltToStr(alt, eUnitStyle.eusShort, UnitsDistance.M));

									alt += step;
									i -= gap;
								}
							#endregion

							#region "Draw Varios"
								m_canvas.SetFont(CCanvas.GetFont(nSmaller));
								m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BOTTOM);
								m_canvas.SetTextColor(Color.FromArgb(255, cTextColor));
								for(i = 0; i < nIndex; i++)
								{
									pt = Thermals.GetAt(i);
									if(pt != null)
									{
										skip = 0;
										n = Thermals.GetVarioBands(pt, ptsVarioBands, ref skip);
										// Scales so the widest band adds half a slot, giving bar
										// widths of m_xpp·0.5 to m_xpp from x0. x0 skips one slot
										// before each thermal's column.
										x_scale = m_xpp * 0.5f / skip;
										x0 = rectGraph.Left + m_xpp * (3 * i + 1);

										for(j = 0; j < n; j++)
										{
											// The first quad uses two points, the band bottom and
											// top, so j is advanced an extra step.
											if(j == 0)
											{
												pts[0].X = (int)x0;
												pts[0].Y = (int)(y_delta + y_scale * (ptsVarioBands[j].Y));

												pts[1].X = (int)(x0 + x_scale * ptsVarioBands[j].X + m_xpp * 0.5f);
												pts[1].Y = pts[0].Y;

												pts[3].X = (int)x0;
												j++;
											}
											else
											{
												// Each later band reuses the previous quad's top
												// edge as its bottom.
												pts[0].Y = pts[3].Y;
												pts[1] = pts[2];
											}

											pts[2].X = (int)(x0 + x_scale * ptsVarioBands[j].X + m_xpp * 0.5f);
											pts[2].Y = (int)(y_delta + y_scale * (ptsVarioBands[j].Y));

											pts[3].Y = pts[2].Y;
											
											// All bands of a thermal share one fill, chosen from
											// its overall climb rate.
											GetMcFill(pt.m_vario).Select(m_canvas);
											m_canvas.Polygon(pts);
										}

										s = Units.VertSpeedToStr(pt.m_vario, eUnitStyle.eusShort, UnitsSpeed.Ms);
										// Rate label centred under the column at the bottom edge.
										m_canvas.ExtTextOut((int)(x0 + m_xpp * 0.5), rect.Bottom, false, Bounds, s);
									}
								}

								m_canvas.SetFont(CCanvas.GetFont(nSmallest));
								m_canvas.SetTextAlign(TextAlign.TA_RIGHT | TextAlign.TA_BASELINE);
								m_canvas.SetTextColor(Color.FromArgb(255, cTextColor));
								// Average climb over up to four thermals, printed right- and
								// baseline-aligned in the drawing area.
								s = Units.VertSpeedToStr(Thermals.GetAverage(4), eUnitStyle.eusShort, UnitsSpeed.Ms);
								m_canvas.ExtTextOut(true, rect.ToRectangle(), s);

								bDrawn = true;
							#endregion
						}
					}
				}

				// Shown when there are no thermals, the altitude span is too small, or the grid
				// start falls above the area.
				if(!bDrawn)
				{
					m_canvas.SetFont(CCanvas.GetFont(Device.GUI_TEXT_SIZE));
					m_canvas.SetTextAlign(TextAlign.TA_CENTER | TextAlign.TA_BASELINE);
					m_canvas.SetTextColor(Color.FromArgb(255, cTextColor));			
					m_canvas.ExtTextOut((rect.Left + rect.Right) >> 1, (rect.Top + rect.Bottom) >> 1, false, Bounds, "No thermals");
				}

				// Restores the pen and brush colours saved before drawing.
				m_canvas.SetPenColor(cPenColor);
				m_canvas.SetBrushColor(cBrushColor);
			}
			
			private SeeFill GetMcFill(double dv)
			{
				// With m_dMc = 0.5, the seeded rates 0.89 and 1.12 both exceed it and get
				// m_VarioFillPos.
				if(dv <= 0) 
					return m_VarioFillNeg; 
				else if(dv <= (m_dMc-0.5))
					return m_VarioFillBelowMc;
				else if(dv <= (m_dMc))
					return m_VarioFillMc; 
				else 
					return m_VarioFillPos;
			}
		#endregion

		#region "XML Functions"
			public override void ReadXml(XmlReader reader)
			{
				// Reads base attributes, colours, gridcol and font settings in the same order
				// WriteXml writes them. The current grid colour is passed as the default when
				// reading gridcol.
				reader.MoveToContent();

				ReadBaseAttr(reader);
				ReadColorAttr(reader);
				m_colGrid = Tools.ReadColorAttrDef(reader, "gridcol", m_colGrid);

				ReadFontXml(reader);
			}

			public override void WriteXml(XmlWriter writer)
			{
				// All attributes and the font XML are written inside one thermalsym element.
				writer.WriteStartElement("thermalsym");

				WriteBaseAttr(writer);
				
				WriteColorAttr(writer);
				writer.WriteAttributeString("gridcol", Tools.ConvertToHex(m_colGrid));
				
				WriteFontXml (writer);

				writer.WriteEndElement();
			}
		#endregion
	}
}
