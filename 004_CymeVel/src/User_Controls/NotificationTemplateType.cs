namespace CymeVel.User_Controls
{
    /// <summary>
    /// An entry of the notification control's template type list ("Custom" or "Default"),
    /// matched against NotificationTemplate.TemplateType.
    /// </summary>
    public class NotificationTemplateType
    {
        public string TemplateType { get; set; }

        public override string ToString()
        {
            return TemplateType;
        }
    }

    /// <summary>
    /// A notification type of the notification control's type list.
    /// </summary>
    public class NotificationTypes
    {
    }

    /// <summary>
    /// A facility email of the notification control's facility email list.
    /// </summary>
    public class NotificationFacilityEmail
    {
    }
}
