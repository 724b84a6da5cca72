/*
 * Single shared lookup from each trip-sheet column field type to the WPF value converter that
 * displays it. Create builds the instance on first use with double-checked locking and returns the
 * same object afterwards. The constructor first maps every FieldType to null, then sets currency,
 * date, time and distance converters for the fields listed. Looking up any other field type
 * therefore finds its key with a null converter rather than failing. The mapping lives in
 * FieldTypeConverterDictionary; the constructor fills none of the entries inherited from
 * Dictionary.
 */
namespace CymeVel.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Data;
    using Converters;
    using SVModel;

    // factory pattern
    public class TypeResolver : Dictionary<TripSheetColumn.FieldType, IValueConverter>
    {
        private static object lk = new object();
        /// <summary>
        /// Marked volatile so that a thread seeing a non-null instance in the unlocked check sees a
        /// fully constructed object.
        /// </summary>
        private static volatile TypeResolver instance = null;

        //Public property tying enum to converter
        public Dictionary<TripSheetColumn.FieldType, IValueConverter> FieldTypeConverterDictionary { get; set; } = new Dictionary<TripSheetColumn.FieldType, IValueConverter>();

        // keep the CTor private so we don't get any funny ideas
        private TypeResolver()
        {
            //Sets all fields to null loads all fields that have converters
            FieldTypeConverterDictionary = Enum.GetValues(typeof(TripSheetColumn.FieldType))
                                              .Cast<TripSheetColumn.FieldType>()
                                              .ToDictionary(k => k, v => (IValueConverter)null);

            #region Currency

            // Each field gets its own converter instance.
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.HICFAAmountPaid] = new CurrencyConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.HICFAReserveNumber] = new CurrencyConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.HICFATotalCharge] = new CurrencyConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.UnplannedFare] = new CurrencyConverter();

            #endregion

            #region Date

            // Both the trip date and the created-on field are shown through the same kind of date
            // converter.
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.Date] = new DateConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.CreatedOn] = new DateConverter();

            #endregion

            #region Time

            FieldTypeConverterDictionary[TripSheetColumn.FieldType.ApptTime] = new TimeConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.PULateWindow] = new TimeConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.PULateWindowEnd] = new TimeConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.PUEarlyWindow] = new TimeConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.PUEarlyWindowEnd] = new TimeConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.PUPromiseTime] = new TimeConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.DOPromiseTime] = new TimeConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.RequestPU] = new TimeConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.SecondTripResPromiseTime] = new TimeConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.SecondTripPromiseTime] = new TimeConverter();

            #endregion

            #region Number

            // Loaded and unplanned miles are both shown through a distance converter.
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.LoadedDistanceMiles] = new DistanceConverter();
            FieldTypeConverterDictionary[TripSheetColumn.FieldType.UnplannedDistanceMiles] = new DistanceConverter();

            #endregion
        }

        /// <summary>
        /// The first check skips the lock once the instance exists. The second check, made inside
        /// the lock, stops two threads that both passed the first check from each building an
        /// instance.
        /// </summary>
        public static TypeResolver Create()
        {
            if(instance == null)
            {
                lock(lk)
                {
                    if(instance == null)
                        instance = new TypeResolver();
                }
            }
            return instance;
        }
    }
}
