using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Packing_two_dimensional_rectangular_elements_at_orthogonal_table
{ 
    /// <summary>
    /// Greedy packer of rectangular elements onto one table. For each element taken as first
    /// (locked) and each rotation of the input order, it runs a full packing and keeps the run that
    /// leaves the least recorded gap area. It then replays that run to build the returned table.
    /// All working state is kept in fields, so calls on one instance must not overlap.
    /// </summary>
    public class Pack_Elements_Along_Y_Axes_By_Index
    {
        /// <summary>
        /// Every number is stored as ten-digit zero-padded text because all grid sorts compare cell
        /// text ordinally. The padding makes text order match numeric order for non-negative ints:
        /// "0000000009" sorts before "0000000010", while "9" would sort after "10". Every
        /// non-negative int fits in ten digits.
        /// </summary>
        const string format = "0000000000";
        DataGridView ELEMENT_LIST;
        DataGridView POSITION_LIST;
        DataGridView TABLE_LIST;

        int Tl;  int Tw;
        int n;   int k;   int p;  int i;  int j;  int x;  int l;  int w;  int a; int f;  int Lmin; int Wmin;
        int X11; int Y11; int L11; int W11; int A11;
        int X12; int Y12; int L12; int W12; int A12;
        int p_X; int p_Y; int Pl;  int Pw;

        bool P_ok;

        int sort_index;
        int best_sort_index;
        int locked_element;
        int best_locked_element;
        int packed_elements_area;
        int best_packed_elements_area;
        int unused_area;

        /// <summary>
        /// Each call creates fresh unbound grids. SortCompare is raised only for unbound grids.
        /// Columns are read by position below, so their order must not change. AllowUserToAddRows
        /// keeps its default of true, so every grid keeps a trailing new row. That is why RowCount
        /// - 1 is used as the data row count throughout, and why Rows.Add() places the added row at
        /// index p, just before that new row.
        /// </summary>
        void Initialize_Tables()
        {
            this.ELEMENT_LIST = new DataGridView();
            this.ELEMENT_LIST.Columns.Add("E_Index", "Element index");
            this.ELEMENT_LIST.Columns.Add("E_Length", "Element length");
            this.ELEMENT_LIST.Columns.Add("E_Width", "Element width");
            this.ELEMENT_LIST.Columns.Add("E_Area", "Element area");
            this.ELEMENT_LIST.Columns.Add("E_Fitting", "Element fiting faktor");
            this.ELEMENT_LIST.Columns.Add("E_S_Index", "Element sort index");
            this.ELEMENT_LIST.SortCompare += new DataGridViewSortCompareEventHandler(E_SortCompare);

            this.POSITION_LIST = new DataGridView();
            this.POSITION_LIST.Columns.Add("P_X", "Position X");
            this.POSITION_LIST.Columns.Add("P_Y", "Position Y");
            this.POSITION_LIST.Columns.Add("P_Length", "Position length");
            this.POSITION_LIST.Columns.Add("P_Width", "Position width");
            this.POSITION_LIST.SortCompare += new DataGridViewSortCompareEventHandler(P_SortCompare);

            this.TABLE_LIST = new DataGridView();
            this.TABLE_LIST.Columns.Add("E_I", "Element index");
            this.TABLE_LIST.Columns.Add("E_X", "Element X");
            this.TABLE_LIST.Columns.Add("E_Y", "Element Y");
            this.TABLE_LIST.Columns.Add("E_Length", "Element length");
            this.TABLE_LIST.Columns.Add("E_Width", "Element width");
        }

        void Initialize_Variables()
        {
            Tl = 0;
            Tw = 0;
            n = 0; k = 0; p = 0; i = 0; j = 0; x = 0; l = 0; w = 0; a = 0; f = 0; Lmin = 0; Wmin = 0;
            X11 = 0; Y11 = 0; L11 = 0; W11 = 0; A11 = 0;
            X12 = 0; Y12 = 0; L12 = 0; W12 = 0; A12 = 0;
            p_X = 0; p_Y = 0; Pl = 0; Pw = 0;
            P_ok = false;
        }

        private void E_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = String.CompareOrdinal(e.CellValue1.ToString(), e.CellValue2.ToString());
            // On a tie in the sorted column, the rows are compared by the sort-index column with
            // the two rows swapped. DataGridView negates the result for a descending sort, so rows
            // with equal keys come out in ascending sort-index order. The locked element (sort
            // index 0) therefore wins ties first, then the rest in rotation order.
            if (e.SortResult == 0) e.SortResult = String.CompareOrdinal(this.ELEMENT_LIST.Rows[e.RowIndex2].Cells[5].Value.ToString(), this.ELEMENT_LIST.Rows[e.RowIndex1].Cells[5].Value.ToString());
            e.Handled = true;
        }

        private void P_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = String.CompareOrdinal(e.CellValue1.ToString(), e.CellValue2.ToString());
            // Positions are sorted by Y descending, so positions with equal Y come out with the
            // smallest X first.
            if (e.SortResult == 0) e.SortResult = String.CompareOrdinal(this.POSITION_LIST.Rows[e.RowIndex2].Cells[0].Value.ToString(), this.POSITION_LIST.Rows[e.RowIndex1].Cells[0].Value.ToString());
            e.Handled = true;
        }
        // Metoda za kreiranje tabele postavljenih elemenata na paletu u obliku DataGridView.
        // As rezultat metade dobija se : TABLE_LIST, U kojoj se nalaze index elementa, X_koordinata, Y_koordinata, Duzina elementa i Sirina elementa.
        public DataGridView Pack_Elements(int Table_length, int Table_width, int Saw_Blade_Thickness, int Cleaning_Left_Table_Edge, int Cleaning_Right_Table_Edge, int Cleaning_Up_Table_Edge, int Cleaning_Down_Table_Edge, bool Horizontal_Utilization, bool Vertical_Utilization, DataGridView Elements)
        {
            Initialize_Tables();
            Initialize_Variables();
            this.packed_elements_area = 0;
            this.best_packed_elements_area = Table_length*Table_width;

            this.best_sort_index = 0;
            this.sort_index = 0;
            this.locked_element = 0;
            this.locked_element = 0;

            while (locked_element < Elements.RowCount)   // Test zakljucavanja svih elemenata, to jest da se na svakom ciklusu uzme drugi element kao prvi,
            //                                               i da se za svakog formira svoja tebela za propanovanje elemenata, kako bi se na kraju ustanovilo
            //                                               koji element doprinosi najboloj iskoriscenosti palete, i koji sortiran na koji nacin najbolje doprinosi
            //                                               toj izkoriscenosti.
            {
                // For each locked element every rotation start is tried, so RowCount x RowCount
                // full packings run in total.
                this.sort_index = 0;
                while (sort_index < Elements.RowCount)
                {
                    packed_elements_area = 0;
                    unused_area = 0;
                    Tl = Table_length;
                    Tw = Table_width;

                    // Formiranje tabele ELEMENT_LIST :
                    n = 0; i = 0;

                    // The locked element goes in first with sort index 0, so it wins every tie on
                    // fitting factor. Rows with a null length cell are skipped. Every other row
                    // needs int-parsable cells in columns 0 to 4, or int.Parse throws.
                    if (Elements[1, locked_element].Value != null)
                    {
                        // Inserting at row 0 reverses grid order. Column 5 keeps the intended
                        // order for tie breaks.
                        this.ELEMENT_LIST.Rows.Insert(0, 1);
                        this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, locked_element].Value.ToString()).ToString(format);     // INDEX ELEMENTA
                        this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, locked_element].Value.ToString()).ToString(format);     // DUZINA ELEMENTA
                        this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, locked_element].Value.ToString()).ToString(format);     // SIRINA ELEMENTA
                        this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, locked_element].Value.ToString()).ToString(format);     // POVRSINA ELEMENTA
                        this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, locked_element].Value.ToString()).ToString(format);     // TEST PRETHODNOG IZBORA
                        this.ELEMENT_LIST[5, 0].Value = n.ToString(format);                                                            // SORTIRANJE
                        n++;
                    }
                    // The remaining rows are added in rotation: from sort_index to the end, then
                    // the rows before it. For example, 4 rows with sort_index 2 give 2, 3, 0, 1,
                    // with the locked row left out.
                    for (i = sort_index; i < Elements.RowCount; i++)
                    {
                        if (Elements[1, i].Value != null && i != locked_element)
                        {
                            this.ELEMENT_LIST.Rows.Insert(0, 1);
                            this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, i].Value.ToString()).ToString(format);     // INDEX ELEMENTA
                            this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, i].Value.ToString()).ToString(format);     // DUZINA ELEMENTA
                            this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, i].Value.ToString()).ToString(format);     // SIRINA ELEMENTA
                            this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, i].Value.ToString()).ToString(format);     // POVRSINA ELEMENTA
                            this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, i].Value.ToString()).ToString(format);     // TEST PRETHODNOG IZBORA
                            this.ELEMENT_LIST[5, 0].Value = n.ToString(format);                                              // SORTIRANJE
                            n++;
                        }
                    }
                    for (i = 0; i < sort_index; i++)
                    {
                        if (Elements[1, i].Value != null && i != locked_element)
                        {
                            this.ELEMENT_LIST.Rows.Insert(0, 1);
                            this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, i].Value.ToString()).ToString(format);     // INDEX ELEMENTA
                            this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, i].Value.ToString()).ToString(format);     // DUZINA ELEMENTA
                            this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, i].Value.ToString()).ToString(format);     // SIRINA ELEMENTA
                            this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, i].Value.ToString()).ToString(format);     // POVRSINA ELEMENTA
                            this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, i].Value.ToString()).ToString(format);     // TEST PRETHODNOG IZBORA
                            this.ELEMENT_LIST[5, 0].Value = n.ToString(format);                                              // SORTIRANJE
                            n++;
                        }
                    }
                    this.ELEMENT_LIST.Sort(this.ELEMENT_LIST.Columns[4], ListSortDirection.Descending);


                    // FORMIRANJE PRVE POZICIJE U TABELI POZICIJA : POSITION_LIST.
                    this.p_X = 0; this.p_Y = 0;

                    // The margins shift the origin and shrink the usable area. For example, 2800 x
                    // 2070 with every margin 10 gives a single position at (10, 10) of 2780 x
                    // 2050.
                    this.p_X = this.p_X + Cleaning_Left_Table_Edge;
                    this.p_Y = this.p_Y + Cleaning_Down_Table_Edge;
                    this.Tl = this.Tl - (Cleaning_Left_Table_Edge + Cleaning_Right_Table_Edge);       //  OCISCEN DEO PALETE
                    this.Tw = this.Tw - (Cleaning_Up_Table_Edge + Cleaning_Down_Table_Edge);          //  OCISCEN DEO PALETE

                    this.POSITION_LIST.Rows.Add(this.p_X.ToString(format), this.p_Y.ToString(format), this.Tl.ToString(format), this.Tw.ToString(format));
                    this.k = 1;   // KOUNTER TABELE POZICIJA :  POSITION_LIST
                    p = 0;   // BROJAC TABELE V

                    // The packing makes at most two passes. The first pass places elements until
                    // positions or elements run out. If elements remain and merging is enabled,
                    // gaps are merged and reopened as positions for a second pass. With neither
                    // flag set, the loop ends after one pass.
                    for (j = 2; j > 0; )   // BROJAC CIKLOVA 
                    {
                        while (this.k > 0 && this.n > 0)
                        {
                            // After this sort, row 0 is the position with the highest Y, and the
                            // smallest X among equal Y. Each placement opens a top remainder above
                            // the element, and that remainder then has the highest Y. Elements
                            // therefore stack upward along Y before a right remainder is used.
                            this.POSITION_LIST.Sort(this.POSITION_LIST.Columns[1], ListSortDirection.Descending);
                            this.Pl = int.Parse(this.POSITION_LIST[2, 0].Value.ToString());
                            this.Pw = int.Parse(this.POSITION_LIST[3, 0].Value.ToString());

                            // zda li komyarati element
                            for (i = 0; i < n; i++)
                            {
                                this.l = int.Parse(this.ELEMENT_LIST[1, i].Value.ToString());
                                this.w = int.Parse(this.ELEMENT_LIST[2, i].Value.ToString());
                                this.f = 0;
                                // Elements are never turned: length is checked only against
                                // position length, and width only against position width. The
                                // factor is 0 for no fit, 1 for a fit, plus 1 for each exactly
                                // matching side. For example, position 1000x500 with element
                                // 1000x300 gives 2, and element 1000x500 gives 3.
                                if (Pl < l || Pw < w) this.f = 0; else
                                {
                                    this.f++;
                                    if (Pl == l) this.f++;
                                    if (Pw == w) this.f++;
                                }
                                // This overwrites the values copied from Elements column 4. From
                                // here on, column 4 holds only the fitting factor for the current
                                // position.
                                this.ELEMENT_LIST[4, i].Value = this.f.ToString(format);
                            }
                            // The highest factor comes first. Among equal factors, the lower sort
                            // index wins (see E_SortCompare).
                            this.ELEMENT_LIST.Sort(this.ELEMENT_LIST.Columns[4], ListSortDirection.Descending);
                            f = int.Parse(this.ELEMENT_LIST[4, 0].Value.ToString());
                            // A factor of 0 on the top row means no remaining element fits this
                            // position.
                            if (this.f > 0)    // komyarati element       ( nema velikog broja IF-ova, jer se vec svi ispituju u 'i' petlji, stim sto se tu resavaju granski slucajevi
                            {
                                this.p_X = int.Parse(this.POSITION_LIST[0, 0].Value.ToString());
                                this.p_Y = int.Parse(this.POSITION_LIST[1, 0].Value.ToString());
                                this.x = int.Parse(this.ELEMENT_LIST[0, 0].Value.ToString());
                                this.l = int.Parse(this.ELEMENT_LIST[1, 0].Value.ToString());
                                this.w = int.Parse(this.ELEMENT_LIST[2, 0].Value.ToString());
                                this.packed_elements_area = this.packed_elements_area + int.Parse(this.ELEMENT_LIST[3, 0].Value.ToString());

                                // TABELA SAN X,Y postavljenim elementima : TABLE_LIST
                                this.TABLE_LIST.Rows.Add();
                                // Writing to row p hits the row just added only while p equals the
                                // data row count.
                                this.TABLE_LIST[0, p].Value = this.x.ToString(format);      // index elementa
                                this.TABLE_LIST[1, p].Value = this.p_X.ToString(format);    // X-koordinata
                                this.TABLE_LIST[2, p].Value = this.p_Y.ToString(format);    // Y-koordinata
                                this.TABLE_LIST[3, p].Value = this.l.ToString(format);      // Duzina palete
                                this.TABLE_LIST[4, p].Value = this.w.ToString(format);      // Sirina palete
                                p++;
                                // Every row with index x is removed, so rows sharing an index in
                                // Elements are all consumed by one placement. The i-- re-checks
                                // the row that shifted into slot i.
                                for (i = 0; i < n; i++)      // Clacanje iz VEKTORA : x
                                {
                                    if (ELEMENT_LIST[0, i].Value.ToString() == x.ToString(format))
                                    {
                                        ELEMENT_LIST.Rows.RemoveAt(i);
                                        n--;
                                        i--;
                                    }
                                }

                                if (n > 0)
                                {
                                    // The scans below depend on this order: row n-1 holds the
                                    // smallest area.
                                    this.ELEMENT_LIST.Sort(this.ELEMENT_LIST.Columns[3], ListSortDirection.Descending); // Sortiranje vektora po povrsini od najveceg elementa ka najmanjem

                                    // NAPUNI VECU POVRSINU POZICIJE
                                    P_ok = true;
                                    // The right remainder starts one saw kerf past the element and
                                    // keeps the full position width. It exists only when more than
                                    // the kerf is left. For example, Pl 1000, l 600 and saw 4 give
                                    // X12 = p_X + 604 and L12 = 396. With Pl 604 nothing is
                                    // created and the sliver is dropped. P_ok was set true just
                                    // above, so when this block is skipped the top remainder keeps
                                    // length l and no strip is logged.
                                    if (Pl > l + Saw_Blade_Thickness)
                                    // DERJEM SE PLACEHOLDERA PA SVE DOK SIRINA PALETE BUDE VECA OD SIRINE ++ I ELEMENT ODGOVARA POVRSINI TE PALETE
                                    {
                                        this.X12 = 0; this.Y12 = 0;
                                        this.L12 = 0; this.W12 = 0;
                                        this.A12 = 0;
                                        P_ok = false;

                                        this.X12 = this.p_X + l + Saw_Blade_Thickness;
                                        this.Y12 = this.p_Y;
                                        this.L12 = Pl - l - Saw_Blade_Thickness;
                                        this.W12 = Pw;
                                        this.A12 = L12 * W12;

                                        // The scan starts at the smallest area, because the list
                                        // was just sorted by area descending. The remainder
                                        // becomes a position as soon as one element fits both of
                                        // its sides. The scan ends after the first element whose
                                        // area exceeds the remainder's area, since no larger
                                        // element can fit. Setting i to -1 followed by i-- leaves
                                        // the loop.
                                        this.i = n - 1;
                                        this.a = int.Parse(this.ELEMENT_LIST[3, i].Value.ToString());
                                        while (a <= A12 && i > -1)
                                        {
                                            a = int.Parse(this.ELEMENT_LIST[3, i].Value.ToString());
                                            this.Lmin = int.Parse(this.ELEMENT_LIST[1, i].Value.ToString());
                                            this.Wmin = int.Parse(this.ELEMENT_LIST[2, i].Value.ToString());
                                            if (L12 >= Lmin && W12 >= Wmin)
                                            {
                                                this.POSITION_LIST.Rows.Add(this.X12.ToString(format), this.Y12.ToString(format), this.L12.ToString(format), this.W12.ToString(format));
                                                this.k++;
                                                P_ok = true;
                                                i = -1;
                                            }
                                            i--;
                                        }
                                    }
                                    // The top remainder sits one kerf above the element and covers
                                    // only the element's length l.
                                    if (Pw > w + Saw_Blade_Thickness)
                                    {  // DERJEM SE PLACEHOLDERA PA SVE DOK DUZINA PALETE BUDE VECA OD duzine ++ I ELEMENT ODGOVARA POVRSINI TE PALETE
                                        this.X11 = 0; this.Y11 = 0;
                                        this.L11 = 0; this.W11 = 0;
                                        this.A11 = 0;

                                        this.X11 = this.p_X;
                                        this.Y11 = this.p_Y + w + Saw_Blade_Thickness;
                                        this.L11 = l;
                                        this.W11 = Pw - w - Saw_Blade_Thickness;
                                        this.A11 = L11 * W11;

                                        // If the right remainder could not take any element, the
                                        // top remainder is widened over it to the full position
                                        // length: l 600 + kerf 4 + L12 396 = 1000 = Pl. Only the
                                        // strip beside the element, of height w, is logged as a
                                        // gap.
                                        if (P_ok == false)
                                        {
                                            L11 = L11 + L12 + Saw_Blade_Thickness;
                                            A11 = L11 * W11;
                                            this.TABLE_LIST.Rows.Add();
                                            // The index "777" marks a gap row. It is written
                                            // unpadded, so Copy_777_Positions, which matches the
                                            // text "777", never takes an element row. The merge
                                            // methods parse the number instead, so an element
                                            // whose padded index parses to 777 is also treated as
                                            // a gap there.
                                            this.TABLE_LIST[0, p].Value = "777";      // index elementa
                                            this.TABLE_LIST[1, p].Value = X12.ToString(format);    // X-koordinata
                                            this.TABLE_LIST[2, p].Value = Y12.ToString(format);    // Y-koordinata
                                            this.TABLE_LIST[3, p].Value = L12.ToString(format);    // Duzina palete
                                            this.TABLE_LIST[4, p].Value = w.ToString(format);      // Sirina palete
                                            // unused_area grows with each logged gap and shrinks
                                            // in Copy_777_Positions when gaps return as positions.
                                            // It is the score compared at the end of each trial.
                                            this.unused_area = this.unused_area+L12*w;
                                            p++;
                                        }
                                        P_ok = false;
                                        this.i = n - 1;
                                        this.a = int.Parse(this.ELEMENT_LIST[3, i].Value.ToString());
                                        while (a <= A11 && i > -1)
                                        {
                                            a = int.Parse(this.ELEMENT_LIST[3, i].Value.ToString());
                                            this.Lmin = int.Parse(this.ELEMENT_LIST[1, i].Value.ToString());
                                            this.Wmin = int.Parse(this.ELEMENT_LIST[2, i].Value.ToString());
                                            if (L11 >= Lmin && W11 >= Wmin)
                                            {
                                                this.POSITION_LIST.Rows.Add(X11.ToString(format), Y11.ToString(format), L11.ToString(format), W11.ToString(format));
                                                this.k++;
                                                P_ok = true;
                                                i = -1;
                                            }
                                            i--;
                                        }
                                        // No element fits the top remainder, so it is logged as a
                                        // gap.
                                        if (P_ok == false)
                                        {
                                            this.TABLE_LIST.Rows.Add();
                                            this.TABLE_LIST[0, p].Value = "777";      // index elementa
                                            this.TABLE_LIST[1, p].Value = X11.ToString(format);    // X-koordinata
                                            this.TABLE_LIST[2, p].Value = Y11.ToString(format);    // Y-koordinata
                                            this.TABLE_LIST[3, p].Value = L11.ToString(format);    // Duzina palete
                                            this.TABLE_LIST[4, p].Value = W11.ToString(format);    // Sirina palete
                                            this.unused_area = this.unused_area + L11 * W11;
                                            p++;
                                        }
                                    }
                                    else
                                        if (P_ok == false)
                                        {
                                            this.TABLE_LIST.Rows.Add();
                                            this.TABLE_LIST[0, p].Value = "777";      // index elementa
                                            this.TABLE_LIST[1, p].Value = X12.ToString(format);    // X-koordinata
                                            this.TABLE_LIST[2, p].Value = Y12.ToString(format);    // Y-koordinata
                                            this.TABLE_LIST[3, p].Value = L12.ToString(format);    // Duzina palete
                                            this.TABLE_LIST[4, p].Value = W12.ToString(format);    // Sirina palete
                                            this.unused_area = this.unused_area + L12 * W12;
                                            p++;
                                        }
                                }
                                else
                                {   // UKINI POSLEDNJU POZICIJU JER SU SVI ELEMENTI POSTAVLJENI
                                    // This branch handles the last element. Its remainders are
                                    // added as positions without any usability check. Because n is
                                    // now 0, the removal below is skipped and the used position
                                    // stays in row 0.
                                    if (Pl > l + Saw_Blade_Thickness)
                                    // DERJEM SE PLACEHOLDERA PA SVE DOK SIRINA PALETE BUDE VECA OD SIRINE ++ I ELEMENT ODGOVARA POVRSINI TE PALETE
                                    {
                                        this.X12 = 0; this.Y12 = 0;
                                        this.L12 = 0; this.W12 = 0;
                                        this.A12 = 0;
                                        this.X12 = this.p_X + l + Saw_Blade_Thickness;
                                        this.Y12 = this.p_Y;
                                        this.L12 = Pl - l - Saw_Blade_Thickness;
                                        this.W12 = Pw;
                                        this.A12 = L12 * W12;

                                        this.POSITION_LIST.Rows.Add(this.X12.ToString(format), this.Y12.ToString(format), this.L12.ToString(format), this.W12.ToString(format));
                                    }

                                    if (Pw > w + Saw_Blade_Thickness)
                                    {  // DERJEM SE PLACEHOLDERA PA SVE DOK DUZINA PALETE BUDE VECA OD duzine ++ I ELEMENT ODGOVARA POVRSINI TE PALETE
                                        this.X11 = 0; this.Y11 = 0;
                                        this.L11 = 0; this.W11 = 0;
                                        this.A11 = 0;

                                        this.X11 = this.p_X;
                                        this.Y11 = this.p_Y + w + Saw_Blade_Thickness;
                                        this.L11 = l;
                                        this.W11 = Pw - w - Saw_Blade_Thickness;
                                        this.A11 = L11 * W11;

                                        this.POSITION_LIST.Rows.Add(X11.ToString(format), Y11.ToString(format), L11.ToString(format), W11.ToString(format));
                                    }
                                }
                            }
                            else
                            {
                                // No element fits this position, so it is logged whole as a gap.
                                // Each pass of the while loop thus consumes one position, either
                                // by placing an element in it or by logging it as a gap.
                                this.TABLE_LIST.Rows.Add();
                                this.TABLE_LIST[0, p].Value = "777";      // index elementa
                                this.TABLE_LIST[1, p].Value = this.POSITION_LIST[0, 0].Value.ToString();    // X-koordinata
                                this.TABLE_LIST[2, p].Value = this.POSITION_LIST[1, 0].Value.ToString();    // Y-koordinata
                                this.TABLE_LIST[3, p].Value = this.POSITION_LIST[2, 0].Value.ToString();    // Duzina palete
                                this.TABLE_LIST[4, p].Value = this.POSITION_LIST[3, 0].Value.ToString();    // Sirina palete
                                this.unused_area = this.unused_area + int.Parse(this.POSITION_LIST[2, 0].Value.ToString())* int.Parse(this.POSITION_LIST[3, 0].Value.ToString());
                                p++;
                            }
                            if (n > 0)
                            {
                                // Row 0 is still the position chosen at the top of this pass,
                                // because rows added since then were appended at the end and no
                                // sort has run in between.
                                this.POSITION_LIST.Rows.RemoveAt(0); // Brisanje pozicije nad kojom je postavljen element jer ga element zauzima u celosti
                                this.k--;
                            }
                            if (Horizontal_Utilization == true)                                            // Prolazak kroz tabelu : TABLE_LIST i spajanje
                            {                                                                                             // prazninih pozicija po horizontali, ukoliko je vrednost 'TRUE'
                                                                                                                          // 'Horizontal_Utilization' koji je prosledjen u metodu      
                                Check_Utilization_Horizontal(Saw_Blade_Thickness);                                        // Metoda se poziva sva vreme pokazivanjem na istoimenu metodu 
                            }                                                                                             // prazna mesta iza formiranih paleta mogu da se popune delovima koji vise ne stanu iza tih paleta

                            if (Vertical_Utilization == true)                                              // Prolazak kroz tabelu : TABLE_LIST i spajanje
                            {                                                                                              // prazninih pozicija po vertikali, ukoliko je vrednost 'TRUE'
                                                                                                                            // 'Vertical_Utilization' koji je prosledjen u metodu      
                                Check_Utilization_Vertical(Saw_Blade_Thickness);                                           // Metoda se poziva sva vreme pokazivanjem na istoimenu metodu 
                            }                                                                                              // prazna mesta iza formiranih paleta mogu da se popune delovima koji vise ne stanu iza tih paleta

                            // p equals the data row count of TABLE_LIST until a merge removes
                            // rows. After a merge, every gap row, merged ones included, goes back
                            // into POSITION_LIST as a new position, and p and k are reset to the
                            // grid sizes.
                            if (p != TABLE_LIST.RowCount - 1)
                            {
                                Copy_777_Positions();
                                p = TABLE_LIST.RowCount - 1;
                                k = POSITION_LIST.RowCount - 1;
                            }
                        }

                        j--;
                        if (n > 0 && j > 0)
                        {
                            if (!Horizontal_Utilization && !Vertical_Utilization)
                            {
                                j = 0;
                            }
                            else
                            {
                                // Prolazak kroz tabelu : TABLE_LIST i spajanje
                                if (Horizontal_Utilization == true)
                                // prazninih pozicija po horizontali, ukoliko je vrednost 'TRUE'
                                // 'Horizontal_Utilization' koji je prosledjen u metodu      
                                // Metoda se poziva sva vreme pokazivanjem na istoimenu metodu 
                                // prazna mesta iza formiranih paleta mogu da se popune delovima koji vise ne stanu iza tih paleta
                                {
                                    Check_Utilization_Horizontal(Saw_Blade_Thickness);     
                                }


                                // Prolazak kroz tabelu : TABLE_LIST i spajanje
                                if (Vertical_Utilization == true)
                                //prazninih pozicija po vertikali, ukoliko je vrednost 'TRUE'
                                 // 'Vertical_Utilization' koji je prosledjen u metodu      
                                 // Metoda se poziva sva vreme pokazivanjem na istoimenu metodu                                                                                          // prazna mesta iza formiranih paleta mogu da se popune delovima koji vise ne stanu iza tih paleta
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

                    // Leftover positions become gap rows. Starting at 1 skips row 0, which after
                    // the last placement is the position that element occupies. RowCount - 1
                    // leaves out the new row.
                    for (n = 1; n < POSITION_LIST.RowCount - 1; n++)
                    {
                        this.TABLE_LIST.Rows.Add();
                        this.TABLE_LIST[0, p].Value = "777";      // index elementa
                        this.TABLE_LIST[1, p].Value = this.POSITION_LIST[0, n].Value.ToString();    // X-koordinata
                        this.TABLE_LIST[2, p].Value = this.POSITION_LIST[1, n].Value.ToString();    // Y-koordinata
                        this.TABLE_LIST[3, p].Value = this.POSITION_LIST[2, n].Value.ToString();    // Duzina palete
                        this.TABLE_LIST[4, p].Value = this.POSITION_LIST[3, n].Value.ToString();    // Sirina palete
                        p++;
                    }

                    // Each trial must start from empty tables, because p, k and n restart at 0 and
                    // rows are addressed by those counters.
                    POSITION_LIST.Rows.Clear();
                    TABLE_LIST.Rows.Clear();
                    this.ELEMENT_LIST.Rows.Clear();

                    // The lowest unused area wins, and the strict comparison keeps the earliest
                    // trial among equal results. best_packed_elements_area holds that lowest
                    // unused area. It starts at the full table area, e.g. 2800 x 2070 = 5796000.
                    // The product is an int, so the two table sizes must multiply within int
                    // range.
                    if (this.best_packed_elements_area > this.unused_area)
                    {
                      this.best_packed_elements_area = this.unused_area;
                        this.best_sort_index = this.sort_index;
                        this.best_locked_element = this.locked_element;
                    }
                    this.sort_index++;
                }
                while (this.locked_element < Elements.RowCount - 2 && Equals(Elements[1, this.locked_element].Value, Elements[1, this.locked_element + 1].Value) && Equals(Elements[2, this.locked_element].Value, Elements[2, this.locked_element + 1].Value)) this.locked_element++;
                this.locked_element++;
            }
            //SPREMANJE BEST_PACKING RESENJA U TABELE: 


            // Formiranje tabele ELEMENT_LIST :

            Tl = Table_length;
            Tw = Table_width;
            n = 0; i = 0;

            this.ELEMENT_LIST.Rows.Insert(0, 1);
            this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, best_locked_element].Value.ToString()).ToString(format);     // INDEX ELEMENTA
            this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, best_locked_element].Value.ToString()).ToString(format);     // DUZINA ELEMENTA
            this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, best_locked_element].Value.ToString()).ToString(format);     // SIRINA ELEMENTA
            this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, best_locked_element].Value.ToString()).ToString(format);     // POVRSINA ELEMENTA
            this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, best_locked_element].Value.ToString()).ToString(format);     // TEST PRETHODNOG IZBORA
            this.ELEMENT_LIST[5, 0].Value = n.ToString(format);                                                               // SORTIRANJE
            n++;

            for (i = best_sort_index; i < Elements.RowCount; i++) 
            {
                if (Elements[1, i].Value != null && i != best_locked_element)
                {
                    this.ELEMENT_LIST.Rows.Insert(0, 1);
                    this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, i].Value.ToString()).ToString(format);     // INDEX ELEMENTA
                    this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, i].Value.ToString()).ToString(format);     // DUZINA ELEMENTA
                    this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, i].Value.ToString()).ToString(format);     // SIRINA ELEMENTA
                    this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, i].Value.ToString()).ToString(format);     // POVRSINA ELEMENTA
                    this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, i].Value.ToString()).ToString(format);     // TEST PRETHODNOG IZBORA
                    this.ELEMENT_LIST[5, 0].Value = n.ToString(format);                                              // SORTIRANJE
                    n++;
                }
            }
            for (i = 0; i < best_sort_index; i++) 
            {
                if (Elements[1, i].Value != null && i != best_locked_element)
                {
                    this.ELEMENT_LIST.Rows.Insert(0, 1);
                    this.ELEMENT_LIST[0, 0].Value = int.Parse(Elements[0, i].Value.ToString()).ToString(format);     // INDEX ELEMENTA
                    this.ELEMENT_LIST[1, 0].Value = int.Parse(Elements[1, i].Value.ToString()).ToString(format);     // DUZINA ELEMENTA
                    this.ELEMENT_LIST[2, 0].Value = int.Parse(Elements[2, i].Value.ToString()).ToString(format);     // SIRINA ELEMENTA
                    this.ELEMENT_LIST[3, 0].Value = int.Parse(Elements[3, i].Value.ToString()).ToString(format);     // POVRSINA ELEMENTA
                    this.ELEMENT_LIST[4, 0].Value = int.Parse(Elements[4, i].Value.ToString()).ToString(format);     // TEST PRETHODNOG IZBORA
                    this.ELEMENT_LIST[5, 0].Value = n.ToString(format);                                              // SORTIRANJE
                    n++;
                }
            }
            this.ELEMENT_LIST.Sort(this.ELEMENT_LIST.Columns[4], ListSortDirection.Descending);


            // FORMIRANJE PRVE POZICIJE U TABELI POZICIJA : POSITION_LIST.
            this.p_X = 0; this.p_Y = 0;

            this.p_X = this.p_X + Cleaning_Left_Table_Edge;
            this.p_Y = this.p_Y + Cleaning_Down_Table_Edge;
            this.Tl = this.Tl - (Cleaning_Left_Table_Edge + Cleaning_Right_Table_Edge);       //  OCISCEN DEO PALETE
            this.Tw = this.Tw - (Cleaning_Up_Table_Edge + Cleaning_Down_Table_Edge);          //  OCISCEN DEO PALETE

            this.POSITION_LIST.Rows.Add(this.p_X.ToString(format), this.p_Y.ToString(format), this.Tl.ToString(format), this.Tw.ToString(format));
            this.k = 1;   // KOUNTER TABELE POZICIJA :  POSITION_LIST
            p = 0;   // BROJAC TABELE V

            for (j = 2; j > 0; )   // BROJAC CIKLOVA 
            {
                while (this.k > 0 && this.n > 0)
                {
                    this.POSITION_LIST.Sort(this.POSITION_LIST.Columns[1], ListSortDirection.Descending);
                    this.Pl = int.Parse(this.POSITION_LIST[2, 0].Value.ToString());
                    this.Pw = int.Parse(this.POSITION_LIST[3, 0].Value.ToString());

                    // zda li komyarati element
                    for (i = 0; i < n; i++)
                    {
                        this.l = int.Parse(this.ELEMENT_LIST[1, i].Value.ToString());
                        this.w = int.Parse(this.ELEMENT_LIST[2, i].Value.ToString());
                        this.f = 0;
                        if (Pl < l || Pw < w) this.f = 0; else
                        {
                            this.f++;
                            if (Pl == l) this.f++;
                            if (Pw == w) this.f++;
                        }
                        this.ELEMENT_LIST[4, i].Value = this.f.ToString(format);
                    }
                    this.ELEMENT_LIST.Sort(this.ELEMENT_LIST.Columns[4], ListSortDirection.Descending);
                    f = int.Parse(this.ELEMENT_LIST[4, 0].Value.ToString());
                    if (this.f > 0)    // komyarati element       ( nema velikog broja IF-ova, jer se vec svi ispituju u 'i' petlji, stim sto se tu resavaju granski slucajevi
                    {
                        this.p_X = int.Parse(this.POSITION_LIST[0, 0].Value.ToString());
                        this.p_Y = int.Parse(this.POSITION_LIST[1, 0].Value.ToString());
                        this.x = int.Parse(this.ELEMENT_LIST[0, 0].Value.ToString());
                        this.l = int.Parse(this.ELEMENT_LIST[1, 0].Value.ToString());
                        this.w = int.Parse(this.ELEMENT_LIST[2, 0].Value.ToString());

                        // TABELA SAN X,Y postavljenim elementima : TABLE_LIST
                        this.TABLE_LIST.Rows.Add();
                        this.TABLE_LIST[0, p].Value = this.x.ToString(format);      // index elementa
                        this.TABLE_LIST[1, p].Value = this.p_X.ToString(format);    // X-koordinata
                        this.TABLE_LIST[2, p].Value = this.p_Y.ToString(format);    // Y-koordinata
                        this.TABLE_LIST[3, p].Value = this.l.ToString(format);      // Duzina palete
                        this.TABLE_LIST[4, p].Value = this.w.ToString(format);      // Sirina palete
                        p++;
                        for (i = 0; i < n; i++)      // Clacanje iz VEKTORA : x
                        {
                            if (ELEMENT_LIST[0, i].Value.ToString() == x.ToString(format))
                            {
                                ELEMENT_LIST.Rows.RemoveAt(i);
                                n--;
                                i--;
                            }
                        }

                        if (n > 0)
                        {
                            this.ELEMENT_LIST.Sort(this.ELEMENT_LIST.Columns[3], ListSortDirection.Descending); // Sortiranje vektora po povrsini od najveceg elementa ka najmanjem

                            // NAPUNI VECU POVRSINU POZICIJE
                            P_ok = true;
                            if (Pl > l + Saw_Blade_Thickness)
                            // DERJEM SE PLACEHOLDERA PA SVE DOK SIRINA PALETE BUDE VECA OD SIRINE ++ I ELEMENT ODGOVARA POVRSINI TE PALETE
                            {
                                this.X12 = 0; this.Y12 = 0;
                                this.L12 = 0; this.W12 = 0;
                                this.A12 = 0;
                                P_ok = false;

                                this.X12 = this.p_X + l + Saw_Blade_Thickness;
                                this.Y12 = this.p_Y;
                                this.L12 = Pl - l - Saw_Blade_Thickness;
                                this.W12 = Pw;
                                this.A12 = L12 * W12;

                                this.i = n - 1;
                                this.a = int.Parse(this.ELEMENT_LIST[3, i].Value.ToString());
                                while (a <= A12 && i > -1)
                                {
                                    a = int.Parse(this.ELEMENT_LIST[3, i].Value.ToString());
                                    this.Lmin = int.Parse(this.ELEMENT_LIST[1, i].Value.ToString());
                                    this.Wmin = int.Parse(this.ELEMENT_LIST[2, i].Value.ToString());
                                    if (L12 >= Lmin && W12 >= Wmin)
                                    {
                                        this.POSITION_LIST.Rows.Add(this.X12.ToString(format), this.Y12.ToString(format), this.L12.ToString(format), this.W12.ToString(format));
                                        this.k++;
                                        P_ok = true;
                                        i = -1;
                                    }
                                    i--;
                                }
                            }
                            if (Pw > w + Saw_Blade_Thickness)
                            {  // DERJEM SE PLACEHOLDERA PA SVE DOK DUZINA PALETE BUDE VECA OD duzine ++ I ELEMENT ODGOVARA POVRSINI TE PALETE
                                this.X11 = 0; this.Y11 = 0;
                                this.L11 = 0; this.W11 = 0;
                                this.A11 = 0;

                                this.X11 = this.p_X;
                                this.Y11 = this.p_Y + w + Saw_Blade_Thickness;
                                this.L11 = l;
                                this.W11 = Pw - w - Saw_Blade_Thickness;
                                this.A11 = L11 * W11;

                                if (P_ok == false)
                                {
                                    L11 = L11 + L12 + Saw_Blade_Thickness;
                                    A11 = L11 * W11;
                                    this.TABLE_LIST.Rows.Add();
                                    this.TABLE_LIST[0, p].Value = "777";      // index elementa
                                    this.TABLE_LIST[1, p].Value = X12.ToString(format);    // X-koordinata
                                    this.TABLE_LIST[2, p].Value = Y12.ToString(format);    // Y-koordinata
                                    this.TABLE_LIST[3, p].Value = L12.ToString(format);    // Duzina palete
                                    this.TABLE_LIST[4, p].Value = w.ToString(format);      // Sirina palete
                                    p++;
                                }
                                P_ok = false;
                                this.i = n - 1;
                                this.a = int.Parse(this.ELEMENT_LIST[3, i].Value.ToString());
                                while (a <= A11 && i > -1)
                                {
                                    a = int.Parse(this.ELEMENT_LIST[3, i].Value.ToString());
                                    this.Lmin = int.Parse(this.ELEMENT_LIST[1, i].Value.ToString());
                                    this.Wmin = int.Parse(this.ELEMENT_LIST[2, i].Value.ToString());
                                    if (L11 >= Lmin && W11 >= Wmin)
                                    {
                                        this.POSITION_LIST.Rows.Add(X11.ToString(format), Y11.ToString(format), L11.ToString(format), W11.ToString(format));
                                        this.k++;
                                        P_ok = true;
                                        i = -1;
                                    }
                                    i--;
                                }
                                if (P_ok == false)
                                {
                                    this.TABLE_LIST.Rows.Add();
                                    this.TABLE_LIST[0, p].Value = "777";      // index elementa
                                    this.TABLE_LIST[1, p].Value = X11.ToString(format);    // X-koordinata
                                    this.TABLE_LIST[2, p].Value = Y11.ToString(format);    // Y-koordinata
                                    this.TABLE_LIST[3, p].Value = L11.ToString(format);    // Duzina palete
                                    this.TABLE_LIST[4, p].Value = W11.ToString(format);    // Sirina palete
                                    p++;
                                }
                            }
                            else
                                if (P_ok == false)
                                {
                                    this.TABLE_LIST.Rows.Add();
                                    this.TABLE_LIST[0, p].Value = "777";      // index elementa
                                    this.TABLE_LIST[1, p].Value = X12.ToString(format);    // X-koordinata
                                    this.TABLE_LIST[2, p].Value = Y12.ToString(format);    // Y-koordinata
                                    this.TABLE_LIST[3, p].Value = L12.ToString(format);    // Duzina palete
                                    this.TABLE_LIST[4, p].Value = W12.ToString(format);    // Sirina palete
                                    p++;
                                }
                        }
                        else
                        {   // UKINI POSLEDNJU POZICIJU JER SU SVI ELEMENTI POSTAVLJENI
                            if (Pl > l + Saw_Blade_Thickness)
                            // DERJEM SE PLACEHOLDERA PA SVE DOK SIRINA PALETE BUDE VECA OD SIRINE ++ I ELEMENT ODGOVARA POVRSINI TE PALETE
                            {
                                this.X12 = 0; this.Y12 = 0;
                                this.L12 = 0; this.W12 = 0;
                                this.A12 = 0;
                                this.X12 = this.p_X + l + Saw_Blade_Thickness;
                                this.Y12 = this.p_Y;
                                this.L12 = Pl - l - Saw_Blade_Thickness;
                                this.W12 = Pw;
                                this.A12 = L12 * W12;

                                this.POSITION_LIST.Rows.Add(this.X12.ToString(format), this.Y12.ToString(format), this.L12.ToString(format), this.W12.ToString(format));
                            }

                            if (Pw > w + Saw_Blade_Thickness)
                            {  // DERJEM SE PLACEHOLDERA PA SVE DOK DUZINA PALETE BUDE VECA OD duzine ++ I ELEMENT ODGOVARA POVRSINI TE PALETE
                                this.X11 = 0; this.Y11 = 0;
                                this.L11 = 0; this.W11 = 0;
                                this.A11 = 0;

                                this.X11 = this.p_X;
                                this.Y11 = this.p_Y + w + Saw_Blade_Thickness;
                                this.L11 = l;
                                this.W11 = Pw - w - Saw_Blade_Thickness;
                                this.A11 = L11 * W11;

                                this.POSITION_LIST.Rows.Add(X11.ToString(format), Y11.ToString(format), L11.ToString(format), W11.ToString(format));
                            }
                        }
                    }
                    else
                    {
                        this.TABLE_LIST.Rows.Add();
                        this.TABLE_LIST[0, p].Value = "777";      // index elementa
                        this.TABLE_LIST[1, p].Value = this.POSITION_LIST[0, 0].Value.ToString();    // X-koordinata
                        this.TABLE_LIST[2, p].Value = this.POSITION_LIST[1, 0].Value.ToString();    // Y-koordinata
                        this.TABLE_LIST[3, p].Value = this.POSITION_LIST[2, 0].Value.ToString();    // Duzina palete
                        this.TABLE_LIST[4, p].Value = this.POSITION_LIST[3, 0].Value.ToString();    // Sirina palete
                        p++;
                    }
                    // Here merging runs only while elements remain, after each consumed position.
                    if (n > 0)
                    {
                        this.POSITION_LIST.Rows.RemoveAt(0); // Brisanje pozicije nad kojom je postavljen element jer ga element zauzima u celosti
                        this.k--;

                        // Prolazak kroz tabelu : TABLE_LIST i spajanje
                        if (Horizontal_Utilization == true)
                        // prazninih pozicija po horizontali, ukoliko je vrednost 'TRUE'
                        // 'Horizontal_Utilization' koji je prosledjen u metodu      
                        // Metoda se poziva sva vreme pokazivanjem na istoimenu metodu 
                        // prazna mesta iza formiranih paleta mogu da se popune delovima koji vise ne stanu iza tih paleta
                        {
                            Check_Utilization_Horizontal(Saw_Blade_Thickness);
                        }


                        // Prolazak kroz tabelu : TABLE_LIST i spajanje
                        if (Vertical_Utilization == true)
                        //prazninih pozicija po vertikali, ukoliko je vrednost 'TRUE'
                        // 'Vertical_Utilization' koji je prosledjen u metodu      
                        // Metoda se poziva sva vreme pokazivanjem na istoimenu metodu                                                                                          // prazna mesta iza formiranih paleta mogu da se popune delovima koji vise ne stanu iza tih paleta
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

                j--;
                if (n > 0 && j > 0)
                {
                    if (!Horizontal_Utilization && !Vertical_Utilization)
                    {
                        j = 0;
                    }
                    else
                    {
                        // Prolazak kroz tabelu : TABLE_LIST i spajanje
                        if (Horizontal_Utilization == true)
                        // prazninih pozicija po horizontali, ukoliko je vrednost 'TRUE'
                        // 'Horizontal_Utilization' koji je prosledjen u metodu      
                        // Metoda se poziva sva vreme pokazivanjem na istoimenu metodu 
                        // prazna mesta iza formiranih paleta mogu da se popune delovima koji vise ne stanu iza tih paleta
                        {
                            Check_Utilization_Horizontal(Saw_Blade_Thickness);
                        }


                        // Prolazak kroz tabelu : TABLE_LIST i spajanje
                        if (Vertical_Utilization == true)
                        //prazninih pozicija po vertikali, ukoliko je vrednost 'TRUE'
                        // 'Vertical_Utilization' koji je prosledjen u metodu      
                        // Metoda se poziva sva vreme pokazivanjem na istoimenu metodu                                                                                          // prazna mesta iza formiranih paleta mogu da se popune delovima koji vise ne stanu iza tih paleta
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

            for (n = 1; n < POSITION_LIST.RowCount - 1; n++)
            {
                this.TABLE_LIST.Rows.Add();
                this.TABLE_LIST[0, p].Value = "777";      // index elementa
                this.TABLE_LIST[1, p].Value = this.POSITION_LIST[0, n].Value.ToString();    // X-koordinata
                this.TABLE_LIST[2, p].Value = this.POSITION_LIST[1, n].Value.ToString();    // Y-koordinata
                this.TABLE_LIST[3, p].Value = this.POSITION_LIST[2, n].Value.ToString();    // Duzina palete
                this.TABLE_LIST[4, p].Value = this.POSITION_LIST[3, n].Value.ToString();    // Sirina palete
                p++;
            }

            // Prolazak kroz tabelu : TABLE_LIST i spajanje
            if (Horizontal_Utilization == true)
            // prazninih pozicija po horizontali, ukoliko je vrednost 'TRUE'
            // 'Horizontal_Utilization' koji je prosledjen u metodu      
            // Metoda se poziva sva vreme pokazivanjem na istoimenu metodu 
            // prazna mesta iza formiranih paleta mogu da se popune delovima koji vise ne stanu iza tih paleta
            {
                Check_Utilization_Horizontal(Saw_Blade_Thickness);
            }


            // Prolazak kroz tabelu : TABLE_LIST i spajanje
            if (Vertical_Utilization == true)
            //prazninih pozicija po vertikali, ukoliko je vrednost 'TRUE'
             // 'Vertical_Utilization' koji je prosledjen u metodu      
             // Metoda se poziva sva vreme pokazivanjem na istoimenu metodu                                                                                          // prazna mesta iza formiranih paleta mogu da se popune delovima koji vise ne stanu iza tih paleta
            {
                Check_Utilization_Vertical(Saw_Blade_Thickness);
            }

            // TABLE_LIST is returned undisposed and the caller owns it. Its rows are placed
            // elements with padded index, X, Y, length and width, plus 777 gap rows.
            ELEMENT_LIST.Dispose();
            POSITION_LIST.Dispose();
            return TABLE_LIST;
        }


        /// <summary>
        /// Joins gap rows lying side by side along X that share the same Y and width and are
        /// exactly one kerf apart. The kerf between them becomes part of the merged gap.
        /// </summary>
        private void Check_Utilization_Horizontal(int saw_blade_tickness)
        {
            // Metoda  spaja prazninih pozicija po horizontali u tabeli TABLE_LIST.

            int l; int w; int minl; int minw; int Rc; int R; int x; int y; int xmin; int ymin; int g;
            bool ok = false;

            Rc = 0; R = 0;
            Rc = TABLE_LIST.RowCount - 1;   // size tabele pozicija
            // With fewer than three data rows, nothing is merged.
            if (Rc > 2)
            {
            while (ok==false)
            {
                ok = true;
                // Each row is paired only with later rows, so g stops before the last row.
                for (g = 0; g < Rc - 1; g++)
                {
                    x = 0;
                    x = int.Parse(TABLE_LIST[0, g].Value.ToString());   // prvi index

                    if (x == 777)
                    {
                        minl = int.Parse(TABLE_LIST[3, g].Value.ToString());   // prva visina 
                        minw = int.Parse(TABLE_LIST[4, g].Value.ToString());   // prva sirina
                        xmin = int.Parse(TABLE_LIST[1, g].Value.ToString());   // prva x- koordinata
                        ymin = int.Parse(TABLE_LIST[2, g].Value.ToString());   // prva Y- koordinata
                        ok = true;
                        R = 0;
                        R = g + 1;

                        while (R < Rc)
                        {
                            y = 0;
                            y = int.Parse(TABLE_LIST[0, R].Value.ToString());

                            if (y == 777)
                            {
                                l = int.Parse(TABLE_LIST[3, R].Value.ToString());    // potencijalno spojiva visina
                                w = int.Parse(TABLE_LIST[4, R].Value.ToString());    // potencijalno spojiva sirina
                                x = int.Parse(TABLE_LIST[1, R].Value.ToString());    // potencijalno spojiva X- koordinata
                                y = int.Parse(TABLE_LIST[2, R].Value.ToString());    // potencijalno spojiva Y- koordinata

                                // The two gaps must have the same Y and the same width.
                                if (ymin == y && minw == w)
                                {
                                    if ( xmin + minl + saw_blade_tickness  == x)
                                    {
                                        // Example: gap at x 100 with length 200, partner at x 304
                                        // with length 150, saw 4. Since 100 + 200 + 4 = 304, the
                                        // merged length is 304 - 100 + 150 = 354.
                                        minl = x - xmin + l;
                                        TABLE_LIST[1, g].Value = xmin.ToString(format);   // upisivanje da je vec spojen
                                        TABLE_LIST[2, g].Value = ymin.ToString(format);   // upisivanje da je vec spojen
                                        TABLE_LIST[3, g].Value = minl.ToString(format);   // upisivanje da je vec spojen
                                        TABLE_LIST[4, g].Value = minw.ToString(format);   // upisivanje da je vec spojen

                                        TABLE_LIST.Rows.RemoveAt(R);
                                        Rc--;
                                        // Setting R and g to Rc ends both loops, and ok = false
                                        // restarts the scan because the row indices have shifted.
                                        R = Rc;
                                        g = Rc;
                                        ok = false;
                                    }
                                    else
                                        if ( x + l + saw_blade_tickness== xmin )
                                        {
                                            l = xmin - x + minl;
                                            TABLE_LIST[1, R].Value = x.ToString(format);   // upisivanje da je vec spojen
                                            TABLE_LIST[2, R].Value = y.ToString(format);   // upisivanje da je vec spojen
                                            TABLE_LIST[3, R].Value = l.ToString(format);   // upisivanje da je vec spojen
                                            TABLE_LIST[4, R].Value = w.ToString(format);   // upisivanje da je vec spojen

                                            TABLE_LIST.Rows.RemoveAt(g);
                                            Rc--;
                                            R = Rc;
                                            g = Rc;
                                            ok = false;
                                        }
                                }
                            }
                            R++;
                        }
                    }
                }
            }
            }
        }

         /// <summary>
         /// Joins gap rows stacked along Y that share the same X and length and are exactly one
         /// kerf apart.
         /// </summary>
         private void Check_Utilization_Vertical(int saw_blade_tickness)
        {
            // Metoda  spaja prazninih pozicija po vertikali u tabeli TABLE_LIST.
            
            int l; int w; int minl; int minw; int Rc; int R; int x; int y; int xmin; int ymin; int g;
            bool ok=false;

            Rc = 0; R=0;
            Rc = TABLE_LIST.RowCount-1;   // size tabele pozicija
            if (Rc > 2)
            {
                while (ok == false)
                {
                    ok = true;
                    for (g = 0; g < Rc - 1; g++)
                    {
                        x = 0;
                        x = int.Parse(TABLE_LIST[0, g].Value.ToString());   // prvi index

                        if (x == 777)
                        {
                            minl = int.Parse(TABLE_LIST[3, g].Value.ToString());   // prva visina 
                            minw = int.Parse(TABLE_LIST[4, g].Value.ToString());   // prva sirina
                            xmin = int.Parse(TABLE_LIST[1, g].Value.ToString());   // prva x- koordinata
                            ymin = int.Parse(TABLE_LIST[2, g].Value.ToString());   // prva Y- koordinata
                            ok = true;
                            R = 0;
                            R=g+1;

                            while (R < Rc )
                            {
                                y = 0;
                                y = int.Parse(TABLE_LIST[0, R].Value.ToString());
                                if (y == 777)
                                {
                                    l = int.Parse(TABLE_LIST[3, R].Value.ToString());    // potencijalno spojiva visina
                                    w = int.Parse(TABLE_LIST[4, R].Value.ToString());    // potencijalno spojiva sirina
                                    x = int.Parse(TABLE_LIST[1, R].Value.ToString());    // potencijalno spojiva X- koordinata
                                    y = int.Parse(TABLE_LIST[2, R].Value.ToString());    // potencijalno spojiva Y- koordinata

                                    // The two gaps must have the same X and the same length.
                                    if (xmin == x && minl==l )
                                    {
                                        if (ymin + minw + saw_blade_tickness == y)
                                        {
                                            // Example: gap at y 50 with width 100, partner at y
                                            // 154 with width 80, saw 4. The merged width is 154 -
                                            // 50 + 80 = 184.
                                            minw = y - ymin + w;
                                            TABLE_LIST[1, g].Value = xmin.ToString(format);   // upisivanje da je vec spojen
                                            TABLE_LIST[2, g].Value = ymin.ToString(format);   // upisivanje da je vec spojen
                                            TABLE_LIST[3, g].Value = minl.ToString(format);   // upisivanje da je vec spojen
                                            TABLE_LIST[4, g].Value = minw.ToString(format);   // upisivanje da je vec spojen

                                            TABLE_LIST.Rows.RemoveAt(R);
                                            Rc--;
                                            R = Rc;
                                            g = Rc;
                                            ok = false;
                                        }
                                        else
                                            if (y + w + saw_blade_tickness == ymin)
                                            {
                                                // The partner lies below, so row R is kept and
                                                // grown, and row g is removed.
                                                w = ymin - y + minw;
                                                TABLE_LIST[1, R].Value = x.ToString(format);   // upisivanje da je vec spojen
                                                TABLE_LIST[2, R].Value = y.ToString(format);   // upisivanje da je vec spojen
                                                TABLE_LIST[3, R].Value = l.ToString(format);   // upisivanje da je vec spojen
                                                TABLE_LIST[4, R].Value = w.ToString(format);   // upisivanje da je vec spojen

                                                TABLE_LIST.Rows.RemoveAt(g);
                                                Rc--;
                                                R = Rc;
                                                g = Rc;
                                                ok = false;
                                            }
                                    }
                                     
                                }
                                R++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves every gap row from TABLE_LIST into POSITION_LIST and subtracts its area from
        /// unused_area. Afterwards TABLE_LIST holds only placed elements, so callers reset p and k
        /// to the grid sizes.
        /// </summary>
        private void Copy_777_Positions()
        {
            // INicijalizacija i kopiranje 777 - pozicija Praznina u tabelu 'POSITION_LIST'
                int s = 0; // spoljasnji broj brojaca
                int u = 0; // unutrasnji broj brojanca
                
                s = TABLE_LIST.RowCount - 1; // size tabele TABLE_LIST

                for (u = 0; u < s; u++)
                {
                    if (TABLE_LIST[0, u].Value.ToString() == "777")
                    {
                        // Parsing and reformatting re-pads the values, so the position sort
                        // compares ten-digit text.
                        this.POSITION_LIST.Rows.Add(int.Parse(TABLE_LIST[1, u].Value.ToString()).ToString(format), int.Parse(TABLE_LIST[2, u].Value.ToString()).ToString(format), int.Parse(TABLE_LIST[3, u].Value.ToString()).ToString(format), int.Parse(TABLE_LIST[4, u].Value.ToString()).ToString(format));
                        this.unused_area = this.unused_area - int.Parse(TABLE_LIST[3, u].Value.ToString()) * int.Parse(TABLE_LIST[4, u].Value.ToString());
                        TABLE_LIST.Rows.RemoveAt(u);
                        s--;
                        // Steps back so the row that shifted into slot u is checked too.
                        u--;
                    }
                }   
        }
    }
}
