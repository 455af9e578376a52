/*
 * Rebuilds the rectangles listed in a DataGridView so that free cut pieces are merged and extended
 * over the trimmed table border, and measures how much border area stays uncovered. Check_Position
 * stores the grid in the Table field, then optionally runs the horizontal merge and then the
 * vertical merge. It computes the full area of the four border strips and walks the rows. Each row
 * marked 777 that touches a border strip is grown over it, and the absorbed area is subtracted
 * from packed_cleaning_table_edges_area. Every processed row is written back in the ten-digit
 * format with its y coordinate converted to a negative value.
 */
using System;
using System.Windows.Forms;

namespace Packing_two_dimensional_rectangular_elements_at_orthogonal_table
{
	public class Position_Check
	{
		/// <summary>
		/// Ten-digit zero padding used on every value written back; a negative number keeps its
		/// minus sign ahead of the digits, so -1000 becomes "-0000001000".
		/// </summary>
		const string format = "0000000000";
		/// <summary>
		/// Grid shared by all three methods; Check_Position assigns it before calling the merge
		/// helpers, which read it and delete rows from it in place.
		/// </summary>
		DataGridView Table;
		/// <summary>
		/// Border area left uncovered after the last Check_Position call; it is recomputed from
		/// scratch on every call, so values from earlier calls are not kept.
		/// </summary>
		public int packed_cleaning_table_edges_area;
		
		/// <summary>
		/// Column layout read throughout: 0 is the element index, 1 is x, 2 is y, 3 is width and 4
		/// is height. Only rows whose index is 777 are merged or stretched, and the returned grid
		/// is the same object that was passed in.
		/// </summary>
		public DataGridView Check_Position(int Table_Width, int Table_Height, int saw_blade_tickness, int cleaning_left_table_edge, int cleaning_right_table_edge, int cleaning_up_table_edge, int cleaning_down_table_edge, bool horizontal, bool vertical, DataGridView Passed_Table)
		{
			Table = Passed_Table;
			
			// Both merges compare the stored, unconverted coordinates, so they must run before the
			// loop below rewrites y. The horizontal pass runs first, so the vertical pass sees the
			// widths it has already combined.
			if (horizontal)
			{
				Check_Utilization_Horizontal(saw_blade_tickness);
			}
			
			if (vertical)
			{
				Check_Utilization_Vertical(saw_blade_tickness);
			}
			
			// The top and bottom strips span the full width, and the side strips span only the
			// height left between them, so the corners are counted once. For example, a 2000 x
			// 1000 table with edges left 10, right 10, up 20 and down 20 gives 2000*20 + 2000*20 +
			// 960*10 + 960*10 = 99200.
			packed_cleaning_table_edges_area = Table_Width*cleaning_down_table_edge + Table_Width*cleaning_up_table_edge + (Table_Height - (cleaning_up_table_edge + cleaning_down_table_edge))*cleaning_left_table_edge + (Table_Height - (cleaning_up_table_edge + cleaning_down_table_edge))*cleaning_right_table_edge;
			
			int Table_Left_End_X = 0;
			// The far table edge in the negated y system, which is the value a row's y takes once
			// it is stretched to reach that edge.
			int Table_Lower_End_Y = 0 - Table_Height;
			
			int element_width;
			int element_height;
			int element_coordinate_x;
			int element_coordinate_y;
			
			int count_k=0;
			int k=0;
			int Current_Element_Index = 0;
			// The last grid row is excluded from the loop, so at least two rows are needed before
			// anything is processed.
			count_k = Table.RowCount - 1;
			if (count_k > 0)
			{
				k=0;
				for (k=0; k<=count_k-1; k++)
				{
					Current_Element_Index = 0;
					// Columns 0 to 4 of each scanned row must hold integer text; Int32.Parse
					// throws on anything else.
					Current_Element_Index = Int32.Parse(Table[0,k].Value.ToString());
					
					element_width = Int32.Parse(Table[3,k].Value.ToString());
					element_height = Int32.Parse(Table[4,k].Value.ToString());
					element_coordinate_x = Int32.Parse(Table[1,k].Value.ToString());
					// Stored y is turned into the negative of the element's far edge. For example,
					// a stored y of 100 with a height of 300 becomes -400.
					element_coordinate_y = 0 - Int32.Parse(Table[2,k].Value.ToString()) - element_height;
					
					if (Current_Element_Index == 777)
					{
						// The element exactly fills the area inside all four border strips, so it
						// is expanded to the whole table and no uncovered border area remains.
						if (element_coordinate_x == Table_Left_End_X + cleaning_left_table_edge && element_coordinate_y == 0 - (Table_Height - cleaning_down_table_edge) && element_width == Table_Width - cleaning_left_table_edge - cleaning_right_table_edge && element_height == Table_Height - cleaning_down_table_edge - cleaning_up_table_edge)
						{
							element_coordinate_x = Table_Left_End_X;
							element_coordinate_y = Table_Lower_End_Y;
							element_width = Table_Width;
							element_height = Table_Height;
							
							packed_cleaning_table_edges_area = 0;
							
							Table[1,k].Value = element_coordinate_x.ToString(format);
							Table[2,k].Value = element_coordinate_y.ToString(format);
							Table[3,k].Value = element_width.ToString(format);
							Table[4,k].Value = element_height.ToString(format);
						}
						// This test is not chained to the one above with else, so it and the chain
						// below run again on whatever values that branch set. Here the element
						// spans the full inner width, and its far edge lies at the up strip; it is
						// widened to the table width and extended over the up strip.
						if (element_coordinate_x == Table_Left_End_X + cleaning_left_table_edge && element_width == Table_Width - cleaning_left_table_edge - cleaning_right_table_edge && element_coordinate_y == 0 - (Table_Height - cleaning_up_table_edge))
						{
							element_coordinate_x = Table_Left_End_X;
							element_coordinate_y = 0 - Table_Height;
							element_width = Table_Width;
							element_height += cleaning_up_table_edge;
							
							// With W 2000, edges left 10, right 10 and up 20, and a new height of
							// 520, this subtracts 1980*20 + 520*10 + 520*10 = 50000.
							packed_cleaning_table_edges_area -= (element_width - (cleaning_left_table_edge + cleaning_right_table_edge))*cleaning_up_table_edge + element_height*cleaning_left_table_edge + element_height*cleaning_right_table_edge;
							
							Table[1,k].Value = element_coordinate_x.ToString(format);
							Table[2,k].Value = element_coordinate_y.ToString(format);
							Table[3,k].Value = element_width.ToString(format);
							Table[4,k].Value = element_height.ToString(format);
						}
						else
						{
							// The element spans the full inner height and touches the right strip.
							// It is stretched to the full table height and over the right strip,
							// and the areas of both end strips plus the right strip are
							// subtracted.
							if (element_coordinate_y == 0 - (Table_Height - cleaning_up_table_edge) && element_height == Table_Height - cleaning_down_table_edge - cleaning_up_table_edge && element_coordinate_x + element_width + cleaning_right_table_edge == Table_Width)
							{
								element_coordinate_y = 0 - Table_Height;
								element_width += cleaning_right_table_edge;
								element_height = Table_Height;
								
								packed_cleaning_table_edges_area -= element_width*cleaning_down_table_edge + element_width*cleaning_up_table_edge + (element_height - (cleaning_down_table_edge + cleaning_up_table_edge))*cleaning_right_table_edge;
								
								Table[1,k].Value = element_coordinate_x.ToString(format);
								Table[2,k].Value = element_coordinate_y.ToString(format);
								Table[3,k].Value = element_width.ToString(format);
								Table[4,k].Value = element_height.ToString(format);
							}
							else
							{
								// Corner case: the element touches the left strip at x and the
								// down strip at y + height, so it takes over both strips. The
								// subtracted area covers only the element's own share of each
								// strip.
								if (element_coordinate_x == cleaning_left_table_edge && element_coordinate_y + element_height == 0 - cleaning_down_table_edge)
								{
									element_coordinate_x -= cleaning_left_table_edge;
									element_height += cleaning_down_table_edge;
									element_width += cleaning_left_table_edge;
									
									packed_cleaning_table_edges_area -= (element_width - cleaning_left_table_edge)*cleaning_down_table_edge + element_height*cleaning_left_table_edge;
									
									Table[1,k].Value = element_coordinate_x.ToString(format);
									Table[2,k].Value = element_coordinate_y.ToString(format);
									Table[3,k].Value = element_width.ToString(format);
									Table[4,k].Value = element_height.ToString(format);
								}
								else
								{
									// Corner case for the right and down strips. It grows only in
									// width and height because x and the converted y already sit
									// at the element's starting side.
									if (element_coordinate_x + element_width + cleaning_right_table_edge == Table_Width && element_coordinate_y + element_height == 0 - cleaning_down_table_edge)
									{
										element_height += cleaning_down_table_edge;
										element_width += cleaning_right_table_edge;
										
										packed_cleaning_table_edges_area -= (element_width - cleaning_right_table_edge)*cleaning_down_table_edge + element_height*cleaning_right_table_edge;
										
										Table[1,k].Value = element_coordinate_x.ToString(format);
										Table[2,k].Value = element_coordinate_y.ToString(format);
										Table[3,k].Value = element_width.ToString(format);
										Table[4,k].Value = element_height.ToString(format);
									}
									else
									{
										// Corner case for the right and up strips: its far y edge
										// minus the up strip reaches -Table_Height, so y moves out
										// to that edge as height grows.
										if (element_coordinate_x + element_width + cleaning_right_table_edge == Table_Width && element_coordinate_y - cleaning_up_table_edge == 0 - Table_Height)
										{
											element_coordinate_y -= cleaning_up_table_edge;
											element_height += cleaning_up_table_edge;
											element_width += cleaning_right_table_edge;
											
											packed_cleaning_table_edges_area -= (element_width - cleaning_right_table_edge)*cleaning_up_table_edge + element_height*cleaning_right_table_edge;
											
											Table[1,k].Value = element_coordinate_x.ToString(format);
											Table[2,k].Value = element_coordinate_y.ToString(format);
											Table[3,k].Value = element_width.ToString(format);
											Table[4,k].Value = element_height.ToString(format);
										}
										else
										{
											// Corner case for the left and up strips: both x and y
											// move back by the strip widths while width and height
											// grow by the same amounts.
											if (element_coordinate_x == cleaning_left_table_edge && element_coordinate_y - cleaning_up_table_edge == 0 - Table_Height)
											{
												element_coordinate_x -= cleaning_left_table_edge;
												element_coordinate_y -= cleaning_up_table_edge;
												element_height += cleaning_up_table_edge;
												element_width += cleaning_left_table_edge;
												
												packed_cleaning_table_edges_area -= (element_width - cleaning_left_table_edge)*cleaning_up_table_edge + element_height*cleaning_left_table_edge;
												
												Table[1,k].Value = element_coordinate_x.ToString(format);
												Table[2,k].Value = element_coordinate_y.ToString(format);
												Table[3,k].Value = element_width.ToString(format);
												Table[4,k].Value = element_height.ToString(format);
											}
											else
											{
												// Single-strip cases follow, tested only after all
												// the corner cases have failed. For a left-strip hit
												// with height 300 and left edge 10, 3000 is
												// subtracted.
												if (element_coordinate_x == cleaning_left_table_edge)
												{
													element_coordinate_x -= cleaning_left_table_edge;
													element_width += cleaning_left_table_edge;
													
													packed_cleaning_table_edges_area -= element_height*cleaning_left_table_edge;
													
													Table[1,k].Value = element_coordinate_x.ToString(format);
													Table[2,k].Value = element_coordinate_y.ToString(format);
													Table[3,k].Value = element_width.ToString(format);
													
													Table[4,k].Value = element_height.ToString(format);
												}
												else
												{
													// The element ends exactly at the right strip, so
													// only its width grows; x stays the same.
													if (element_coordinate_x + element_width  + cleaning_right_table_edge == Table_Width)
													{
														element_width += cleaning_right_table_edge;
														
														packed_cleaning_table_edges_area -= element_height*cleaning_right_table_edge;
														
														Table[1,k].Value = element_coordinate_x.ToString(format);
														Table[2,k].Value = element_coordinate_y.ToString(format);
														Table[3,k].Value = element_width.ToString(format);
														Table[4,k].Value = element_height.ToString(format);
													}
													else
													{
														// The element's converted y lies one up strip away
														// from the far table edge, so it moves out to that
														// edge.
														if (element_coordinate_y - cleaning_up_table_edge == 0 - Table_Height)
														{
															element_coordinate_y -= cleaning_up_table_edge;
															element_height += cleaning_up_table_edge;
															
															packed_cleaning_table_edges_area -= element_width*cleaning_up_table_edge;
															
															Table[1,k].Value = element_coordinate_x.ToString(format);
															Table[2,k].Value = element_coordinate_y.ToString(format);
															Table[3,k].Value = element_width.ToString(format);
															Table[4,k].Value = element_height.ToString(format);
														}
														else
														{
															// With the y conversion, y + height equals minus the
															// stored y, so this matches an element whose stored
															// y equals the down strip width.
															if (element_coordinate_y + element_height == 0 - cleaning_down_table_edge)
															{
																element_height += cleaning_down_table_edge;
																
																packed_cleaning_table_edges_area -= element_width*cleaning_down_table_edge;
																
																Table[1,k].Value = element_coordinate_x.ToString(format);
																Table[2,k].Value = element_coordinate_y.ToString(format);
																Table[3,k].Value = element_width.ToString(format);
																Table[4,k].Value = element_height.ToString(format);
															}
															else
															{
																// A 777 row that touches no strip is still written
																// back, so its y is stored in the converted,
																// negative form like every other row.
																Table[1,k].Value = element_coordinate_x.ToString(format);
																Table[2,k].Value = element_coordinate_y.ToString(format);
																Table[3,k].Value = element_width.ToString(format);
																Table[4,k].Value = element_height.ToString(format);
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Rows without the 777 marker are never stretched, but their y is
						// converted too, so all processed rows share one coordinate system.
						Table[1,k].Value = element_coordinate_x.ToString(format);
						Table[2,k].Value = element_coordinate_y.ToString(format);
						Table[3,k].Value = element_width.ToString(format);
						Table[4,k].Value = element_height.ToString(format);
					}
				}
			}
			
			return Table;
		}
		
		/// <summary>
		/// Joins pairs of 777 rows that lie in the same row band and sit side by side with exactly
		/// one saw kerf between them into one row. After each join the scan restarts from the first
		/// row, and it stops only after a full pass finds nothing to join.
		/// </summary>
		void Check_Utilization_Horizontal(int saw_blade_tickness)
		{
			int element_width;
			int element_height;
			int element_coordinate_x;
			int element_coordinate_y;
			
			int element_width_2;
			int element_height_2;
			int element_coordinate_x_2;
			int element_coordinate_y_2;
			
			bool pass_is_done = false;
			
			int count_k=0;
			int k=0;
			int j=0;
			
			int current_element_index=0;
			int current_element_index_2=0;
			
			count_k = Table.RowCount - 1;
			// count_k excludes the last grid row, so this needs at least two data rows to form a
			// pair.
			if (count_k > 1)
			{
				while (! pass_is_done)
				{
					pass_is_done = true;
					k=0;
					// k stops one row short because j always starts after k; each unordered pair
					// is therefore checked once, in both left-right orders below.
					for (k=0; k<=count_k-2; k++)
					{
						current_element_index = 0;
						current_element_index = Int32.Parse(Table[0,k].Value.ToString());
						
						if (current_element_index == 777)
						{
							element_width = Int32.Parse(Table[3,k].Value.ToString());
							element_height = Int32.Parse(Table[4,k].Value.ToString());
							element_coordinate_x = Int32.Parse(Table[1,k].Value.ToString());
							element_coordinate_y = Int32.Parse(Table[2,k].Value.ToString());
							
							pass_is_done = true;
							
							j=0;
							for (j=k+1; j<=count_k-1; j++)
							{
								current_element_index_2 = 0;
								current_element_index_2 = Int32.Parse(Table[0,j].Value.ToString());
								
								if (current_element_index_2 == 777)
								{
									element_width_2 = Int32.Parse(Table[3,j].Value.ToString());
									element_height_2 = Int32.Parse(Table[4,j].Value.ToString());
									element_coordinate_x_2 = Int32.Parse(Table[1,j].Value.ToString());
									element_coordinate_y_2 = Int32.Parse(Table[2,j].Value.ToString());
									
									// The rows must share the same y and the same height, so that
									// the joined rectangle stays a rectangle.
									if (element_coordinate_y == element_coordinate_y_2 && element_height == element_height_2)
									{
										// When k lies to the left, the joined width runs from k's
										// x to j's right edge and includes the kerf. For example,
										// x 0 with width 500, kerf 4, and x2 504 with width 300
										// give 804.
										if (element_coordinate_x + element_width + saw_blade_tickness == element_coordinate_x_2)
										{
											element_width = element_coordinate_x_2 - element_coordinate_x + element_width_2;
											
											Table[1,k].Value = element_coordinate_x.ToString(format);
											Table[2,k].Value = element_coordinate_y.ToString(format);
											Table[3,k].Value = element_width.ToString(format);
											Table[4,k].Value = element_height.ToString(format);
											
											// Deleting j shifts the later rows down. Setting j and
											// k to the new count ends both for loops, and clearing
											// pass_is_done starts a fresh pass over the changed
											// indices.
											Table.Rows.RemoveAt(j);
											count_k = count_k - 1;
											j = count_k;
											k = count_k;
											pass_is_done = false;
											
										}
										else
										{
											// Mirror case in which j lies to the left: j keeps its
											// x and absorbs k, and k's row is deleted instead.
											if (element_coordinate_x_2 + element_width_2 + saw_blade_tickness == element_coordinate_x)
											{
												element_width_2 = element_coordinate_x - element_coordinate_x_2 + element_width;
												
												Table[1,j].Value = element_coordinate_x_2.ToString(format);
												Table[2,j].Value = element_coordinate_y_2.ToString(format);
												Table[3,j].Value = element_width_2.ToString(format);
												Table[4,j].Value = element_height_2.ToString(format);
												
												Table.Rows.RemoveAt(k);
												count_k = count_k - 1;
												j = count_k;
												k = count_k;
												pass_is_done = false;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The same join-and-restart scheme as the horizontal pass, applied to columns. Rows must
		/// share x and width, and they must be stacked along y with one kerf between them.
		/// </summary>
		void Check_Utilization_Vertical(int saw_blade_tickness)
		{
			int element_width;
			int element_height;
			int element_coordinate_x;
			int element_coordinate_y;
			
			int element_width_2;
			int element_height_2;
			int element_coordinate_x_2;
			int element_coordinate_y_2;
			
			bool pass_is_done= false;
			
			int count_k=0;
			int k=0;
			int j=0;
			
			int current_element_index=0;
			int current_element_index_2=0;
			
			count_k = Table.RowCount - 1;
			
			if (count_k > 1)
			{
				while (! pass_is_done)
				{
					pass_is_done = true;
					k=0;
					for (k=0; k<=count_k-2; k++)
					{
						current_element_index = 0;
						current_element_index = Int32.Parse(Table[0,k].Value.ToString());
						
						if (current_element_index == 777)
						{
							element_width = Int32.Parse(Table[3,k].Value.ToString());
							element_height = Int32.Parse(Table[4,k].Value.ToString());
							element_coordinate_x = Int32.Parse(Table[1,k].Value.ToString());
							element_coordinate_y = Int32.Parse(Table[2,k].Value.ToString());
							
							pass_is_done = true;
							
							j=0;
							for (j=k+1; j<=count_k-1; j++)
							{
								current_element_index_2 = 0;
								current_element_index_2 = Int32.Parse(Table[0,j].Value.ToString());
								
								if (current_element_index_2 == 777)
								{
									element_width_2 = Int32.Parse(Table[3,j].Value.ToString());
									element_height_2 = Int32.Parse(Table[4,j].Value.ToString());
									element_coordinate_x_2 = Int32.Parse(Table[1,j].Value.ToString());
									element_coordinate_y_2 = Int32.Parse(Table[2,j].Value.ToString());
									
									if (element_coordinate_x == element_coordinate_x_2 && element_width == element_width_2)
									{
										// When k comes first along y, its new height runs from its
										// own y to j's far edge. For example, y 0 with height 200,
										// kerf 4, and y2 204 with height 100 give 304.
										if (element_coordinate_y + element_height + saw_blade_tickness == element_coordinate_y_2)
										{
											element_height = element_coordinate_y_2 - element_coordinate_y + element_height_2;
											
											Table[1,k].Value = element_coordinate_x.ToString(format);
											Table[2,k].Value = element_coordinate_y.ToString(format);
											Table[3,k].Value = element_width.ToString(format);
											Table[4,k].Value = element_height.ToString(format);
											
											Table.Rows.RemoveAt(j);
											count_k = count_k - 1;
											j = count_k;
											k = count_k;
											pass_is_done = false;
										}
										else
										{
											if (element_coordinate_y_2 + element_height_2 + saw_blade_tickness == element_coordinate_y)
											{
												element_height_2 = element_coordinate_y - element_coordinate_y_2 + element_height;
												
												Table[1,j].Value = element_coordinate_x_2.ToString(format);
												Table[2,j].Value = element_coordinate_y_2.ToString(format);
												Table[3,j].Value = element_width_2.ToString(format);
												Table[4,j].Value = element_height_2.ToString(format);
												
												// Deleting k moves j's row up by one index, which is
												// harmless only because both loops are ended and the
												// pass starts over.
												Table.Rows.RemoveAt(k);
												count_k = count_k - 1;
												j = count_k;
												k = count_k;
												pass_is_done = false;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
