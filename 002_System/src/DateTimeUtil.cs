using System;

namespace System {
	/// <summary>
	/// Utilidad para la manipulacion del tipo Datetime
	/// </summary> 
	public static class DateTimeUtil {
        /// <summary>
        /// Indica si el objeto de fecha esta entre el rango establecido
        /// por las fechas pasadas como parametros
        /// </summary>
        /// <param name="value">Fecha A</param>
        /// <param name="fromDate">Fecha Desde</param>
        /// <param name="toDate">Fecha Hasta</param>
        /// <returns>true en caso de encontrarse dentro del rango
        /// establecido, en caso de no cumplirse retorna false</returns>
        public static bool BetweenRange(this DateTime value, DateTime fromDate, DateTime toDate) {
            // Both bounds are widened to whole days, so 2024-03-05 18:00 falls between 03-05 09:00
            // and 03-05 10:00. If fromDate's day is after toDate's day, the result is always
            // false.
            DateTime _FromDate = AbsoluteStart(fromDate);
            DateTime _ToDate = AbsoluteEnd(toDate);
            return (value >= _FromDate && value <= _ToDate);
        }

        /// <summary>
		/// Devuelve la fecha inicial con tiempo para poder ser usada en filtro
		/// </summary>
		/// <param name="dateTime">Fecha utilizada</param>
		/// <returns>Fecha con su tiempo</returns>
		public static DateTime AbsoluteStart(this DateTime dateTime) {
            {
					// Date keeps the Kind and drops only the time of day.
					return dateTime.Date;
				}
        }

        /// <summary>
		/// Devuelve la fecha final con tiempo para poder ser usada en filtro
		/// </summary>
		/// <param name="dateTime">Fecha utilizada</param>
		/// <returns>Fecha con su tiempo</returns>
		public static DateTime AbsoluteEnd(this DateTime dateTime) {
            var _Date = AbsoluteStart(dateTime);
            // Moving to the next midnight and stepping back one tick gives 23:59:59.9999999 of the
            // same day. For the last day of DateTime's range, AddDays throws
            // ArgumentOutOfRangeException.
            _Date = _Date.AddDays(1);
            return _Date.AddTicks(-1);
        }
    }
}
