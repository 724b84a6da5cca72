/*
 * Represents one row of a capacity matrix as fifty-one fixed cells, Col0 through Col50, each
 * holding an NSpaceTypeCapacity, plus an IsPrimitive flag. The cells are separate properties
 * rather than a collection, so the row's width is fixed at compile time and a fifty-second cell
 * has no place to go. Nothing here fills or reads the cells, and each stays null until a caller
 * assigns it.
 */
using SchAlgoLib.Model;

namespace SVModel
{
    public class CapacityMatrixRow
    {
        /// <summary>
        /// Columns are numbered from zero, so Col0 is the first cell and Col50 the fifty-first, and
        /// any caller mapping an index to a cell must keep it between 0 and 50.
        /// </summary>
        public NSpaceTypeCapacity Col0 { get; set; }
        public NSpaceTypeCapacity Col1 { get; set; }
        public NSpaceTypeCapacity Col2 { get; set; }
        public NSpaceTypeCapacity Col3 { get; set; }
        public NSpaceTypeCapacity Col4 { get; set; }
        public NSpaceTypeCapacity Col5 { get; set; }
        public NSpaceTypeCapacity Col6 { get; set; }
        public NSpaceTypeCapacity Col7 { get; set; }
        public NSpaceTypeCapacity Col8 { get; set; }
        public NSpaceTypeCapacity Col9 { get; set; }
        public NSpaceTypeCapacity Col10 { get; set; }
        public NSpaceTypeCapacity Col11 { get; set; }
        public NSpaceTypeCapacity Col12 { get; set; }
        public NSpaceTypeCapacity Col13 { get; set; }
        public NSpaceTypeCapacity Col14 { get; set; }
        public NSpaceTypeCapacity Col15 { get; set; }
        public NSpaceTypeCapacity Col16 { get; set; }
        public NSpaceTypeCapacity Col17 { get; set; }
        public NSpaceTypeCapacity Col18 { get; set; }
        public NSpaceTypeCapacity Col19 { get; set; }
        public NSpaceTypeCapacity Col20 { get; set; }
        public NSpaceTypeCapacity Col21 { get; set; }
        public NSpaceTypeCapacity Col22 { get; set; }
        public NSpaceTypeCapacity Col23 { get; set; }
        public NSpaceTypeCapacity Col24 { get; set; }
        public NSpaceTypeCapacity Col25 { get; set; }
        public NSpaceTypeCapacity Col26 { get; set; }
        public NSpaceTypeCapacity Col27 { get; set; }
        public NSpaceTypeCapacity Col28 { get; set; }
        public NSpaceTypeCapacity Col29 { get; set; }
        public NSpaceTypeCapacity Col30 { get; set; }
        public NSpaceTypeCapacity Col31 { get; set; }
        public NSpaceTypeCapacity Col32 { get; set; }

        /// <summary>
        /// Col33 carries on the same sequence as Col0 to Col32, and the blank line before it has no
        /// effect.
        /// </summary>
        public NSpaceTypeCapacity Col33 { get; set; }
        public NSpaceTypeCapacity Col34 { get; set; }
        public NSpaceTypeCapacity Col35 { get; set; }
        public NSpaceTypeCapacity Col36 { get; set; }
        public NSpaceTypeCapacity Col37 { get; set; }
        public NSpaceTypeCapacity Col38 { get; set; }
        public NSpaceTypeCapacity Col39 { get; set; }
        public NSpaceTypeCapacity Col40 { get; set; }
        public NSpaceTypeCapacity Col41 { get; set; }
        public NSpaceTypeCapacity Col42 { get; set; }
        public NSpaceTypeCapacity Col43 { get; set; }
        public NSpaceTypeCapacity Col44 { get; set; }
        public NSpaceTypeCapacity Col45 { get; set; }
        public NSpaceTypeCapacity Col46 { get; set; }
        public NSpaceTypeCapacity Col47 { get; set; }
        public NSpaceTypeCapacity Col48 { get; set; }
        public NSpaceTypeCapacity Col49 { get; set; }
        public NSpaceTypeCapacity Col50 { get; set; }

        /// <summary>
        /// IsPrimitive belongs to the whole row rather than to any single cell, and it is false
        /// until set.
        /// </summary>
        public bool IsPrimitive { get; set; }
    }
}
