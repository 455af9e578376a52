namespace Packing_two_dimensional_rectangular_elements_at_orthogonal_table
{
	partial class MainForm
	{
		System.Windows.Forms.Label Table_Length_Label;
		System.Windows.Forms.NumericUpDown Table_Length;
		System.Windows.Forms.Label Table_Width_Label;
		System.Windows.Forms.NumericUpDown Table_Width;
		System.Windows.Forms.Label Saw_Blade_Thickness_Label;
		System.Windows.Forms.NumericUpDown Saw_Blade_Thickness;
		System.Windows.Forms.Label Cleaning_Left_Table_Edge_Label;
		System.Windows.Forms.NumericUpDown Cleaning_Left_Table_Edge;
		System.Windows.Forms.Label Cleaning_Right_Table_Edge_Label;
		System.Windows.Forms.NumericUpDown Cleaning_Right_Table_Edge;
		System.Windows.Forms.Label Cleaning_Up_Table_Edge_Label;
		System.Windows.Forms.NumericUpDown Cleaning_Up_Table_Edge;
		System.Windows.Forms.Label Cleaning_Down_Table_Edge_Label;
		System.Windows.Forms.NumericUpDown Cleaning_Down_Table_Edge;
		System.Windows.Forms.CheckBox Horizontal_Utilization;
		System.Windows.Forms.CheckBox Vertical_Utilization;
		System.Windows.Forms.Label Sort_By_Label;
		System.Windows.Forms.ComboBox Sort_By;
		System.Windows.Forms.Label Packing_Method_Label;
		System.Windows.Forms.ComboBox Packing_Method;
		System.Windows.Forms.Label Targeted_Fitting_Factor_Label;
		System.Windows.Forms.NumericUpDown Targeted_Fitting_Factor;
		System.Windows.Forms.Label Optimization_Factor_Label;
		System.Windows.Forms.NumericUpDown Optimization_Factor;
		System.Windows.Forms.DataGridView Element_List;
		System.Windows.Forms.Button Pack_Button;
		System.Windows.Forms.Label Result_Label;
		System.Windows.Forms.Panel Drawing_Panel;
		System.Windows.Forms.PictureBox Drawing_PictureBox;
		
		void InitializeComponent()
		{
			this.Table_Length_Label = new System.Windows.Forms.Label();
			this.Table_Length = new System.Windows.Forms.NumericUpDown();
			this.Table_Width_Label = new System.Windows.Forms.Label();
			this.Table_Width = new System.Windows.Forms.NumericUpDown();
			this.Saw_Blade_Thickness_Label = new System.Windows.Forms.Label();
			this.Saw_Blade_Thickness = new System.Windows.Forms.NumericUpDown();
			this.Cleaning_Left_Table_Edge_Label = new System.Windows.Forms.Label();
			this.Cleaning_Left_Table_Edge = new System.Windows.Forms.NumericUpDown();
			this.Cleaning_Right_Table_Edge_Label = new System.Windows.Forms.Label();
			this.Cleaning_Right_Table_Edge = new System.Windows.Forms.NumericUpDown();
			this.Cleaning_Up_Table_Edge_Label = new System.Windows.Forms.Label();
			this.Cleaning_Up_Table_Edge = new System.Windows.Forms.NumericUpDown();
			this.Cleaning_Down_Table_Edge_Label = new System.Windows.Forms.Label();
			this.Cleaning_Down_Table_Edge = new System.Windows.Forms.NumericUpDown();
			this.Horizontal_Utilization = new System.Windows.Forms.CheckBox();
			this.Vertical_Utilization = new System.Windows.Forms.CheckBox();
			this.Sort_By_Label = new System.Windows.Forms.Label();
			this.Sort_By = new System.Windows.Forms.ComboBox();
			this.Packing_Method_Label = new System.Windows.Forms.Label();
			this.Packing_Method = new System.Windows.Forms.ComboBox();
			this.Targeted_Fitting_Factor_Label = new System.Windows.Forms.Label();
			this.Targeted_Fitting_Factor = new System.Windows.Forms.NumericUpDown();
			this.Optimization_Factor_Label = new System.Windows.Forms.Label();
			this.Optimization_Factor = new System.Windows.Forms.NumericUpDown();
			this.Element_List = new System.Windows.Forms.DataGridView();
			this.Pack_Button = new System.Windows.Forms.Button();
			this.Result_Label = new System.Windows.Forms.Label();
			this.Drawing_Panel = new System.Windows.Forms.Panel();
			this.Drawing_PictureBox = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// Table inputs
			// 
			this.Table_Length_Label.Location = new System.Drawing.Point(12, 14);
			this.Table_Length_Label.Size = new System.Drawing.Size(170, 20);
			this.Table_Length_Label.Text = "Table length (X):";
			this.Table_Length.Location = new System.Drawing.Point(190, 12);
			this.Table_Length.Name = "Table_Length";
			this.Table_Length.Size = new System.Drawing.Size(90, 20);
			this.Table_Length.Minimum = 1;
			this.Table_Length.Maximum = 100000;
			this.Table_Length.Value = 1000;
			this.Table_Width_Label.Location = new System.Drawing.Point(12, 40);
			this.Table_Width_Label.Size = new System.Drawing.Size(170, 20);
			this.Table_Width_Label.Text = "Table width (Y):";
			this.Table_Width.Location = new System.Drawing.Point(190, 38);
			this.Table_Width.Name = "Table_Width";
			this.Table_Width.Size = new System.Drawing.Size(90, 20);
			this.Table_Width.Minimum = 1;
			this.Table_Width.Maximum = 100000;
			this.Table_Width.Value = 500;
			this.Saw_Blade_Thickness_Label.Location = new System.Drawing.Point(12, 66);
			this.Saw_Blade_Thickness_Label.Size = new System.Drawing.Size(170, 20);
			this.Saw_Blade_Thickness_Label.Text = "Saw blade thickness:";
			this.Saw_Blade_Thickness.Location = new System.Drawing.Point(190, 64);
			this.Saw_Blade_Thickness.Name = "Saw_Blade_Thickness";
			this.Saw_Blade_Thickness.Size = new System.Drawing.Size(90, 20);
			this.Saw_Blade_Thickness.Maximum = 1000;
			this.Saw_Blade_Thickness.Value = 3;
			this.Cleaning_Left_Table_Edge_Label.Location = new System.Drawing.Point(12, 92);
			this.Cleaning_Left_Table_Edge_Label.Size = new System.Drawing.Size(170, 20);
			this.Cleaning_Left_Table_Edge_Label.Text = "Cleaning left table edge:";
			this.Cleaning_Left_Table_Edge.Location = new System.Drawing.Point(190, 90);
			this.Cleaning_Left_Table_Edge.Name = "Cleaning_Left_Table_Edge";
			this.Cleaning_Left_Table_Edge.Size = new System.Drawing.Size(90, 20);
			this.Cleaning_Left_Table_Edge.Maximum = 1000;
			this.Cleaning_Left_Table_Edge.Value = 5;
			this.Cleaning_Right_Table_Edge_Label.Location = new System.Drawing.Point(12, 118);
			this.Cleaning_Right_Table_Edge_Label.Size = new System.Drawing.Size(170, 20);
			this.Cleaning_Right_Table_Edge_Label.Text = "Cleaning right table edge:";
			this.Cleaning_Right_Table_Edge.Location = new System.Drawing.Point(190, 116);
			this.Cleaning_Right_Table_Edge.Name = "Cleaning_Right_Table_Edge";
			this.Cleaning_Right_Table_Edge.Size = new System.Drawing.Size(90, 20);
			this.Cleaning_Right_Table_Edge.Maximum = 1000;
			this.Cleaning_Right_Table_Edge.Value = 5;
			this.Cleaning_Up_Table_Edge_Label.Location = new System.Drawing.Point(12, 144);
			this.Cleaning_Up_Table_Edge_Label.Size = new System.Drawing.Size(170, 20);
			this.Cleaning_Up_Table_Edge_Label.Text = "Cleaning up table edge:";
			this.Cleaning_Up_Table_Edge.Location = new System.Drawing.Point(190, 142);
			this.Cleaning_Up_Table_Edge.Name = "Cleaning_Up_Table_Edge";
			this.Cleaning_Up_Table_Edge.Size = new System.Drawing.Size(90, 20);
			this.Cleaning_Up_Table_Edge.Maximum = 1000;
			this.Cleaning_Up_Table_Edge.Value = 5;
			this.Cleaning_Down_Table_Edge_Label.Location = new System.Drawing.Point(12, 170);
			this.Cleaning_Down_Table_Edge_Label.Size = new System.Drawing.Size(170, 20);
			this.Cleaning_Down_Table_Edge_Label.Text = "Cleaning down table edge:";
			this.Cleaning_Down_Table_Edge.Location = new System.Drawing.Point(190, 168);
			this.Cleaning_Down_Table_Edge.Name = "Cleaning_Down_Table_Edge";
			this.Cleaning_Down_Table_Edge.Size = new System.Drawing.Size(90, 20);
			this.Cleaning_Down_Table_Edge.Maximum = 1000;
			this.Cleaning_Down_Table_Edge.Value = 5;
			// 
			// Utilization
			// 
			this.Horizontal_Utilization.Location = new System.Drawing.Point(12, 194);
			this.Horizontal_Utilization.Name = "Horizontal_Utilization";
			this.Horizontal_Utilization.Size = new System.Drawing.Size(150, 20);
			this.Horizontal_Utilization.Text = "Horizontal utilization";
			this.Horizontal_Utilization.Checked = true;
			this.Vertical_Utilization.Location = new System.Drawing.Point(165, 194);
			this.Vertical_Utilization.Name = "Vertical_Utilization";
			this.Vertical_Utilization.Size = new System.Drawing.Size(130, 20);
			this.Vertical_Utilization.Text = "Vertical utilization";
			this.Vertical_Utilization.Checked = true;
			// 
			// Sort_By and Packing_Method
			// 
			this.Sort_By_Label.Location = new System.Drawing.Point(12, 222);
			this.Sort_By_Label.Size = new System.Drawing.Size(110, 20);
			this.Sort_By_Label.Text = "Sort by:";
			this.Sort_By.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Sort_By.Items.AddRange(new object[] {"Area", "Length", "Width"});
			this.Sort_By.Location = new System.Drawing.Point(130, 220);
			this.Sort_By.Name = "Sort_By";
			this.Sort_By.Size = new System.Drawing.Size(150, 21);
			this.Packing_Method_Label.Location = new System.Drawing.Point(12, 249);
			this.Packing_Method_Label.Size = new System.Drawing.Size(110, 20);
			this.Packing_Method_Label.Text = "Packing method:";
			this.Packing_Method.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Packing_Method.Items.AddRange(new object[] {"Along Y axes", "Along Y axes optimized", "Along Y axes by index", "Along X axes by index"});
			this.Packing_Method.Location = new System.Drawing.Point(130, 247);
			this.Packing_Method.Name = "Packing_Method";
			this.Packing_Method.Size = new System.Drawing.Size(150, 21);
			// 
			// Optimization inputs
			// 
			this.Targeted_Fitting_Factor_Label.Location = new System.Drawing.Point(12, 276);
			this.Targeted_Fitting_Factor_Label.Size = new System.Drawing.Size(170, 20);
			this.Targeted_Fitting_Factor_Label.Text = "Targeted fitting factor (%):";
			this.Targeted_Fitting_Factor.Location = new System.Drawing.Point(190, 274);
			this.Targeted_Fitting_Factor.Name = "Targeted_Fitting_Factor";
			this.Targeted_Fitting_Factor.Size = new System.Drawing.Size(90, 20);
			this.Targeted_Fitting_Factor.Value = 90;
			this.Optimization_Factor_Label.Location = new System.Drawing.Point(12, 302);
			this.Optimization_Factor_Label.Size = new System.Drawing.Size(170, 20);
			this.Optimization_Factor_Label.Text = "Optimization factor:";
			this.Optimization_Factor.Location = new System.Drawing.Point(190, 300);
			this.Optimization_Factor.Name = "Optimization_Factor";
			this.Optimization_Factor.Size = new System.Drawing.Size(90, 20);
			this.Optimization_Factor.Minimum = 1;
			this.Optimization_Factor.Maximum = 100000;
			this.Optimization_Factor.Value = 10;
			// 
			// Element_List
			// 
			this.Element_List.AllowUserToAddRows = false;
			this.Element_List.AllowUserToDeleteRows = false;
			this.Element_List.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.Element_List.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.Element_List.Columns.Add("Element_Index", "Index");
			this.Element_List.Columns.Add("Element_Length", "Length");
			this.Element_List.Columns.Add("Element_Width", "Width");
			this.Element_List.Columns.Add("Element_Area", "Area");
			this.Element_List.Columns.Add("Element_Fitting_Factor", "Fitting factor");
			this.Element_List.Columns[0].ReadOnly = true;
			this.Element_List.Columns[3].ReadOnly = true;
			this.Element_List.Columns[4].Visible = false;
			this.Element_List.Location = new System.Drawing.Point(12, 328);
			this.Element_List.Name = "Element_List";
			this.Element_List.RowHeadersVisible = false;
			this.Element_List.Size = new System.Drawing.Size(268, 280);
			this.Element_List.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.Element_List_CellEndEdit);
			// 
			// Pack_Button
			// 
			this.Pack_Button.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.Pack_Button.Location = new System.Drawing.Point(12, 616);
			this.Pack_Button.Name = "Pack_Button";
			this.Pack_Button.Size = new System.Drawing.Size(268, 26);
			this.Pack_Button.Text = "Pack";
			this.Pack_Button.Click += new System.EventHandler(this.Pack_Button_Click);
			// 
			// Result_Label
			// 
			this.Result_Label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Result_Label.Location = new System.Drawing.Point(295, 14);
			this.Result_Label.Name = "Result_Label";
			this.Result_Label.Size = new System.Drawing.Size(680, 20);
			// 
			// Drawing_Panel
			// 
			this.Drawing_Panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.Drawing_Panel.AutoScroll = true;
			this.Drawing_Panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Drawing_Panel.Controls.Add(this.Drawing_PictureBox);
			this.Drawing_Panel.Location = new System.Drawing.Point(295, 40);
			this.Drawing_Panel.Name = "Drawing_Panel";
			this.Drawing_Panel.Size = new System.Drawing.Size(680, 602);
			this.Drawing_PictureBox.Location = new System.Drawing.Point(0, 0);
			this.Drawing_PictureBox.Name = "Drawing_PictureBox";
			this.Drawing_PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(990, 654);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.Table_Length_Label, this.Table_Length, this.Table_Width_Label, this.Table_Width,
				this.Saw_Blade_Thickness_Label, this.Saw_Blade_Thickness,
				this.Cleaning_Left_Table_Edge_Label, this.Cleaning_Left_Table_Edge, this.Cleaning_Right_Table_Edge_Label, this.Cleaning_Right_Table_Edge,
				this.Cleaning_Up_Table_Edge_Label, this.Cleaning_Up_Table_Edge, this.Cleaning_Down_Table_Edge_Label, this.Cleaning_Down_Table_Edge,
				this.Horizontal_Utilization, this.Vertical_Utilization, this.Sort_By_Label, this.Sort_By, this.Packing_Method_Label, this.Packing_Method,
				this.Targeted_Fitting_Factor_Label, this.Targeted_Fitting_Factor, this.Optimization_Factor_Label, this.Optimization_Factor,
				this.Element_List, this.Pack_Button, this.Result_Label, this.Drawing_Panel});
			this.Name = "MainForm";
			this.Text = "Packing two-dimensional rectangular elements at orthogonal table";
			this.ResumeLayout(false);
		}
	}
}
