/*
 * Defines the bindable wrappers used by list and filter views, a polygon type that tests map
 * points for containment, per-area trip filters and the trip sheet options kept in user settings.
 * Most wrappers pair a model object with a Selected flag and raise PropertyChanged through a
 * handler that stays silent while App.AreScheduling is true. SVPolygon copies latitude/longitude
 * vertices, converts them to world coordinates on its first PointInPoly call and caches them with
 * their bounding box. TripFilter builds one TripFilterHolder per TripFilterArea, and each holder
 * filters its lists by the current user's restrictions. TripSheetDisplayOptions reads each
 * persisted option from settings on first use and saves it again when it is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using SchAlgoLib.Model;

namespace CymeVel.Model {

    /// <summary>
    /// Class for displaying services station along with calculated cost and history and possible adjustment
    /// </summary>
    public class SchTripCharge {
        public SchTrip Trip { get; set; }
        public SVModel.TripCharge Charge { get; set; }
        /// <summary>
        /// BillingHistory and BillingAdjustment share the TripBillingHistory type, so an adjustment
        /// is held in the same shape as a recorded history entry.
        /// </summary>
        public SVModel.TripBillingHistory BillingHistory { get; set; }
        public SVModel.TripBillingHistory BillingAdjustment { get; set; }
    }

    public class ServiceLevel {
        public string ShortName { get; set; }
        public string LongName { get; set; }
    }

    /// <summary>
    /// Pairs a space type with a check state for binding; the Selected setter raises a notification
    /// on every assignment, even when the value does not change.
    /// </summary>
    public class SpaceTypeSelect: System.ComponentModel.INotifyPropertyChanged {
        private bool _Selected;
        public bool Selected {
            get { return _Selected; }
            set {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        public NSpaceType SpaceType { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name) {
            PropertyChangedEventHandler handler = PropertyChanged;
            // The handler is copied to a local before the null test so that an unsubscribe between
            // the test and the call cannot leave a null delegate. While the app is scheduling, the
            // new value is still stored but this class raises no notification for it, then or
            // later.
            if (handler != null && !((App)Application.Current).AreScheduling) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
    /// <summary>
    /// A named, filled polygon kept in latitude/longitude, which answers point-in-polygon questions
    /// in world coordinates produced by GeometricsBLL.ToWorld.
    /// </summary>
    public class SVPolygon {

        /// <summary>
        /// The ID of this Polygon
        /// </summary>
        public int PolygonId { get; set; }
        /// <summary>
        /// The name of this Polygon
        /// </summary>
        public String PolygonName { get; set; }
        /// <summary>
        /// The color to fill this Polygon with
        /// </summary>
        public Color FillColor { get; set; }

        /// <summary>
        /// The list of vertices that make up this Polygon in its original coordinate system
        /// </summary>
        public List<SVPolygonVert> Vertices { get; set; }

        /// <summary>
        /// Copies the vertices in the order nPoly.Vertices yields them; Sequence is copied but not
        /// used for ordering. Alpha is fixed at 255, so the fill color is always opaque.
        /// </summary>
        public SVPolygon(SVModel.NPolygon nPoly) {
            this.PolygonId = nPoly.PolygonId;
            this.PolygonName = nPoly.PolygonName;
            this.FillColor = new Color() { R = nPoly.R, G = nPoly.G, B = nPoly.B, A = 255 };
            this.Vertices = new List<SVPolygonVert>();
            foreach (var v in nPoly.Vertices) {
                this.Vertices.Add(new SVPolygonVert() { Latitude = v.Latitude, Longitude = v.Longitude, Sequence = v.Sequence });
            }
        }

        /// <summary>
        /// World-coordinate vertices and bounding box, filled on the first PointInPoly call and
        /// never rebuilt, so Vertices must be final before the first query.
        /// </summary>
        private WorldPoint[] _verts; //transformed vertices
        private double _bottom;
        private double _left;
        private double _right;
        private double _top;
        /// <summary>
        /// Returns True if thePoint is within this Polygon
        /// </summary>
        /// <param name="thePoint">The point in question</param>
        /// <returns></returns>
        public bool PointInPoly(WorldPoint thePoint) {
            // An empty vertex list means no point is inside, and it also keeps the cache from
            // being built with zero entries.
            if (this.Vertices.Count == 0) return false;

            SchAlgoLib.Model.GeometricsBLL geo = new SchAlgoLib.Model.GeometricsBLL();
            double Xa, Xb;
            int i, j, wn;
            double Ya, Xc;
            double Yb;
            double X, Y;
            int rtnStatus, SignA = 0;

            // The bounds start at the extreme doubles so that the first vertex sets all four of
            // them. Example: vertices (1,5) and (3,2) give left 1, right 3, bottom 2, top 5.
            if (this._verts == null) {
                this._verts = new WorldPoint[this.Vertices.Count];
                int vertexIndex = 0;
                this._left = this._bottom = double.MaxValue;
                this._top = this._right = double.MinValue;
                foreach (SVPolygonVert coord in this.Vertices) {
                    WorldPoint pt = geo.ToWorld(coord.Latitude, coord.Longitude);
                    this._verts[vertexIndex++] = new WorldPoint(pt.X, pt.Y);
                    this._left = Math.Min(this._left, pt.X);
                    this._bottom = Math.Min(this._bottom, pt.Y);
                    this._right = Math.Max(this._right, pt.X);
                    this._top = Math.Max(this._top, pt.Y);
                }
            }
            j = 0; i = 0;
            // Inclusive bounding-box rejection; a point on the box edge goes on to the full test.
            if (!this.PointInPolyBBox(thePoint)) return false;
            if (this._verts.Length == 0) {
                return false;
            }
            // A point that lies exactly on a vertex counts as inside.
            for (i = 0; i < this._verts.Length; i++) {
                if (this._verts[i].X == thePoint.X && this._verts[i].Y == thePoint.Y)
                    return true;
            }
            // Walks backward from the last vertex to the last edge whose X changes and records its
            // direction in SignA (1 when X decreases along the edge, -1 when it increases). This
            // lets a ray through the first vertex be judged against the edge before it. If every
            // vertex shares one X, SignA stays 0.
            Xc = this._verts[this._verts.Length - 1].X;
            for (i = this._verts.Length - 2; i >= 0; i--) {
                Xa = this._verts[i].X;
                if (Xa != Xc) {
                    SignA = CalcSign(Xa, Xc);
                    break;
                }
                Xc = Xa;
            }
            X = thePoint.X; Y = thePoint.Y;
            WorldPoint firstVertex = this._verts[0];
            // Counts crossings of a ray cast from the point toward larger Y, one edge per
            // consecutive vertex pair. The ring is closed only if the list repeats its first
            // vertex at the end.
            wn = 0;
            Xb = firstVertex.X; Yb = firstVertex.Y;
            for (i = 1; i < this._verts.Length; i++) {
                Xa = Xb; Ya = Yb;
                WorldPoint vertex = this._verts[i];
                Xb = vertex.X; Yb = vertex.Y;
                // Edges whose X span does not include the point's X, endpoints inclusive, cannot
                // be crossed by the vertical ray.
                if ((Xa < Xb && (X < Xa || X > Xb)) || (Xa > Xb && (X > Xa || X < Xb))) {
                    continue; //x is outside
                }
                // A vertical edge at the point's X returns true when Y lies between its ends;
                // otherwise it adds no crossing.
                if (Xa == Xb && X == Xa) { //vertical segment
                    if ((Y >= Ya && Y <= Yb) || (Y <= Ya && Y >= Yb)) {
                        return true;
                    }
                }
                if (Xa != Xb) {
                    // Ys is the edge's Y at the point's X. Example: edge (0,0)-(4,2) at X=2 gives
                    // Ys = 0 + 2/4*2 = 1, so Y=1 is on the edge and Y=0.5 counts a crossing.
                    double Ys = Ya + (Yb - Ya) / (Xb - Xa) * (X - Xa);
                    if (Ys == Y) {
                        return true;
                    }
                    // When the ray passes through a shared vertex, the edge ending there counts
                    // and stores its direction in SignA. The edge starting there counts only if
                    // its direction differs, so a boundary passing through is counted once and a
                    // turning point twice. Example: closed triangle (0,0),(2,3),(4,0),(0,0) and
                    // point (2,1): the first edge ends at X=2, so wn=1 and SignA=-1. The second
                    // edge starts there with sign -1, so it adds nothing. The third edge has Ys=0,
                    // which is below 1. The result is wn=1, inside.
                    if (X == Xa) {
                        if (Y <= Ya) {
                            rtnStatus = CalcSign(Xa, Xb);
                            if (rtnStatus != SignA) wn++;
                        }
                    } else if (X == Xb) {
                        if (Y <= Yb) {////y is less than line y 
                            SignA = CalcSign(Xa, Xb);
                            wn++;
                        }
                    } else {
                        if (Ys >= Y) {
                            wn++;
                        }
                    }
                }
            }

            // Even-odd rule: despite the name wn, only the parity of the crossing count decides
            // the result.
            if (wn % 2 != 0) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns 1 when Xa &gt; Xb and -1 otherwise; every caller passes two different X values,
        /// so the tie case is never reached.
        /// </summary>
        private int CalcSign(double Xa, double Xb) {
            if ((Xa - Xb) > 0) return 1; else return -1;
        }
        /// <summary>
        /// Inclusive box test against the cached bounds; it is called only after the cache has been
        /// built.
        /// </summary>
        private bool PointInPolyBBox(WorldPoint p) {
            if (p.X >= this._left && p.X <= this._right && p.Y >= this._bottom && p.Y <= this._top) {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// One polygon corner in latitude/longitude, with its Sequence value carried over from the
    /// model vertex.
    /// </summary>
    public class SVPolygonVert {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int Sequence { get; set; }
    }

    /// <summary>
    /// Pairs a service work template with a check state; like the other wrappers, it notifies on
    /// every set unless scheduling is running.
    /// </summary>
    public class TemplateRunSelect: INotifyPropertyChanged {
        private bool _Selected;
        public bool Selected {
            get { return _Selected; }
            set {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        public SVModel.ServiceWorkTemplate Run { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null && !((App)Application.Current).AreScheduling) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
    /// <summary>
    /// Unlike the Selected wrappers, IsSelected raises a notification only when the value actually
    /// changes.
    /// </summary>
    public class TemplateScheduleExt: INotifyPropertyChanged {

        public event PropertyChangedEventHandler PropertyChanged;

        public SVModel.TemplateSchedule TemplateSchedule { get; set; }

        private bool _isSelected;
        public bool IsSelected {
            get { return this._isSelected; }
            set {
                if (value != this._isSelected) {
                    this._isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        protected void OnPropertyChanged(string name) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null && !((App)Application.Current).AreScheduling) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    /// <summary>
    /// Keeps an independent filter for each screen area. Each holder builds its own selection
    /// wrappers over the shared source lists, so checking an item in one area leaves the other
    /// areas unchanged.
    /// </summary>
    public class TripFilter {

        public enum TripFilterArea { Dispatch, Home, Schedule, Print, BatchSchedule, BatchScriptStep };

        public TripFilter(List<NSpaceType> spaceTypeList, List<SVModel.FundingSource> fundingSourceList, List<SVModel.TripOther> tripOtherList) {
            // The holders are indexed by the enum's numeric value, so these six Add calls must
            // match TripFilterArea in count and order. An enum member without a matching Add would
            // make GetTripFilter index past the end of the list.
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList)); //Dispatch
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList)); //Home
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList)); //Schedule
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList)); //Print
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList)); //BatchSchedule
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList)); //BatchScriptStep
        }

        private List<TripFilterHolder> _tripFilterHolder = new List<TripFilterHolder>();

        /// <summary>
        /// Returns the same holder instance on every call for an area, so changes to it persist
        /// across uses.
        /// </summary>
        public TripFilterHolder GetTripFilter(TripFilterArea area) {
            return _tripFilterHolder[(int)area];
        }

    }

    /// <summary>
    /// The selectable lists behind one area's trip filter, pre-populated and pre-checked from
    /// reference data and the current user's restrictions.
    /// </summary>
    public class TripFilterHolder {

        public ObservableCollection<RunSelect> SelectedRuns { get; set; }
        public ObservableCollection<SpaceTypeSelect> SelectedSpaceTypes { get; set; }
        public ObservableCollection<FundingSourceSelect> SelectedFundingSources { get; set; }
        public ObservableCollection<TripOtherSelect> SelectedTripOther { get; set; }
        public ObservableCollection<AddressSelect> SelectedAddress { get; set; }

        /// <summary>
        /// SelectedRuns is not assigned here and stays null until it is set from outside.
        /// </summary>
        public TripFilterHolder(List<NSpaceType> spaceTypeList, List<SVModel.FundingSource> fundingSourceList, List<SVModel.TripOther> tripOtherList) {

            this.SelectedSpaceTypes = new ObservableCollection<SpaceTypeSelect>();
            foreach (var nSpaceType in spaceTypeList) {
                // Space types named "[BRK]" are left out; every other space type starts checked.
                if (nSpaceType.SpaceType == "[BRK]") continue;
                SpaceTypeSelect spaceTypeSelect = new SpaceTypeSelect() { Selected = true, SpaceType = nSpaceType };
                this.SelectedSpaceTypes.Add(spaceTypeSelect);
            }

            this.SelectedFundingSources = new ObservableCollection<FundingSourceSelect>();
            foreach (var fundingSource in fundingSourceList) {
                if (fundingSource.Name.Equals("[BRK]")) continue;
                // An empty PayeeIds or FundingSourceIds list means no restriction. Otherwise a
                // payee source is kept only if its ID is in PayeeIds, and any other source only if
                // its ID is in FundingSourceIds. Example: with PayeeIds {7}, payee source 9 is
                // skipped, while a non-payee source passes if FundingSourceIds is empty.
                if (fundingSource.IsPayee && ((App)Application.Current).User.PayeeIds.Count > 0 && !((App)Application.Current).User.PayeeIds.Contains(fundingSource.FundingSourceId)) {
                    continue;
                }
                if (!fundingSource.IsPayee && ((App)Application.Current).User.FundingSourceIds.Count > 0 && !((App)Application.Current).User.FundingSourceIds.Contains(fundingSource.FundingSourceId)) {
                    continue;
                }
                bool selected = true;
                FundingSourceSelect fundingSourceSelect = new FundingSourceSelect() { FundingSource = fundingSource, Selected = selected };
                this.SelectedFundingSources.Add(fundingSourceSelect);
            }

            this.SelectedTripOther = new ObservableCollection<TripOtherSelect>();
            // Trip-other values are sorted by Value and start unchecked. An item starts checked
            // only when the user has a non-empty RestrictToTripOther containing its RowId.
            foreach (var tripOther in tripOtherList.OrderBy(x => { return x.Value; }).ToList<SVModel.TripOther>()) {
                bool selected = false;
                if (((App)Application.Current).User.RestrictToTripOther != null && ((App)Application.Current).User.RestrictToTripOther.Count > 0) {
                    selected = ((App)Application.Current).User.RestrictToTripOther.Where(x => { return x.RowId == tripOther.RowId; }).Count() > 0;
                }
                TripOtherSelect tripOtherSelect = new TripOtherSelect() { TripOther = tripOther, Selected = selected };
                this.SelectedTripOther.Add(tripOtherSelect);
            }

            // The address filter starts empty and is filled elsewhere.
            this.SelectedAddress = new ObservableCollection<AddressSelect>();

        }

        /// <summary>
        /// Adds the source as checked unless one with the same FundingSourceId is already present.
        /// It does not apply the user restriction checks the constructor uses.
        /// </summary>
        public void AddFundingSource(SVModel.FundingSource fs) {
            for (int i = 0; i < SelectedFundingSources.Count; i++) {
                if (this.SelectedFundingSources.ElementAt(i).FundingSource.FundingSourceId == fs.FundingSourceId) return;
            }
            this.SelectedFundingSources.Add(new FundingSourceSelect() { FundingSource = fs, Selected = true });
        }

        /// <summary>
        /// Removes only the first entry with a matching FundingSourceId; if there is none, nothing
        /// changes.
        /// </summary>
        public void RemoveFundingSource(SVModel.FundingSource fs) {
            for (int i = 0; i < SelectedFundingSources.Count; i++) {
                if (this.SelectedFundingSources.ElementAt(i).FundingSource.FundingSourceId == fs.FundingSourceId) {
                    this.SelectedFundingSources.RemoveAt(i);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Pairs a trip-other value with a check state for the filter lists built by TripFilterHolder.
    /// </summary>
    public class TripOtherSelect: System.ComponentModel.INotifyPropertyChanged {
        private bool _Selected;
        public bool Selected {
            get { return _Selected; }
            set {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        public SVModel.TripOther TripOther { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null && !((App)Application.Current).AreScheduling) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    /// <summary>
    /// Singleton to centralize Trip Sheet Display Options. Settings stored in User Settings.
    /// </summary>
    [Serializable]
    public static class TripSheetDisplayOptions {

        /// <summary>
        /// The trip sheet layouts that can be chosen; their names are stored in settings as text.
        /// </summary>
        public enum LogisticareStyle { Standard, Arizona, Virginia, Maine, AHCCCSArizona, RhodeIsland, HICF1500, FT295, FT296, MTMTX, SETRANS, ParatransitPTS, AHCCCSArizona2 };

        /// <summary>
        /// DisplayTripCost and DisplayServiceDate are held only in memory, start false and are not
        /// written to settings.
        /// </summary>
        public static bool DisplayTripCost { get; set; }

        public static bool DisplayServiceDate { get; set; }

        /// <summary>
        /// Null until the first read, which loads the value from settings once.
        /// </summary>
        static LogisticareStyle? _LogisticareLogSheetStyle = null;
        public static LogisticareStyle LogisticareLogSheetStyle {
            get {
                if (!_LogisticareLogSheetStyle.HasValue) {
                    // An empty setting, or text that Enum.Parse rejects (the match is
                    // case-sensitive), falls back to Standard without writing the fallback back to
                    // settings.
                    if (string.IsNullOrEmpty(Properties.Settings.Default.LogisticareStandardStandardTripSheetStyle)) {
                        _LogisticareLogSheetStyle = LogisticareStyle.Standard;
                    } else {
                        try {
                            _LogisticareLogSheetStyle = (LogisticareStyle)Enum.Parse(typeof(LogisticareStyle), Properties.Settings.Default.LogisticareStandardStandardTripSheetStyle);
                        } catch {
                            _LogisticareLogSheetStyle = LogisticareStyle.Standard;
                        }
                    }
                }
                return _LogisticareLogSheetStyle.Value;
            }
            set {
                // Every assignment writes the enum name to settings and saves at once.
                _LogisticareLogSheetStyle = value;
                Properties.Settings.Default.LogisticareStandardStandardTripSheetStyle = _LogisticareLogSheetStyle.ToString();
                Properties.Settings.Default.Save();
            }
        }

        static LogisticareTripSheetHeader _LogisticareStandardHeader;
        public static LogisticareTripSheetHeader LogisticareStandardHeader {
            get {
                // On first access, loads the header from settings, or creates and saves a new one
                // if none is stored. The change handler is attached only inside this branch, so it
                // is attached once per cached instance.
                if (_LogisticareStandardHeader == null) {
                    _LogisticareStandardHeader = Properties.Settings.Default.LogisticareStandardHeader1;
                    if (_LogisticareStandardHeader == null) {
                        _LogisticareStandardHeader = new LogisticareTripSheetHeader();
                        Properties.Settings.Default.LogisticareStandardHeader1 = _LogisticareStandardHeader;
                        Properties.Settings.Default.Save();
                    }
                    _LogisticareStandardHeader.PropertyChanged += _LogisticareStandardHeader_PropertyChanged;
                }
                return _LogisticareStandardHeader;
            }
        }

        /// <summary>
        /// Any property change on the header writes the whole header back to settings and saves it
        /// at once.
        /// </summary>
        static void _LogisticareStandardHeader_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            Properties.Settings.Default.LogisticareStandardHeader1 = _LogisticareStandardHeader;
            Properties.Settings.Default.Save();
        }

        static Guid? _SelectedCustomTripSheetReportId = null;
        public static Guid? SelectedCustomTripSheetReportId {
            get {
                // While no value is cached, each read parses the stored text again; empty or
                // unparseable text yields null.
                if (!_SelectedCustomTripSheetReportId.HasValue) {
                    if (!string.IsNullOrEmpty(Properties.Settings.Default.SelectedCustomTripSheet)) {
                        if (Guid.TryParse(Properties.Settings.Default.SelectedCustomTripSheet, out Guid g)) {
                            _SelectedCustomTripSheetReportId = g;
                        }
                    }
                }
                return _SelectedCustomTripSheetReportId;
            }
            set {
                _SelectedCustomTripSheetReportId = value;
                // Only a non-null value is written to settings and saved.
                if(_SelectedCustomTripSheetReportId.HasValue) {
                    Properties.Settings.Default.SelectedCustomTripSheet = _SelectedCustomTripSheetReportId.ToString();
                    Properties.Settings.Default.Save();
                }
            }
        }

        static Guid? _SelectedCustomBillingSheetReportId = null;
        public static Guid? SelectedCustomBillingSheetReportId {
            get {
                // Same load rule as the trip sheet ID, using the SelectedCustomBillingSheet
                // setting.
                if (!_SelectedCustomBillingSheetReportId.HasValue) {
                    if (!string.IsNullOrEmpty(Properties.Settings.Default.SelectedCustomBillingSheet)) {
                        if (Guid.TryParse(Properties.Settings.Default.SelectedCustomBillingSheet, out Guid g)) {
                            _SelectedCustomBillingSheetReportId = g;
                        }
                    }
                }
                return _SelectedCustomBillingSheetReportId;
            }
            set {
                _SelectedCustomBillingSheetReportId = value;
                // As with the trip sheet ID, only a non-null value is saved to settings.
                if (_SelectedCustomBillingSheetReportId.HasValue) {
                    Properties.Settings.Default.SelectedCustomBillingSheet = _SelectedCustomBillingSheetReportId.ToString();
                    Properties.Settings.Default.Save();
                }
            }
        }
    }
    /// <summary>
    /// Pairs a plain string with a check state, for lists whose entries are bare values.
    /// </summary>
    public class ValueSelect: INotifyPropertyChanged {
        private bool _Selected;
        public bool Selected {
            get { return _Selected; }
            set {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        public string Value { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null && !((App)Application.Current).AreScheduling) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
    /// <summary>
    /// Pairs a vehicle group with a check state for selection lists.
    /// </summary>
    public class VehicleGroupSelect: INotifyPropertyChanged {
        private bool _Selected;
        public bool Selected {
            get { return _Selected; }
            set {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        public SVModel.VehicleGroup VehicleGroup { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null && !((App)Application.Current).AreScheduling) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

    }
    /// <summary>
    /// Pairs a vehicle with a check state for selection lists.
    /// </summary>
    public class VehicleSelect: INotifyPropertyChanged {
        private bool _Selected;
        public bool Selected {
            get { return _Selected; }
            set {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        public SVModel.Vehicle Vehicle { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null && !((App)Application.Current).AreScheduling) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    /// <summary>
    /// Pairs a ZIP code string with a check state; its notifications are also suppressed while
    /// scheduling.
    /// </summary>
    public class ZipCodeSelect : System.ComponentModel.INotifyPropertyChanged {
        private bool _Selected;
        public bool Selected {
            get { return _Selected; }
            set {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        public String ZipCode { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null && !((App)Application.Current).AreScheduling) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

}
