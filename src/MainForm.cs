/*
 * Backs the packing window. The element grid fills in each row's area and index as the user types.
 * The Pack button sorts that grid in place, hands it with the table settings to the packer chosen
 * in Packing_Method, and passes the packer's table through Position_Check. It then draws the
 * result on a bitmap and reports the packed area. Packed rows hold index, X, Y, length and width,
 * and index 777 marks an unused area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Packing_two_dimensional_rectangular_elements_at_orthogonal_table
{
	public partial class MainForm : Form
	{
		public MainForm(string[] args)
		{
			InitializeComponent();
			
			// Rows.Add with a count appends 100 empty rows; the designer turns off user-added
			// rows, so these are the rows the user can fill.
			Element_List.Rows.Add(100);
			// Selecting entry 0 also sets Sort_By.Text to "Area", the text Pack_Button_Click
			// passes to the sort and packers.
			Sort_By.SelectedIndex = 0;
			Packing_Method.SelectedIndex = 0;
		}
		
		void Element_List_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			int value;
			DataGridViewCell Cell = Element_List[e.ColumnIndex, e.RowIndex];
			
			// A cell that is not a positive integer, such as "abc" or "0", is cleared, so the
			// Int32.Parse calls below see only numbers or null.
			if (Cell.Value == null || !Int32.TryParse(Cell.Value.ToString(), out value) || value <= 0)
			{
				Cell.Value = null;
			}
			
			if (Element_List[1, e.RowIndex].Value != null && Element_List[2, e.RowIndex].Value != null)
			{
				// Area is set only once both length and width hold values (200 and 100 give
				// "20000"), and the fitting factor is reset to "0".
				Element_List[3, e.RowIndex].Value = (Int32.Parse(Element_List[1, e.RowIndex].Value.ToString()) * Int32.Parse(Element_List[2, e.RowIndex].Value.ToString())).ToString();
				Element_List[4, e.RowIndex].Value = "0";
				
				// An index that parses to 0 counts as unset; Int32.Parse accepts surrounding white
				// space, so "0 " counts too.
				if (Element_List[0, e.RowIndex].Value == null || Int32.Parse(Element_List[0, e.RowIndex].Value.ToString()) == 0)
				{
					int Highest_Index = 0;
					// The new index is one above the highest in the whole list, so the first
					// completed row gets 1 and the next one 2.
					for (int RowIndex = 0; RowIndex < Element_List.RowCount; RowIndex++)
					{
						if (Element_List[0, RowIndex].Value != null)
						{
							Highest_Index = Math.Max(Highest_Index, Int32.Parse(Element_List[0, RowIndex].Value.ToString()));
						}
					}
					Element_List[0, e.RowIndex].Value = (Highest_Index + 1).ToString();
				}
			}
		}
		
		void Pack_Button_Click(object sender, EventArgs e)
		{
			int Table_length = (int)Table_Length.Value;
			int Table_width = (int)Table_Width.Value;
			int Saw_Blade = (int)Saw_Blade_Thickness.Value;
			int Left_Edge = (int)Cleaning_Left_Table_Edge.Value;
			int Right_Edge = (int)Cleaning_Right_Table_Edge.Value;
			int Up_Edge = (int)Cleaning_Up_Table_Edge.Value;
			int Down_Edge = (int)Cleaning_Down_Table_Edge.Value;
			bool Horizontal = Horizontal_Utilization.Checked;
			bool Vertical = Vertical_Utilization.Checked;
			DataGridView Packed_Table;
			
			// The sort reorders Element_List itself, so the user sees the sorted order after
			// packing.
			new Sort_Table().Table_Sort(Element_List, Sort_By.Text);
			
			// Only the optimized packer uses the fitting and optimization factors; index 0 and any
			// other index fall to the plain Y axes packer.
			if (Packing_Method.SelectedIndex == 1) {Packed_Table = new Pack_Elements_Along_Y_Axes_Optimized().Pack_Elements(Table_length, Table_width, Saw_Blade, Left_Edge, Right_Edge, Up_Edge, Down_Edge, (int)Targeted_Fitting_Factor.Value, (int)Optimization_Factor.Value, Horizontal, Vertical, Element_List, Sort_By.Text);}
			else if (Packing_Method.SelectedIndex == 2) {Packed_Table = new Pack_Elements_Along_Y_Axes_By_Index().Pack_Elements(Table_length, Table_width, Saw_Blade, Left_Edge, Right_Edge, Up_Edge, Down_Edge, Horizontal, Vertical, Element_List);}
			else if (Packing_Method.SelectedIndex == 3) {Packed_Table = new Pack_Elements_Along_X_Axes_By_Index().Pack_Elements(Table_length, Table_width, Saw_Blade, Left_Edge, Right_Edge, Up_Edge, Down_Edge, Horizontal, Vertical, Element_List);}
			else {Packed_Table = new Pack_Elements_Along_Y_Axes().Pack_Elements(Table_length, Table_width, Saw_Blade, Left_Edge, Right_Edge, Up_Edge, Down_Edge, Horizontal, Vertical, Element_List, Sort_By.Text);}
			
			Position_Check Position_Check = new Position_Check();
			// Check_Position turns each Y into -(Y + width) and may widen or merge unused areas;
			// it also sets packed_cleaning_table_edges_area, read for the label below.
			Packed_Table = Position_Check.Check_Position(Table_length, Table_width, Saw_Blade, Left_Edge, Right_Edge, Up_Edge, Down_Edge, Horizontal, Vertical, Packed_Table);
			
			// One extra pixel each way keeps the outline drawn at X = Table_length and Y =
			// Table_width inside the bitmap.
			Bitmap Drawing = new Bitmap(Table_length + 1, Table_width + 1);
			Graphics Table_Graphics = Graphics.FromImage(Drawing);
			Table_Graphics.Clear(Color.White);
			
			int packed_elements_area = 0;
			// The packed table ends with its new-row placeholder, which the loop leaves out.
			for (int RowIndex = 0; RowIndex < Packed_Table.RowCount - 1; RowIndex++)
			{
				int index = Int32.Parse(Packed_Table[0, RowIndex].Value.ToString());
				// Adding Table_width to the turned Y flips the drawing. A 270 x 90 element packed
				// at Y 5 on a 300 wide table comes back with Y -95 and is drawn from 205 to 295.
				Rectangle Element = new Rectangle(Int32.Parse(Packed_Table[1, RowIndex].Value.ToString()), Table_width + Int32.Parse(Packed_Table[2, RowIndex].Value.ToString()), Int32.Parse(Packed_Table[3, RowIndex].Value.ToString()), Int32.Parse(Packed_Table[4, RowIndex].Value.ToString()));
				
				if (index == 777)
				{
					Table_Graphics.FillRectangle(Brushes.LightYellow, Element);
				}
				else
				{
					// Only real elements add to the packed area; unused areas are just shaded.
					packed_elements_area += Element.Width * Element.Height;
					Table_Graphics.DrawRectangle(Pens.Navy, Element);
					Table_Graphics.DrawString(index.ToString(), Font, Brushes.Black, Element.X + 2, Element.Y + 2);
				}
			}
			Table_Graphics.DrawRectangle(Pens.Black, 0, 0, Table_length, Table_width);
			Table_Graphics.Dispose();
			
			if (Drawing_PictureBox.Image != null) {Drawing_PictureBox.Image.Dispose();}
			Drawing_PictureBox.Image = Drawing;
			
			// The table area is multiplied as double, so the percentage holds for tables whose
			// area exceeds int.
			Result_Label.Text = "Packed elements area: " + packed_elements_area + " (" + (100.0 * packed_elements_area / (Table_length * (double)Table_width)).ToString("0.00") + " % of the table), cleaning table edges area: " + Position_Check.packed_cleaning_table_edges_area;
		}
	}
}
