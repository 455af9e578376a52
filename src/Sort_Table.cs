/*
 * Sorts the rows of a passed DataGridView in descending order by a named key column and then
 * restores its display format. Table_Sort stores the grid, pads every value to ten digits so that
 * ordinal string comparison follows numeric order, and attaches Table_SortCompare only while the
 * sort runs. It then converts the values back to plain numbers, blanking rows that carried zero in
 * column 1 or 2.
 */
using System;
using System.Windows.Forms;

namespace Packing_two_dimensional_rectangular_elements_at_orthogonal_table
{
	public class Sort_Table : Form
	{
		DataGridView Table;
		
		public DataGridView Table_Sort(DataGridView Passed_Table, string Sort_By)
		{
			Table = Passed_Table;
			
			// The handler is attached only around this sort and detached right after it, so it
			// affects no other sort on the grid.
			Table.SortCompare +=  new DataGridViewSortCompareEventHandler(this.Table_SortCompare);
			
			Format_Table_Values_For_Sorting();
			
			// Any other Sort_By value sorts nothing, but the values are still padded and unpadded.
			if (Sort_By == "Area") {Table.Sort(Table.Columns[3], System.ComponentModel.ListSortDirection.Descending);}
			else if (Sort_By == "Length") {Table.Sort(Table.Columns[1], System.ComponentModel.ListSortDirection.Descending);}
			else if (Sort_By == "Width") {Table.Sort(Table.Columns[2], System.ComponentModel.ListSortDirection.Descending);}
			
			Table.SortCompare -=  new DataGridViewSortCompareEventHandler(this.Table_SortCompare);
			
			Format_Table_Sorted_Values();
			
			return Table;
		}
		
		void Format_Table_Values_For_Sorting()
		{
			for (int RowIndex = 0; RowIndex < Table.RowCount; RowIndex++)
			{
				// A row missing column 1 or 2 is filled entirely with zeros so that it still
				// parses and compares; the step below turns those zeros back into blanks.
				if (Table[1,RowIndex].Value == null || Table[2,RowIndex].Value == null)
				{
					Table[0,RowIndex].Value = "0000000000";
					Table[1,RowIndex].Value = "0000000000";
					Table[2,RowIndex].Value = "0000000000";
					Table[3,RowIndex].Value = "0000000000";
					Table[4,RowIndex].Value = "0000000000";
				}
				else
				{
					Table[0,RowIndex].Value = Int32.Parse(Table[0,RowIndex].Value.ToString()).ToString("0000000000");
					Table[1,RowIndex].Value = Int32.Parse(Table[1,RowIndex].Value.ToString()).ToString("0000000000");
					Table[2,RowIndex].Value = Int32.Parse(Table[2,RowIndex].Value.ToString()).ToString("0000000000");
					Table[3,RowIndex].Value = Int32.Parse(Table[3,RowIndex].Value.ToString()).ToString("0000000000");
					Table[4,RowIndex].Value = Int32.Parse(Table[4,RowIndex].Value.ToString()).ToString("0000000000");
				}
			}
		}
		
		void Table_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
			// Equal-length padded strings compare ordinally in numeric order, e.g. "0000000090" is
			// less than "0000000100". Ties fall through to columns 1 and 2, and then to column 0.
			e.SortResult = String.CompareOrdinal(e.CellValue1.ToString(), e.CellValue2.ToString());
			
			if (e.SortResult == 0)
			{
				e.SortResult = String.CompareOrdinal(Table.Rows[e.RowIndex1].Cells[1].Value.ToString(), Table.Rows[e.RowIndex2].Cells[1].Value.ToString());
				if (e.SortResult == 0)
				{
					e.SortResult = String.CompareOrdinal(Table.Rows[e.RowIndex1].Cells[2].Value.ToString(), Table.Rows[e.RowIndex2].Cells[2].Value.ToString());
					if (e.SortResult == 0)
					{
						// The row arguments are swapped here compared with the earlier tie-breaks,
						// so the index column orders the opposite way from the key columns.
						e.SortResult = String.CompareOrdinal(Table.Rows[e.RowIndex2].Cells[0].Value.ToString(), Table.Rows[e.RowIndex1].Cells[0].Value.ToString());
					}
				}
			}
			
			e.Handled = true;
		}
		
		void Format_Table_Sorted_Values()
		{
			int RowIndex = 0;
			
			for ( RowIndex = 0; RowIndex < Table.RowCount; RowIndex++ )
			{
				// The index is shown unpadded with a trailing space, e.g. "0000000007" becomes "7
				// ".
				Table[0,RowIndex].Value = Int32.Parse(Table[0,RowIndex].Value.ToString()).ToString() + " ";
				// Any row holding zero in column 1 or 2 is blanked, whether it was filled with
				// zeros by the padding step or held zero to begin with.
				if (Table[1,RowIndex].Value.ToString() == "0000000000" || Table[2,RowIndex].Value.ToString() == "0000000000")
				{
					Table[1,RowIndex].Value =  null;
					Table[2,RowIndex].Value =  null;
					Table[3,RowIndex].Value =  null;
					Table[4,RowIndex].Value =  null;
				}
				else
				{
					Table[1,RowIndex].Value = Int32.Parse(Table[1,RowIndex].Value.ToString()).ToString();
					Table[2,RowIndex].Value = Int32.Parse(Table[2,RowIndex].Value.ToString()).ToString();
					Table[3,RowIndex].Value = Int32.Parse(Table[3,RowIndex].Value.ToString()).ToString();
					Table[4,RowIndex].Value = Int32.Parse(Table[4,RowIndex].Value.ToString()).ToString();
				}
			}
		}
	}
}
