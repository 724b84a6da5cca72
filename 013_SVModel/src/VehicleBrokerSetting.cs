/*
 * A string key/value setting scoped to one vehicle and one client, with its own row id.
 */
namespace SVModel
{
    public class VehicleBrokerSetting
    {
        public int VehicleBrokerSettingsId { get; set; }
        public int VehicleId { get; set; }
        public int ScheduleViewerClientId { get; set; }
        public string SettingKey { get; set; }
        public string SettingValue { get; set; }
    }
}
