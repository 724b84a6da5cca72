/*
 * Describes a facility by string Id, name and address, with lists of its customers, space types
 * and trips, implementing IBriviRel.
 */
using System.Collections.Generic;
using SchAlgoLib.Model;
using SVModel.API.SpaceTypeMappings;
using SVModel.BriviRel;

namespace SVModel

{
  public class Facility : IBriviRel
  {
    public string Address { get; set; }

    public List<Customer> Customers { get; set; }

    public string Name { get; set; }

    public List<NSpaceType> SpaceTypes { get; set; }

    public List<NSchTrip> Trips { get; set; }

    public string Id { get; set; }
  }
}
