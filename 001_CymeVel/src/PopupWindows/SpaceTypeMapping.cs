using System.Windows.Controls;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using BingMapsRESTToolkit;
using Microsoft.Maps.MapControl.WPF;
using SVModel;
using CymeVel.SVServiceReference;
using System.ServiceModel.Channels;
using System.ComponentModel.Design;
using CymeVel.User_Controls;
using System.Deployment.Application;
using CymeVel.Tools;
using Xceed.Wpf.Toolkit;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Maps a brokerage space type and its display text to GalbevanSpaceType. All three start as
    /// empty strings, not null.
    /// </summary>
    public class SpaceTypeMapping
    {

        public string BrokerageSpaceType { get; set; } = "";
        public string BrokerageSpaceTypeDisplay { get; set; } = "";
        public string GalbevanSpaceType { get; set; } = "";

    }
}
