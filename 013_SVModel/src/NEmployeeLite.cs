/*
 * Carries an employee's id and name parts with a derived NameSummary, using the same summary rules
 * as NEmployee. It does not implement change notification, so bound views do not refresh when any
 * of these values change.
 */
namespace SVModel
{
	public class NEmployeeLite
	{
		public int EmployeeId { get; set; }
		string _firstName;
		string _lastName;
		string _middileName;

		public string FirstName
		{
			get { return _firstName; }
			set
			{
				_firstName = value;
				UpdateNameSummary();
			}
		}

		public string LastName
		{
			get { return _lastName; }
			set
			{
				_lastName = value;
				UpdateNameSummary();
			}
		}

		public string MiddleName
		{
			get { return _middileName; }
			set
			{
				_middileName = value;
				UpdateNameSummary();
			}
		}

		string _nameSummary;
		public string NameSummary
		{
			get { return _nameSummary; }
			set
			{
				_nameSummary = value;
			}
		}

		/// <summary>
		/// This matches NEmployee.UpdateNameSummary step for step, so both types give the same text
		/// for the same name parts. For example, a first name "First" with no last or middle name
		/// yields "First".
		/// </summary>
		private void UpdateNameSummary()
		{
			_nameSummary = _lastName == null ? string.Empty : _lastName;
			_nameSummary += _nameSummary.Length > 0 ? ", " : string.Empty;
			_nameSummary += _firstName == null ? string.Empty : _firstName;
			_nameSummary += _nameSummary.Length > 0 ? " " : string.Empty;
			_nameSummary += _middileName == null ? string.Empty : _middileName;
			_nameSummary = _nameSummary.Trim();
		}
	}
}
