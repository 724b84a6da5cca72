/*
 * Tree node for an app menu: an id, title, link and icon, plus child items of the same type.
 */
using System.Collections.Generic;
using SVModel;

namespace SVModel.Apps
{
    public class MenuItem
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
        public List<MenuItem> MenuItems { get; set; }
        public string Icon { get; set; }
    }
}
