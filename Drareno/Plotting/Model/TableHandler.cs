/*
 * Applies table formatting and content commands to a frame found by path. Every public method
 * resolves the path with GetFrame, proceeds only if the result is an ITableFrame, changes one
 * table, row, column or cell, and passes the changed object to UpdateAlias before returning true.
 * Row and column arguments are one-based and are converted to zero-based indexes for GetRow,
 * GetColumn and the row indexer. In the addressing methods a 0 selects a wider scope: row 0 and
 * col 0 means the whole table, row 0 with col n means column n, row n with col 0 means row n, and
 * both non-zero means one cell. A false result means the frame, row, column or cell lookup
 * produced null, or a required resource was missing.
 */
using System;
using System.Drawing;
using Drareno.Drawing;
using Drareno.Collections;
using Drareno.Services;

namespace Drareno.Plotting.Model
{
	/// <summary>
	/// Handles table frame commands.
	/// </summary>
	public abstract class TableHandler : AxisHandler
	{
		/// <summary>
		/// Size is built as (cols, rows), so the column count goes into the width slot and the row
		/// count into the height slot. The result is true whenever the path resolves to a table
		/// frame, with no check on the counts.
		/// </summary>
		public bool SetTblDim(string path, int rows, int cols) {
			Debug ("SetTblDim", FormatPath (path) + ", rows=" + rows + ", cols=" + cols); 

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				tableFrame.Table.Size = new Size (cols, rows);
				UpdateAlias (path, tableFrame);
			}

			return (tableFrame != null);
		}

		/// <summary>
		/// The debug tag here differs from the method name, so log searches must use the logged
		/// tag.
		/// </summary>
		public bool SetTblLayout(string path, TableAutoLayout mode) {
			Debug ("SetTblAutoLayout", FormatPath (path) + ", mode=" + mode); 

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				tableFrame.AutoLayout = mode;
				UpdateAlias (path, tableFrame);
			}

			return (tableFrame != null);
		}

		/// <summary>
		/// The index is one-based: index 1 reaches GetRow(0). Unlike SetTblDim, the alias update
		/// receives the row rather than the frame, and false is returned when GetRow yields null.
		/// </summary>
		public bool SetTblLinHeight(string path, int index, float val) {
			Debug ("SetTblLinHeight", FormatPath (path) + ", row=" + index + ": " + Format (val) + " %");

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				Row linAttrib = tableFrame.Table.GetRow (index - 1);
				if (linAttrib != null) {
					linAttrib.Height = val;
					UpdateAlias (path, linAttrib);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Mirrors SetTblLinHeight for columns: the one-based index is shifted down by one, and the
		/// column object is passed to UpdateAlias.
		/// </summary>
		public bool SetTblColWidth(string path, int index, float val) {
			Debug ("SetTblColWidth", FormatPath (path) + ", col=" + index + ": " + Format (val) + " %");

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				Column colAttrib = tableFrame.Table.GetColumn (index - 1);
				if (colAttrib != null) {
					colAttrib.Width = val;
					UpdateAlias (path, colAttrib);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The new row returned by AddRow is what gets registered with UpdateAlias. The return
		/// value reflects only whether the frame was found.
		/// </summary>
		public bool AddLinToTbl(string path, float height) {
			Debug ("AddLinToTbl", FormatPath (path) + ", height=" + Format(height)); 

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				Row linAttrib = tableFrame.AddRow (height);
				UpdateAlias (path, linAttrib);
			}

			return (tableFrame != null);
		}

		/// <summary>
		/// Same pattern as AddLinToTbl, registering the column that AddColumn returns.
		/// </summary>
		public bool AddColToTbl(string path, float width) {
			Debug ("AddColToTbl", FormatPath (path) + ", width=" + Format(width)); 

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				Column colAttrib = tableFrame.AddColumn (width);
				UpdateAlias (path, colAttrib);
			}

			return (tableFrame != null);
		}

		/// <summary>
		/// Mode selects which pens are set on the table and on a single cell: 1 sets horizontal, 2
		/// sets vertical, anything else sets all border pens. For a whole column only the vertical
		/// pen is set, and for a whole row only the horizontal pen, so mode is ignored in those two
		/// scopes.
		/// </summary>
		public bool SetTblBorder(string path, string pen, int row, int col, int mode) {
			Debug ("SetTblBorder", FormatPath(path) + ", pen=" + pen + ", row=" + row + ", col=" + col + ", mode=" + mode);

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				// The pen is resolved once and the same object is shared by whichever target the
				// row/col branch picks.
				Pen penAttrib = GetPen (pen);

				if (row == 0) {
					if (col == 0) {
						if (mode == 1) {
							tableFrame.Table.HorBorderPen = penAttrib;
						} else if (mode == 2) {
							tableFrame.Table.VertBorderPen = penAttrib;
						} else {
							tableFrame.Table.BorderPens = penAttrib;
						}

						UpdateAlias (path, tableFrame);
						return true;
					} else {
						Column colAttrib = tableFrame.Table.GetColumn (col - 1);
						if (colAttrib != null) {
							colAttrib.VertBorderPen = penAttrib;
							UpdateAlias (path, colAttrib);
							return true;
						}
					}
				} else {
					Row rowAttrib = tableFrame.Table.GetRow (row - 1);
					if (rowAttrib != null) {
						if (col == 0) {
							rowAttrib.HorBorderPen = penAttrib;
							UpdateAlias (path, rowAttrib);
							return true;
						} else {
							// Both indexes are non-zero here, so row 2, col 3 reaches the item at
							// zero-based position 2 of row index 1.
							TableItem itemAttrib = rowAttrib [col - 1];
							if (itemAttrib != null) {
								if (mode == 1) {
									itemAttrib.HorBorderPen = penAttrib;
								} else if (mode == 2) {
									itemAttrib.VertBorderPen = penAttrib;
								} else {
									itemAttrib.BorderPens = penAttrib;
								}
			
								UpdateAlias (path, itemAttrib);
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// An empty font, color or style string leaves that property unchanged at the chosen scope.
		/// For example, row 2, col 0, with only color non-empty, changes only the second row's
		/// TextColor.
		/// </summary>
		public bool SetTblTextProp(string path, int row, int col, string font, float fontSize, string color, string style) {
			Debug ("SetTblTextProb", FormatTable (path, row, col) + ", " + FormatTextAttrib(font, fontSize, color, style));

			// The style is parsed before the frame is looked up, so parsing happens even when the
			// path does not resolve.
			TextStyle styleVal = TextAttrib.ParseTextStyle (style);

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				// Font and color are resolved up front for every branch, even when their strings
				// are empty and the values go unused.
				Font fontVal = GetFont (font, fontSize);
				Color colorVal = GetColor (color);

				if (row == 0) {

					if (col == 0) {
						if (font.Length > 0) {
							tableFrame.Table.Font = fontVal;
						}
						if (color.Length > 0) {
							tableFrame.Table.TextColor = colorVal;
						}
						if (style.Length > 0) {
							tableFrame.Table.TextStyle = styleVal;
						}

						UpdateAlias (path, tableFrame);
						return true;
					} else {
						Column colAttrib = tableFrame.Table.GetColumn (col - 1);
						if (colAttrib != null) {
							if (font.Length > 0) {
								colAttrib.Font = fontVal;
							}
							if (color.Length > 0) {
								colAttrib.TextColor = colorVal;
							}
							if (style.Length > 0) {
								colAttrib.TextStyle = styleVal;
							}

							UpdateAlias (path, colAttrib);
							return true;
						}
					}
				} else {
					Row rowAttrib = tableFrame.Table.GetRow (row - 1);

					if (rowAttrib != null) {
						if (col == 0) {
							if (font.Length > 0) {
								rowAttrib.Font = fontVal;
							}
							if (color.Length > 0) {
								rowAttrib.TextColor = colorVal;
							}
							if (style.Length > 0) {
								rowAttrib.TextStyle = styleVal;
							}

							UpdateAlias (path, rowAttrib);
							return true;
						} else {
							TableItem itemAttrib = rowAttrib[col - 1];

							if (itemAttrib != null) {
								if (font.Length > 0) {
									itemAttrib.Font = fontVal;
								}
								if (color.Length > 0) {
									itemAttrib.TextColor = colorVal;
								}
								if (style.Length > 0) {
									itemAttrib.TextStyle = styleVal;
								}

								UpdateAlias (path, itemAttrib);
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Two sentinels control what changes: a negative nstyle leaves NumberStyle untouched, and
		/// digits equal to DONT_CARE leaves FractDigits untouched. Both can be skipped at once, and
		/// the target is still passed to UpdateAlias and true is returned.
		/// </summary>
		public bool SetTblNumProp(string path, int row, int col, int nstyle, int digits) {
			// The cast happens before the sentinel check so the value can be logged. When nstyle
			// is negative it is never assigned.
			NumberStyle style = (NumberStyle)nstyle;

			Debug ("SetTblNumProb", FormatTable (path, row, col) + ", " + FormatNumberAttrib (style, digits));

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				if (row == 0) {

					if (col == 0) {
						if (nstyle >= 0) {
							tableFrame.Table.NumberStyle = style;
						}
						if (digits != DONT_CARE) {
							tableFrame.Table.FractDigits = digits;
						}

						UpdateAlias (path, tableFrame);
						return true;
					} else {
						Column colAttrib = tableFrame.Table.GetColumn(col - 1);
						if (colAttrib != null) {
							if (nstyle >= 0) {
								colAttrib.NumberStyle = style;
							}
							if (digits != DONT_CARE) {
								colAttrib.FractDigits = digits;
							}

							UpdateAlias (path, colAttrib);
							return true;
						}
					}
				} else {
					Row rowAttrib = tableFrame.Table.GetRow(row - 1);

					if (rowAttrib != null) {
						if (col == 0) {
							if (nstyle >= 0) {
								rowAttrib.NumberStyle = style;
							}	
							if (digits != DONT_CARE) {
								rowAttrib.FractDigits = digits;
							}

							UpdateAlias (path, rowAttrib);
							return true;
						} else {
							TableItem itemAttrib = rowAttrib[col - 1];

							if (itemAttrib != null) {
								if (nstyle >= 0) {
									itemAttrib.NumberStyle = style;
								}
								if (digits != DONT_CARE) {
									itemAttrib.FractDigits = digits;
								}

								UpdateAlias (path, itemAttrib);
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// A negative align leaves ImageAlign unchanged, and a scale of zero or below leaves
		/// ImageScale unchanged. For example, align -1 with scale 1.5 at row 0, col 0 sets only the
		/// table's ImageScale.
		/// </summary>
		public bool SetTblImgProp(string path, int row, int col, int align, float scale) {
			ImageAlign style = (ImageAlign)align;

			Debug ("SetTblImgProb", FormatTable (path, row, col) + ", ialign=" + style + ", iscale=" + Format(scale));

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				if (row == 0) {

					if (col == 0) {
						if (align >= 0) {
							tableFrame.Table.ImageAlign = style;
						}
						if (scale > 0) {
							tableFrame.Table.ImageScale = scale;
						}

						UpdateAlias (path, tableFrame);
						return true;
					} else {
						Column colAttrib = tableFrame.Table.GetColumn(col - 1);
						if (colAttrib != null) {
							if (align >= 0) {
								colAttrib.ImageAlign = style;
							}
							if (scale > 0) {
								colAttrib.ImageScale = scale;
							}

							UpdateAlias (path, colAttrib);
							return true;
						}
					}
				} else {
					Row rowAttrib = tableFrame.Table.GetRow(row - 1);

					if (rowAttrib != null) {
						if (col == 0) {
							if (align >= 0) {
								rowAttrib.ImageAlign = style;
							}	
							if (scale > 0) {
								rowAttrib.ImageScale = scale;
							}

							UpdateAlias (path, rowAttrib);
							return true;
						} else {
							TableItem itemAttrib = rowAttrib[col - 1];

							if (itemAttrib != null) {
								// Casting the enum back to int gives the original align value, so
								// this test is the same as align >= 0 in the other branches.
								if ((int)style >= 0) {
									itemAttrib.ImageAlign = style;
								}
								if (scale > 0) {
									itemAttrib.ImageScale = scale;
								}

								UpdateAlias (path, itemAttrib);
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// There is no sentinel here: every call assigns the parsed alignment to the selected
		/// scope.
		/// </summary>
		public bool SetTblAlign(string path, int row, int col, int align) {
			Align style = AlignedAttrib.ParseAlign (align);

			Debug ("SetTblAlign", FormatTable (path, row, col) + ", align=" + style);

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				if (row == 0) {

					if (col == 0) {
						tableFrame.Table.Align = style;

						UpdateAlias (path, tableFrame);
						return true;
					} else {
						Column colAttrib = tableFrame.Table.GetColumn(col - 1);
						if (colAttrib != null) {
							colAttrib.Align = style;

							UpdateAlias (path, colAttrib);
							return true;
						}
					}
				} else {
					Row rowAttrib = tableFrame.Table.GetRow(row - 1);

					if (rowAttrib != null) {
						if (col == 0) {
							rowAttrib.Align = style;	

							UpdateAlias (path, rowAttrib);
							return true;
						} else {
							TableItem itemAttrib = rowAttrib[col - 1];

							if (itemAttrib != null) {
								itemAttrib.Align = style;

								UpdateAlias (path, itemAttrib);
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// The integer is cast straight to ItemOrient with no range check or skip value, and the
		/// result is assigned at the chosen scope.
		/// </summary>
		public bool SetTblOrient(string path, int row, int col, int orient) {
			ItemOrient style = (ItemOrient)orient;

			Debug ("SetTblOrient", FormatTable (path, row, col) + ", orient=" + style);

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				if (row == 0) {

					if (col == 0) {
						tableFrame.Table.Orientation = style;

						UpdateAlias (path, tableFrame);
						return true;
					} else {
						Column colAttrib = tableFrame.Table.GetColumn(col - 1);
						if (colAttrib != null) {
							colAttrib.Orientation = style;

							UpdateAlias (path, colAttrib);
							return true;
						}
					}
				} else {
					Row rowAttrib = tableFrame.Table.GetRow(row - 1);

					if (rowAttrib != null) {
						if (col == 0) {
							rowAttrib.Orientation = style;	

							UpdateAlias (path, rowAttrib);
							return true;
						} else {
							TableItem itemAttrib = rowAttrib[col - 1];

							if (itemAttrib != null) {
								itemAttrib.Orientation = style;

								UpdateAlias (path, itemAttrib);
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// A brush name that GetBrush cannot resolve produces a logged warning and a false result
		/// without touching the table. The frame lookup result is then not used.
		/// </summary>
		public bool SetTblBackground(string path, int row, int col, string brush) {
			Debug ("SetTblBackground", FormatTable(path, row, col) + ", brush=" + brush);

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			Brush brushVal = GetBrush (brush);

			if (brushVal == null) {
				Logger.LogWarning (this, "SetTblBackground", "Brush not found: " + brush);
			} else if (tableFrame != null) {
				if (row == 0) {

					if (col == 0) {
						tableFrame.Table.Brush = brushVal;

						UpdateAlias (path, tableFrame);
						return true;
					} else {
						Column colAttrib = tableFrame.Table.GetColumn(col - 1);
						if (colAttrib != null) {
							colAttrib.Brush = brushVal;

							UpdateAlias (path, colAttrib);
							return true;
						}
					}
				} else {
					Row rowAttrib = tableFrame.Table.GetRow(row - 1);

					if (rowAttrib != null) {
						if (col == 0) {
							rowAttrib.Brush = brushVal;	

							UpdateAlias (path, rowAttrib);
							return true;
						} else {
							TableItem itemAttrib = rowAttrib[col - 1];

							if (itemAttrib != null) {
								itemAttrib.Brush = brushVal;

								UpdateAlias (path, itemAttrib);
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// The colour table is built completely before the frame is looked up, so warnings from a
		/// bad entry are logged even when the path does not resolve. The single instance is
		/// assigned to exactly one scope.
		/// </summary>
		public bool SetTblColors(string path, int row, int col, int mode, string min, string max, System.Collections.IDictionary range) {
			// The mode is reduced modulo 3: mode 4 becomes 1, and mode 3 becomes 0. In C# a
			// negative operand keeps its sign, so mode -1 stays -1 before the cast.
			ColorTable.MapMode style = (ColorTable.MapMode)(mode % 3);

			Debug ("SetTblColors", FormatTable(path, row, col) + ", mode=" + style + ", min=" + min + ", max=" + max + ", range.Count=" + range.Count);


			ColorTable colorTable = new ColorTable ();
			colorTable.Mode = style;

			colorTable.MinColor = GetColor (min);
			colorTable.MaxColor = GetColor (max);

			// Entries are added in the dictionary's enumeration order. Each key must be a boxed
			// double: unboxing a boxed int or float to double throws an InvalidCastException. That
			// exception is caught here, logged, and the entry skipped, while the remaining entries
			// are still processed.
			foreach (System.Collections.DictionaryEntry entry in range) {
				try {
					double x = (double)entry.Key;
					Color c = GetColor((string)entry.Value);
					colorTable.Add (x, c);
				} catch (Exception ex) {
					Logger.LogError (this, "SetTblColors", "Unable to extract key-value pairs", ex);
				}
			}

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				if (row == 0) {

					if (col == 0) {
						tableFrame.Table.ColorTable = colorTable;

						UpdateAlias (path, tableFrame);
						return true;
					} else {
						Column colAttrib = tableFrame.Table.GetColumn(col - 1);
						if (colAttrib != null) {
							colAttrib.ColorTable = colorTable;

							UpdateAlias (path, colAttrib);
							return true;
						}
					}
				} else {
					Row rowAttrib = tableFrame.Table.GetRow(row - 1);

					if (rowAttrib != null) {
						if (col == 0) {
							rowAttrib.ColorTable = colorTable;	

							UpdateAlias (path, rowAttrib);
							return true;
						} else {
							TableItem itemAttrib = rowAttrib[col - 1];

							if (itemAttrib != null) {
								itemAttrib.ColorTable = colorTable;

								UpdateAlias (path, itemAttrib);
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// No zero-scope handling exists here, so row and col must both name a real cell. Width and
		/// height are written together even if only one is meant to change.
		/// </summary>
		public bool SetTblCellSize(string path, int row, int col, int width, int height) {
			Debug ("SetTblCellSize", FormatTable(path, row, col) + ", width=" + width + ", height=" + height);

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				Row rowAttrib = tableFrame.Table.GetRow(row - 1);

				if (rowAttrib != null) {
					TableItem itemAttrib = rowAttrib[col - 1];

					if (itemAttrib != null) {
						itemAttrib.CellWidth = width;
						itemAttrib.CellHeight = height;

						UpdateAlias (path, itemAttrib);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Clear followed by Add replaces whatever the cell held with a single text attribute. That
		/// attribute has no font and an empty color of its own. The new attribute, not the cell, is
		/// passed to UpdateAlias.
		/// </summary>
		public bool AddTblTextItem(string path, int row, int col, string text) {
			Debug ("AddTblTextItem", FormatTable(path, row, col) + ", text='" + text + "'");

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				Row rowAttrib = tableFrame.Table.GetRow(row - 1);

				if (rowAttrib != null) {
					TableItem itemAttrib = rowAttrib[col - 1];

					if (itemAttrib != null) {
						TextAttrib textAttrib = new TextAttrib(text, null, Color.Empty);
						itemAttrib.Clear ();
						itemAttrib.Add (textAttrib);

						UpdateAlias (path, textAttrib);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// The float value is widened to double for the number attribute, and the supplied text is
		/// stored on it as well. As with text items, the cell's previous contents are cleared
		/// first.
		/// </summary>
		public bool AddTblNumItem(string path, int row, int col, string text, float val) {
			Debug ("AddTblNumItem", FormatTable(path, row, col) + ", text='" + text + "', val=" + Format(val));

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				Row rowAttrib = tableFrame.Table.GetRow(row - 1);

				if (rowAttrib != null) {
					TableItem itemAttrib = rowAttrib[col - 1];

					if (itemAttrib != null) {
						NumberAttrib numberAttrib = new NumberAttrib((double)val);
						numberAttrib.Text = text;
						itemAttrib.Clear ();
						itemAttrib.Add (numberAttrib);

						UpdateAlias (path, numberAttrib);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// The image is fetched with the fixed arguments 64 and 64, wrapped in an image attribute,
		/// and replaces the cell's contents.
		/// </summary>
		public bool AddTblImgItem(string path, int row, int col, string image) {
			Debug ("AddTblImgItem", FormatTable(path, row, col) + ", image='" + image + "'");

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				Row rowAttrib = tableFrame.Table.GetRow(row - 1);

				if (rowAttrib != null) {
					TableItem itemAttrib = rowAttrib[col - 1];

					if (itemAttrib != null) {
						ImageAttrib imageAttrib = new ImageAttrib (GetImage (image, 64, 64));
						itemAttrib.Clear ();
						itemAttrib.Add (imageAttrib);

						UpdateAlias (path, imageAttrib);
						return true;
					}
				}
			}

			return false;
		}


		/// <summary>
		/// The marker id is parsed before the frame lookup. Pen and brush names are resolved only
		/// once the target cell exists, and the marker then becomes the cell's only content.
		/// </summary>
		public bool AddTblMrkItem(string path, int row, int col, string marker, bool filled, string pen, string brush) {
			MarkerId mrkVal = Drawing.MarkerAttrib.ParseMarkerId (marker);

			Debug ("AddTblMrkItem", FormatTable(path, row, col) + ", mrk=" + mrkVal + ", fill=" + filled + ", pen=" + pen + ", brush=" + brush);

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				Row rowAttrib = tableFrame.Table.GetRow(row - 1);

				if (rowAttrib != null) {
					TableItem itemAttrib = rowAttrib[col - 1];

					if (itemAttrib != null) {
						Drawing.MarkerAttrib mrkAttrib = new Drawing.MarkerAttrib(mrkVal);
						mrkAttrib.Pen = GetPen(pen);
						mrkAttrib.Brush = GetBrush(brush);
						mrkAttrib.Filled = filled;

						itemAttrib.Clear ();
						itemAttrib.Add (mrkAttrib);

						UpdateAlias (path, mrkAttrib);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Unlike the other Add methods, this keeps the cell's existing items and replaces only
		/// fill entries. The cell itself, rather than the new fill, is passed to UpdateAlias.
		/// </summary>
		public bool AddTblFillItem(string path, int row, int col, float width) {
			Debug ("AddTblFillItem", FormatTable(path, row, col) + ", width=" + Format(width));

			ITableFrame tableFrame = GetFrame (path) as ITableFrame;
			if (tableFrame != null) {
				Row rowAttrib = tableFrame.Table.GetRow(row - 1);

				if (rowAttrib != null) {
					TableItem itemAttrib = rowAttrib[col - 1];

					if (itemAttrib != null) {
						FillAttrib block;
						// Walking backwards keeps RemoveAt from shifting items not yet visited.
						// For example, with items [text, fill, number, fill], i=3 and then i=1 are
						// removed, leaving [text, number] before the new fill is appended.
						for (int i = itemAttrib.Items.Count - 1; i >= 0; i--) {
							block = itemAttrib.Items[i] as FillAttrib;
							if (block != null) {
								// Remove fill items.
								itemAttrib.Items.RemoveAt(i);
							}
						}

						FillAttrib fillAttrib = new FillAttrib(width);
						itemAttrib.Add (fillAttrib);

						UpdateAlias (path, itemAttrib);
						return true;
					}
				}
			}

			return false;
		}
	}
}
