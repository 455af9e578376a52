/*
 * Lays rectangular elements onto a rectangular table and returns a DataGridView of placements
 * (element index, X, Y, length, width), where rows indexed "777" mark leftover rectangles.
 * Pack_Elements loads the input into ELEMENT_LIST and runs repeated trial packings over a grid of
 * two thresholds, optimization_dx and optimization_dy, which feed each element's fitting score. It
 * keeps the pair that leaves no waste or packs the most area, then packs once more with that pair
 * into TABLE_LIST. Each packing takes the free rectangle with the largest Y from POSITION_LIST,
 * places the best-scoring element at its lower-left corner, and cuts the rest into a right strip
 * and an upper strip, each one saw kerf away. The Check_Utilization methods merge adjacent
 * leftover rows, and Copy_777_Positions moves leftovers back into POSITION_LIST; all methods share
 * the class fields.
 */
using System;
using System.Windows.Forms;

namespace Packing_two_dimensional_rectangular_elements_at_orthogonal_table
{
    /// <summary>
    /// All packing state lives in instance fields rather than locals, so one instance can run only
    /// one Pack_Elements call at a time; each call resets those fields and rebuilds the grids
    /// before it starts.
    /// </summary>
    public class Pack_Elements_Along_Y_Axes_Optimized
    {
        /// <summary>
        /// Tie-break mode read by E_SortCompare: "Area", "Length" and "Width" each select a chain
        /// of secondary keys, and any other value leaves ties with a result of zero.
        /// </summary>
        string sort_by = string.Empty;

        /// <summary>
        /// Builds fresh grids that are never shown and serve as in-memory tables; the rest of the
        /// class reads them by column position, not by name (ELEMENT_LIST 0 index, 1 length, 2
        /// width, 3 area, 4 fitting; POSITION_LIST 0 X, 1 Y, 2 length, 3 width; TABLE_LIST 0 index,
        /// 1 X, 2 Y, 3 length, 4 width).
        /// </summary>
        void Initialize_Tables()
        {
            ELEMENT_LIST = new DataGridView();
            ELEMENT_LIST.Columns.Add("E_Index", "Element index");
            ELEMENT_LIST.Columns.Add("E_Length", "Element length");
            ELEMENT_LIST.Columns.Add("E_Width", "Element width");
            ELEMENT_LIST.Columns.Add("E_Area", "Element area");
            ELEMENT_LIST.Columns.Add("E_Fitting", "Element fiting faktor");
            // Whenever ELEMENT_LIST is sorted, whatever the key column, this handler applies the
            // tie-break chain chosen by sort_by.
            ELEMENT_LIST.SortCompare += new DataGridViewSortCompareEventHandler(E_SortCompare);

            POSITION_LIST = new DataGridView();
            POSITION_LIST.Columns.Add("P_X", "Position X");
            POSITION_LIST.Columns.Add("P_Y", "Position Y");
            POSITION_LIST.Columns.Add("P_Length", "Position length");
            POSITION_LIST.Columns.Add("P_Width", "Position width");
            // When two positions tie on the key column, P_SortCompare breaks the tie by X.
            POSITION_LIST.SortCompare += new DataGridViewSortCompareEventHandler(P_SortCompare);

            // TABLE_LIST gets no comparer because nothing in this class sorts it; rows keep the
            // order in which they were added.
            TABLE_LIST = new DataGridView();
            TABLE_LIST.Columns.Add("E_I", "Element index");
            TABLE_LIST.Columns.Add("E_X", "Element X");
            TABLE_LIST.Columns.Add("E_Y", "Element Y");
            TABLE_LIST.Columns.Add("E_Length", "Element length");
            TABLE_LIST.Columns.Add("E_Width", "Element width");
        }

        /// <summary>
        /// Resets every numeric and flag field, so a second call on the same instance does not
        /// inherit counters, thresholds or extremes from the first.
        /// </summary>
        void Initialize_Variables()
        {
            Tl = 0;
            Tw = 0;
            n = 0;
            k = 0;
            p = 0;
            i = 0;
            j = 0;
            x = 0;
            l = 0;
            w = 0;
            a = 0;
            f = 0;
            Lmin = 0;
            Wmin = 0;
            X11 = 0;
            Y11 = 0;
            L11 = 0;
            W11 = 0;
            A11 = 0;
            X12 = 0;
            Y12 = 0;
            L12 = 0;
            W12 = 0;
            A12 = 0;
            p_X = 0;
            p_Y = 0;
            Pl = 0;
            Pw = 0;
            P_ok = false;
            end_of_packing = false;
            packed_area = 0;
            optimization_dx = 0;
            optimization_dy = 0;
            best_packed_area = 0;
            optimization_dx_n = 0;
            optimization_dy_n = 0;
            Dx = 0;
            Dy = 0;
            Ll = 0;
            Lw = 0;
            // Sl and Sw start at int.MaxValue, and Ll and Lw start at zero, so the first element
            // loaded becomes both the smallest and the largest.
            Sl = int.MaxValue;
            Sw = int.MaxValue;
            G = 0;
            sort_by = string.Empty;
        }

        /// <summary>
        /// Compares the two key cells as ordinal strings. Every value is zero-padded to ten digits,
        /// so this matches numeric order for non-negative integers. On a tie it walks a chain of
        /// further columns chosen by sort_by, each compared the same way round as the key. The last
        /// step compares element indexes with the operands swapped, so equal elements are ordered
        /// by index in the opposite direction. Setting Handled makes the grid use SortResult
        /// instead of its own comparison.
        /// </summary>
        void E_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = string.CompareOrdinal(e.CellValue1.ToString(), e.CellValue2.ToString());
            // Area mode compares area, then length, then width, then index reversed; when the key
            // column is area itself, the first step compares the same cells again.
            if (e.SortResult == 0 && sort_by == "Area")
            {
                e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex1].Cells[3].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex2].Cells[3].Value.ToString());
                if (e.SortResult == 0)
                {
                    e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex1].Cells[1].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex2].Cells[1].Value.ToString());
                    if (e.SortResult == 0)
                    {
                        e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex1].Cells[2].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex2].Cells[2].Value.ToString());
                        if (e.SortResult == 0)
                        {
                            // Row 2 is compared against row 1 here, the reverse of every other
                            // step, so the index runs opposite to the sort direction.
                            e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex2].Cells[0].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex1].Cells[0].Value.ToString());
                        }
                    }
                }
            }
            else if (e.SortResult == 0 && sort_by == "Length")
            {
                e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex1].Cells[1].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex2].Cells[1].Value.ToString());
                if (e.SortResult == 0)
                {
                    e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex1].Cells[3].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex2].Cells[3].Value.ToString());
                    if (e.SortResult == 0)
                    {
                        e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex1].Cells[2].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex2].Cells[2].Value.ToString());
                        if (e.SortResult == 0)
                        {
                            e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex2].Cells[0].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex1].Cells[0].Value.ToString());
                        }
                    }
                }
            }
            else if (e.SortResult == 0 && sort_by == "Width")
            {
                e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex1].Cells[2].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex2].Cells[2].Value.ToString());
                if (e.SortResult == 0)
                {
                    e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex1].Cells[3].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex2].Cells[3].Value.ToString());
                    if (e.SortResult == 0)
                    {
                        e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex1].Cells[1].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex2].Cells[1].Value.ToString());
                        if (e.SortResult == 0)
                        {
                            e.SortResult = string.CompareOrdinal(ELEMENT_LIST.Rows[e.RowIndex2].Cells[0].Value.ToString(), ELEMENT_LIST.Rows[e.RowIndex1].Cells[0].Value.ToString());
                        }
                    }
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Orders free positions by the key column, which is Y in every sort this class makes.
        /// Equal keys fall back to X with swapped operands, so X runs opposite to the Y direction.
        /// Handled tells the grid to use this result.
        /// </summary>
        void P_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = string.CompareOrdinal(e.CellValue1.ToString(), e.CellValue2.ToString());
            if (e.SortResult == 0)
            {
                e.SortResult = string.CompareOrdinal(POSITION_LIST.Rows[e.RowIndex2].Cells[0].Value.ToString(), POSITION_LIST.Rows[e.RowIndex1].Cells[0].Value.ToString());
            }

            e.Handled = true;
        }

        /// <summary>
        /// Ten-digit zero padding used for every number stored in the grids, so ordinal string
        /// order agrees with numeric order: 0000000095 sorts before 0000000100, whereas "95" would
        /// sort after "100".
        /// </summary>
        const string format = "0000000000";

        /// <summary>
        /// Elements still waiting to be placed; a row is removed as soon as its element is placed.
        /// </summary>
        DataGridView ELEMENT_LIST;
        /// <summary>
        /// Free rectangles still to fill; after each sort, row 0 is the next one used.
        /// </summary>
        DataGridView POSITION_LIST;
        /// <summary>
        /// Output grid holding placed elements and "777" leftover rectangles.
        /// </summary>
        DataGridView TABLE_LIST;
        /// <summary>
        /// Table length and width, reduced by the cleaning margins before each packing.
        /// </summary>
        int Tl;
        int Tw;
        /// <summary>
        /// Number of rows left in ELEMENT_LIST; at the very end it is reused as the loop index for
        /// copying leftover positions.
        /// </summary>
        int n;
        /// <summary>
        /// Number of positions still pending in the current round; the inner packing loop runs
        /// while it is positive.
        /// </summary>
        int k;
        /// <summary>
        /// Next TABLE_LIST row to write. It equals the number of data rows until a merge removes
        /// some, and that mismatch is what triggers Copy_777_Positions.
        /// </summary>
        int p;
        int i;
        int j;
        int x;
        int l;
        int w;
        int a;
        /// <summary>
        /// Fitting score from 0 to 5; zero means the element does not fit the position.
        /// </summary>
        int f;
        /// <summary>
        /// Length and width of the element currently tested against a remainder strip.
        /// </summary>
        int Lmin;
        int Wmin;
        /// <summary>
        /// Upper remainder: corner, size and area of the strip above the placed element.
        /// </summary>
        int X11;
        int Y11;
        int L11;
        int W11;
        int A11;
        /// <summary>
        /// Right remainder: corner, size and area of the strip to the right of the placed element.
        /// </summary>
        int X12;
        int Y12;
        int L12;
        int W12;
        int A12;
        /// <summary>
        /// Corner of the position being filled; Pl and Pw hold its length and width.
        /// </summary>
        int p_X;
        int p_Y;
        int Pl;
        int Pw;
        /// <summary>
        /// True when the last remainder checked could hold at least one element; after the right
        /// strip it also decides whether the upper strip absorbs it.
        /// </summary>
        bool P_ok;
        bool end_of_packing;
        /// <summary>
        /// Sum of the area column over the elements placed in the current trial.
        /// </summary>
        int packed_area;
        /// <summary>
        /// Thresholds under test: an element earns a point when the leftover length or width it
        /// leaves is at least these values.
        /// </summary>
        int optimization_dx;
        int optimization_dy;
        /// <summary>
        /// Best trial area so far and the threshold pair that produced it, which the final phase
        /// uses.
        /// </summary>
        int best_packed_area;
        int optimization_dx_n;
        int optimization_dy_n;
        /// <summary>
        /// Leftover length and width if the scored element were placed.
        /// </summary>
        int Dx;
        int Dy;
        /// <summary>
        /// Largest length and width among the input elements; they bound the threshold search.
        /// </summary>
        int Ll;
        int Lw;
        /// <summary>
        /// Smallest length and width among the input elements; the search starts from them.
        /// </summary>
        int Sl;
        int Sw;
        /// <summary>
        /// Waste counter for one trial; zero means the trial left nothing unused.
        /// </summary>
        int G;

        /// <summary>
        /// Works in two phases: a search over threshold pairs, then a final packing with the best
        /// pair. Elements is read by column position (0 index, 1 length, 2 width, 3 area, 4 initial
        /// fitting); rows whose length cell is null are skipped, and the area column is used as
        /// given, not recomputed. All sizes share one unit and must be non-negative for the padded
        /// sorting to hold. ELEMENT_LIST and POSITION_LIST are disposed, and TABLE_LIST is
        /// returned.
        /// </summary>
        public DataGridView Pack_Elements(int Table_length, int Table_width, int Saw_Blade_Thickness, int Cleaning_Left_Table_Edge, int Cleaning_Right_Table_Edge, int Cleaning_Up_Table_Edge, int Cleaning_Down_Table_Edge, int targeted_fitting_factor, int optimization_factor, bool Horizontal_Utilization, bool Vertical_Utilization, DataGridView Elements, string Sort_By)
        {
            // Both initializers must run before anything else because the fields persist between
            // calls on the same instance.
            Initialize_Tables(); Initialize_Variables();

            sort_by = Sort_By;

            Tl = Table_length;
            Tw = Table_width;
            n = 0;

            i = 0;
            // Copies the input into padded rows and records the extreme lengths and widths; this
            // first load is the only place those extremes are gathered.
            for (i = 0; i < Elements.RowCount; i++)
            {
                if (Elements[1, i].Value != null)
                {
                    ELEMENT_LIST.Rows.Add();
                    // Only column 1 is null-checked; Int32.Parse throws if any other cell in the
                    // row is null or not an integer.
                    ELEMENT_LIST[0, n].Value = Int32.Parse(Elements[0, i].Value.ToString()).ToString(format);
                    ELEMENT_LIST[1, n].Value = Int32.Parse(Elements[1, i].Value.ToString()).ToString(format);
                    ELEMENT_LIST[2, n].Value = Int32.Parse(Elements[2, i].Value.ToString()).ToString(format);
                    ELEMENT_LIST[3, n].Value = Int32.Parse(Elements[3, i].Value.ToString()).ToString(format);
                    ELEMENT_LIST[4, n].Value = Int32.Parse(Elements[4, i].Value.ToString()).ToString(format);
                    if (Ll < Int32.Parse(Elements[1, i].Value.ToString())) { Ll = Int32.Parse(Elements[1, i].Value.ToString()); }
                    if (Lw < Int32.Parse(Elements[2, i].Value.ToString())) { Lw = Int32.Parse(Elements[2, i].Value.ToString()); }
                    if (Sl > Int32.Parse(Elements[1, i].Value.ToString())) { Sl = Int32.Parse(Elements[1, i].Value.ToString()); }
                    if (Sw > Int32.Parse(Elements[2, i].Value.ToString())) { Sw = Int32.Parse(Elements[2, i].Value.ToString()); }
                    n++;
                }
            }
            // The first ordering uses the fitting values supplied with the input, since nothing
            // has been scored yet.
            ELEMENT_LIST.Sort(ELEMENT_LIST.Columns[4], System.ComponentModel.ListSortDirection.Descending);

            // Starting one step below the shortest length means the first increment in the loop
            // lands exactly on Sl.
            optimization_dx = Sl - optimization_factor;
            optimization_dy = Sw;
            end_of_packing = false;
            while (!end_of_packing)
            {
                packed_area = 0;
                G = 0;
                // dx steps from Sl to Ll by optimization_factor; when it passes Ll, it restarts at
                // Sl and dy rises by the same step. Example: with Sl 300, Ll 800, Sw 200, Lw 600
                // and step 250, the pairs are (300,200), (550,200), (800,200), (300,450),
                // (550,450), (800,450), (300,700), (550,700), (800,700), and finally (1050,700).
                // That final pair sets end_of_packing, but its trial still runs and can still
                // become the best.
                optimization_dx += optimization_factor;
                if (optimization_dx > Ll)
                {
                    if (optimization_dy > Lw) { end_of_packing = true; }
                    else
                    {
                        optimization_dx = Sl;
                        optimization_dy += optimization_factor;
                    }
                }
                // Each trial starts with a single free position: the table minus its four cleaning
                // margins, anchored at the left and bottom margins.
                p_X = 0; p_Y = 0;
                p_X += Cleaning_Left_Table_Edge;
                p_Y += Cleaning_Down_Table_Edge;
                // Recomputed from the parameters every trial, so the margins are subtracted only
                // once.
                Tl = Table_length - (Cleaning_Left_Table_Edge + Cleaning_Right_Table_Edge);
                Tw = Table_width - (Cleaning_Up_Table_Edge + Cleaning_Down_Table_Edge);
                POSITION_LIST.Rows.Add(p_X.ToString(format), p_Y.ToString(format), Tl.ToString(format), Tw.ToString(format));
                // k starts at the single pending position and p at the first output row. j allows
                // two rounds; the second round only does work when a utilization flag is set.
                k = 1;
                p = 0;
                j = 2;
                while (j > 0)
                {
                    while (k > 0 && n > 0)
                    {
                        // Sorting by Y in descending order puts the free rectangle with the
                        // largest Y at row 0, with ties settled by X.
                        POSITION_LIST.Sort(POSITION_LIST.Columns[1], System.ComponentModel.ListSortDirection.Descending);
                        Pl = Int32.Parse(POSITION_LIST[2, 0].Value.ToString());
                        Pw = Int32.Parse(POSITION_LIST[3, 0].Value.ToString());
                        i = 0;
                        // Scores every remaining element against this position. An element that
                        // does not fit scores 0; otherwise it gets 1, plus 1 each for exact
                        // length, leftover length of at least optimization_dx, exact width, and
                        // leftover width of at least optimization_dy. Example: position 1000×500,
                        // element 1000×200, dx 300, dy 200. It fits (1), the length is exact (2),
                        // the leftover length 0 is below 300, the width is not exact, and the
                        // leftover width 300 reaches 200 (3).
                        while (i < n)
                        {
                            l = Int32.Parse(ELEMENT_LIST[1, i].Value.ToString());
                            Dx = Pl - l;
                            w = Int32.Parse(ELEMENT_LIST[2, i].Value.ToString());
                            Dy = Pw - w;
                            f = 0;
                            if (Pl < l || Pw < w) { f = 0; }
                            else
                            {
                                f++;
                                if (Pl == l) f++;
                                if (Dx >= optimization_dx) f++;
                                if (Pw == w) f++;
                                if (Dy >= optimization_dy) f++;
                            }
                            ELEMENT_LIST[4, i].Value = f.ToString(format);
                            i++;
                        }
                        // After sorting, the highest score sits at row 0, with ties following the
                        // sort_by chain; a top score of zero means no remaining element fits this
                        // position.
                        ELEMENT_LIST.Sort(ELEMENT_LIST.Columns[4], System.ComponentModel.ListSortDirection.Descending);
                        f = Int32.Parse(ELEMENT_LIST[4, 0].Value.ToString());
                        if (f > 0)
                        {
                            p_X = Int32.Parse(POSITION_LIST[0, 0].Value.ToString());
                            p_Y = Int32.Parse(POSITION_LIST[1, 0].Value.ToString());
                            x = Int32.Parse(ELEMENT_LIST[0, 0].Value.ToString());
                            l = Int32.Parse(ELEMENT_LIST[1, 0].Value.ToString());
                            w = Int32.Parse(ELEMENT_LIST[2, 0].Value.ToString());
                            // The search phase only accumulates placed area; it writes nothing to
                            // TABLE_LIST.
                            packed_area += Int32.Parse(ELEMENT_LIST[3, 0].Value.ToString());
                            i = 0;

                            // Removes every row that carries the placed index. i steps back after
                            // each removal so the row that shifts into place is still checked;
                            // duplicate indexes in the input would all be removed here at once.
                            while (i < n)
                            {
                                if (ELEMENT_LIST[0, i].Value.ToString() == x.ToString(format)) { ELEMENT_LIST.Rows.RemoveAt(i); n--; i--; }
                                i++;
                            }
                            if (n > 0)
                            {
                                // Sorting by area in descending order puts the smallest element at
                                // row n-1, where both remainder scans begin.
                                ELEMENT_LIST.Sort(ELEMENT_LIST.Columns[3], System.ComponentModel.ListSortDirection.Descending);
                                P_ok = true;

                                // A right strip exists only if more than one saw kerf of length
                                // remains, and it spans the full position width. Example: a
                                // position at (10,10) sized 1000×500, element 400×300 and saw 4
                                // give a strip at (414,10) sized 596×500.
                                if (Pl > l + Saw_Blade_Thickness)
                                {
                                    X12 = 0; Y12 = 0; L12 = 0; W12 = 0; A12 = 0;
                                    P_ok = false;

                                    X12 = p_X + l + Saw_Blade_Thickness;
                                    Y12 = p_Y;
                                    L12 = Pl - l - Saw_Blade_Thickness;
                                    W12 = Pw;
                                    A12 = L12 * W12;

                                    // Walks from the smallest element toward larger ones and keeps
                                    // the strip as a position as soon as one element fits in both
                                    // dimensions. The walk stops after reading an element whose
                                    // area exceeds the strip's area, since such an element cannot
                                    // fit. Setting i to -1 ends the loop after a hit.
                                    i = n - 1;
                                    a = Int32.Parse(ELEMENT_LIST[3, i].Value.ToString());
                                    while (a <= A12 && i > -1)
                                    {
                                        a = Int32.Parse(ELEMENT_LIST[3, i].Value.ToString());
                                        Lmin = Int32.Parse(ELEMENT_LIST[1, i].Value.ToString());
                                        Wmin = Int32.Parse(ELEMENT_LIST[2, i].Value.ToString());
                                        if (L12 >= Lmin && W12 >= Wmin)
                                        {
                                            POSITION_LIST.Rows.Add(X12.ToString(format), Y12.ToString(format), L12.ToString(format), W12.ToString(format));
                                            k++;
                                            P_ok = true;
                                            i = -1;
                                        }
                                        i--;
                                    }
                                }

                                // The upper strip starts one kerf above the element and is as long
                                // as the element; in the example above it is at (10,314) sized
                                // 400×196.
                                if (Pw > w + Saw_Blade_Thickness)
                                {
                                    X11 = 0; Y11 = 0; L11 = 0; W11 = 0; A11 = 0;

                                    X11 = p_X;
                                    Y11 = p_Y + w + Saw_Blade_Thickness;
                                    L11 = l;
                                    W11 = Pw - w - Saw_Blade_Thickness;
                                    A11 = L11 * W11;

                                    // If a right strip was cut but no element fitted it, the upper
                                    // strip is widened across it: L11 becomes l + L12 + saw, which
                                    // is the full position length (400 + 596 + 4 = 1000 in the
                                    // example). The rejected right strip is counted as waste.
                                    if (!P_ok)
                                    {
                                        L11 += L12 + Saw_Blade_Thickness;
                                        A11 = L11 * W11;
                                        G++;
                                    }
                                    P_ok = false;
                                    i = n - 1;
                                    a = Int32.Parse(ELEMENT_LIST[3, i].Value.ToString());
                                    while (a <= A11 && i > -1)
                                    {
                                        a = Int32.Parse(ELEMENT_LIST[3, i].Value.ToString());
                                        Lmin = Int32.Parse(ELEMENT_LIST[1, i].Value.ToString());
                                        Wmin = Int32.Parse(ELEMENT_LIST[2, i].Value.ToString());
                                        if (L11 >= Lmin && W11 >= Wmin)
                                        {
                                            POSITION_LIST.Rows.Add(X11.ToString(format), Y11.ToString(format), L11.ToString(format), W11.ToString(format));
                                            k++;
                                            P_ok = true;
                                            i = -1;
                                        }
                                        i--;
                                    }
                                    // No element fits the upper strip either, so it is counted as
                                    // waste too.
                                    if (!P_ok) { G++; }
                                }
                            }
                            else
                            {
                                // The last element has just been placed, so both strips are added
                                // without a fit test; they stay in POSITION_LIST and count as
                                // leftovers after the loop.
                                if (Pl > l + Saw_Blade_Thickness)
                                {
                                    X12 = 0; Y12 = 0; L12 = 0; W12 = 0; A12 = 0;

                                    X12 = p_X + l + Saw_Blade_Thickness;
                                    Y12 = p_Y;
                                    L12 = Pl - l - Saw_Blade_Thickness;
                                    W12 = Pw;
                                    A12 = L12 * W12;
                                    POSITION_LIST.Rows.Add(X12.ToString(format), Y12.ToString(format), L12.ToString(format), W12.ToString(format));
                                }
                                if (Pw > w + Saw_Blade_Thickness)
                                {
                                    X11 = 0; Y11 = 0; L11 = 0; W11 = 0; A11 = 0;

                                    X11 = p_X;
                                    Y11 = p_Y + w + Saw_Blade_Thickness;
                                    L11 = l;
                                    W11 = Pw - w - Saw_Blade_Thickness;
                                    A11 = L11 * W11;
                                    POSITION_LIST.Rows.Add(X11.ToString(format), Y11.ToString(format), L11.ToString(format), W11.ToString(format));
                                }
                            }
                        }
                        else { G++; }
                        // While elements remain, the used position is dropped from row 0 and k
                        // decreases. Once n reaches zero, the used position is left in place.
                        if (n > 0)
                        {
                            POSITION_LIST.Rows.RemoveAt(0);
                            k--;
                            if (Horizontal_Utilization) { Check_Utilization_Horizontal(Saw_Blade_Thickness); }
                            if (Vertical_Utilization) { Check_Utilization_Vertical(Saw_Blade_Thickness); }
                            // A mismatch between p and the data row count means a merge removed
                            // rows from TABLE_LIST. All leftover rows then move back to
                            // POSITION_LIST to be filled, and p and k are resynchronised with the
                            // grid sizes.
                            if (p != (TABLE_LIST.RowCount - 1))
                            {
                                Copy_777_Positions(); p = TABLE_LIST.RowCount - 1; k = POSITION_LIST.RowCount - 1;
                            }
                        }
                    }

                    // When a round ends with elements still unplaced, a second round runs only if
                    // a utilization flag is set; it starts after merging leftovers.
                    j--;
                    if (n > 0 && j > 0)
                    {
                        if (!Horizontal_Utilization && !Vertical_Utilization) { j = 0; }
                        else
                        {
                            if (Horizontal_Utilization) { Check_Utilization_Horizontal(Saw_Blade_Thickness); }
                            if (Vertical_Utilization) { Check_Utilization_Vertical(Saw_Blade_Thickness); }
                            if (p != (TABLE_LIST.RowCount - 1))
                            {
                                Copy_777_Positions(); p = TABLE_LIST.RowCount - 1; k = POSITION_LIST.RowCount - 1;
                            }
                        }
                    }
                }
                // Any position left over counts as waste. The threshold is 1 rather than 0 because
                // RowCount includes the grid's trailing new-row placeholder.
                if (POSITION_LIST.RowCount > 1) { G++; }
                // A trial that places every element or wastes nothing is accepted at once and ends
                // the search.
                if (n == 0 || G == 0)
                {
                    best_packed_area = packed_area;
                    optimization_dx_n = optimization_dx;
                    optimization_dy_n = optimization_dy;
                    end_of_packing = true;
                }
                else
                {
                    // Otherwise the best area so far is kept, and the search stops early once it
                    // reaches targeted_fitting_factor percent of the usable area. The division
                    // happens first: Tl 2000 and Tw 1000 give 2000000 / 100 = 20000, and with
                    // factor 85 the target is 1700000.
                    if (best_packed_area < packed_area)
                    {
                        best_packed_area = packed_area;
                        optimization_dx_n = optimization_dx;
                        optimization_dy_n = optimization_dy;
                        if (best_packed_area >= Tl * Tw / 100 * targeted_fitting_factor) { end_of_packing = true; }
                    }
                    // Empties all three grids and reloads the input so the next trial starts with
                    // every element; Ll, Lw, Sl and Sw are not recomputed.
                    POSITION_LIST.Rows.Clear();
                    TABLE_LIST.Rows.Clear();
                    ELEMENT_LIST.Rows.Clear();

                    n = 0;
                    i = 0;

                    i = 0;
                    for (i = 0; i < Elements.RowCount; i++)
                    {
                        if (Elements[1, i].Value != null)
                        {
                            ELEMENT_LIST.Rows.Add();
                            ELEMENT_LIST[0, n].Value = Int32.Parse(Elements[0, i].Value.ToString()).ToString(format);
                            ELEMENT_LIST[1, n].Value = Int32.Parse(Elements[1, i].Value.ToString()).ToString(format);
                            ELEMENT_LIST[2, n].Value = Int32.Parse(Elements[2, i].Value.ToString()).ToString(format);
                            ELEMENT_LIST[3, n].Value = Int32.Parse(Elements[3, i].Value.ToString()).ToString(format);
                            ELEMENT_LIST[4, n].Value = Int32.Parse(Elements[4, i].Value.ToString()).ToString(format);
                            n++;
                        }
                    }
                    ELEMENT_LIST.Sort(ELEMENT_LIST.Columns[4], System.ComponentModel.ListSortDirection.Descending);
                }
            }

            // Final phase: rebuilds the same starting state and packs once more with the best
            // threshold pair, this time writing each placement and leftover to TABLE_LIST.
            POSITION_LIST.Rows.Clear();
            TABLE_LIST.Rows.Clear();
            ELEMENT_LIST.Rows.Clear();

            Tl = Table_length;
            Tw = Table_width;
            n = 0;

            i = 0;
            for (i = 0; i < Elements.RowCount; i++)
            {
                if (Elements[1, i].Value != null)
                {
                    ELEMENT_LIST.Rows.Add();
                    ELEMENT_LIST[0, n].Value = Int32.Parse(Elements[0, i].Value.ToString()).ToString(format);
                    ELEMENT_LIST[1, n].Value = Int32.Parse(Elements[1, i].Value.ToString()).ToString(format);
                    ELEMENT_LIST[2, n].Value = Int32.Parse(Elements[2, i].Value.ToString()).ToString(format);
                    ELEMENT_LIST[3, n].Value = Int32.Parse(Elements[3, i].Value.ToString()).ToString(format);
                    ELEMENT_LIST[4, n].Value = Int32.Parse(Elements[4, i].Value.ToString()).ToString(format);
                    n++;
                }
            }
            ELEMENT_LIST.Sort(ELEMENT_LIST.Columns[4], System.ComponentModel.ListSortDirection.Descending);

            optimization_dx = optimization_dx_n;
            optimization_dy = optimization_dy_n;

            p_X = 0; p_Y = 0;
            p_X += Cleaning_Left_Table_Edge;
            p_Y += Cleaning_Down_Table_Edge;
            // Tl and Tw were just reset to the full table size, so the margins are subtracted only
            // once.
            Tl = Tl - (Cleaning_Left_Table_Edge + Cleaning_Right_Table_Edge);
            Tw = Tw - (Cleaning_Up_Table_Edge + Cleaning_Down_Table_Edge);
            POSITION_LIST.Rows.Add(p_X.ToString(format), p_Y.ToString(format), Tl.ToString(format), Tw.ToString(format));
            k = 1;
            p = 0;
            j = 2;
            while (j > 0)
            {
                while (k > 0 && n > 0)
                {
                    POSITION_LIST.Sort(POSITION_LIST.Columns[1], System.ComponentModel.ListSortDirection.Descending);
                    Pl = Int32.Parse(POSITION_LIST[2, 0].Value.ToString());
                    Pw = Int32.Parse(POSITION_LIST[3, 0].Value.ToString());
                    i = 0;
                    while (i < n)
                    {
                        l = Int32.Parse(ELEMENT_LIST[1, i].Value.ToString());
                        Dx = Pl - l;
                        w = Int32.Parse(ELEMENT_LIST[2, i].Value.ToString());
                        Dy = Pw - w;
                        f = 0;
                        if (Pl < l || Pw < w) { f = 0; }
                        else
                        {
                            f++;
                            if (Pl == l) f++;
                            if (Dx >= optimization_dx) f++;
                            if (Pw == w) f++;
                            if (Dy >= optimization_dy) f++;
                        }
                        ELEMENT_LIST[4, i].Value = f.ToString(format);
                        i++;
                    }
                    ELEMENT_LIST.Sort(ELEMENT_LIST.Columns[4], System.ComponentModel.ListSortDirection.Descending);
                    f = Int32.Parse(ELEMENT_LIST[4, 0].Value.ToString());
                    if (f > 0)
                    {
                        p_X = Int32.Parse(POSITION_LIST[0, 0].Value.ToString());
                        p_Y = Int32.Parse(POSITION_LIST[1, 0].Value.ToString());
                        x = Int32.Parse(ELEMENT_LIST[0, 0].Value.ToString());
                        l = Int32.Parse(ELEMENT_LIST[1, 0].Value.ToString());
                        w = Int32.Parse(ELEMENT_LIST[2, 0].Value.ToString());

                        // Records the placement as padded element index, position corner and
                        // element size; p then points at the next free output row.
                        TABLE_LIST.Rows.Add();
                        TABLE_LIST[0, p].Value = x.ToString(format);
                        TABLE_LIST[1, p].Value = p_X.ToString(format);
                        TABLE_LIST[2, p].Value = p_Y.ToString(format);
                        TABLE_LIST[3, p].Value = l.ToString(format);
                        TABLE_LIST[4, p].Value = w.ToString(format);
                        p++;

                        i = 0;
                        while (i < n)
                        {
                            if (ELEMENT_LIST[0, i].Value.ToString() == x.ToString(format)) { ELEMENT_LIST.Rows.RemoveAt(i); n--; i--; }
                            i++;
                        }
                        if (n > 0)
                        {
                            ELEMENT_LIST.Sort(ELEMENT_LIST.Columns[3], System.ComponentModel.ListSortDirection.Descending);
                            P_ok = true;

                            if (Pl > l + Saw_Blade_Thickness)
                            {
                                X12 = 0; Y12 = 0; L12 = 0; W12 = 0; A12 = 0;
                                P_ok = false;

                                X12 = p_X + l + Saw_Blade_Thickness;
                                Y12 = p_Y;
                                L12 = Pl - l - Saw_Blade_Thickness;
                                W12 = Pw;
                                A12 = L12 * W12;

                                i = n - 1;
                                a = Int32.Parse(ELEMENT_LIST[3, i].Value.ToString());
                                while (a <= A12 && i > -1)
                                {
                                    a = Int32.Parse(ELEMENT_LIST[3, i].Value.ToString());
                                    Lmin = Int32.Parse(ELEMENT_LIST[1, i].Value.ToString());
                                    Wmin = Int32.Parse(ELEMENT_LIST[2, i].Value.ToString());
                                    if (L12 >= Lmin && W12 >= Wmin)
                                    {
                                        POSITION_LIST.Rows.Add(X12.ToString(format), Y12.ToString(format), L12.ToString(format), W12.ToString(format));
                                        k++;
                                        P_ok = true;
                                        i = -1;
                                    }
                                    i--;
                                }
                            }

                            if (Pw > w + Saw_Blade_Thickness)
                            {
                                X11 = 0; Y11 = 0; L11 = 0; W11 = 0; A11 = 0;

                                X11 = p_X;
                                Y11 = p_Y + w + Saw_Blade_Thickness;
                                L11 = l;
                                W11 = Pw - w - Saw_Blade_Thickness;
                                A11 = L11 * W11;

                                // The rejected right strip has been merged into the upper strip,
                                // so only the part beside the element is written as a leftover:
                                // L12 long and w wide.
                                if (!P_ok)
                                {
                                    L11 += L12 + Saw_Blade_Thickness;
                                    A11 = L11 * W11;
                                    TABLE_LIST.Rows.Add();
                                    TABLE_LIST[0, p].Value = "777";
                                    TABLE_LIST[1, p].Value = X12.ToString(format);
                                    TABLE_LIST[2, p].Value = Y12.ToString(format);
                                    TABLE_LIST[3, p].Value = L12.ToString(format);
                                    TABLE_LIST[4, p].Value = w.ToString(format);
                                    p++;
                                }
                                P_ok = false;
                                i = n - 1;
                                a = Int32.Parse(ELEMENT_LIST[3, i].Value.ToString());
                                while (a <= A11 && i > -1)
                                {
                                    a = Int32.Parse(ELEMENT_LIST[3, i].Value.ToString());
                                    Lmin = Int32.Parse(ELEMENT_LIST[1, i].Value.ToString());
                                    Wmin = Int32.Parse(ELEMENT_LIST[2, i].Value.ToString());
                                    if (L11 >= Lmin && W11 >= Wmin)
                                    {
                                        POSITION_LIST.Rows.Add(X11.ToString(format), Y11.ToString(format), L11.ToString(format), W11.ToString(format));
                                        k++;
                                        P_ok = true;
                                        i = -1;
                                    }
                                    i--;
                                }

                                // Nothing fits the upper strip, so it is written as a leftover at
                                // its full size.
                                if (!P_ok)
                                {
                                    TABLE_LIST.Rows.Add();
                                    TABLE_LIST[0, p].Value = "777";
                                    TABLE_LIST[1, p].Value = X11.ToString(format);
                                    TABLE_LIST[2, p].Value = Y11.ToString(format);
                                    TABLE_LIST[3, p].Value = L11.ToString(format);
                                    TABLE_LIST[4, p].Value = W11.ToString(format);
                                    p++;
                                }
                            }
                            else if (!P_ok)
                            {
                                // No upper strip was cut, so a rejected right strip is written as
                                // a leftover at its full width W12.
                                TABLE_LIST.Rows.Add();
                                TABLE_LIST[0, p].Value = "777";
                                TABLE_LIST[1, p].Value = X12.ToString(format);
                                TABLE_LIST[2, p].Value = Y12.ToString(format);
                                TABLE_LIST[3, p].Value = L12.ToString(format);
                                TABLE_LIST[4, p].Value = W12.ToString(format);
                                p++;
                            }
                        }
                        else
                        {
                            // The last element has been placed; both strips become positions and
                            // are written out after the loop.
                            if (Pl > l + Saw_Blade_Thickness)
                            {
                                X12 = 0; Y12 = 0; L12 = 0; W12 = 0; A12 = 0;

                                X12 = p_X + l + Saw_Blade_Thickness;
                                Y12 = p_Y;
                                L12 = Pl - l - Saw_Blade_Thickness;
                                W12 = Pw;
                                A12 = L12 * W12;
                                POSITION_LIST.Rows.Add(X12.ToString(format), Y12.ToString(format), L12.ToString(format), W12.ToString(format));
                            }
                            if (Pw > w + Saw_Blade_Thickness)
                            {
                                X11 = 0; Y11 = 0; L11 = 0; W11 = 0; A11 = 0;

                                X11 = p_X;
                                Y11 = p_Y + w + Saw_Blade_Thickness;
                                L11 = l;
                                W11 = Pw - w - Saw_Blade_Thickness;
                                A11 = L11 * W11;
                                POSITION_LIST.Rows.Add(X11.ToString(format), Y11.ToString(format), L11.ToString(format), W11.ToString(format));
                            }
                        }
                    }
                    else
                    {
                        // No element fits this position, so the whole position is written as a
                        // leftover, copying its already padded values.
                        TABLE_LIST.Rows.Add();
                        TABLE_LIST[0, p].Value = "777";
                        TABLE_LIST[1, p].Value = POSITION_LIST[0, 0].Value.ToString();
                        TABLE_LIST[2, p].Value = POSITION_LIST[1, 0].Value.ToString();
                        TABLE_LIST[3, p].Value = POSITION_LIST[2, 0].Value.ToString();
                        TABLE_LIST[4, p].Value = POSITION_LIST[3, 0].Value.ToString();
                        p++;
                    }
                    if (n > 0)
                    {
                        POSITION_LIST.Rows.RemoveAt(0);
                        k--;
                        if (Horizontal_Utilization) { Check_Utilization_Horizontal(Saw_Blade_Thickness); }
                        if (Vertical_Utilization) { Check_Utilization_Vertical(Saw_Blade_Thickness); }
                        if (p != (TABLE_LIST.RowCount - 1))
                        {
                            Copy_777_Positions(); p = TABLE_LIST.RowCount - 1; k = POSITION_LIST.RowCount - 1;
                        }
                    }
                }

                j--;
                if (n > 0 && j > 0)
                {
                    if (!Horizontal_Utilization && !Vertical_Utilization) { j = 0; }
                    else
                    {
                        if (Horizontal_Utilization) { Check_Utilization_Horizontal(Saw_Blade_Thickness); }
                        if (Vertical_Utilization) { Check_Utilization_Vertical(Saw_Blade_Thickness); }
                        if (p != (TABLE_LIST.RowCount - 1))
                        {
                            Copy_777_Positions(); p = TABLE_LIST.RowCount - 1; k = POSITION_LIST.RowCount - 1;
                        }
                    }
                }
            }
            // Copies the remaining positions into TABLE_LIST as leftovers. Row 0 is skipped
            // because, when the last element was placed, n dropped to zero and the filled position
            // was never removed. The upper bound leaves out the new-row placeholder.
            n = 0;
            for (n = 1; n < POSITION_LIST.RowCount - 1; n++)
            {
                TABLE_LIST.Rows.Add();
                TABLE_LIST[0, p].Value = "777";
                TABLE_LIST[1, p].Value = POSITION_LIST[0, n].Value.ToString();
                TABLE_LIST[2, p].Value = POSITION_LIST[1, n].Value.ToString();
                TABLE_LIST[3, p].Value = POSITION_LIST[2, n].Value.ToString();
                TABLE_LIST[4, p].Value = POSITION_LIST[3, n].Value.ToString();
                p++;
            }
            // A last merge pass joins neighbouring leftovers in the output.
            if (Horizontal_Utilization) { Check_Utilization_Horizontal(Saw_Blade_Thickness); }
            if (Vertical_Utilization) { Check_Utilization_Vertical(Saw_Blade_Thickness); }

            // The two working grids are disposed; the caller receives TABLE_LIST and is
            // responsible for it.
            ELEMENT_LIST.Dispose();
            POSITION_LIST.Dispose();
            return TABLE_LIST;
        }
        /////////////////////////////////////////////////////////CHECK_UTILITATION_HORIZONTAL//////////////
        void Check_Utilization_Horizontal(int saw_blade_tickness)
        {
            // Merges pairs of leftover rows (index 777) that share Y and width and lie side by
            // side with exactly one saw kerf between them. The row on the left keeps its corner
            // and grows to cover both rows plus the kerf, and the other row is removed. After each
            // merge both loops end and the scan restarts; it repeats until a full pass merges
            // nothing. It only runs when there are more than two data rows.
            int x1, y1, w1, l1, x2, y2, w2, l2, element_index, rows, i2;
            bool check = false;
            rows = 0; i2 = 0;
            rows = TABLE_LIST.RowCount - 1;
            if (rows > 2)
            {
                while (!check)
                {
                    check = true;
                    for (int i1 = 0; i1 < rows - 1; i1++)
                    {
                        element_index = 0;
                        // The index is parsed as a number, so the marker is compared by value
                        // whether it is stored as "777" or padded.
                        element_index = Int32.Parse(TABLE_LIST[0, i1].Value.ToString());
                        if (element_index == 777)
                        {
                            l1 = Int32.Parse(TABLE_LIST[3, i1].Value.ToString());
                            w1 = Int32.Parse(TABLE_LIST[4, i1].Value.ToString());
                            x1 = Int32.Parse(TABLE_LIST[1, i1].Value.ToString());
                            y1 = Int32.Parse(TABLE_LIST[2, i1].Value.ToString());
                            check = true;
                            i2 = 0;
                            for (i2 = i1 + 1; i2 < rows; i2++)
                            {
                                element_index = 0;
                                element_index = Int32.Parse(TABLE_LIST[0, i2].Value.ToString());
                                if (element_index == 777)
                                {
                                    l2 = Int32.Parse(TABLE_LIST[3, i2].Value.ToString());
                                    w2 = Int32.Parse(TABLE_LIST[4, i2].Value.ToString());
                                    x2 = Int32.Parse(TABLE_LIST[1, i2].Value.ToString());
                                    y2 = Int32.Parse(TABLE_LIST[2, i2].Value.ToString());
                                    if (y1 == y2 && w1 == w2)
                                    {
                                        if (x1 + l1 + saw_blade_tickness == x2)
                                        {
                                            // The new length runs from the left row's start to the
                                            // right row's end: x1 0, l1 500, saw 4, x2 504 and l2
                                            // 300 give 504 - 0 + 300 = 804.
                                            l1 = x2 - x1 + l2;
                                            TABLE_LIST[1, i1].Value = x1.ToString(format);
                                            TABLE_LIST[2, i1].Value = y1.ToString(format);
                                            TABLE_LIST[3, i1].Value = l1.ToString(format);
                                            TABLE_LIST[4, i1].Value = w1.ToString(format);
                                            TABLE_LIST.Rows.RemoveAt(i2);
                                            rows--;
                                            // Pushing both loop counters to rows ends the for
                                            // loops, so the while loop rescans the changed table
                                            // from the first row.
                                            i2 = rows;
                                            i1 = rows;
                                            check = false;
                                        }
                                        else if (x2 + l2 + saw_blade_tickness == x1)
                                        {
                                            // Mirror case: the second row lies to the left, so it
                                            // keeps its corner, absorbs the first row, and the
                                            // first row is removed.
                                            l2 = x1 - x2 + l1;
                                            TABLE_LIST[1, i2].Value = x2.ToString(format);
                                            TABLE_LIST[2, i2].Value = y2.ToString(format);
                                            TABLE_LIST[3, i2].Value = l2.ToString(format);
                                            TABLE_LIST[4, i2].Value = w2.ToString(format);
                                            TABLE_LIST.Rows.RemoveAt(i1);
                                            rows--;
                                            i2 = rows;
                                            i1 = rows;
                                            check = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /////////////////////////////////////////////////////////CHECK_UTILITATION_VERTICAL////////////////
        void Check_Utilization_Vertical(int saw_blade_tickness)
        {
            // Does the same along Y: leftover rows with equal X and length that lie one kerf apart
            // vertically are joined into one taller row. Example: y1 10, w1 200, saw 4, y2 214 and
            // w2 100 give w1 = 214 - 10 + 100 = 304. The scan restarts after every merge and ends
            // after a pass with no merge.
            int x1, y1, w1, l1, x2, y2, w2, l2, element_index, rows, i2;
            bool check = false;
            rows = 0; i2 = 0;
            rows = TABLE_LIST.RowCount - 1;
            if (rows > 2)
            {
                while (!check)
                {
                    check = true;
                    for (int i1 = 0; i1 < rows - 1; i1++)
                    {
                        element_index = 0;
                        element_index = Int32.Parse(TABLE_LIST[0, i1].Value.ToString());
                        if (element_index == 777)
                        {
                            l1 = Int32.Parse(TABLE_LIST[3, i1].Value.ToString());
                            w1 = Int32.Parse(TABLE_LIST[4, i1].Value.ToString());
                            x1 = Int32.Parse(TABLE_LIST[1, i1].Value.ToString());
                            y1 = Int32.Parse(TABLE_LIST[2, i1].Value.ToString());
                            check = true;
                            i2 = 0;
                            for (i2 = i1 + 1; i2 < rows; i2++)
                            {
                                element_index = 0;
                                element_index = Int32.Parse(TABLE_LIST[0, i2].Value.ToString());
                                if (element_index == 777)
                                {
                                    l2 = Int32.Parse(TABLE_LIST[3, i2].Value.ToString());
                                    w2 = Int32.Parse(TABLE_LIST[4, i2].Value.ToString());
                                    x2 = Int32.Parse(TABLE_LIST[1, i2].Value.ToString());
                                    y2 = Int32.Parse(TABLE_LIST[2, i2].Value.ToString());
                                    if (x1 == x2 && l1 == l2)
                                    {
                                        if (y1 + w1 + saw_blade_tickness == y2)
                                        {
                                            w1 = y2 - y1 + w2;
                                            TABLE_LIST[1, i1].Value = x1.ToString(format);
                                            TABLE_LIST[2, i1].Value = y1.ToString(format);
                                            TABLE_LIST[3, i1].Value = l1.ToString(format);
                                            TABLE_LIST[4, i1].Value = w1.ToString(format);
                                            TABLE_LIST.Rows.RemoveAt(i2);
                                            rows--;
                                            i2 = rows;
                                            i1 = rows;
                                            check = false;
                                        }
                                        else if (y2 + w2 + saw_blade_tickness == y1)
                                        {
                                            // Mirror case: the second row lies below, so it keeps
                                            // its corner and grows upward over the first row.
                                            w2 = y1 - y2 + w1;
                                            TABLE_LIST[1, i2].Value = x2.ToString(format);
                                            TABLE_LIST[2, i2].Value = y2.ToString(format);
                                            TABLE_LIST[3, i2].Value = l2.ToString(format);
                                            TABLE_LIST[4, i2].Value = w2.ToString(format);
                                            TABLE_LIST.Rows.RemoveAt(i1);
                                            rows--;
                                            i2 = rows;
                                            i1 = rows;
                                            check = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /////////////////////////////////////////////////////////COPY_777_POSITIONS////////////////////////
        void Copy_777_Positions()
        {
            // Moves every row whose index is the literal string "777" from TABLE_LIST back into
            // POSITION_LIST as free positions. The values are padded again so P_SortCompare can
            // order them. rows counts data rows only, leaving out the new-row placeholder.
            int rows = 0;
            int i1 = 0;
            rows = TABLE_LIST.RowCount - 1;
            for (i1 = 0; i1 < rows; i1++)
            {
                if (TABLE_LIST[0, i1].Value.ToString() == "777")
                {
                    POSITION_LIST.Rows.Add(
                        Int32.Parse(TABLE_LIST[1, i1].Value.ToString()).ToString(format),
                        Int32.Parse(TABLE_LIST[2, i1].Value.ToString()).ToString(format),
                        Int32.Parse(TABLE_LIST[3, i1].Value.ToString()).ToString(format),
                        Int32.Parse(TABLE_LIST[4, i1].Value.ToString()).ToString(format));
                    // After a removal the next row shifts into slot i1, so both i1 and rows step
                    // back and that row is checked too.
                    TABLE_LIST.Rows.RemoveAt(i1);
                    rows--;
                    i1--;
                }
            }
        }

    }
}
