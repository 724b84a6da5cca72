namespace SVModel
{
    /// <summary>
    /// A key and value that a broker keeps for an employee (for example the broker's driver id).
    /// </summary>
    public class EmployeeBrokerSetting
    {
        public int ScheduleViewerClientId { get; set; }
        public int EmployeeId { get; set; }
        public string SettingKey { get; set; }
        public string SettingValue { get; set; }
    }
}
