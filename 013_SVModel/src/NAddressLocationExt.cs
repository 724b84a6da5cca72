using System;
using System.ComponentModel;
using Newtonsoft.Json;
using SchAlgoLib.Model;

namespace SVModel {
    // backlog only stores lat/lon. Additional information is needed
    // when the user edits trip locations, such as address and zip code
    [JsonObject(MemberSerialization.OptOut)]
    public class NAddressLocationExt : NAddressLocation, INotifyPropertyChanged {
	    /// <summary>
	    /// JsonIgnore keeps RowId out of saved JSON, so a new RowId is needed each time a row is
	    /// loaded for editing.
	    /// </summary>
	    [JsonIgnore]
	    public Guid RowId { get; set; } // each location row in the table has 
	                                    //an unique identifier, used for edit backlog

	}
}
