/*
 * Lays rectangular elements from an input grid onto a table and returns a grid that lists where
 * each element goes and which regions stay empty. The table is first trimmed by cleaning margins
 * on all four sides. Pack_Elements runs a full greedy packing for every pair of a locked first
 * element and a rotation start index. It scores each run by the area recorded as unused, then
 * reruns the best pair to build the result. Each run shares three grids: ELEMENT_LIST holds the
 * elements still to place, POSITION_LIST holds the free rectangles, and TABLE_LIST collects
 * placements plus rows marked "777" for empty regions; between placements, the Check_Utilization
 * methods merge touching "777" rows before Copy_777_Positions turns them back into free positions.
 */
using System;
using System.Windows.Forms;

namespace Packing_two_dimensional_rectangular_elements_at_orthogonal_table
{
    /// <summary>
    /// Every working value is an instance field, so one instance serves one Pack_Elements call at a
    /// time. Each call rebuilds the grids and resets the counters before packing starts.
    /// </summary>
    public class Pack_Elements_Along_X_Axes_By_Index
    {
        /// <summary>
        /// Ten-digit zero padding makes the ordinal string comparisons in E_SortCompare and
        /// P_SortCompare order non-negative numbers as numbers. For example, "0000000050" sorts
        /// before "0000000400", whereas unpadded "50" would sort after "400". Any value those
        /// comparers see must be written with this format.
        /// </summary>
        private const string format = "0000000000";

        /// <summary>
        /// Elements not yet placed in the current run. Columns are index, length, width, area,
        /// fitting factor and per-run sort index, all held as padded strings.
        /// </summary>
        private DataGridView ELEMENT_LIST;

        /// <summary>
        /// Free rectangles waiting to be filled, stored as X, Y, length and width. After each sort,
        /// row 0 is the one filled next.
        /// </summary>
        private DataGridView POSITION_LIST;

        /// <summary>
        /// Output rows: the element index (or "777" for a region left empty), then X, Y, length and
        /// width. This grid is what Pack_Elements returns.
        /// </summary>
        private DataGridView TABLE_LIST;

        /// <summary>
        /// Usable table length, which is Table_length minus the left and right cleaning margins
        /// once the first position is set up.
        /// </summary>
        private int Tl;

        /// <summary>
        /// Usable table width, which is Table_width minus the upper and lower cleaning margins.
        /// </summary>
        private int Tw;

        /// <summary>
        /// Number of element rows still in ELEMENT_LIST; the placement loop runs while it is above
        /// zero. It is also reused as the row index when leftover positions are written out.
        /// </summary>
        private int n;

        /// <summary>
        /// Number of positions waiting in POSITION_LIST; the inner placement loop stops when it
        /// reaches zero.
        /// </summary>
        private int k;

        /// <summary>
        /// Index of the next TABLE_LIST row to fill; each Rows.Add is followed by writes at this
        /// index and then an increment.
        /// </summary>
        private int p;

        /// <summary>
        /// Shared loop index for scans over ELEMENT_LIST and the input grid.
        /// </summary>
        private int i;

        /// <summary>
        /// Packing passes left, starting at 2; the second pass only runs when a utilization flag is
        /// set and elements remain.
        /// </summary>
        private int j;

        /// <summary>
        /// Element index of the element just placed, used to find and remove its rows.
        /// </summary>
        private int x;

        /// <summary>
        /// Length of the element being scored or placed; the split step uses the placed element's
        /// value.
        /// </summary>
        private int l;

        /// <summary>
        /// Width of the element being scored or placed.
        /// </summary>
        private int w;

        /// <summary>
        /// Area read from ELEMENT_LIST while scanning for an element small enough for a new region.
        /// </summary>
        private int a;

        /// <summary>
        /// Fitting factor from 0 to 3: 0 when the element does not fit the current position,
        /// otherwise 1 plus one for each side that matches the position exactly.
        /// </summary>
        private int f;

        /// <summary>
        /// Length of the candidate element being checked against a new region.
        /// </summary>
        private int Lmin;

        /// <summary>
        /// Width of the candidate element being checked against a new region.
        /// </summary>
        private int Wmin;

        /// <summary>
        /// The X11 group describes the region to the right of the placed element: origin, length up
        /// to the usable right edge, width, and area.
        /// </summary>
        private int X11;

        private int Y11;

        private int L11;

        private int W11;

        private int A11;

        /// <summary>
        /// The X12 group describes the strip above the placed element, with the same layout as the
        /// X11 group.
        /// </summary>
        private int X12;

        private int Y12;

        private int L12;

        private int W12;

        private int A12;

        /// <summary>
        /// X origin of the position being filled, taken from POSITION_LIST row 0.
        /// </summary>
        private int p_X;

        /// <summary>
        /// Y origin of the position being filled.
        /// </summary>
        private int p_Y;

        /// <summary>
        /// Length of the position being filled.
        /// </summary>
        private int Pl;

        /// <summary>
        /// Width of the position being filled.
        /// </summary>
        private int Pw;

        /// <summary>
        /// Result of the last region check. After the strip-above check, false means the strip
        /// exists but no remaining element fits it.
        /// </summary>
        private bool P_ok;

        // optimization variables
        private int sort_index;

        /// <summary>
        /// Sort index of the trial with the smallest unused_area so far. It stays at 0 if no trial
        /// beats the starting value.
        /// </summary>
        private int best_sort_index;

        /// <summary>
        /// Row of Elements whose element is given sort index 0 in the current trial.
        /// </summary>
        private int locked_element;

        /// <summary>
        /// Locked row of the trial with the smallest unused_area so far.
        /// </summary>
        private int best_locked_element;

        /// <summary>
        /// Sum of the areas of elements placed in the current trial run.
        /// </summary>
        private int packed_elements_area;

        /// <summary>
        /// Holds the smallest unused_area seen so far, not a packed area. It starts at the full
        /// table area Table_length * Table_width.
        /// </summary>
        private int best_packed_elements_area;

        /// <summary>
        /// Area written as "777" in the current run, minus the area of regions that
        /// Copy_777_Positions moves back into POSITION_LIST.
        /// </summary>
        private int unused_area;

        /// <summary>
        /// Creates three fresh grids whose column order the rest of the class reads by index.
        /// ELEMENT_LIST has columns 0–5, POSITION_LIST 0–3 and TABLE_LIST 0–4. Each call replaces
        /// the grids from a previous call.
        /// </summary>
        private void Initialize_Tables()
        {
            this.ELEMENT_LIST = new DataGridView();
            this.ELEMENT_LIST.Columns.Add("E_Index", "Element index");
            this.ELEMENT_LIST.Columns.Add("E_Length", "Element length");
            this.ELEMENT_LIST.Columns.Add("E_Width", "Element width");
            this.ELEMENT_LIST.Columns.Add("E_Area", "Element area");
            this.ELEMENT_LIST.Columns.Add("E_Fitting", "Element fiting faktor");
            this.ELEMENT_LIST.Columns.Add("E_S_Index", "Element sort index");
            // With this handler attached, every ELEMENT_LIST sort, whether on column 3 or column
            // 4, goes through E_SortCompare.
            this.ELEMENT_LIST.SortCompare += this.E_SortCompare;
            this.POSITION_LIST = new DataGridView();
            this.POSITION_LIST.Columns.Add("P_X", "Position X");
            this.POSITION_LIST.Columns.Add("P_Y", "Position Y");
            this.POSITION_LIST.Columns.Add("P_Length", "Position length");
            this.POSITION_LIST.Columns.Add("P_Width", "Position width");
            // Every POSITION_LIST sort goes through P_SortCompare, which adds the X tiebreak.
            this.POSITION_LIST.SortCompare += this.P_SortCompare;
            this.TABLE_LIST = new DataGridView();
            this.TABLE_LIST.Columns.Add("E_I", "Element index");
            this.TABLE_LIST.Columns.Add("E_X", "Element X");
            this.TABLE_LIST.Columns.Add("E_Y", "Element Y");
            this.TABLE_LIST.Columns.Add("E_Length", "Element length");
            this.TABLE_LIST.Columns.Add("E_Width", "Element width");
        }

        /// <summary>
        /// Zeroes every per-run working field. The sort_index, locked_element and best_* fields are
        /// set in Pack_Elements instead, and so is unused_area at the start of each trial.
        /// </summary>
        private void Initialize_Variables()
        {
            this.Tl = 0;
            this.Tw = 0;
            this.n = 0;
            this.k = 0;
            this.p = 0;
            this.i = 0;
            this.j = 0;
            this.x = 0;
            this.l = 0;
            this.w = 0;
            this.a = 0;
            this.f = 0;
            this.Lmin = 0;
            this.Wmin = 0;
            this.X11 = 0;
            this.Y11 = 0;
            this.L11 = 0;
            this.W11 = 0;
            this.A11 = 0;
            this.X12 = 0;
            this.Y12 = 0;
            this.L12 = 0;
            this.W12 = 0;
            this.A12 = 0;
            this.p_X = 0;
            this.p_Y = 0;
            this.Pl = 0;
            this.Pw = 0;
            this.P_ok = false;
        }

        /// <summary>
        /// Compares the sorted column as padded strings and breaks ties by column 5, with the two
        /// rows swapped. The grid applies the chosen direction to the result, so the swap makes the
        /// tiebreak run the other way. Under the Descending sorts used here, the row with the lower
        /// sort index wins a tie. For example, two rows with factor 2 and sort indices 0 and 3 put
        /// index 0 first, which favours the locked element.
        /// </summary>
        private void E_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Column 5 is unique within a run, so every sort reaches a full order that does not
            // depend on the previous row order.
            e.SortResult = string.CompareOrdinal(e.CellValue1.ToString(), e.CellValue2.ToString());
            if (e.SortResult == 0)
                e.SortResult = string.CompareOrdinal(this.ELEMENT_LIST.Rows[e.RowIndex2].Cells[5].Value.ToString(), this.ELEMENT_LIST.Rows[e.RowIndex1].Cells[5].Value.ToString());
            // Setting Handled makes the grid use SortResult instead of its own comparison.
            e.Handled = true;
        }

        /// <summary>
        /// Compares the sorted column and breaks ties by column 0 (X) in the same direction. Under
        /// the Ascending sort on Y, row 0 becomes the lowest position, leftmost among equal Y. For
        /// example, (X 400, Y 0) precedes (X 10, Y 200), which precedes (X 600, Y 200).
        /// </summary>
        private void P_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = string.CompareOrdinal(e.CellValue1.ToString(), e.CellValue2.ToString());
            if (e.SortResult == 0)
                e.SortResult = string.CompareOrdinal(this.POSITION_LIST.Rows[e.RowIndex1].Cells[0].Value.ToString(), this.POSITION_LIST.Rows[e.RowIndex2].Cells[0].Value.ToString());
            e.Handled = true;
        }

        /// <summary>
        /// Elements must have the index, length, width, area and fitting value in columns 0–4, each
        /// parseable by int.Parse. In trial runs, a row whose length cell is null is skipped. For
        /// each locked row and sort_index it packs fully, keeping only unused_area, then repeats
        /// the best pair and returns TABLE_LIST. Coordinates are measured from the left and lower
        /// table edges.
        /// </summary>
        public DataGridView Pack_Elements(int Table_length, int Table_width, int Saw_Blade_Thickness, int Cleaning_Left_Table_Edge, int Cleaning_Right_Table_Edge, int Cleaning_Up_Table_Edge, int Cleaning_Down_Table_Edge, bool Horizontal_Utilization, bool Vertical_Utilization, DataGridView Elements)
        {
            this.Initialize_Tables();
            this.Initialize_Variables();
            this.packed_elements_area = 0;
            // Because the best value starts at the full table area, a trial is recorded only if it
            // leaves less than the whole table unused. If none does, best_sort_index and
            // best_locked_element both stay 0.
            this.best_packed_elements_area = Table_length * Table_width;
            this.best_sort_index = 0;
            this.sort_index = 0;
            this.locked_element = 0;
            this.locked_element = 0;
            // With R input rows, up to R times R complete packings run. There are fewer when rows
            // of equal size are skipped at the bottom of this loop.
            while (this.locked_element < Elements.RowCount)
            {
                this.sort_index = 0;
                // Each sort_index gives a different numbering of the non-locked elements, and
                // column 5 carries that numbering into every tiebreak.
                while (this.sort_index < Elements.RowCount)
                {
                    this.packed_elements_area = 0;
                    this.unused_area = 0;
                    // Tl and Tw are restored for each trial because the cleaning margins are
                    // subtracted from them further down.
                    this.Tl = Table_length;
                    this.Tw = Table_width;
                    this.n = 0;
                    this.i = 0;
                    //INSERT FIRST LARGEST ELEMENT INTO ELEMENT TABLE - BEST FIRST LOCKED ELEMENT
                    if (Elements[1, this.locked_element].Value != null)
                    {
                        // Each element is inserted at row 0, so the grid ends up in reverse
                        // insertion order. Only column 5 affects the result, since every later
                        // sort is fully tie-broken.
                        this.ELEMENT_LIST.Rows.Insert(0, 1);
                        this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, this.locked_element].Value.ToString()).ToString(format);
                        this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, this.locked_element].Value.ToString()).ToString(format);
                        this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, this.locked_element].Value.ToString()).ToString(format);
                        this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, this.locked_element].Value.ToString()).ToString(format);
                        this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, this.locked_element].Value.ToString()).ToString(format);
                        // The locked element always gets sort index 0, so it wins every tie on
                        // fitting factor or area.
                        this.ELEMENT_LIST[5, 0].Value = this.n.ToString(format);
                        this.n++;
                    }
                    //INSERT ELEMENT'S FROM START ELEMENT TO END - BEST SORT INDEX
                    this.i = this.sort_index;
                    // Rotation: rows from sort_index to the end are numbered first, then the rows
                    // before it, skipping the locked row. For example, with 4 rows, locked row 0
                    // and sort_index 2, row 2 gets 1, row 3 gets 2 and row 1 gets 3.
                    while (this.i < Elements.RowCount)
                    {
                        if (Elements[1, this.i].Value != null && this.i != this.locked_element)
                        {
                            this.ELEMENT_LIST.Rows.Insert(0, 1);
                            this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, this.i].Value.ToString()).ToString(format);
                            this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, this.i].Value.ToString()).ToString(format);
                            this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, this.i].Value.ToString()).ToString(format);
                            this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, this.i].Value.ToString()).ToString(format);
                            this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, this.i].Value.ToString()).ToString(format);
                            this.ELEMENT_LIST[5, 0].Value = this.n.ToString(format);
                            this.n++;
                        }
                        this.i++;
                    }
                    //INSERT ELEMENT'S FROM BEGINING OF THE LIST TO SORT INDEX
                    this.i = 0;
                    // Completes the rotation with the rows before sort_index; the locked row is
                    // left out again so it keeps index 0.
                    while (this.i < this.sort_index)
                    {
                        if (Elements[1, this.i].Value != null && this.i != this.locked_element)
                        {
                            this.ELEMENT_LIST.Rows.Insert(0, 1);
                            this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, this.i].Value.ToString()).ToString(format);
                            this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, this.i].Value.ToString()).ToString(format);
                            this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, this.i].Value.ToString()).ToString(format);
                            this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, this.i].Value.ToString()).ToString(format);
                            this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, this.i].Value.ToString()).ToString(format);
                            this.ELEMENT_LIST[5, 0].Value = this.n.ToString(format);
                            this.n++;
                        }
                        this.i++;
                    }
                    // Sorts by the fitting value taken from the input. Factors are recomputed and
                    // re-sorted before each placement, so this only sets the starting row order.
                    this.ELEMENT_LIST.Sort(this.ELEMENT_LIST.Columns[4], System.ComponentModel.ListSortDirection.Descending);
                    //INSERT FIRST POSITION
                    this.p_X = 0;
                    // The first position covers the whole usable area: its origin shifts by the
                    // left and lower margins, and its size shrinks by both margins on each axis.
                    // For example, a 1000 x 600 table with margins of left 10, right 10, up 5 and
                    // down 5 gives (10, 5) with size 980 x 590.
                    this.p_Y = 0;
                    this.p_X += Cleaning_Left_Table_Edge;
                    this.p_Y += Cleaning_Down_Table_Edge;
                    this.Tl -= Cleaning_Left_Table_Edge + Cleaning_Right_Table_Edge;
                    this.Tw -= Cleaning_Up_Table_Edge + Cleaning_Down_Table_Edge;
                    this.POSITION_LIST.Rows.Add(this.p_X.ToString(format), this.p_Y.ToString(format), this.Tl.ToString(format), this.Tw.ToString(format));
                    // One position is pending (k = 1), TABLE_LIST is empty (p = 0), and j = 2
                    // allows a second pass over merged leftover regions.
                    this.k = 1;
                    this.p = 0;
                    this.j = 2;
                    while (this.j > 0)
                    {
                        // Each iteration either fills POSITION_LIST row 0 with one element or
                        // writes it off as "777".
                        while (this.k > 0 && this.n > 0)
                        {
                            this.POSITION_LIST.Sort(this.POSITION_LIST.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
                            // Pl and Pw are the size of the lowest, then leftmost, free position.
                            this.Pl = int.Parse(this.POSITION_LIST[2, 0].Value.ToString());
                            this.Pw = int.Parse(this.POSITION_LIST[3, 0].Value.ToString());
                            this.i = 0;
                            // Scores every remaining element against this position. For a 980 x
                            // 590 position: 980 x 300 gives 2, 500 x 590 gives 2, 500 x 300 gives
                            // 1, 980 x 590 gives 3, and 1000 x 300 gives 0 because it is too long.
                            while (this.i < this.n)
                            {
                                this.l = int.Parse(this.ELEMENT_LIST[1, this.i].Value.ToString());
                                this.w = int.Parse(this.ELEMENT_LIST[2, this.i].Value.ToString());
                                this.f = 0;
                                if (this.Pl < this.l || this.Pw < this.w)
                                    this.f = 0;
                                else
                                {
                                    this.f++;
                                    if (this.Pl == this.l)
                                        this.f++;
                                    if (this.Pw == this.w)
                                        this.f++;
                                }
                                this.ELEMENT_LIST[4, this.i].Value = this.f.ToString(format);
                                this.i++;
                            }
                            // After this sort, row 0 holds the highest factor, with the lowest
                            // sort index among equals. A factor of 0 there means nothing fits.
                            this.ELEMENT_LIST.Sort(this.ELEMENT_LIST.Columns[4], System.ComponentModel.ListSortDirection.Descending);
                            this.f = int.Parse(this.ELEMENT_LIST[4, 0].Value.ToString());
                            if (this.f > 0)
                            {
                                //ELEMENT FOR THIS POSITION EXIST - this.f > 0
                                this.p_X = int.Parse(this.POSITION_LIST[0, 0].Value.ToString());
                                // The placed element takes the position's lower-left corner.
                                this.p_Y = int.Parse(this.POSITION_LIST[1, 0].Value.ToString());
                                this.x = int.Parse(this.ELEMENT_LIST[0, 0].Value.ToString());
                                this.l = int.Parse(this.ELEMENT_LIST[1, 0].Value.ToString());
                                this.w = int.Parse(this.ELEMENT_LIST[2, 0].Value.ToString());
                                // The area column is taken as given from the input and is not
                                // recomputed from length and width.
                                packed_elements_area += int.Parse(this.ELEMENT_LIST[3, 0].Value.ToString());
                                this.TABLE_LIST.Rows.Add();
                                this.TABLE_LIST[0, this.p].Value = this.x.ToString();
                                this.TABLE_LIST[1, this.p].Value = this.p_X.ToString();
                                this.TABLE_LIST[2, this.p].Value = this.p_Y.ToString();
                                this.TABLE_LIST[3, this.p].Value = this.l.ToString();
                                this.TABLE_LIST[4, this.p].Value = this.w.ToString();
                                this.p++;
                                // Removes every row carrying the placed element's index by
                                // comparing padded forms. The i-- rechecks the row that slides
                                // into the freed index, and n drops once per removed row.
                                this.i = 0;
                                while (this.i < this.n)
                                {
                                    if (this.ELEMENT_LIST[0, this.i].Value.ToString() == this.x.ToString(format))
                                    {
                                        this.ELEMENT_LIST.Rows.RemoveAt(this.i);
                                        this.n--;
                                        this.i--;
                                    }
                                    this.i++;
                                }
                                // Elements remain, so the leftover space is split into a strip
                                // above the element and a region to its right, each kept only if
                                // something fits.
                                if (this.n > 0)
                                {
                                    // CHECK IF ANY ELEMENTS CAN BE USED IN POSITIONS - ABOVE AND/OR RIGHT from CURRENT ONE
                                    this.ELEMENT_LIST.Sort(this.ELEMENT_LIST.Columns[3], System.ComponentModel.ListSortDirection.Descending); //SORT BY BIGGEST ELEMENT AREA
                                    // P_ok starts true and becomes false only when the strip above
                                    // exists and no remaining element fits it.
                                    this.P_ok = true;
                                    // The strip above exists only if the position is wider than
                                    // the element plus one saw cut. For example, Pw 590, w 300 and
                                    // saw 4 give Y12 = p_Y + 304 and W12 = 286. L12 runs from X12
                                    // to the usable right edge (left margin + Tl), not just to the
                                    // position's end: X12 10, Tl 980 and left 10 give 980.
                                    if (this.Pw > (w + Saw_Blade_Thickness))
                                    {
                                        this.X12 = 0;
                                        this.Y12 = 0;
                                        this.L12 = 0;
                                        this.W12 = 0;
                                        this.A12 = 0;
                                        this.P_ok = false;
                                        this.X12 = this.p_X;
                                        this.Y12 = this.p_Y + w + Saw_Blade_Thickness;
                                        this.L12 = this.Tl - this.X12 + Cleaning_Left_Table_Edge;
                                        this.W12 = this.Pw - w - Saw_Blade_Thickness;
                                        this.A12 = this.L12 * this.W12;
                                        // ELEMENT_LIST is now sorted by area, descending, so the
                                        // scan starts at the smallest element in row n - 1 and
                                        // moves up. It stops at the first element that fits (i =
                                        // -1, then i--) or once the area tested in the condition
                                        // exceeds A12, since such an element cannot fit.
                                        this.i = this.n - 1;
                                        this.a = int.Parse(this.ELEMENT_LIST[3, this.i].Value.ToString());
                                        while (this.a <= this.A12 && this.i > -1)
                                        {
                                            this.a = int.Parse(this.ELEMENT_LIST[3, this.i].Value.ToString());
                                            this.Lmin = int.Parse(this.ELEMENT_LIST[1, this.i].Value.ToString());
                                            this.Wmin = int.Parse(this.ELEMENT_LIST[2, this.i].Value.ToString());
                                            if (this.L12 >= this.Lmin && this.W12 >= this.Wmin)
                                            {
                                                // The strip becomes a new free position, and k
                                                // counts it.
                                                this.POSITION_LIST.Rows.Add(this.X12.ToString(format), this.Y12.ToString(format), this.L12.ToString(format), this.W12.ToString(format));
                                                this.k++;
                                                this.P_ok = true;
                                                this.i = -1;
                                            }
                                            this.i--;
                                        }
                                    }
                                    // A right region exists if the position is longer than the
                                    // element plus a saw cut. It starts after the cut at the same
                                    // Y, has the element's width, and runs to the usable right
                                    // edge. For example, p_X 10, l 500 and saw 4 give X11 = 514
                                    // and L11 = 980 - 514 + 10 = 476.
                                    if (this.Pl > (l + Saw_Blade_Thickness))
                                    {
                                        this.X11 = 0;
                                        this.Y11 = 0;
                                        this.L11 = 0;
                                        this.W11 = 0;
                                        this.A11 = 0;
                                        this.X11 = this.p_X + l + Saw_Blade_Thickness;
                                        this.Y11 = this.p_Y;
                                        this.L11 = this.Tl - this.X11 + Cleaning_Left_Table_Edge;
                                        this.W11 = this.w;
                                        this.A11 = this.L11 * this.W11;
                                        // When the strip above got no element, the right region
                                        // grows upward by W12 plus a saw cut, taking in that part
                                        // of the strip. Only the piece directly above the element
                                        // (length l, width W12 at X12, Y12) is written as "777".
                                        // For example, W11 = 300 + 286 + 4 = 590.
                                        if (this.P_ok == false)
                                        {
                                            this.W11 += this.W12 + Saw_Blade_Thickness;
                                            this.A11 = this.L11 * this.W11;
                                            this.TABLE_LIST.Rows.Add();
                                            this.TABLE_LIST[0, this.p].Value = "777";
                                            this.TABLE_LIST[1, this.p].Value = this.X12.ToString();
                                            this.TABLE_LIST[2, this.p].Value = this.Y12.ToString();
                                            this.TABLE_LIST[3, this.p].Value = this.l.ToString();
                                            this.TABLE_LIST[4, this.p].Value = this.W12.ToString();
                                            unused_area += l * W12;
                                            this.p++;
                                        }
                                        // P_ok is reused to record whether anything fits the right
                                        // region.
                                        this.P_ok = false;
                                        this.i = this.n - 1;
                                        this.a = int.Parse(this.ELEMENT_LIST[3, this.i].Value.ToString());
                                        while (this.a <= this.A11 && this.i > -1)
                                        {
                                            this.a = int.Parse(this.ELEMENT_LIST[3, this.i].Value.ToString());
                                            this.Lmin = int.Parse(this.ELEMENT_LIST[1, this.i].Value.ToString());
                                            this.Wmin = int.Parse(this.ELEMENT_LIST[2, this.i].Value.ToString());
                                            if (this.L11 >= this.Lmin && this.W11 >= this.Wmin)
                                            {
                                                this.POSITION_LIST.Rows.Add(this.X11.ToString(format), this.Y11.ToString(format), this.L11.ToString(format), this.W11.ToString(format));
                                                this.k++;
                                                this.P_ok = true;
                                                this.i = -1;
                                            }
                                            this.i--;
                                        }
                                        // No element fits the right region, so it is written as
                                        // "777" and counted as unused.
                                        if (this.P_ok == false)
                                        {
                                            this.TABLE_LIST.Rows.Add();
                                            this.TABLE_LIST[0, this.p].Value = "777";
                                            this.TABLE_LIST[1, this.p].Value = this.X11.ToString();
                                            this.TABLE_LIST[2, this.p].Value = this.Y11.ToString();
                                            this.TABLE_LIST[3, this.p].Value = this.L11.ToString();
                                            this.TABLE_LIST[4, this.p].Value = this.W11.ToString();
                                            unused_area += L11 * W11;
                                            this.p++;
                                        }
                                    }
                                    else if (this.P_ok == false)
                                    {
                                        // There is no right region and nothing fits the strip
                                        // above, so the whole strip, across its full length, is
                                        // written as "777".
                                        this.TABLE_LIST.Rows.Add();
                                        this.TABLE_LIST[0, this.p].Value = "777";
                                        this.TABLE_LIST[1, this.p].Value = this.X12.ToString();
                                        this.TABLE_LIST[2, this.p].Value = this.Y12.ToString();
                                        this.TABLE_LIST[3, this.p].Value = this.L12.ToString();
                                        this.TABLE_LIST[4, this.p].Value = this.W12.ToString();
                                        unused_area += L12 * W12;
                                        this.p++;
                                    }
                                    // The merges must run before Copy_777_Positions, because the
                                    // copy removes the "777" rows from TABLE_LIST.
                                    if (Horizontal_Utilization)
                                        this.Check_Utilization_Horizontal(Saw_Blade_Thickness);
                                    if (Vertical_Utilization)
                                        this.Check_Utilization_Vertical(Saw_Blade_Thickness);
                                    this.Copy_777_Positions();
                                    // p and k are reset to the real row counts after rows were
                                    // merged away or moved. RowCount - 1 counts the data rows,
                                    // leaving out the grid's row for new entries.
                                    this.p = this.TABLE_LIST.RowCount - 1;
                                    this.k = this.POSITION_LIST.RowCount - 1;
                                }
                                else
                                {
                                    // This is the last element, so the strip above and the right
                                    // region are added without fit checks. The loop then ends (n =
                                    // 0), and the remainder loop writes them as "777".
                                    if (this.Pw > (w + Saw_Blade_Thickness))
                                    {
                                        this.X12 = 0;
                                        this.Y12 = 0;
                                        this.L12 = 0;
                                        this.W12 = 0;
                                        this.A12 = 0;
                                        this.X12 = this.p_X;
                                        this.Y12 = this.p_Y + w + Saw_Blade_Thickness;
                                        this.L12 = this.Tl - this.X12 + Cleaning_Left_Table_Edge;
                                        this.W12 = this.Pw - w - Saw_Blade_Thickness;
                                        this.A12 = this.L12 * this.W12;
                                        this.POSITION_LIST.Rows.Add(this.X12.ToString(format), this.Y12.ToString(format), this.L12.ToString(format), this.W12.ToString(format));
                                    }
                                    if (this.Pl > (l + Saw_Blade_Thickness))
                                    {
                                        this.X11 = 0;
                                        this.Y11 = 0;
                                        this.L11 = 0;
                                        this.W11 = 0;
                                        this.A11 = 0;
                                        this.X11 = this.p_X + l + Saw_Blade_Thickness;
                                        this.Y11 = this.p_Y;
                                        this.L11 = this.Tl - this.X11 + Cleaning_Left_Table_Edge;
                                        this.W11 = this.w;
                                        this.A11 = this.L11 * this.W11;
                                        this.POSITION_LIST.Rows.Add(this.X11.ToString(format), this.Y11.ToString(format), this.L11.ToString(format), this.W11.ToString(format));
                                    }
                                }
                            }
                            else
                            {
                                //ELEMENT FOR THIS POSITION DOES NOT EXIST - FILL POSITION WITH 777 - UNNECCESERY USE OF THE PACKING DESK
                                this.TABLE_LIST.Rows.Add();
                                // No element fits this position, so all of it is written as "777"
                                // and counted as unused. A later Copy_777_Positions can bring it
                                // back as a position.
                                this.TABLE_LIST[0, this.p].Value = "777";
                                this.TABLE_LIST[1, this.p].Value = this.POSITION_LIST[0, 0].Value.ToString();
                                this.TABLE_LIST[2, this.p].Value = this.POSITION_LIST[1, 0].Value.ToString();
                                this.TABLE_LIST[3, this.p].Value = this.POSITION_LIST[2, 0].Value.ToString();
                                this.TABLE_LIST[4, this.p].Value = this.POSITION_LIST[3, 0].Value.ToString();
                                unused_area += int.Parse(this.POSITION_LIST[2, 0].Value.ToString()) * int.Parse(this.POSITION_LIST[3, 0].Value.ToString());
                                this.p++;
                            }
                            // The used position is removed except after the last element is
                            // placed. That kept row 0 is why the remainder loop below starts at
                            // row 1.
                            if (this.n > 0)
                            {
                                this.POSITION_LIST.Rows.RemoveAt(0);
                                this.k--;
                            }
                        }
                        // A pass ends when no positions or no elements remain; j-- counts the
                        // pass.
                        this.j--;
                        if (this.n > 0 && this.j > 0)
                        {
                            // With neither utilization flag set, packing stops after one pass even
                            // if elements remain.
                            if (!Horizontal_Utilization && !Vertical_Utilization)
                                this.j = 0;
                            else
                            {
                                // Before the second pass, merged "777" regions become positions
                                // again so the remaining elements can try the larger combined
                                // spaces.
                                if (Horizontal_Utilization)
                                    this.Check_Utilization_Horizontal(Saw_Blade_Thickness);
                                if (Vertical_Utilization)
                                    this.Check_Utilization_Vertical(Saw_Blade_Thickness);
                                this.Copy_777_Positions();
                                this.p = this.TABLE_LIST.RowCount - 1;
                                this.k = this.POSITION_LIST.RowCount - 1;

                            } 
                        }
                    }
                    //INSERT 777 POSITION REMAINDERS - UNNECCESERY USE OF THE PACKING DESK
                    this.n = 0;
                    this.n = 1;
                    // n is reused as a row index. Row 0 is skipped, and rows up to RowCount - 1
                    // are written as "777" without being added to unused_area.
                    while (this.n < this.POSITION_LIST.RowCount - 1)
                    {
                        this.TABLE_LIST.Rows.Add();
                        this.TABLE_LIST[0, this.p].Value = "777";
                        this.TABLE_LIST[1, this.p].Value = this.POSITION_LIST[0, this.n].Value.ToString();
                        this.TABLE_LIST[2, this.p].Value = this.POSITION_LIST[1, this.n].Value.ToString();
                        this.TABLE_LIST[3, this.p].Value = this.POSITION_LIST[2, this.n].Value.ToString();
                        this.TABLE_LIST[4, this.p].Value = this.POSITION_LIST[3, this.n].Value.ToString();
                        this.p++;
                        this.n++;
                    }
                    // The grids are cleared rather than recreated, so the next trial keeps the
                    // same columns and sort handlers.
                    this.POSITION_LIST.Rows.Clear();
                    this.TABLE_LIST.Rows.Clear();
                    this.ELEMENT_LIST.Rows.Clear();
                    // The strict comparison keeps the earlier trial when two leave the same unused
                    // area.
                    if (this.best_packed_elements_area > this.unused_area)
                    {
                        this.best_packed_elements_area = this.unused_area;
                        this.best_sort_index = this.sort_index;
                        this.best_locked_element = this.locked_element;
                    }
                    this.sort_index++;
                }
                // Skips following rows whose length and width cells equal the locked row's,
                // because locking an identical size repeats the same layout. Only adjacent rows
                // are compared, and the scan stops before reaching the last row. Equals compares
                // boxed cell values, so "100" and 100 count as different.
                while (this.locked_element < Elements.RowCount - 2 && Equals(Elements[1, this.locked_element].Value, Elements[1, this.locked_element + 1].Value) && Equals(Elements[2, this.locked_element].Value, Elements[2, this.locked_element + 1].Value))
                    this.locked_element++;
                this.locked_element++;
            }
            // Repeats the trial steps for best_locked_element and best_sort_index, rebuilding the
            // winning trial's layout. This time TABLE_LIST is kept and returned; unused_area is
            // not maintained here.
            this.Tl = Table_length;
            this.Tw = Table_width;
            this.n = 0;
            this.i = 0;
            //INSERT FIRST LARGEST ELEMENT INTO ELEMENT TABLE - BEST FIRST LOCKED ELEMENT
            this.ELEMENT_LIST.Rows.Insert(0, 1);
            this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, this.best_locked_element].Value.ToString()).ToString(format);
            this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, this.best_locked_element].Value.ToString()).ToString(format);
            this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, this.best_locked_element].Value.ToString()).ToString(format);
            this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, this.best_locked_element].Value.ToString()).ToString(format);
            this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, this.best_locked_element].Value.ToString()).ToString(format);
            this.ELEMENT_LIST[5, 0].Value = this.n.ToString(format);
            this.n++;
            //INSERT ELEMENT'S FROM START ELEMENT TO END - BEST SORT INDEX
            this.i = this.best_sort_index;
            // Applies the winning rotation in the same order as the trial, so every element gets
            // the same sort index it had there.
            while (this.i < Elements.RowCount)
            {
                if (Elements[1, this.i].Value != null && this.i != this.best_locked_element)
                {
                    this.ELEMENT_LIST.Rows.Insert(0, 1);
                    this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, this.i].Value.ToString()).ToString(format);
                    this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, this.i].Value.ToString()).ToString(format);
                    this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, this.i].Value.ToString()).ToString(format);
                    this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, this.i].Value.ToString()).ToString(format);
                    this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, this.i].Value.ToString()).ToString(format);
                    this.ELEMENT_LIST[5, 0].Value = this.n.ToString(format);
                    this.n++;
                }
                this.i++;
            }
            //INSERT ELEMENT'S FROM BEGINING OF THE LIST TO SORT INDEX
            this.i = 0;
            // Numbers the rows before best_sort_index, completing the rotation.
            while (this.i < this.best_sort_index)
            {
                if (Elements[1, this.i].Value != null && this.i != this.best_locked_element)
                {
                    this.ELEMENT_LIST.Rows.Insert(0, 1);
                    this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, this.i].Value.ToString()).ToString(format);
                    this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, this.i].Value.ToString()).ToString(format);
                    this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, this.i].Value.ToString()).ToString(format);
                    this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, this.i].Value.ToString()).ToString(format);
                    this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, this.i].Value.ToString()).ToString(format);
                    this.ELEMENT_LIST[5, 0].Value = this.n.ToString(format);
                    this.n++;
                }
                this.i++;
            }
            //INSERT FIRST POSITION
            this.p_X = 0;
            this.p_Y = 0;
            this.p_X += Cleaning_Left_Table_Edge;
            this.p_Y += Cleaning_Down_Table_Edge;
            this.Tl -= Cleaning_Left_Table_Edge + Cleaning_Right_Table_Edge;
            this.Tw -= Cleaning_Up_Table_Edge + Cleaning_Down_Table_Edge;
            this.POSITION_LIST.Rows.Add(this.p_X.ToString(format), this.p_Y.ToString(format), this.Tl.ToString(format), this.Tw.ToString(format));
            this.k = 1;
            this.p = 0;
            this.j = 2;
            // At most two passes, as in the trial: one normal pass and, with a utilization flag,
            // one over merged leftovers.
            while (this.j > 0)
            {
                while (this.k > 0 && this.n > 0)
                {
                    // Lowest Y, then lowest X, comes first through P_SortCompare.
                    this.POSITION_LIST.Sort(this.POSITION_LIST.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
                    this.Pl = int.Parse(this.POSITION_LIST[2, 0].Value.ToString());
                    this.Pw = int.Parse(this.POSITION_LIST[3, 0].Value.ToString());
                    this.i = 0;
                    // Fitting factors are recomputed against the current position, as in the
                    // trial.
                    while (this.i < this.n)
                    {
                        this.l = int.Parse(this.ELEMENT_LIST[1, this.i].Value.ToString());
                        this.w = int.Parse(this.ELEMENT_LIST[2, this.i].Value.ToString());
                        this.f = 0;
                        if (this.Pl < this.l || this.Pw < this.w)
                            this.f = 0;
                        else
                        {
                            this.f++;
                            if (this.Pl == this.l)
                                this.f++;
                            if (this.Pw == this.w)
                                this.f++;
                        }
                        this.ELEMENT_LIST[4, this.i].Value = this.f.ToString(format);
                        this.i++;
                    }
                    // Row 0 is the best fit; ties go to the lower sort index.
                    this.ELEMENT_LIST.Sort(this.ELEMENT_LIST.Columns[4], System.ComponentModel.ListSortDirection.Descending);
                    this.f = int.Parse(this.ELEMENT_LIST[4, 0].Value.ToString());
                    if (this.f > 0)
                    {
                        //ELEMENT FOR THIS POSITION EXIST - this.f > 0
                        this.p_X = int.Parse(this.POSITION_LIST[0, 0].Value.ToString());
                        this.p_Y = int.Parse(this.POSITION_LIST[1, 0].Value.ToString());
                        this.x = int.Parse(this.ELEMENT_LIST[0, 0].Value.ToString());
                        this.l = int.Parse(this.ELEMENT_LIST[1, 0].Value.ToString());
                        this.w = int.Parse(this.ELEMENT_LIST[2, 0].Value.ToString());
                        this.TABLE_LIST.Rows.Add();
                        this.TABLE_LIST[0, this.p].Value = this.x.ToString();
                        this.TABLE_LIST[1, this.p].Value = this.p_X.ToString();
                        this.TABLE_LIST[2, this.p].Value = this.p_Y.ToString();
                        this.TABLE_LIST[3, this.p].Value = this.l.ToString();
                        this.TABLE_LIST[4, this.p].Value = this.w.ToString();
                        this.p++;
                        this.i = 0;
                        // All rows with the placed index are removed and n is reduced to match.
                        while (this.i < this.n)
                        {
                            if (this.ELEMENT_LIST[0, this.i].Value.ToString() == this.x.ToString(format))
                            {
                                this.ELEMENT_LIST.Rows.RemoveAt(this.i);
                                this.n--;
                                this.i--;
                            }
                            this.i++;
                        }
                        if (this.n > 0)
                        {
                            // CHECK IF ANY ELEMENTS CAN BE USED IN POSITIONS - ABOVE AND/OR RIGHT from CURRENT ONE
                            this.ELEMENT_LIST.Sort(this.ELEMENT_LIST.Columns[3], System.ComponentModel.ListSortDirection.Descending); //SORT BY BIGGEST ELEMENT AREA
                            // The split into a strip above and a right region follows the trial
                            // rules exactly, so the layout matches the winning trial.
                            this.P_ok = true;
                            if (this.Pw > (w + Saw_Blade_Thickness))
                            {
                                this.X12 = 0;
                                this.Y12 = 0;
                                this.L12 = 0;
                                this.W12 = 0;
                                this.A12 = 0;
                                this.P_ok = false;
                                this.X12 = this.p_X;
                                this.Y12 = this.p_Y + w + Saw_Blade_Thickness;
                                this.L12 = this.Tl - this.X12 + Cleaning_Left_Table_Edge;
                                this.W12 = this.Pw - w - Saw_Blade_Thickness;
                                this.A12 = this.L12 * this.W12;
                                // Scans from the smallest area up for anything that fits the strip
                                // above.
                                this.i = this.n - 1;
                                this.a = int.Parse(this.ELEMENT_LIST[3, this.i].Value.ToString());
                                while (this.a <= this.A12 && this.i > -1)
                                {
                                    this.a = int.Parse(this.ELEMENT_LIST[3, this.i].Value.ToString());
                                    this.Lmin = int.Parse(this.ELEMENT_LIST[1, this.i].Value.ToString());
                                    this.Wmin = int.Parse(this.ELEMENT_LIST[2, this.i].Value.ToString());
                                    if (this.L12 >= this.Lmin && this.W12 >= this.Wmin)
                                    {
                                        this.POSITION_LIST.Rows.Add(this.X12.ToString(format), this.Y12.ToString(format), this.L12.ToString(format), this.W12.ToString(format));
                                        this.k++;
                                        this.P_ok = true;
                                        this.i = -1;
                                    }
                                    this.i--;
                                }
                            }
                            if (this.Pl > (l + Saw_Blade_Thickness))
                            {
                                this.X11 = 0;
                                this.Y11 = 0;
                                this.L11 = 0;
                                this.W11 = 0;
                                this.A11 = 0;
                                this.X11 = this.p_X + l + Saw_Blade_Thickness;
                                this.Y11 = this.p_Y;
                                this.L11 = this.Tl - this.X11 + Cleaning_Left_Table_Edge;
                                this.W11 = this.w;
                                this.A11 = this.L11 * this.W11;
                                // The strip above stayed empty, so the right region absorbs it and
                                // only the piece above the element is marked "777".
                                if (this.P_ok == false)
                                {
                                    this.W11 += this.W12 + Saw_Blade_Thickness;
                                    this.A11 = this.L11 * this.W11;
                                    this.TABLE_LIST.Rows.Add();
                                    this.TABLE_LIST[0, this.p].Value = "777";
                                    this.TABLE_LIST[1, this.p].Value = this.X12.ToString();
                                    this.TABLE_LIST[2, this.p].Value = this.Y12.ToString();
                                    this.TABLE_LIST[3, this.p].Value = this.l.ToString();
                                    this.TABLE_LIST[4, this.p].Value = this.W12.ToString();
                                    this.p++;
                                }
                                this.P_ok = false;
                                // Checks whether any remaining element fits the right region,
                                // widened or not.
                                this.i = this.n - 1;
                                this.a = int.Parse(this.ELEMENT_LIST[3, this.i].Value.ToString());
                                while (this.a <= this.A11 && this.i > -1)
                                {
                                    this.a = int.Parse(this.ELEMENT_LIST[3, this.i].Value.ToString());
                                    this.Lmin = int.Parse(this.ELEMENT_LIST[1, this.i].Value.ToString());
                                    this.Wmin = int.Parse(this.ELEMENT_LIST[2, this.i].Value.ToString());
                                    if (this.L11 >= this.Lmin && this.W11 >= this.Wmin)
                                    {
                                        this.POSITION_LIST.Rows.Add(this.X11.ToString(format), this.Y11.ToString(format), this.L11.ToString(format), this.W11.ToString(format));
                                        this.k++;
                                        this.P_ok = true;
                                        this.i = -1;
                                    }
                                    this.i--;
                                }
                                if (this.P_ok == false)
                                {
                                    this.TABLE_LIST.Rows.Add();
                                    this.TABLE_LIST[0, this.p].Value = "777";
                                    this.TABLE_LIST[1, this.p].Value = this.X11.ToString();
                                    this.TABLE_LIST[2, this.p].Value = this.Y11.ToString();
                                    this.TABLE_LIST[3, this.p].Value = this.L11.ToString();
                                    this.TABLE_LIST[4, this.p].Value = this.W11.ToString();
                                    this.p++;
                                }
                            }
                            else if (this.P_ok == false)
                            {
                                // There is no right region and the strip above is empty, so the
                                // whole strip is written as "777".
                                this.TABLE_LIST.Rows.Add();
                                this.TABLE_LIST[0, this.p].Value = "777";
                                this.TABLE_LIST[1, this.p].Value = this.X12.ToString();
                                this.TABLE_LIST[2, this.p].Value = this.Y12.ToString();
                                this.TABLE_LIST[3, this.p].Value = this.L12.ToString();
                                this.TABLE_LIST[4, this.p].Value = this.W12.ToString();
                                this.p++;
                            }
                            if (Horizontal_Utilization)
                                this.Check_Utilization_Horizontal(Saw_Blade_Thickness);
                            if (Vertical_Utilization)
                                this.Check_Utilization_Vertical(Saw_Blade_Thickness);
                            // Merges, then moves "777" rows back to POSITION_LIST, in the same
                            // order as in the trial.
                            this.Copy_777_Positions();
                            this.p = this.TABLE_LIST.RowCount - 1;
                            this.k = this.POSITION_LIST.RowCount - 1;

                        }
                        else
                        {
                            // Last element placed: the leftover regions are added as positions and
                            // later written out as "777".
                            if (this.Pw > (w + Saw_Blade_Thickness))
                            {
                                this.X12 = 0;
                                this.Y12 = 0;
                                this.L12 = 0;
                                this.W12 = 0;
                                this.A12 = 0;
                                this.X12 = this.p_X;
                                this.Y12 = this.p_Y + w + Saw_Blade_Thickness;
                                this.L12 = this.Tl - this.X12 + Cleaning_Left_Table_Edge;
                                this.W12 = this.Pw - w - Saw_Blade_Thickness;
                                this.A12 = this.L12 * this.W12;
                                this.POSITION_LIST.Rows.Add(this.X12.ToString(format), this.Y12.ToString(format), this.L12.ToString(format), this.W12.ToString(format));
                            }
                            if (this.Pl > (l + Saw_Blade_Thickness))
                            {
                                this.X11 = 0;
                                this.Y11 = 0;
                                this.L11 = 0;
                                this.W11 = 0;
                                this.A11 = 0;
                                this.X11 = this.p_X + l + Saw_Blade_Thickness;
                                this.Y11 = this.p_Y;
                                this.L11 = this.Tl - this.X11 + Cleaning_Left_Table_Edge;
                                this.W11 = this.w;
                                this.A11 = this.L11 * this.W11;
                                this.POSITION_LIST.Rows.Add(this.X11.ToString(format), this.Y11.ToString(format), this.L11.ToString(format), this.W11.ToString(format));
                            }
                        }
                    }
                    else
                    {
                        //ELEMENT FOR THIS POSITION DOES NOT EXIST - FILL POSITION WITH 777 - UNNECCESERY USE OF THE PACKING DESK
                        this.TABLE_LIST.Rows.Add();
                        // The position cannot hold any element and is written out whole as "777".
                        this.TABLE_LIST[0, this.p].Value = "777";
                        this.TABLE_LIST[1, this.p].Value = this.POSITION_LIST[0, 0].Value.ToString();
                        this.TABLE_LIST[2, this.p].Value = this.POSITION_LIST[1, 0].Value.ToString();
                        this.TABLE_LIST[3, this.p].Value = this.POSITION_LIST[2, 0].Value.ToString();
                        this.TABLE_LIST[4, this.p].Value = this.POSITION_LIST[3, 0].Value.ToString();
                        this.p++;
                    }
                    if (this.n > 0)
                    {
                        // Keeps the used row 0 after the final placement, as in the trial.
                        this.POSITION_LIST.Rows.RemoveAt(0);
                        this.k--;
                    }
                }
                // Ends the pass and decides whether a second pass over merged leftovers runs.
                this.j--;
                if (this.n > 0 && this.j > 0)
                {
                    if (!Horizontal_Utilization && !Vertical_Utilization)
                        this.j = 0;
                    else
                    {
                        if (Horizontal_Utilization)
                            this.Check_Utilization_Horizontal(Saw_Blade_Thickness);
                        if (Vertical_Utilization)
                            this.Check_Utilization_Vertical(Saw_Blade_Thickness);
                        this.Copy_777_Positions();
                        this.p = this.TABLE_LIST.RowCount - 1;
                        this.k = this.POSITION_LIST.RowCount - 1;
                    }
                }
            }
            //INSERT 777 POSITION REMAINDERS - UNNECCESERY USE OF THE PACKING DESK
            this.n = 0;
            // Remaining positions from row 1 onward become "777" rows in the returned grid.
            this.n = 1;
            while (this.n < this.POSITION_LIST.RowCount - 1)
            {
                this.TABLE_LIST.Rows.Add();
                this.TABLE_LIST[0, this.p].Value = "777";
                this.TABLE_LIST[1, this.p].Value = this.POSITION_LIST[0, this.n].Value.ToString();
                this.TABLE_LIST[2, this.p].Value = this.POSITION_LIST[1, this.n].Value.ToString();
                this.TABLE_LIST[3, this.p].Value = this.POSITION_LIST[2, this.n].Value.ToString();
                this.TABLE_LIST[4, this.p].Value = this.POSITION_LIST[3, this.n].Value.ToString();
                this.p++;
                this.n++;
            }
            // Only the working grids are disposed; TABLE_LIST passes to the caller.
            this.ELEMENT_LIST.Dispose();
            this.POSITION_LIST.Dispose();
            return this.TABLE_LIST;
        }

        /// <summary>
        /// Merges pairs of "777" rows that share a Y and width and whose X ranges are separated by
        /// exactly one saw cut. The kept left row spans both pieces and the cut. For example, x 10,
        /// l 200, saw 4, x2 214 and l2 100 give l = 214 - 10 + 100 = 304. After each merge, both
        /// loops end (i and n set to p) and the scan restarts, until a full pass merges nothing.
        /// </summary>
        private void Check_Utilization_Horizontal(int saw_blade_tickness)
        {
            int l, w, x, y, l2, w2, x2, y2, n, p, element_index, i;
            bool merged = false;
            p = 0;
            element_index = 0;
            p = this.TABLE_LIST.RowCount - 1;
            // Fewer than three data rows means no merge is attempted.
            if (p > 2)
            {
                while (merged == false)
                {
                    merged = true;
                    i = 0;
                    // The last data row is never the first of a pair, only the partner checked in
                    // the inner loop.
                    for (i = 0; i < p - 1; i++)
                    {
                        element_index = 0;
                        element_index = int.Parse(this.TABLE_LIST[0, i].Value.ToString());
                        if (element_index == 777)
                        {
                            l = int.Parse(this.TABLE_LIST[3, i].Value.ToString());
                            w = int.Parse(this.TABLE_LIST[4, i].Value.ToString());
                            x = int.Parse(this.TABLE_LIST[1, i].Value.ToString());
                            y = int.Parse(this.TABLE_LIST[2, i].Value.ToString());
                            merged = true;
                            n = 0;
                            for (n = i + 1; n < p; n++)
                            {
                                element_index = 0;
                                element_index = int.Parse(this.TABLE_LIST[0, n].Value.ToString());
                                if (element_index == 777)
                                {
                                    l2 = int.Parse(this.TABLE_LIST[3, n].Value.ToString());
                                    w2 = int.Parse(this.TABLE_LIST[4, n].Value.ToString());
                                    x2 = int.Parse(this.TABLE_LIST[1, n].Value.ToString());
                                    y2 = int.Parse(this.TABLE_LIST[2, n].Value.ToString());
                                    if (y == y2 && w == w2)
                                    {
                                        if (x + l + saw_blade_tickness == x2)
                                        {
                                            // The left row i absorbs the right row n; row n is
                                            // then removed.
                                            l = x2 - x + l2;
                                            this.TABLE_LIST[1, i].Value = x.ToString(format);
                                            this.TABLE_LIST[2, i].Value = y.ToString(format);
                                            this.TABLE_LIST[3, i].Value = l.ToString(format);
                                            this.TABLE_LIST[4, i].Value = w.ToString(format);
                                            this.TABLE_LIST.Rows.RemoveAt(n);
                                            p--;
                                            n = p;
                                            i = p;
                                            merged = false;
                                        }
                                        else if (x2 + l2 + saw_blade_tickness == x)
                                        {
                                            // The order is reversed here: row n is the left piece,
                                            // so it absorbs row i, and row i is removed.
                                            l2 = x - x2 + l;
                                            this.TABLE_LIST[1, n].Value = x2.ToString(format);
                                            this.TABLE_LIST[2, n].Value = y2.ToString(format);
                                            this.TABLE_LIST[3, n].Value = l2.ToString(format);
                                            this.TABLE_LIST[4, n].Value = w2.ToString(format);
                                            this.TABLE_LIST.Rows.RemoveAt(i);
                                            p--;
                                            n = p;
                                            i = p;
                                            merged = false;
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
        /// This is the vertical counterpart: it merges "777" rows that share an X and length and
        /// are stacked with exactly one saw cut between them. The kept row is the lower one. For
        /// example, y 5, w 286, saw 4, y2 295 and w2 100 give w = 295 - 5 + 100 = 390.
        /// </summary>
        private void Check_Utilization_Vertical(int saw_blade_tickness)
        {
            int l, w, x, y, l2, w2, x2, y2, n, p, element_index, i;
            bool merged = false;
            p = 0;
            element_index = 0;
            p = this.TABLE_LIST.RowCount - 1;
            if (p > 2)
            {
                while (merged == false)
                {
                    merged = true;
                    i = 0;
                    for (i = 0; i < p - 1; i++)
                    {
                        element_index = 0;
                        element_index = int.Parse(this.TABLE_LIST[0, i].Value.ToString());
                        if (element_index == 777)
                        {
                            l = int.Parse(this.TABLE_LIST[3, i].Value.ToString());
                            w = int.Parse(this.TABLE_LIST[4, i].Value.ToString());
                            x = int.Parse(this.TABLE_LIST[1, i].Value.ToString());
                            y = int.Parse(this.TABLE_LIST[2, i].Value.ToString());
                            merged = true;
                            n = 0;
                            for (n = i + 1; n < p; n++)
                            {
                                element_index = 0;
                                element_index = int.Parse(this.TABLE_LIST[0, n].Value.ToString());
                                if (element_index == 777)
                                {
                                    l2 = int.Parse(this.TABLE_LIST[3, n].Value.ToString());
                                    w2 = int.Parse(this.TABLE_LIST[4, n].Value.ToString());
                                    x2 = int.Parse(this.TABLE_LIST[1, n].Value.ToString());
                                    y2 = int.Parse(this.TABLE_LIST[2, n].Value.ToString());
                                    if (x == x2 && l == l2)
                                    {
                                        if (y + w + saw_blade_tickness == y2)
                                        {
                                            // The lower row i grows to reach the top of row n, and
                                            // row n is removed.
                                            w = y2 - y + w2;
                                            this.TABLE_LIST[1, i].Value = x.ToString(format);
                                            this.TABLE_LIST[2, i].Value = y.ToString(format);
                                            this.TABLE_LIST[3, i].Value = l.ToString(format);
                                            this.TABLE_LIST[4, i].Value = w.ToString(format);
                                            this.TABLE_LIST.Rows.RemoveAt(n);
                                            p--;
                                            n = p;
                                            i = p;
                                            merged = false;
                                        }
                                        else if (y2 + w2 + saw_blade_tickness == y)
                                        {
                                            // Row n is the lower piece and absorbs row i.
                                            w2 = y - y2 + w;
                                            this.TABLE_LIST[1, n].Value = x2.ToString(format);
                                            this.TABLE_LIST[2, n].Value = y2.ToString(format);
                                            this.TABLE_LIST[3, n].Value = l2.ToString(format);
                                            this.TABLE_LIST[4, n].Value = w2.ToString(format);
                                            this.TABLE_LIST.Rows.RemoveAt(i);
                                            p--;
                                            n = p;
                                            i = p;
                                            merged = false;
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
        /// Moves every "777" row from TABLE_LIST into POSITION_LIST, re-padding the values so
        /// P_SortCompare orders them correctly. It subtracts each row's area from unused_area,
        /// because that space is a free position again. The caller then resets p and k from the row
        /// counts.
        /// </summary>
        private void Copy_777_Positions()
        {
            int p, n;
            p = this.TABLE_LIST.RowCount - 1;
            n = 0;
            for (n = 0; n < p; n++)
            {
                if (this.TABLE_LIST[0, n].Value.ToString() == "777")
                {
                    this.POSITION_LIST.Rows.Add(int.Parse(this.TABLE_LIST[1, n].Value.ToString()).ToString(format), int.Parse(this.TABLE_LIST[2, n].Value.ToString()).ToString(format), int.Parse(this.TABLE_LIST[3, n].Value.ToString()).ToString(format), int.Parse(this.TABLE_LIST[4, n].Value.ToString()).ToString(format));
                    this.unused_area -= int.Parse(this.TABLE_LIST[3, n].Value.ToString()) * int.Parse(this.TABLE_LIST[4, n].Value.ToString());
                    // After the removal, n-- and p-- make the loop check the row that slid into
                    // index n, and stop at the new data-row count.
                    this.TABLE_LIST.Rows.RemoveAt(n);
                    p--;
                    n--;
                }
            }
        }
    }
}
