/*
 * Exercises the sorter, the four packers, Position_Check and the main window. Element_Grid builds
 * small grids shaped like the element list, Pack runs them with fixed table settings, and Rows
 * reads them back as index, X, Y, length, width arrays. Placed_Indexes then checks each placed
 * element's size, bounds and spacing against the input. Position_Check tests feed hand-made rows
 * and compare the turned and merged results as text, and the window tests drive MainForm through
 * named controls and cell edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Packing_two_dimensional_rectangular_elements_at_orthogonal_table.Tests
{
	public class Packing_Tests
	{
		// Six elements (length, width) with indexes 1 to 6, packed on a 600 x 300 table, saw blade 3, every edge cleaned by 5.
		static readonly int[] Six_Elements = {200, 100, 150, 120, 300, 80, 100, 100, 250, 60, 120, 90};
		
		// The element list as the main window holds it: no new-row placeholder, columns index, length, width, area, fitting factor.
		static DataGridView Element_Grid(int[] lengths_and_widths, int empty_rows)
		{
			DataGridView Grid = new DataGridView();
			// Turning off the new-row placeholder matches the window's list, so sorts and packers
			// see only element rows and the requested empty rows.
			Grid.AllowUserToAddRows = false;
			for (int column = 0; column < 5; column++) Grid.Columns.Add("C" + column, "C" + column);
			for (int i = 0; i < lengths_and_widths.Length / 2; i++)
			{
				int length = lengths_and_widths[2 * i], width = lengths_and_widths[2 * i + 1];
				// Indexes start at 1, which Placed_Indexes relies on to find each element's size
				// at 2 * index - 2.
				Grid.Rows.Add((i + 1).ToString(), length.ToString(), width.ToString(), (length * width).ToString(), "0");
			}
			// Rows.Add with a count appends that many empty rows, as the window does at start.
			if (empty_rows > 0) Grid.Rows.Add(empty_rows);
			return Grid;
		}
		
		static DataGridView Pack(int method, DataGridView Elements, bool sort = true)
		{
			// Sorting can be skipped so that a test keeps an empty row between elements.
			if (sort) new Sort_Table().Table_Sort(Elements, "Area");
			// Every packer gets a 600 x 300 table with saw blade 3 and all edges 5, which leaves 5
			// to 595 by 5 to 295 for elements; the optimized one also gets the window's default
			// factors 90 and 10.
			if (method == 1) return new Pack_Elements_Along_Y_Axes_Optimized().Pack_Elements(600, 300, 3, 5, 5, 5, 5, 90, 10, true, true, Elements, "Area");
			if (method == 2) return new Pack_Elements_Along_Y_Axes_By_Index().Pack_Elements(600, 300, 3, 5, 5, 5, 5, true, true, Elements);
			if (method == 3) return new Pack_Elements_Along_X_Axes_By_Index().Pack_Elements(600, 300, 3, 5, 5, 5, 5, true, true, Elements);
			return new Pack_Elements_Along_Y_Axes().Pack_Elements(600, 300, 3, 5, 5, 5, 5, true, true, Elements, "Area");
		}
		
		// Rows of a packed table (its last row is the new-row placeholder) as index, X, Y, length, width.
		static List<int[]> Rows(DataGridView Table)
		{
			List<int[]> rows = new List<int[]>();
			// RowCount - 1 drops the new-row placeholder; grids built by hand below keep it by
			// default, so they read back the same way.
			for (int row = 0; row < Table.RowCount - 1; row++)
				rows.Add(Enumerable.Range(0, 5).Select(column => Int32.Parse(Table[column, row].Value.ToString())).ToArray());
			return rows;
		}
		
		static bool Apart(int[] a, int[] b, int gap)
		{
			// Two rows are apart when one ends at least gap before the other starts along X or Y.
			// For 5 5 270 90 and 5 98 170 120, 5 + 90 + 3 = 98 passes with gap 3.
			return a[1] + a[3] + gap <= b[1] || b[1] + b[3] + gap <= a[1] || a[2] + a[4] + gap <= b[2] || b[2] + b[4] + gap <= a[2];
		}
		
		// Each element is placed once, in its own size, inside the cleaned 600 x 300 table, at least a saw blade from the others, over no unused area.
		static List<int> Placed_Indexes(DataGridView Packed, int[] lengths_and_widths)
		{
			List<int[]> rows = Rows(Packed);
			List<int[]> elements = rows.Where(row => row[0] != 777).ToList();
			foreach (int[] element in elements)
			{
				// Length and width must match the input exactly, so an element placed turned fails
				// here.
				Assert.Equal(lengths_and_widths[2 * element[0] - 2], element[3]);
				Assert.Equal(lengths_and_widths[2 * element[0] - 1], element[4]);
				Assert.True(element[1] >= 5 && element[2] >= 5 && element[1] + element[3] <= 595 && element[2] + element[4] <= 295, "outside the cleaned table: " + string.Join(" ", element));
				foreach (int[] other in rows.Where(other => other != element))
					Assert.True(Apart(element, other, other[0] == 777 ? 0 : 3), "too close: " + string.Join(" ", element) + " / " + string.Join(" ", other));
			}
			List<int> indexes = elements.Select(element => element[0]).OrderBy(index => index).ToList();
			// A duplicate index makes the distinct count smaller than the list.
			Assert.Equal(indexes.Distinct().Count(), indexes.Count);
			return indexes;
		}
		
		// Sorts with a helper of its own, as the main window does, and hands back a weak reference to that helper.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static WeakReference Sort_With_A_New_Helper(DataGridView Elements, string Sort_By)
		{
			// The helper is held only by this frame, and NoInlining keeps it out of the caller's
			// frame, so only references from the grid can keep it alive.
			Sort_Table Helper = new Sort_Table();
			Helper.Table_Sort(Elements, Sort_By);
			return new WeakReference(Helper);
		}
		
		[Theory]
		[InlineData("Area", 3)]
		[InlineData("Length", 1)]
		[InlineData("Width", 2)]
		public void Sort_Table_Sorts_Descending_With_Empty_Rows_Last(string Sort_By, int column)
		{
			// Two trailing empty rows plus one inserted at row 2 give nine rows, with a gap among
			// the elements.
			DataGridView Elements = Element_Grid(Six_Elements, 2);
			Elements.Rows.Insert(2, 1);
			
			WeakReference Helper = Sort_With_A_New_Helper(Elements, Sort_By);
			
			for (int row = 0; row < 6; row++)
			{
				int index = Int32.Parse(Elements[0, row].Value.ToString());
				// Whole rows must move together: each row's length and width still belong to its
				// index.
				Assert.Equal(Six_Elements[2 * index - 2].ToString(), Elements[1, row].Value);
				Assert.Equal(Six_Elements[2 * index - 1].ToString(), Elements[2, row].Value);
				if (row > 0) Assert.True(Int32.Parse(Elements[column, row - 1].Value.ToString()) >= Int32.Parse(Elements[column, row].Value.ToString()));
			}
			// All three empty rows end up after the six elements.
			for (int row = 6; row < 9; row++) Assert.Null(Elements[1, row].Value);
			
			// Sorting the list again leaves nothing of the first sort hanging on the list.
			Sort_With_A_New_Helper(Elements, Sort_By);
			GC.Collect();
			GC.WaitForPendingFinalizers();
			// The first helper must be collected once only the weak reference points to it.
			Assert.False(Helper.IsAlive);
		}
		
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		[InlineData(3)]
		public void Every_Packer_Places_Each_Element_Once_Inside_The_Cleaned_Table(int method)
		{
			Assert.Equal(new[] {1, 2, 3, 4, 5, 6}, Placed_Indexes(Pack(method, Element_Grid(Six_Elements, 0)), Six_Elements));
		}
		
		[Theory]
		[InlineData(2)]
		[InlineData(3)]
		public void Packing_By_Index_Skips_Empty_Rows(int method)
		{
			// Three trailing empty rows; only the two by-index packers are run.
			Assert.Equal(new[] {1, 2, 3, 4, 5, 6}, Placed_Indexes(Pack(method, Element_Grid(Six_Elements, 3)), Six_Elements));
		}
		
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		public void Packing_Along_Y_Axes_Skips_An_Empty_Row_Between_Elements(int method)
		{
			DataGridView Elements = Element_Grid(Six_Elements, 0);
			Elements.Rows.Insert(2, 1);
			// Left unsorted, so the empty row stays between elements 2 and 3.
			Assert.Equal(new[] {1, 2, 3, 4, 5, 6}, Placed_Indexes(Pack(method, Elements, false), Six_Elements));
		}
		
		[Fact]
		public void Packing_Along_Y_Axes_Hands_Back_Each_Unused_Area_Of_A_Merge()
		{
			// The 250 x 74 area above element 4 is handed back to the positions and takes two of the 220 x 30 elements.
			int[] elements = {210, 130, 140, 70, 140, 70, 250, 90, 260, 70, 220, 30, 220, 30, 220, 30, 80, 120, 80, 120, 80, 120};
			// Element 5 (260 x 70) and one of the three 220 x 30 elements stay unplaced.
			Assert.Equal(new[] {1, 2, 3, 4, 6, 8, 9, 10, 11}, Placed_Indexes(Pack(0, Element_Grid(elements, 0)), elements));
		}
		
		// An unused area handed back to the positions no longer counts against the order that left it, so the order that places the most scores best.
		[Theory]
		[InlineData(2, new[] {270, 60, 260, 90, 170, 130, 200, 140, 140, 90, 140, 90, 140, 90}, new[] {1, 2, 3, 4, 6, 7})]
		[InlineData(3, new[] {220, 120, 190, 70, 210, 120, 160, 100, 160, 100, 160, 100, 160, 100}, new[] {1, 3, 5, 6, 7})]
		public void Packing_By_Index_Counts_An_Unused_Area_Handed_Back_Once(int method, int[] elements, int[] placed)
		{
			// Indexes missing from the expected list are the ones left out: 5 for method 2, and 2
			// and 4 for method 3.
			Assert.Equal(placed, Placed_Indexes(Pack(method, Element_Grid(elements, 0)), elements));
		}
		
		[Fact]
		public void Packing_Along_X_Axes_By_Index_Returns_The_Layout_That_Scored_Best()
		{
			// Locking a 170 x 120 element first leaves the least unused area: 270 x 90 at the bottom, both 170 x 120 above it.
			int[] elements = {270, 90, 170, 120, 170, 120};
			List<int[]> placed = Rows(Pack(3, Element_Grid(elements, 0))).Where(row => row[0] != 777).ToList();
			// Element 3 starts a saw blade above element 1 at 5 + 90 + 3 = 98, and element 2
			// starts a saw blade to its right at 5 + 170 + 3 = 178.
			Assert.Equal("1 5 5 270 90|3 5 98 170 120|2 178 98 170 120", string.Join("|", placed.Select(row => string.Join(" ", row))));
		}
		
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		[InlineData(3)]
		public void An_Element_Larger_Than_The_Table_Stays_Unplaced(int method)
		{
			int[] elements = {700, 50, 200, 100};
			// 700 exceeds the 590 usable length between the cleaned edges, so only element 2 is
			// placed.
			Assert.Equal(new[] {2}, Placed_Indexes(Pack(method, Element_Grid(elements, 0)), elements));
		}
		
		[Fact]
		public void Position_Check_Turns_Coordinates_And_Widens_Unused_Areas_Over_Cleaned_Edges()
		{
			DataGridView Packed = Pack(0, Element_Grid(Six_Elements, 0));
			List<int[]> before = Rows(Packed);
			Position_Check Position_Check = new Position_Check();
			
			// Utilization is off, so Check_Position only turns coordinates and widens unused
			// areas, without merging.
			List<int[]> after = Rows(Position_Check.Check_Position(600, 300, 3, 5, 5, 5, 5, false, false, Packed));
			
			int widened_area = 0;
			for (int row = 0; row < before.Count; row++)
			{
				int[] old_row = before[row], new_row = after[row];
				if (old_row[0] != 777)
				{
					// An element keeps X and size while Y becomes -(Y + width), so Y 5 with width
					// 90 turns into -95.
					Assert.Equal(new[] {old_row[0], old_row[1], -(old_row[2] + old_row[4]), old_row[3], old_row[4]}, new_row);
					continue;
				}
				widened_area += new_row[3] * new_row[4] - old_row[3] * old_row[4];
				// An unused area starting at the left cleaned edge, X 5, moves to X 0; one ending
				// at 595 reaches 600, and one ending at 295 gets Y -300.
				Assert.Equal(old_row[1] == 5 ? 0 : old_row[1], new_row[1]);
				if (old_row[1] + old_row[3] == 595) Assert.Equal(600, new_row[1] + new_row[3]);
				if (old_row[2] + old_row[4] == 295) Assert.Equal(-300, new_row[2]);
			}
			Assert.True(widened_area > 0);
			// The cleaned edges cover 600 * 5 * 2 along top and bottom plus 290 * 5 * 2 along the
			// sides, 8900 in all; the reported area is what the widened unused areas leave of it.
			Assert.Equal(600 * 5 * 2 + 290 * 5 * 2 - widened_area, Position_Check.packed_cleaning_table_edges_area);
			
			// A full height unused strip takes the right edge only where it lies at the right edge.
			DataGridView Strips = new DataGridView();
			for (int column = 0; column < 5; column++) Strips.Columns.Add("C" + column, "C" + column);
			// Both strips run from Y 5 to 995, but only the second ends at the right cleaned edge,
			// since 895 + 100 = 995.
			Strips.Rows.Add("777", "300", "5", "100", "990");
			Strips.Rows.Add("777", "895", "5", "100", "990");
			
			Assert.Equal("777 300 -1000 100 995|777 895 -1000 105 1000", string.Join("|", Rows(Position_Check.Check_Position(1000, 1000, 3, 5, 5, 5, 5, false, false, Strips)).Select(row => string.Join(" ", row))));
			// Of the 19900 of edge area, the first strip takes 500 by growing from 990 to 995
			// high, and the second takes 6000 by growing from 100 x 990 to 105 x 1000.
			Assert.Equal(1000 * 5 * 2 + 990 * 5 * 2 - 100 * 5 - (105 * 5 * 2 + 990 * 5), Position_Check.packed_cleaning_table_edges_area);
		}
		
		[Theory]
		[InlineData(true, false, "777 10 -60 203 50|777 10 -250 100 50|777 10 -293 100 40|777 10 -450 100 50|777 114 -450 100 50")]
		[InlineData(false, true, "777 10 -60 100 50|777 113 -60 100 50|777 10 -293 100 93|777 10 -450 100 50|777 114 -450 100 50")]
		public void Utilization_Merges_Unused_Areas_A_Saw_Blade_Apart(bool horizontal, bool vertical, string expected)
		{
			DataGridView Table = new DataGridView();
			for (int column = 0; column < 5; column++) Table.Columns.Add("C" + column, "C" + column);
			// One element and six unused areas with no cleaned edges, so only turning and merging
			// change them.
			Table.Rows.Add("1", "500", "500", "100", "100");
			// These two lie side by side at Y 10, and 10 + 100 + 3 = 113 puts them exactly a saw
			// blade apart.
			Table.Rows.Add("777", "10", "10", "100", "50");
			Table.Rows.Add("777", "113", "10", "100", "50");
			// These two are stacked at X 10, and 200 + 50 + 3 = 253 puts them exactly a saw blade
			// apart.
			Table.Rows.Add("777", "10", "200", "100", "50");
			Table.Rows.Add("777", "10", "253", "100", "40");
			// This pair is 4 apart, since 10 + 100 + 3 = 113 falls short of 114, so it stays
			// separate under either setting.
			Table.Rows.Add("777", "10", "400", "100", "50");
			Table.Rows.Add("777", "114", "400", "100", "50");
			
			List<int[]> rows = Rows(new Position_Check().Check_Position(1000, 1000, 3, 0, 0, 0, 0, horizontal, vertical, Table));
			
			// The element only turns: -(500 + 100) = -600.
			Assert.Equal(new[] {1, 500, -600, 100, 100}, rows[0]);
			// Horizontal merging gives a 203 long area (100 + 3 + 100); vertical merging gives a
			// 93 high area (50 + 3 + 40) at -(200 + 93) = -293.
			Assert.Equal(expected, string.Join("|", rows.Skip(1).Select(row => string.Join(" ", row))));
			
			// Two unused areas alone are merged too.
			DataGridView Two_Areas = new DataGridView();
			for (int column = 0; column < 5; column++) Two_Areas.Columns.Add("C" + column, "C" + column);
			Two_Areas.Rows.Add("777", "10", "10", "100", "50");
			// The second area lies a saw blade to the right at X 113, or a saw blade above at Y 63
			// (10 + 50 + 3), depending on the direction tested.
			Two_Areas.Rows.Add("777", horizontal ? "113" : "10", horizontal ? "10" : "63", "100", "50");
			
			rows = Rows(new Position_Check().Check_Position(1000, 1000, 3, 0, 0, 0, 0, horizontal, vertical, Two_Areas));
			
			// Merged vertically, the 103 high area turns to Y -(10 + 103) = -113.
			Assert.Equal(horizontal ? "777 10 -60 203 50" : "777 10 -113 100 103", string.Join("|", rows.Select(row => string.Join(" ", row))));
		}
		
		static Control Find(Form Form, string Name)
		{
			// Searches child controls by the Name the designer sets; indexing [0] throws if no
			// control has that name.
			return Form.Controls.Find(Name, true)[0];
		}
		
		// Types a value into a cell of the element list as a user does.
		static void Enter(DataGridView Element_List, int column, int row, string text)
		{
			Element_List.CurrentCell = Element_List[column, row];
			Element_List.BeginEdit(true);
			Element_List.EditingControl.Text = text;
			// EndEdit commits the typed text and raises CellEndEdit, so the window's own handler
			// checks the value.
			Element_List.EndEdit();
		}
		
		[Fact]
		public void Main_Window_Sorts_Packs_And_Shows_The_Packed_Area()
		{
			using (MainForm Form = new MainForm(new string[0]))
			{
				Form.Show();
				DataGridView Element_List = (DataGridView)Find(Form, "Element_List");
				for (int i = 0; i < 6; i++)
				{
					// Once both sizes are in, the window's handler gives each row its area and an
					// index from 1 to 6.
					Enter(Element_List, 1, i, Six_Elements[2 * i].ToString());
					Enter(Element_List, 2, i, Six_Elements[2 * i + 1].ToString());
				}
				((ComboBox)Find(Form, "Packing_Method")).SelectedIndex = 3;
				
				((Button)Find(Form, "Pack_Button")).PerformClick();
				
				// Pack sorts by the default Area choice, so the six areas end up descending in the
				// list.
				Assert.Equal(new[] {"24000", "20000", "18000", "15000", "10800", "10000"}, Enumerable.Range(0, 6).Select(row => Element_List[3, row].Value));
				// 97800 is the sum of all six areas, so every element was packed.
				Assert.StartsWith("Packed elements area: 97800 (", Find(Form, "Result_Label").Text);
				Assert.NotNull(((PictureBox)Find(Form, "Drawing_PictureBox")).Image);
			}
		}
		
		[Fact]
		public void Main_Window_Fills_Area_And_Next_Index_And_Clears_A_Bad_Length()
		{
			using (MainForm Form = new MainForm(new string[0]))
			{
				Form.Show();
				DataGridView Element_List = (DataGridView)Find(Form, "Element_List");
				
				Enter(Element_List, 1, 0, "200");
				// Only the length is set, so there is no area yet.
				Assert.Null(Element_List[3, 0].Value);
				Enter(Element_List, 2, 0, "100");
				// Setting Value in code raises no CellEndEdit; this "0 " is read only when row 4
				// is completed.
				Element_List[0, 4].Value = "0 ";
				Enter(Element_List, 2, 4, "30");
				// Row 4's index "0 " counts as unset, and the highest index is 1 from row 0, so
				// row 4 gets 2.
				Enter(Element_List, 1, 4, "40");
				// Non-numeric text and a non-positive number are both cleared.
				Enter(Element_List, 1, 2, "abc");
				Enter(Element_List, 1, 3, "0");
				
				Assert.Equal(new object[] {"1", "200", "100", "20000", "0"}, Enumerable.Range(0, 5).Select(column => Element_List[column, 0].Value));
				Assert.Equal(new object[] {"2", "40", "30", "1200", "0"}, Enumerable.Range(0, 5).Select(column => Element_List[column, 4].Value));
				Assert.Null(Element_List[1, 2].Value);
				Assert.Null(Element_List[1, 3].Value);
			}
		}
	}
}
