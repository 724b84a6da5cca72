namespace SVModel
{
    /// <summary>
    /// A saved layout of one data grid column for one employee.
    /// </summary>
    public class DatagridColDef
    {
        public string Header { get; set; }
        public int DisplayIndex { get; set; }
        public double Width { get; set; }
        public bool IsVisible { get; set; }
    }
}
