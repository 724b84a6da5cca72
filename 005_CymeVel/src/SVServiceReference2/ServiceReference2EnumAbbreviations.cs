namespace CymeVel.SVServiceReference2
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SchEvent.ActivityType", Namespace="http://schemas.datacontract.org/2004/07/SVModelAbbr")]
    public enum SchEventActivityType : int
    {
        [System.Runtime.Serialization.EnumMember()]
        PullOut = 0,
        
        [System.Runtime.Serialization.EnumMember()]
        Pickup = 1,
        
        [System.Runtime.Serialization.EnumMember()]
        Dropoff = 2,
        
        [System.Runtime.Serialization.EnumMember()]
        PullIn = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SchEventAction.ActionType", Namespace="http://schemas.datacontract.org/2004/07/SVModelAbbr")]
    public enum SchEventActionActionType : int
    {
        [System.Runtime.Serialization.EnumMember()]
        Arrive = 0,
        
        [System.Runtime.Serialization.EnumMember()]
        Perform = 1,
        
        [System.Runtime.Serialization.EnumMember()]
        CancelAtDoor = 2,
        
        [System.Runtime.Serialization.EnumMember()]
        CancelNoShow = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WM7Message.MessageType", Namespace="http://schemas.datacontract.org/2004/07/SVModelAbbr")]
    public enum WM7MessageMessageType : int
    {
        [System.Runtime.Serialization.EnumMember()]
        GPS = 0,
        
        [System.Runtime.Serialization.EnumMember()]
        Arrive = 1,
        
        [System.Runtime.Serialization.EnumMember()]
        Perform = 2,
        
        [System.Runtime.Serialization.EnumMember()]
        CancelAtDoor = 3,
        
        [System.Runtime.Serialization.EnumMember()]
        CancelNoShow = 4,
        
        [System.Runtime.Serialization.EnumMember()]
        TripSignature = 5,
        
        [System.Runtime.Serialization.EnumMember()]
        DriverSignature = 6,
        
        [System.Runtime.Serialization.EnumMember()]
        AutoPerform = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TripAction.ActionType", Namespace="http://schemas.datacontract.org/2004/07/SVModelAbbr")]
    public enum TripActionActionType : int
    {
        [System.Runtime.Serialization.EnumMember()]
        Arrive = 0,
        
        [System.Runtime.Serialization.EnumMember()]
        Perform = 1,
        
        [System.Runtime.Serialization.EnumMember()]
        CancelAtDoor = 2,
        
        [System.Runtime.Serialization.EnumMember()]
        CancelNoShow = 3,
        
        [System.Runtime.Serialization.EnumMember()]
        AutoPerform = 4,
        
        [System.Runtime.Serialization.EnumMember()]
        PullIn = 5,
        
        [System.Runtime.Serialization.EnumMember()]
        PullOut = 6,
        
        [System.Runtime.Serialization.EnumMember()]
        StartBreak = 7,
        
        [System.Runtime.Serialization.EnumMember()]
        EndBreak = 8,
        
        [System.Runtime.Serialization.EnumMember()]
        BeginShift = 9,
        
        [System.Runtime.Serialization.EnumMember()]
        FinishShift = 10,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PhoneNumber.Type", Namespace="http://schemas.datacontract.org/2004/07/SVModelAbbr")]
    public enum PhoneNumberType : int
    {
        [System.Runtime.Serialization.EnumMember()]
        MobileContact = 0,
        
        [System.Runtime.Serialization.EnumMember()]
        CustomerHome = 1,
        
        [System.Runtime.Serialization.EnumMember()]
        CustomerMobile = 2,
        
        [System.Runtime.Serialization.EnumMember()]
        MDC_XREF_NUMBERS = 3,
    }
}
