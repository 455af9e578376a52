/*
 * Lays out rectangular elements on a rectangular table trimmed by edge margins, and returns a
 * DataGridView listing where each element went plus leftover regions marked with index 777.
 * Pack_Elements copies the input rows into a private element grid and keeps a grid of free
 * rectangles. It repeatedly takes the free rectangle with the highest Y, scores every element
 * against it, places the best one at the rectangle's own X and Y, and splits what remains into a
 * strip to its right and a strip above it, each past a saw cut. Strips that no remaining element
 * fits become 777 rows. The optional utilization checks merge adjacent 777 rows, and after a merge
 * Copy_777_Positions sends every 777 row back to the free list to be filled again. All numbers
 * live as strings in grid cells, zero-padded to ten digits so the ordinal comparisons in the sort
 * handlers order them numerically.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Packing_two_dimensional_rectangular_elements_at_orthogonal_table
{
    public class Pack_Elements_Along_Y_Axes
    {
        /// <summary>
        /// Ten-digit zero padding makes string.CompareOrdinal order non-negative numbers by value,
        /// e.g. "0000000090" before "0000000100", whereas unpadded "90" would sort after "100".
        /// </summary>
        private const string format = "0000000000";

        /// <summary>
        /// Working copy of the input elements, one row per element still to place: index, length,
        /// width, area, and a fitting score that Pack_Elements rewrites for each free position.
        /// </summary>
        private DataGridView ELEMENT_LIST;
        /// <summary>
        /// Free rectangles still to fill, as X, Y, length and width; after each sort, row 0 is the
        /// one handled next.
        /// </summary>
        private DataGridView POSITION_LIST;

        /// <summary>
        /// Result grid handed back to the caller: placed elements with their element index, and
        /// leftover regions with index 777.
        /// </summary>
        private DataGridView TABLE_LIST;

        /// <summary>
        /// Usable table length after the left and right margins are subtracted; together with Tw it
        /// sizes the first free position.
        /// </summary>
        private int Tl;

        private int Tw;

        /// <summary>
        /// Number of element rows still in ELEMENT_LIST; it shrinks as rows are removed, and after
        /// the packing loop it is reused as a row index for flushing leftover positions.
        /// </summary>
        private int n;

        /// <summary>
        /// Number of free positions waiting in POSITION_LIST while elements remain; the placement
        /// loop runs while both k and n are positive.
        /// </summary>
        private int k;

        /// <summary>
        /// Index of the next row to write in TABLE_LIST; it equals the number of rows written
        /// unless a merge has removed some, which is how merges are detected.
        /// </summary>
        private int p;

        private int i;

        private int j;

        /// <summary>
        /// Index of the element placed in the current step, used to find and remove its rows.
        /// </summary>
        private int x;

        private int l;

        /// <summary>
        /// Width of the element being scored or placed; l holds its length.
        /// </summary>
        private int w;

        /// <summary>
        /// Element area read during the remainder fit scans.
        /// </summary>
        private int a;

        /// <summary>
        /// Fit score of an element against the current position: 0 if it does not fit, otherwise 1
        /// plus one for each side that matches exactly.
        /// </summary>
        private int f;

        /// <summary>
        /// Length of the element being tested against a remainder strip; Wmin holds its width.
        /// </summary>
        private int Lmin;

        private int Wmin;

        /// <summary>
        /// X of the strip above the placed element; the other 11 fields hold that strip's Y,
        /// length, width and area.
        /// </summary>
        private int X11;

        private int Y11;

        private int L11;

        private int W11;

        private int A11;

        /// <summary>
        /// X of the strip to the right of the placed element; the other 12 fields hold that strip's
        /// Y, length, width and area.
        /// </summary>
        private int X12;

        private int Y12;

        private int L12;

        private int W12;

        private int A12;

        /// <summary>
        /// X of the position being filled; it starts at the left margin, and p_Y starts at the
        /// bottom margin.
        /// </summary>
        private int p_X;

        private int p_Y;

        /// <summary>
        /// Length of the position being filled, read from row 0 of POSITION_LIST; Pw holds its
        /// width.
        /// </summary>
        private int Pl;

        private int Pw;

        /// <summary>
        /// Set when the last remainder strip was found to fit some element; false means the strip
        /// is widened or recorded as a 777 leftover.
        /// </summary>
        private bool P_ok;

        /// <summary>
        /// Builds the three grids with fresh columns on each packing call, so rows from an earlier
        /// call are not reused. The column order fixes the cell indexes used throughout, such as 1
        /// for length, 3 for area and 4 for the fitting score in ELEMENT_LIST.
        /// </summary>
        private void Initialize_Tables()
        {
            ELEMENT_LIST = new DataGridView();

            ELEMENT_LIST.Columns.Add("E_Index", "Element index");

            ELEMENT_LIST.Columns.Add("E_Length", "Element length");

            ELEMENT_LIST.Columns.Add("E_Width", "Element width");

            ELEMENT_LIST.Columns.Add("E_Area", "Element area");

            ELEMENT_LIST.Columns.Add("E_Fitting", "Element fiting faktor");

            // The custom comparer breaks ties in the sorted column using other columns, chosen by
            // sort_by.
            ELEMENT_LIST.SortCompare += E_SortCompare;

            POSITION_LIST = new DataGridView();

            POSITION_LIST.Columns.Add("P_X", "Position X");

            POSITION_LIST.Columns.Add("P_Y", "Position Y");

            POSITION_LIST.Columns.Add("P_Length", "Position length");

            POSITION_LIST.Columns.Add("P_Width", "Position width");

            // Ties in the sorted position column are broken by X in this handler.
            POSITION_LIST.SortCompare += P_SortCompare;

            TABLE_LIST = new DataGridView();

            TABLE_LIST.Columns.Add("E_I", "Element index");

            TABLE_LIST.Columns.Add("E_X", "Element X");

            TABLE_LIST.Columns.Add("E_Y", "Element Y");

            TABLE_LIST.Columns.Add("E_Length", "Element length");

            TABLE_LIST.Columns.Add("E_Width", "Element width");
        }

        /// <summary>
        /// Resets every numeric and flag field to zero or false and clears sort_by, so nothing from
        /// a previous Pack_Elements call leaks into the next. Pack_Elements sets sort_by only after
        /// this call.
        /// </summary>
        private void Initialize_Variables()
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

            sort_by = string.Empty;
        }

        /// <summary>
        /// Orders ELEMENT_LIST rows by the sorted column, then breaks ties with a chain picked by
        /// sort_by: Area uses area, length, width; Length uses length, area, width; Width uses
        /// width, area, length. Any other sort_by leaves tied rows comparing equal. Every
        /// comparison is ordinal on padded strings, which matches numeric order.
        /// </summary>
        private void E_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Spremenljivka sortiranja.
            e.SortResult = string.CompareOrdinal(e.CellValue1.ToString(), e.CellValue2.ToString());

            // With sort_by "Area" and two rows of equal score, areas 120000 and 90000 decide the
            // order; only equal areas fall through to length and then width.
            if (e.SortResult == 0 && sort_by == "Area")
            {
                // Spremenljivka sortiranja.
                e.SortResult = string.CompareOrdinal(
                    ELEMENT_LIST.Rows[e.RowIndex1].Cells[3].Value.ToString(),
                    ELEMENT_LIST.Rows[e.RowIndex2].Cells[3].Value.ToString());

                if (e.SortResult == 0)
                {
                    // Spremenljivka sortiranja.
                    e.SortResult = string.CompareOrdinal(
                        ELEMENT_LIST.Rows[e.RowIndex1].Cells[1].Value.ToString(),
                        ELEMENT_LIST.Rows[e.RowIndex2].Cells[1].Value.ToString());

                    if (e.SortResult == 0)
                    {
                        // Spremenljivka sortiranja.
                        e.SortResult = string.CompareOrdinal(
                            ELEMENT_LIST.Rows[e.RowIndex1].Cells[2].Value.ToString(),
                            ELEMENT_LIST.Rows[e.RowIndex2].Cells[2].Value.ToString());

                        // The last tie-break compares element indexes with the two rows swapped,
                        // so among rows equal on every other key the index order runs opposite to
                        // the direction of the other keys.
                        if (e.SortResult == 0)
                        {
                            // Spremenljivka sortiranja.
                            e.SortResult = string.CompareOrdinal(
                                ELEMENT_LIST.Rows[e.RowIndex2].Cells[0].Value.ToString(),
                                ELEMENT_LIST.Rows[e.RowIndex1].Cells[0].Value.ToString());
                        }
                    }
                }
            }
            else if (e.SortResult == 0 && sort_by == "Length")
            {
                // Spremenljivka sortiranja.
                e.SortResult = string.CompareOrdinal(
                    ELEMENT_LIST.Rows[e.RowIndex1].Cells[1].Value.ToString(),
                    ELEMENT_LIST.Rows[e.RowIndex2].Cells[1].Value.ToString());

                if (e.SortResult == 0)
                {
                    // Spremenljivka sortiranja.
                    e.SortResult = string.CompareOrdinal(
                        ELEMENT_LIST.Rows[e.RowIndex1].Cells[3].Value.ToString(),
                        ELEMENT_LIST.Rows[e.RowIndex2].Cells[3].Value.ToString());

                    if (e.SortResult == 0)
                    {
                        // Spremenljivka sortiranja.
                        e.SortResult = string.CompareOrdinal(
                            ELEMENT_LIST.Rows[e.RowIndex1].Cells[2].Value.ToString(),
                            ELEMENT_LIST.Rows[e.RowIndex2].Cells[2].Value.ToString());

                        if (e.SortResult == 0)
                        {
                            // Spremenljivka sortiranja.
                            e.SortResult = string.CompareOrdinal(
                                ELEMENT_LIST.Rows[e.RowIndex2].Cells[0].Value.ToString(),
                                ELEMENT_LIST.Rows[e.RowIndex1].Cells[0].Value.ToString());
                        }
                    }
                }
            }
            else if (e.SortResult == 0 && sort_by == "Width")
            {
                // Spremenljivka sortiranja.
                e.SortResult = string.CompareOrdinal(
                    ELEMENT_LIST.Rows[e.RowIndex1].Cells[2].Value.ToString(),
                    ELEMENT_LIST.Rows[e.RowIndex2].Cells[2].Value.ToString());

                if (e.SortResult == 0)
                {
                    // Spremenljivka sortiranja.
                    e.SortResult = string.CompareOrdinal(
                        ELEMENT_LIST.Rows[e.RowIndex1].Cells[3].Value.ToString(),
                        ELEMENT_LIST.Rows[e.RowIndex2].Cells[3].Value.ToString());

                    if (e.SortResult == 0)
                    {
                        // Spremenljivka sortiranja.
                        e.SortResult = string.CompareOrdinal(
                            ELEMENT_LIST.Rows[e.RowIndex1].Cells[1].Value.ToString(),
                            ELEMENT_LIST.Rows[e.RowIndex2].Cells[1].Value.ToString());

                        if (e.SortResult == 0)
                        {
                            // Spremenljivka sortiranja.
                            e.SortResult = string.CompareOrdinal(
                                ELEMENT_LIST.Rows[e.RowIndex2].Cells[0].Value.ToString(),
                                ELEMENT_LIST.Rows[e.RowIndex1].Cells[0].Value.ToString());
                        }
                    }
                }
            }

            // Handled makes the grid use SortResult instead of its own comparison.
            e.Handled = true;
        }

        /// <summary>
        /// Orders free positions by the sorted column and breaks ties by X with the rows swapped,
        /// so positions at the same height are ordered by X opposite to the sort direction.
        /// </summary>
        private void P_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Spremenljivka sortiranja.
            e.SortResult = string.CompareOrdinal(e.CellValue1.ToString(), e.CellValue2.ToString());

            if (e.SortResult == 0)
            {
                // Spremenljivka sortiranja.
                e.SortResult = string.CompareOrdinal(POSITION_LIST.Rows[e.RowIndex2].Cells[0].Value.ToString(),
                    POSITION_LIST.Rows[e.RowIndex1].Cells[0].Value.ToString());
            }

            e.Handled = true;
        }

        /// <summary>
        /// Expects columns 0 to 4 of Elements to hold integer index, length, width, area and a
        /// starting fit value. Rows with a null length cell are skipped, and a non-integer value in
        /// any other read cell makes Int32.Parse throw. The returned TABLE_LIST is not disposed
        /// here, while the two work grids are.
        /// </summary>
        public DataGridView Pack_Elements(
          int Table_length,
          int Table_width,
          int Saw_Blade_Thickness,
          int Cleaning_Left_Table_Edge,
          int Cleaning_Right_Table_Edge,
          int Cleaning_Up_Table_Edge,
          int Cleaning_Down_Table_Edge,
          bool Horizontal_Utilization,
          bool Vertical_Utilization,
          DataGridView Elements,
          string Sort_By)
        {
            // Grids and fields must be reset before sort_by is assigned, because
            // Initialize_Variables clears sort_by.
            Initialize_Tables();

            Initialize_Variables();

            sort_by = Sort_By;

            Tl = Table_length;

            Tw = Table_width;

            n = 0;

            i = 0;

            // The null check on the length cell skips empty rows, such as a trailing new row in
            // the input grid.
            for (i = 0; i < Elements.RowCount; i++)
            {
                if (Elements[1, i].Value != null)
                {
                    ELEMENT_LIST.Rows.Add();

                    // Values are parsed and re-padded so the sort handlers compare numbers
                    // correctly even when the input cells hold unpadded text.
                    ELEMENT_LIST[0, n].Value = Int32.Parse(Elements[0, i].Value.ToString()).ToString(format);

                    ELEMENT_LIST[1, n].Value = Int32.Parse(Elements[1, i].Value.ToString()).ToString(format);

                    ELEMENT_LIST[2, n].Value = Int32.Parse(Elements[2, i].Value.ToString()).ToString(format);

                    ELEMENT_LIST[3, n].Value = Int32.Parse(Elements[3, i].Value.ToString()).ToString(format);

                    ELEMENT_LIST[4, n].Value = Int32.Parse(Elements[4, i].Value.ToString()).ToString(format);

                    n++;
                }
            }

            // This first sort uses the caller's column 4 values; the scores are recomputed against
            // each position inside the loop.
            ELEMENT_LIST.Sort(ELEMENT_LIST.Columns[4], ListSortDirection.Descending);

            p_X = 0;

            p_Y = 0;

            // The first free position starts inside the left and bottom margins.
            p_X += Cleaning_Left_Table_Edge;

            p_Y += Cleaning_Down_Table_Edge;

            // Izguba pri obdelavi in odstranjevanje.
            Tl -= Cleaning_Left_Table_Edge + Cleaning_Right_Table_Edge;

            // Izguba pri obdelavi in odstranjevanje.
            Tw -= Cleaning_Up_Table_Edge + Cleaning_Down_Table_Edge;

            // The whole trimmed table becomes the first free position: a 3000 by 2000 table with a
            // margin of 10 on each side gives a position at (10, 10) sized 2980 by 1980.
            POSITION_LIST.Rows.Add(p_X.ToString(format), p_Y.ToString(format), Tl.ToString(format), Tw.ToString(format));

            // k counts this single position, and p counts the output rows written so far.
            k = 1;

            p = 0;

            // At most two passes run. The second pass fills anything only if the first ran out of
            // positions with elements left, and a utilization merge then returned leftover regions
            // to the free list.
            for (j = 2; j > 0; )
            {
                while (k > 0 && n > 0)
                {
                    // Sorting by Y descending puts the free position with the highest Y in row 0;
                    // this iteration either fills that row or writes it off as waste.
                    POSITION_LIST.Sort(POSITION_LIST.Columns[1], ListSortDirection.Descending);

                    // Iz prvega seznama.
                    Pl = Int32.Parse(POSITION_LIST[2, 0].Value.ToString());

                    // Iz prvega seznama.
                    Pw = Int32.Parse(POSITION_LIST[3, 0].Value.ToString());

                    // Scores every remaining element against the position without rotating it: 0
                    // if the element is longer or wider, else 1, plus 1 for an exact length match
                    // and 1 for an exact width match. For a 1000 by 500 position, 1000 by 300
                    // scores 2, 400 by 500 scores 2, and 1000 by 500 scores 3.
                    for (i = 0; i < n; i++)
                    {
                        l = Int32.Parse(ELEMENT_LIST[1, i].Value.ToString());

                        w = Int32.Parse(ELEMENT_LIST[2, i].Value.ToString());

                        f = 0;

                        if (Pl < l || Pw < w)
                        {
                            f = 0;
                        }
                        else
                        {
                            f++;

                            if (Pl == l)
                            {
                                f++;
                            }

                            if (Pw == w)
                            {
                                f++;
                            }
                        }

                        ELEMENT_LIST[4, i].Value = f.ToString(format);
                    }

                    // After this sort, row 0 holds a best-scoring element with ties settled by the
                    // sort_by chain, so its score alone shows whether anything fits.
                    ELEMENT_LIST.Sort(ELEMENT_LIST.Columns[4], ListSortDirection.Descending);

                    f = Int32.Parse(ELEMENT_LIST[4, 0].Value.ToString());

                    if (f > 0)
                    {
                        p_X = Int32.Parse(POSITION_LIST[0, 0].Value.ToString());

                        p_Y = Int32.Parse(POSITION_LIST[1, 0].Value.ToString());

                        x = Int32.Parse(ELEMENT_LIST[0, 0].Value.ToString());

                        l = Int32.Parse(ELEMENT_LIST[1, 0].Value.ToString());

                        w = Int32.Parse(ELEMENT_LIST[2, 0].Value.ToString());

                        TABLE_LIST.Rows.Add();

                        // Element rows are written unpadded, unlike the 777 rows; later readers
                        // parse both forms.
                        TABLE_LIST[0, p].Value = x.ToString();

                        TABLE_LIST[1, p].Value = p_X.ToString();

                        TABLE_LIST[2, p].Value = p_Y.ToString();

                        TABLE_LIST[3, p].Value = l.ToString();

                        TABLE_LIST[4, p].Value = w.ToString();

                        p++;

                        // Removes every row carrying the placed index, stepping i back after each
                        // removal so the row that slides into slot i is also checked.
                        for (i = 0; i < n; i++)
                        {
                            if (ELEMENT_LIST[0, i].Value.ToString() == x.ToString(format))
                            {
                                ELEMENT_LIST.Rows.RemoveAt(i);

                                n--;

                                i--;
                            }
                        }

                        // While elements remain, each remainder strip is kept as a free position
                        // only if at least one remaining element fits it; otherwise it is recorded
                        // as a 777 leftover.
                        if (n > 0)
                        {
                            // Sorting by area descending leaves the smallest areas at the end, so
                            // the fit scans below start at n - 1 and move toward larger elements.
                            ELEMENT_LIST.Sort(ELEMENT_LIST.Columns[3], ListSortDirection.Descending);

                            // P_ok starts true so that, when there is no right strip, the upper
                            // strip keeps the element's length and no right leftover is written.
                            P_ok = true;

                            // A right strip exists only when more than a saw cut of length
                            // remains: Pl 1000, l 600 and saw 4 give X12 = p_X + 604 and L12 =
                            // 396, with W12 equal to Pw.
                            if (Pl > l + Saw_Blade_Thickness)
                            {
                                X12 = 0;

                                Y12 = 0;

                                L12 = 0;

                                W12 = 0;

                                A12 = 0;

                                P_ok = false;

                                X12 = p_X + l + Saw_Blade_Thickness;

                                Y12 = p_Y;

                                L12 = Pl - l - Saw_Blade_Thickness;

                                W12 = Pw;

                                A12 = L12 * W12;

                                // Scans from the smallest element upward. It stops at the first
                                // element the strip can hold, where setting i to -1 lets the
                                // decrement end the loop, or once an area read exceeds A12.
                                i = n - 1;

                                a = Int32.Parse(ELEMENT_LIST[3, i].Value.ToString());

                                while (a <= A12 && i > -1)
                                {
                                    a = Int32.Parse(ELEMENT_LIST[3, i].Value.ToString());

                                    Lmin = Int32.Parse(ELEMENT_LIST[1, i].Value.ToString());

                                    Wmin = Int32.Parse(ELEMENT_LIST[2, i].Value.ToString());

                                    if (L12 >= Lmin && W12 >= Wmin)
                                    {
                                        // A strip that fits some element becomes a new free
                                        // position, and k grows to count it.
                                        POSITION_LIST.Rows.Add(X12.ToString(format), Y12.ToString(format),
                                            L12.ToString(format), W12.ToString(format));

                                        k++;

                                        P_ok = true;

                                        i = -1;
                                    }

                                    i--;
                                }
                            }

                            // An upper strip exists only when more than a saw cut of width
                            // remains. It sits a saw cut above the element and takes the element's
                            // length: Pw 500, w 300 and saw 4 give Y11 = p_Y + 304 and W11 = 196.
                            if (Pw > w + Saw_Blade_Thickness)
                            {
                                X11 = 0;

                                Y11 = 0;

                                L11 = 0;

                                W11 = 0;

                                A11 = 0;

                                X11 = p_X;

                                Y11 = p_Y + w + Saw_Blade_Thickness;

                                L11 = l;

                                W11 = Pw - w - Saw_Blade_Thickness;

                                A11 = L11 * W11;

                                // If the right strip fits nothing, the upper strip is stretched
                                // across it to l + saw + L12, which with the numbers above is 600
                                // + 4 + 396 = 1000, the full Pl. Only the part of the right strip
                                // beside the element, w wide, is written off as a 777 row.
                                if (!P_ok)
                                {
                                    L11 = L11 + L12 + Saw_Blade_Thickness;

                                    A11 = L11 * W11;

                                    TABLE_LIST.Rows.Add();

                                    TABLE_LIST[0, p].Value = "777";

                                    TABLE_LIST[1, p].Value = X12.ToString(format);

                                    TABLE_LIST[2, p].Value = Y12.ToString(format);

                                    TABLE_LIST[3, p].Value = L12.ToString(format);

                                    TABLE_LIST[4, p].Value = w.ToString(format);

                                    p++;
                                }

                                // Cleared so the scan below alone decides whether the upper strip
                                // is kept.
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
                                        POSITION_LIST.Rows.Add(X11.ToString(format), Y11.ToString(format),
                                            L11.ToString(format), W11.ToString(format));

                                        k++;

                                        P_ok = true;

                                        i = -1;
                                    }

                                    i--;
                                }

                                // No remaining element fits the upper strip, so the whole strip is
                                // written off.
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
                                // Reached when there is no upper strip and the right strip fits
                                // nothing, so the right strip is written off at its full width
                                // W12.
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
                            // The last element has been placed, so both strips go into the free
                            // list without a fit test; the flush after the loop turns them into
                            // 777 rows.
                            if (Pl > l + Saw_Blade_Thickness)
                            {
                                X12 = 0;

                                Y12 = 0;

                                L12 = 0;

                                W12 = 0;

                                A12 = 0;

                                X12 = p_X + l + Saw_Blade_Thickness;

                                Y12 = p_Y;

                                L12 = Pl - l - Saw_Blade_Thickness;

                                W12 = Pw;

                                A12 = L12 * W12;

                                POSITION_LIST.Rows.Add(X12.ToString(format), Y12.ToString(format),
                                    L12.ToString(format), W12.ToString(format));
                            }

                            if (Pw > w + Saw_Blade_Thickness)
                            {
                                X11 = 0;

                                Y11 = 0;

                                L11 = 0;

                                W11 = 0;

                                A11 = 0;

                                X11 = p_X;

                                Y11 = p_Y + w + Saw_Blade_Thickness;

                                L11 = l;

                                W11 = Pw - w - Saw_Blade_Thickness;

                                A11 = L11 * W11;

                                POSITION_LIST.Rows.Add(X11.ToString(format), Y11.ToString(format),
                                    L11.ToString(format), W11.ToString(format));
                            }
                        }
                    }
                    else
                    {
                        // No remaining element fits row 0, so the whole position is written off as
                        // a 777 row, reusing its padded strings.
                        TABLE_LIST.Rows.Add();

                        TABLE_LIST[0, p].Value = "777";

                        TABLE_LIST[1, p].Value = POSITION_LIST[0, 0].Value.ToString();

                        TABLE_LIST[2, p].Value = POSITION_LIST[1, 0].Value.ToString();

                        TABLE_LIST[3, p].Value = POSITION_LIST[2, 0].Value.ToString();

                        TABLE_LIST[4, p].Value = POSITION_LIST[3, 0].Value.ToString();

                        p++;
                    }

                    // Row 0 is dropped only while elements remain; once n reaches 0 it stays in
                    // place, which is why the flush after the loop starts at row 1.
                    if (n > 0)
                    {
                        POSITION_LIST.Rows.RemoveAt(0);

                        k--;

                        // Merging after each step lets neighbouring leftovers combine into a
                        // region large enough for a remaining element.
                        if (Horizontal_Utilization)
                        {
                            Check_Utilization_Horizontal(Saw_Blade_Thickness);
                        }

                        if (Vertical_Utilization)
                        {
                            Check_Utilization_Vertical(Saw_Blade_Thickness);
                        }

                        // RowCount - 1 leaves out the trailing new row the grid keeps for user
                        // input. If p still matches that count, no merge happened; if not, every
                        // 777 row is moved back to POSITION_LIST, and p and k are reset to the new
                        // counts so the loop can try to fill those regions.
                        if (p != TABLE_LIST.RowCount - 1)
                        {
                            Copy_777_Positions();

                            p = TABLE_LIST.RowCount - 1;

                            k = POSITION_LIST.RowCount - 1;
                        }
                    }
                }

                // A pass ends when positions or elements run out.
                j--;

                // With elements left, a second pass only does work if merging changes the leftover
                // rows. Without a utilization option the loop is ended here, and without a merge k
                // stays 0 and the next pass does nothing.
                if (n > 0 && j > 0)
                {
                    if (!Horizontal_Utilization && !Vertical_Utilization)
                    {
                        j = 0;
                    }
                    else
                    {
                        if (Horizontal_Utilization)
                        {
                            Check_Utilization_Horizontal(Saw_Blade_Thickness);
                        }

                        if (Vertical_Utilization)
                        {
                            Check_Utilization_Vertical(Saw_Blade_Thickness);
                        }

                        if (p != TABLE_LIST.RowCount - 1)
                        {
                            Copy_777_Positions();

                            p = TABLE_LIST.RowCount - 1;

                            k = POSITION_LIST.RowCount - 1;
                        }
                    }
                }
            }

            n = 0;

            // Row 0 is the position used by the last placed element, so the flush starts at row 1
            // and writes each other free position as a 777 row.
            n = 1;

            while (n < POSITION_LIST.RowCount - 1)
            {
                TABLE_LIST.Rows.Add();

                TABLE_LIST[0, p].Value = "777";

                TABLE_LIST[1, p].Value = POSITION_LIST[0, n].Value.ToString();

                TABLE_LIST[2, p].Value = POSITION_LIST[1, n].Value.ToString();

                TABLE_LIST[3, p].Value = POSITION_LIST[2, n].Value.ToString();

                TABLE_LIST[4, p].Value = POSITION_LIST[3, n].Value.ToString();

                p++;

                n++;
            }

            // A last merge joins the leftovers just flushed with those already in the result.
            if (Horizontal_Utilization)
            {
                Check_Utilization_Horizontal(Saw_Blade_Thickness);
            }

            if (Vertical_Utilization)
            {
                Check_Utilization_Vertical(Saw_Blade_Thickness);
            }

            // Only the work grids are disposed; the returned grid stays usable.
            ELEMENT_LIST.Dispose();

            POSITION_LIST.Dispose();

            return TABLE_LIST;
        }

        /// <summary>
        /// Joins 777 rows that lie side by side along X: same Y, same width, one starting exactly a
        /// saw cut past the other's end. The left row is stretched over both and the right row is
        /// removed. Each merge ends the scan, which restarts from the top until a full pass finds
        /// nothing, so chains collapse into one row: x 0, length 300 and x 304, length 200 with saw
        /// 4 become x 0, length 504.
        /// </summary>
        private void Check_Utilization_Horizontal(int saw_blade_tickness)
        {
            int l1, w1, x1, y1;

            int l2, w2, x2, y2;

            int TABLE_LIST_count, i, j;

            int element_index = 999;

            bool check = false;

            TABLE_LIST_count = 0;

            j = 0;

            // Counts real rows without the trailing new row; nothing is merged unless there are
            // more than two.
            TABLE_LIST_count = TABLE_LIST.RowCount - 1;

            if (TABLE_LIST_count > 2)
            {
                while (!check)
                {
                    check = true;

                    // i stops one short of the last row because the inner loop pairs row i only
                    // with later rows.
                    for (i = 0; i < TABLE_LIST_count - 1; i++)
                    {
                        element_index = 0;

                        element_index = Int32.Parse(TABLE_LIST[0, i].Value.ToString());

                        if (element_index == 777)
                        {
                            l1 = Int32.Parse(TABLE_LIST[3, i].Value.ToString());

                            w1 = Int32.Parse(TABLE_LIST[4, i].Value.ToString());

                            x1 = Int32.Parse(TABLE_LIST[1, i].Value.ToString());

                            y1 = Int32.Parse(TABLE_LIST[2, i].Value.ToString());

                            check = true;

                            j = 0;

                            for (j = i + 1; j < TABLE_LIST_count; j++)
                            {
                                element_index = 0;

                                element_index = Int32.Parse(TABLE_LIST[0, j].Value.ToString());

                                if (element_index == 777)
                                {
                                    l2 = Int32.Parse(TABLE_LIST[3, j].Value.ToString());

                                    w2 = Int32.Parse(TABLE_LIST[4, j].Value.ToString());

                                    x2 = Int32.Parse(TABLE_LIST[1, j].Value.ToString());

                                    y2 = Int32.Parse(TABLE_LIST[2, j].Value.ToString());

                                    if (y1 == y2 && w1 == w2)
                                    {
                                        // Row i ends a saw cut before row j starts, so row i
                                        // absorbs row j.
                                        if (x1 + l1 + saw_blade_tickness == x2)
                                        {
                                            l1 = x2 - x1 + l2;

                                            TABLE_LIST[1, i].Value = x1.ToString(format);

                                            TABLE_LIST[2, i].Value = y1.ToString(format);

                                            TABLE_LIST[3, i].Value = l1.ToString(format);

                                            TABLE_LIST[4, i].Value = w1.ToString(format);

                                            TABLE_LIST.Rows.RemoveAt(j);

                                            TABLE_LIST_count--;

                                            // Setting i and j to the count ends both loops after
                                            // this merge, and clearing check makes the outer loop
                                            // scan again from row 0, because removing a row shifts
                                            // the indexes of the rows after it.
                                            j = TABLE_LIST_count;

                                            i = TABLE_LIST_count;

                                            check = false;
                                        }
                                        else
                                        {
                                            // Mirror case: row j lies to the left of row i, so row
                                            // j is stretched and row i is removed.
                                            if (x2 + l2 + saw_blade_tickness == x1)
                                            {
                                                l2 = x1 - x2 + l1;

                                                TABLE_LIST[1, j].Value = x2.ToString(format);

                                                TABLE_LIST[2, j].Value = y2.ToString(format);

                                                TABLE_LIST[3, j].Value = l2.ToString(format);

                                                TABLE_LIST[4, j].Value = w2.ToString(format);

                                                TABLE_LIST.Rows.RemoveAt(i);

                                                TABLE_LIST_count--;

                                                j = TABLE_LIST_count;

                                                i = TABLE_LIST_count;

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
        }

        /// <summary>
        /// Same scan as the horizontal check, turned to the Y axis: 777 rows with equal X and equal
        /// length are joined when one starts a saw cut above the other's top edge, and the lower
        /// row takes the combined width. For example, y 0, width 196 and y 200, width 100 with saw
        /// 4 become y 0, width 300.
        /// </summary>
        private void Check_Utilization_Vertical(int saw_blade_tickness)
        {
            int l1, w1, x1, y1;

            int l2, w2, x2, y2;

            int TABLE_LIST_count, i, j;

            int element_index = 999;

            bool check = false;

            TABLE_LIST_count = 0;

            j = 0;

            TABLE_LIST_count = TABLE_LIST.RowCount - 1;

            if (TABLE_LIST_count > 2)
            {
                while (!check)
                {
                    check = true;

                    for (i = 0; i < TABLE_LIST_count - 1; i++)
                    {
                        element_index = 0;

                        element_index = Int32.Parse(TABLE_LIST[0, i].Value.ToString());

                        if (element_index == 777)
                        {
                            l1 = Int32.Parse(TABLE_LIST[3, i].Value.ToString());

                            w1 = Int32.Parse(TABLE_LIST[4, i].Value.ToString());

                            x1 = Int32.Parse(TABLE_LIST[1, i].Value.ToString());

                            y1 = Int32.Parse(TABLE_LIST[2, i].Value.ToString());

                            check = true;

                            j = 0;

                            for (j = i + 1; j < TABLE_LIST_count; j++)
                            {
                                element_index = 0;

                                element_index = Int32.Parse(TABLE_LIST[0, j].Value.ToString());

                                if (element_index == 777)
                                {
                                    l2 = Int32.Parse(TABLE_LIST[3, j].Value.ToString());

                                    w2 = Int32.Parse(TABLE_LIST[4, j].Value.ToString());

                                    x2 = Int32.Parse(TABLE_LIST[1, j].Value.ToString());

                                    y2 = Int32.Parse(TABLE_LIST[2, j].Value.ToString());

                                    if (x1 == x2 && l1 == l2)
                                    {
                                        // Row i ends a saw cut below row j, so row i absorbs row j
                                        // and row j is removed.
                                        if (y1 + w1 + saw_blade_tickness == y2)
                                        {
                                            w1 = y2 - y1 + w2;

                                            TABLE_LIST[1, i].Value = x1.ToString(format);

                                            TABLE_LIST[2, i].Value = y1.ToString(format);

                                            TABLE_LIST[3, i].Value = l1.ToString(format);

                                            TABLE_LIST[4, i].Value = w1.ToString(format);

                                            TABLE_LIST.Rows.RemoveAt(j);

                                            TABLE_LIST_count--;

                                            j = TABLE_LIST_count;

                                            i = TABLE_LIST_count;

                                            check = false;
                                        }
                                        else
                                        {
                                            // Mirror case: row j lies below row i, so row j is
                                            // stretched and row i is removed.
                                            if (y2 + w2 + saw_blade_tickness == y1)
                                            {
                                                w2 = y1 - y2 + w1;

                                                TABLE_LIST[1, j].Value = x2.ToString(format);

                                                TABLE_LIST[2, j].Value = y2.ToString(format);

                                                TABLE_LIST[3, j].Value = l2.ToString(format);

                                                TABLE_LIST[4, j].Value = w2.ToString(format);

                                                TABLE_LIST.Rows.RemoveAt(i);

                                                TABLE_LIST_count--;

                                                j = TABLE_LIST_count;

                                                i = TABLE_LIST_count;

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
        }

        /// <summary>
        /// Moves every 777 row from TABLE_LIST back into POSITION_LIST as a free position,
        /// re-padded for the position sort, so the output keeps only placed elements. Each removal
        /// is followed by j-- and a smaller count so the row that slides into slot j is not
        /// skipped. The insertion order does not matter because the placement loop sorts
        /// POSITION_LIST before each step.
        /// </summary>
        private void Copy_777_Positions()
        {
            int rowcount = 0;

            int j = 0;

            rowcount = TABLE_LIST.RowCount - 1;

            for (j = 0; j < rowcount; j++)
            {
                if (TABLE_LIST[0, j].Value.ToString() == "777")
                {
                    POSITION_LIST.Rows.Add(Int32.Parse(TABLE_LIST[1, j].Value.ToString()).ToString(format),
                                        Int32.Parse(TABLE_LIST[2, j].Value.ToString()).ToString(format),
                                        Int32.Parse(TABLE_LIST[3, j].Value.ToString()).ToString(format),
                                        Int32.Parse(TABLE_LIST[4, j].Value.ToString()).ToString(format));

                    TABLE_LIST.Rows.RemoveAt(j);

                    rowcount--;

                    j--;
                }
            }
        }

        /// <summary>
        /// Tie-break mode for E_SortCompare: "Area", "Length" or "Width" select a chain, and any
        /// other value leaves only the sorted column.
        /// </summary>
        private string sort_by = string.Empty;
    }
}
