/*
 * Links a GalbevanSpaceType to a brokerage source, an alternative source string, a brokerage space
 * type and a funding source id.
 */
using SVModel.API.SpaceTypeMappings;

namespace SVModel
{
  public class NSpaceTypeMapping
  {
    public string GalbevanSpaceType { get; set; }
    public SourceTypeMapping BrokerageSource { get; set; }
    public string OtherBrokerageSource { get; set; }
    public string BrokerageSpaceType { get; set; }
    public int FundingSourceId { get; set; }
  }
}
