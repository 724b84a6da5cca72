/*
 * Pairs an object name with an integer count.
 */
using System.Collections.Concurrent;


namespace SVModel
{
  public class ObjectCount
  {
    public string ObjName { get; set; }
    public int ObjCount { get; set; }
  }

}
