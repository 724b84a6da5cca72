/*
 * Carries optional arrive and perform times and positions for one event, plus a cancel flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SVModel
{
  public class EventChange
  {
    /// <summary>
    /// Only SerivceId is marked as the key, so EventSequence is not part of it.
    /// </summary>
    [Key]
    public int SerivceId { get; set; }

    public int EventSequence { get; set; }
    public DateTime? ArriveDateTime { get; set; }
    public DateTime? PerformDateTime { get; set; }
    public double? ArriveLat { get; set; }
    public double? ArriveLon { get; set; }
    public double? PerformLat { get; set; }
    public double? PerformLon { get; set; }
    public bool IsCanceled { get; set; } = false;
  }
}
