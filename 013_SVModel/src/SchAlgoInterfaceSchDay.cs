/*
 * Bundles SchAlgoConstants with a list of NRun runs in one object.
 */
using SchAlgoLib.Model;
using System.Collections.Generic;


namespace SVModel
{
  public class SchAlgoInterfaceSchDay
  {
    public SchAlgoConstants Constants { get; set; }
    public List<NRun> Runs { get; set; }
  }
}
