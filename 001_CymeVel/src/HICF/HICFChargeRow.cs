using System;
using System.Collections.Generic;
using System.Windows.Controls;
using SVModel;

namespace CymeVel.HICF
{
    /// <summary>
    /// One service line (box 24) of the claim form: dates of service, place of service,
    /// procedure code and modifiers, diagnosis pointer, charges, units and the provider's NPI.
    /// </summary>
    public class HICFChargeRow
    {
        const double FIRST_ROW_TOP = 7.375;
        const double ROW_HEIGHT = .3333;

        List<PrintPageText> _fields = new List<PrintPageText>();

        /// <summary>
        /// The line for one trip charge; a charge without a procedure code takes the funding
        /// source's default.
        /// </summary>
        public HICFChargeRow(int rowIndex, TripCharge charge, HICFAValues hicfValues, DateTime serviceDate, string defaultPOS, string defaultProcedureCode)
        {
            int dollarAmt;
            int centAmt;
            HICFDoc.ParseDollarAmount(charge.ExtAmount, out dollarAmt, out centAmt);
            AddFields(rowIndex, serviceDate, defaultPOS,
                string.IsNullOrEmpty(charge.ProcedureCode) ? defaultProcedureCode : charge.ProcedureCode,
                charge.Modifier, charge.Modifier1, dollarAmt.ToString(), centAmt.ToString("D2"),
                charge.Qty.ToString(), hicfValues == null ? string.Empty : hicfValues.NPI);
        }

        /// <summary>
        /// A sample line for the sample form.
        /// </summary>
        public HICFChargeRow(int rowIndex)
        {
            AddFields(rowIndex, DateTime.Today, "99", "A0130", "U1", string.Empty, "25", "16", "1", "0000000000");
        }

        void AddFields(int rowIndex, DateTime serviceDate, string pos, string procedureCode, string modifier, string modifier1,
            string chargeDollars, string chargeCents, string units, string npi)
        {
            double top = FIRST_ROW_TOP + rowIndex * ROW_HEIGHT;
            // From and To dates of service are the same day.
            _fields.Add(new PrintPageText(serviceDate.ToString("MM dd yy"), .3, top));
            _fields.Add(new PrintPageText(serviceDate.ToString("MM dd yy"), 1.2, top));
            _fields.Add(new PrintPageText(pos, 2.1, top));
            _fields.Add(new PrintPageText(procedureCode, 2.7, top));
            _fields.Add(new PrintPageText(modifier, 3.4, top));
            _fields.Add(new PrintPageText(modifier1, 3.7, top));
            _fields.Add(new PrintPageText("A", 4.5, top));
            _fields.Add(new PrintPageText(chargeDollars, 4.9, top));
            _fields.Add(new PrintPageText(chargeCents, 5.5, top));
            _fields.Add(new PrintPageText(units, 5.8, top));
            _fields.Add(new PrintPageText(npi, 6.75, top));
        }

        public void AddToCanvans(Canvas canvas)
        {
            foreach (PrintPageText field in _fields)
            {
                canvas.Children.Add(field.ToTextBlock());
            }
        }
    }
}
