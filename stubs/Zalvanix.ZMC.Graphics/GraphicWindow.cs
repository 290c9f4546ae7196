// Stand-in for the floor-plan graphics engine: the floor view control (load, paint, layers, selection, zoom/pan, insert/delete, status, save).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Zalvanix.ZMC.Global;
using Zalvanix.ZMC.Heatmapping;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Graphics
{
    public partial class GraphicWindow : UserControl
    {
        public enum StatusTypes { None, Lights, Binary, Lamp, Gear, Blinds, USP_, Switch, Sensor, Device, Emergency, Text }
        public enum States { Start, Pan, ZoomWindow, WindowSelect, StateSelect, CropWindow, Arrow_Create, Polygon_Create, Polygon_CreateSelect, DaliGp_Edit }
        public enum GraphicModes { Normal, Edit, Emergency }
        public enum DeviceTypes { Lamps, Switches, Pds, ScenesetSwitches, Sensors, Lines, Devices, EmergencySensor }

        public static readonly Dictionary<string, string> LampTextToCodeLookup = new Dictionary<string, string>
        {
            { "Square Lamp", "LAMP_SQ" }, { "Rectangle Lamp", "LAMP_RECT" }, { "Round Lamp", "LAMP_RD" },
            { "Emergency Lamp", "EMLAMP" }, { "Semi Round Lamp", "LAMP_SEMIRD" }, { "Pole Lamp", "LAMP_POLE" },
            { "Exit Lamp (1 way)", "EXIT_1WAY" }, { "Exit Lamp(2 way)", "EXIT_2WAY" }, { "Strip Light", "LAMP_STRIP" },
            { "Small Rectangle Lamp", "LAMP_SMRECT" }, { "Medium Rectangle Lamp", "LAMP_MDRECT" }, { "RaftLight Lamp", "LAMP_RAFT" },
            { "Tiny Square Lamp", "LAMP_TINYSQ" }, { "Tiny Circle Lamp", "LAMP_TINYRD" }, { "Module", "DEVICE" },
        };

        private static readonly string[] graphicalLayerNames = { "LIGHTS", "DEVICES", "SWITCHES", "PRESENCE", "EMERGENCYSENSOR", "BLINDS", "TEXT", "DETAILTEXT", "PORTINGS" };
        private static readonly Color[] groupPalette = { Color.Orange, Color.DeepSkyBlue, Color.LimeGreen, Color.Orchid, Color.Gold, Color.Tomato, Color.Turquoise, Color.SlateBlue, Color.YellowGreen, Color.HotPink, Color.Peru, Color.SteelBlue };

        public static bool IsPortingDrawingsSelected;
        public static bool IsShortAddressesSelected;
        public static bool IgnoreMessage;
        public static volatile bool IsThreadActive;
        public static ManualResetEvent Mre = new ManualResetEvent(false);
        public static volatile string StatusMsg = "";
        public static List<int> InsertedIds;
        public static bool ExportPDFAdvancedMode;
        public static bool ExportPDFFillColors;
        public static int ExportPDFWidth;
        public static int ExportPDFHeight;

        public event EventHandler<DragDropEventArg> DragDropEvent;
        public event EventHandler<StatusDeviceAddedArg> DeviceAdded;
        public event EventHandler<RequestSelectedArg> RequestSelected;
        public event EventHandler<BlindControlArg> BlindControl;
        public event EventHandler AutoBind;
        public event EventHandler<LampDeletedEventArgs> LampDeletedEvent;
        public event EventHandler StatusChanged;
        public event EventHandler<FunctionalBlockCheckEventArgs> UpdateDescription;
        public event EventHandler<FunctionalBlockCheckEventArgs> EmSensorMenuItemEvent;
        public event EventHandler<FunctionalBlockCheckEventArgs> FunctionalBlockCheck;

        public Func<string, bool> isEnhacedEmergencies { get; set; }
        public Action<string, int, int> ExecuteModuleCommand { get; set; }
        public Func<string, bool> NetworkOnlineEvent { get; set; }
        public Func<bool> addressingModeActive { get; set; }
        public Func<string, int?, string> addressingModeAddressDevice { get; set; }
        public Func<string, object> TryGetEstimationItem { get; set; }
        public Func<IEnumerable> GetAllEstimationItems { get; set; }
        public Func<string, int, string> ChangeModuleText { get; set; }
        public Func<object> GetSelectedEstimObject { get; set; }

        public ContextMenu contextMenuDevice = new ContextMenu();
        public ContextMenu contextMenuRouter = new ContextMenu();
        public ContextMenu contextMenuFunctionalBlock = new ContextMenu();
        public ContextMenu contextMenuNormal = new ContextMenu();
        public ContextMenu contextMenuEmergencyDevice = new ContextMenu();
        public ContextMenu ctxMnuEnhancedEmSensors = new ContextMenu();
        public ContextMenu contextMenuEdit = new ContextMenu();

        private DataSetEntities data = new DataSetEntities();
        private readonly List<(string Layer, PointF A, PointF B)> cadLines = new List<(string, PointF, PointF)>();
        private readonly List<(string Layer, PointF At, float Height, string Text)> cadTexts = new List<(string, PointF, float, string)>();
        private readonly clsSelectedObjects selected = new clsSelectedObjects();
        private readonly Dictionary<string, string> pointStatus = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, Color> groupColors = new Dictionary<int, Color>();
        private readonly Stack<(PointF Origin, float Scale)> zoomHistory = new Stack<(PointF, float)>();
        private Dictionary<string, List<int>> groupMembers = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
        private List<string> groupNames = new List<string>();
        private ShapeCreator shapeCreator = new ShapeCreator();
        private GraphicModes graphicMode = GraphicModes.Normal;
        private States state = States.Start;
        private float scale = 0.1f;
        private PointF origin = PointF.Empty;
        private bool fitted;
        private Point mouseDown;
        private Point mouseNow;
        private PointF lastWorld;
        private DataSetEntities.dtInsertRow contextRow;
        private Point contextPoint;
        private List<PointF> polygonPoints;
        private int polygonId = -1;
        private string daliGroup;
        private string pendingCad;
        private string pendingGraphical;
        private IFrameSource heatmapSource;
        private IHeatmapController heatmapController;
        private Color backColour = Color.White;
        private Color foreColour = Color.Black;
        private string backColourText;
        private string foreColourText;
        private bool tempFill;
        private bool showBlockText = true;

        public GraphicWindow()
        {
            DoubleBuffered = true;
            AllowDrop = true;
            BackColor = Color.White;
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
            StatusDevices = new StatusDevices();
            Layers = new GraphicLayers();
            EmTestResults = new Dictionary<string, ObjectEmTestResult>(StringComparer.OrdinalIgnoreCase);
            BuildMenus();
            foreach (var name in graphicalLayerNames)
                Layers.Add(name, name != "DETAILTEXT" && name != "PORTINGS", DefaultLayerColour(name), false);
            GetNewGraphics = new NewGraphics(this);
        }

        public GraphicLayers Layers { get; private set; }
        public StatusDevices StatusDevices { get; private set; }
        public Dictionary<string, ObjectEmTestResult> EmTestResults { get; set; }
        public NewGraphics GetNewGraphics { get; private set; }
        public object Access { get; set; }
        public string FloorName { get; set; }
        public string FileDwg { get; private set; }
        public string LampXmlPath { get; private set; }
        public string GroupXmlPath { get; private set; }
        public bool IsDirty { get; set; }
        public bool AllowOverLapping { get; set; }
        public bool IncludeSwitchesInPortingsLayer { get; set; }
        public bool IncludePdsInPortingsLayer { get; set; }
        public bool IncludeScenesetSwitchesInPortingsLayer { get; set; }
        public double[] ClipRectangle { get; set; }
        public DataSetEntities.dtInsertDataTable InsertedObjects => data.dtInsert;
        public double[] ViewRectangle => new double[] { origin.X, origin.Y, origin.X + Width / scale, origin.Y + Height / scale };
        public bool TempFill { get { return tempFill; } set { tempFill = value; Invalidate(); } }
        public bool ShowBlockText { get { return showBlockText; } set { showBlockText = value; Invalidate(); } }
        public bool SingleLampMode { get; set; }
        public clsSelectedObjects SelectedObjects => selected;
        public string CurrentBlock { get; private set; }
        public string SetCurrentBlock { set { CurrentBlock = value; } }

        public ShapeCreator ShapeCreator
        {
            get { return shapeCreator; }
            set { shapeCreator = value ?? new ShapeCreator(); Invalidate(); }
        }

        public GraphicModes GraphicMode
        {
            get { return graphicMode; }
            set { graphicMode = value; state = States.Start; Invalidate(); }
        }

        public States State
        {
            get { return state; }
            set
            {
                state = value;
                Cursor = value == States.Pan ? Cursors.Hand : value == States.Start ? Cursors.Default : Cursors.Cross;
                if (value != States.Polygon_Create) polygonPoints = null;
            }
        }

        public string propGraphicsBackColour
        {
            get { return backColourText; }
            set { backColourText = value; backColour = ParseColour(value, Color.White); BackColor = backColour; }
        }

        public string propGraphicsFixedForeColour
        {
            get { return foreColourText; }
            set { foreColourText = value; foreColour = ParseColour(value, Color.Black); }
        }

        public string VisibleCadLayers
        {
            get { return string.Join(",", Layers.Where(l => l.IsCad && l.State).Select(l => l.Name)); }
            set { pendingCad = value; ApplyVisibleLayers(value, true); }
        }

        public string VisibleGraphicalLayers
        {
            get { return string.Join(",", Layers.Where(l => !l.IsCad && l.State).Select(l => l.Name)); }
            set { pendingGraphical = value; ApplyVisibleLayers(value, false); }
        }

        #region Loading and saving

        public void OpenDrawing(string dwgPath, string lampXmlPath, string groupXmlPath)
        {
            FileDwg = dwgPath;
            LampXmlPath = lampXmlPath;
            GroupXmlPath = groupXmlPath;
            if (FloorName == null && dwgPath != null) FloorName = Path.GetFileNameWithoutExtension(dwgPath);
            cadLines.Clear();
            cadTexts.Clear();
            selected.Clear();
            LoadBackground(dwgPath);

            data = new DataSetEntities();
            if (!string.IsNullOrEmpty(lampXmlPath) && File.Exists(lampXmlPath))
                ReadTables(lampXmlPath, data.dtInsert, data.dtGroup, data.dtLayer);
            if (data.dtGroup.Rows.Count == 0 && !string.IsNullOrEmpty(groupXmlPath) && File.Exists(groupXmlPath))
                ReadTables(groupXmlPath, data.dtGroup);
            data.AcceptChanges();

            foreach (DataSetEntities.dtLayerRow l in data.dtLayer.Rows)
                Layers.Add(l.Name, l.State, l.Color == 0 ? DefaultLayerColour(l.Name) : Color.FromArgb(l.Color), false);
            foreach (var name in Rows().Select(r => r.layer).Where(n => !string.IsNullOrEmpty(n)).Distinct(StringComparer.OrdinalIgnoreCase))
                if (!Layers.Contains(name)) Layers.Add(name, true, DefaultLayerColour(name), false);

            StatusDevices.Clear();
            foreach (var module in Rows().Where(r => !string.IsNullOrEmpty(r.ModName) && r.EstimationType == null).GroupBy(r => r.ModName, StringComparer.OrdinalIgnoreCase))
                StatusDevices.Add(new StatusDevice(module.Key, new string('0', Math.Max(16, module.Select(r => LampNumber(r.FuncName) ?? 0).Max()))));

            if (!string.IsNullOrEmpty(pendingCad)) ApplyVisibleLayers(pendingCad, true);
            if (!string.IsNullOrEmpty(pendingGraphical)) ApplyVisibleLayers(pendingGraphical, false);
            IsDirty = false;
            fitted = false;
            if (Width > 0 && Height > 0) ZoomExtents();
            Invalidate();
        }

        private static void ReadTables(string path, params DataTable[] tables)
        {
            var root = XDocument.Load(path).Root;
            foreach (var table in tables)
                foreach (var element in root.Elements().Where(e => e.Name.LocalName == table.TableName))
                {
                    var row = table.NewRow();
                    foreach (var field in element.Elements())
                    {
                        var column = table.Columns[field.Name.LocalName];
                        if (column != null && field.Value != "")
                            row[column] = column.DataType == typeof(bool) ? (object)XmlConvert.ToBoolean(field.Value) : Convert.ChangeType(field.Value, column.DataType, CultureInfo.InvariantCulture);
                        else if (column != null && column.DataType == typeof(string))
                            row[column] = "";
                    }
                    table.Rows.Add(row);
                }
        }

        private void LoadBackground(string dwgPath)
        {
            if (string.IsNullOrEmpty(dwgPath) || !File.Exists(dwgPath)) return;
            XDocument doc;
            try { doc = XDocument.Load(dwgPath); }
            catch (System.Xml.XmlException) { return; }
            foreach (var l in doc.Root.Elements("Layer"))
                Layers.Add((string)l.Attribute("Name"), ((string)l.Attribute("State") ?? "true") != "false", ParseColour((string)l.Attribute("Color"), Color.Gray), true);
            foreach (var l in doc.Root.Elements("Line"))
                cadLines.Add((CadLayer(l), new PointF(FloatOf(l, "X1"), FloatOf(l, "Y1")), new PointF(FloatOf(l, "X2"), FloatOf(l, "Y2"))));
            foreach (var t in doc.Root.Elements("Text"))
                cadTexts.Add((CadLayer(t), new PointF(FloatOf(t, "X"), FloatOf(t, "Y")), t.Attribute("Height") == null ? 100 : FloatOf(t, "Height"), t.Value));
        }

        private string CadLayer(XElement e)
        {
            var name = (string)e.Attribute("Layer") ?? "0";
            if (!Layers.Contains(name)) Layers.Add(name, true, Color.Gray, true);
            return name;
        }

        private static float FloatOf(XElement e, string attribute)
        {
            return float.Parse((string)e.Attribute(attribute) ?? "0", CultureInfo.InvariantCulture);
        }

        public void SaveNewgraphicsDataset(string path, bool isGroupFile)
        {
            if (isGroupFile)
            {
                using (var groups = new DataSetEntities())
                {
                    foreach (DataSetEntities.dtGroupRow g in data.dtGroup.Rows)
                        groups.dtGroup.AdddtGroupRow(g.GroupID, g.GroupName, g.InsertID);
                    groups.WriteXml(path, XmlWriteMode.WriteSchema);
                }
                return;
            }
            data.dtLayer.Clear();
            foreach (var l in Layers.Where(l => !l.IsCad))
                data.dtLayer.Rows.Add(l.Name, l.State, l.Color.ToArgb());
            data.AcceptChanges();
            data.WriteXml(path, XmlWriteMode.WriteSchema);
            IsDirty = false;
        }

        public void CloseReference()
        {
            if (heatmapController != null) heatmapController.FrameAvail -= OnHeatmapFrame;
            heatmapController = null;
            heatmapSource = null;
            DragDropEvent = null; DeviceAdded = null; RequestSelected = null; BlindControl = null; AutoBind = null;
            LampDeletedEvent = null; StatusChanged = null; UpdateDescription = null; EmSensorMenuItemEvent = null; FunctionalBlockCheck = null;
            isEnhacedEmergencies = null; ExecuteModuleCommand = null; NetworkOnlineEvent = null; addressingModeActive = null;
            addressingModeAddressDevice = null; TryGetEstimationItem = null; GetAllEstimationItems = null; ChangeModuleText = null; GetSelectedEstimObject = null;
            selected.Clear();
        }

        #endregion

        #region Objects and queries

        internal IEnumerable<DataSetEntities.dtInsertRow> Rows()
        {
            return data.dtInsert.Rows.Cast<DataSetEntities.dtInsertRow>().Where(r => r.RowState != DataRowState.Deleted && !r.IsNull("ID"));
        }

        private DataSetEntities.dtInsertRow RowById(string id)
        {
            int n;
            return int.TryParse(id, out n) ? Rows().FirstOrDefault(r => r.ID == n) : null;
        }

        public List<string> GetAllInsertedObjectWithIds()
        {
            return Rows().Select(r => (r.ModName ?? "") + "." + (r.FuncName ?? "") + "." + r.ID).ToList();
        }

        public bool EmDeviceExists(string moduleName, string funcBlock)
        {
            return Rows().Any(r => Same(r.ModName, moduleName) && Same(r.FuncName, funcBlock));
        }

        public bool IsObjectSensorShape(int id)
        {
            var row = Rows().FirstOrDefault(r => r.ID == id);
            return row != null && (Same(row.BlckName, "EMLAMP") || Same(row.layer, "EMERGENCYSENSOR"));
        }

        public void ConvertToEmergencyFitting(string moduleName, string lampName)
        {
            foreach (var r in Rows().Where(r => Same(r.ModName, moduleName) && Same(r.FuncName, lampName) && Same(r.layer, "LIGHTS")))
                r.BlckName = "EMLAMP";
            IsDirty = true;
            Invalidate();
        }

        public int? GetDaliShort(string module, string funcName, string id)
        {
            var row = RowById(id);
            return LampNumber(row != null ? row.FuncName : funcName);
        }

        public List<GraphicItemInfo> GetUniqueObjectsWithType(bool selectedOnly)
        {
            var rows = selectedOnly ? selected.Select(s => RowById(s.id)).Where(r => r != null) : Rows();
            return rows.Where(r => !string.IsNullOrEmpty(r.ModName) && r.EstimationType == null)
                .GroupBy(r => (r.ModName + "." + r.FuncName + "." + r.layer).ToUpperInvariant())
                .Select(g => g.First())
                .Select(r => new GraphicItemInfo { Module = r.ModName, FuncName = r.FuncName ?? "", Type = r.layer, DaliLampIdx = DaliLampIndex(r) })
                .ToList();
        }

        private int? DaliLampIndex(DataSetEntities.dtInsertRow r)
        {
            if (r.FuncName == null || !r.FuncName.StartsWith("DaliGp", StringComparison.OrdinalIgnoreCase)) return null;
            var groupName = data.dtGroup.Rows.Cast<DataSetEntities.dtGroupRow>().Where(g => g.InsertID == r.ID).Select(g => g.GroupName).FirstOrDefault();
            return LampNumber(r.Text) ?? LampNumber(groupName);
        }

        public List<string> GetCurrentEnabledLightscapeLayers()
        {
            return Layers.Where(l => l.State && !Same(l.Name, "PORTINGS")).Select(l => l.Name).ToList();
        }

        public StatusTypes TypeOf(DataSetEntities.dtInsertRow r)
        {
            StatusTypes t;
            if (r.StatusType != null && Enum.TryParse(r.StatusType, true, out t)) return t;
            if (r.EstimationType != null) return StatusTypes.USP_;
            switch ((r.layer ?? "").ToUpperInvariant())
            {
                case "LIGHTS": return (r.FuncName ?? "").StartsWith("DaliGp", StringComparison.OrdinalIgnoreCase) ? StatusTypes.Gear : StatusTypes.Binary;
                case "SWITCHES": return StatusTypes.Switch;
                case "PRESENCE": return StatusTypes.Sensor;
                case "EMERGENCYSENSOR": return StatusTypes.Emergency;
                case "BLINDS": return StatusTypes.Blinds;
                case "TEXT":
                case "DETAILTEXT": return StatusTypes.Text;
                default: return string.IsNullOrEmpty(r.ModName) ? StatusTypes.Text : StatusTypes.Device;
            }
        }

        private clsSelectedObject ToSelected(DataSetEntities.dtInsertRow r)
        {
            return new clsSelectedObject { id = r.ID.ToString(), modulename = r.ModName ?? "", funcname = r.FuncName ?? "", statustype = TypeOf(r), layer = r.layer, blockname = r.BlckName };
        }

        #endregion

        #region Selection

        public void SelectObject(string id)
        {
            var row = RowById(id);
            if (row != null) Select(row);
            Invalidate();
        }

        public void SelectObject(string moduleName, string funcName)
        {
            foreach (var r in Rows().Where(r => Same(r.ModName, moduleName) && Same(r.FuncName ?? "", funcName ?? "")).ToList())
                Select(r);
            Invalidate();
        }

        private void Select(DataSetEntities.dtInsertRow row)
        {
            if (!selected.Any(s => s.id == row.ID.ToString())) selected.Add(ToSelected(row));
        }

        public void UnSelectEverything()
        {
            selected.Clear();
            Invalidate();
        }

        public bool IsSelected(bool showMessage)
        {
            if (selected.Count > 0) return true;
            if (showMessage) MessageBox.Show("Please select one or more objects on the floor plan first.", "Information");
            return false;
        }

        public clsSelectedObjects GetUniqueSelectedObjects()
        {
            return new clsSelectedObjects(selected.Where(s => !string.IsNullOrEmpty(s.funcname)).Distinct(clsSelectedObject.GetEqualityByLamp()));
        }

        public clsSelectedObjects GetALLUniqueSelectedObjects()
        {
            return new clsSelectedObjects(selected.Distinct(clsSelectedObject.GetEqualityByLamp()));
        }

        public void SearchForAllLamps(int x, int y)
        {
            UnSelectEverything();
            foreach (var r in HitRows(new Point(x, y)).Where(r => Same(r.layer, "LIGHTS")))
                Select(r);
            Invalidate();
        }

        public void PanToSelected()
        {
            var rects = selected.Select(s => RowById(s.id)).Where(r => r != null).Select(WorldRect).ToList();
            if (rects.Count == 0) return;
            var bounds = rects.Aggregate(RectangleF.Union);
            CenterOn(new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2));
        }

        public void PanToSelected(string layer)
        {
            if (!string.IsNullOrEmpty(layer)) LayerOn(layer);
            PanToSelected();
        }

        #endregion

        #region Layers, modes and view

        public void LayerOn(string name)
        {
            Layers[name].State = true;
            Invalidate();
        }

        public void LayerOff(string name)
        {
            Layers[name].State = false;
            Invalidate();
        }

        private void ApplyVisibleLayers(string names, bool cad)
        {
            if (string.IsNullOrEmpty(names)) return;
            var on = new HashSet<string>(names.Split(',').Select(n => n.Trim()), StringComparer.OrdinalIgnoreCase);
            foreach (var name in on) if (!Layers.Contains(name)) Layers.Add(name, true, DefaultLayerColour(name), cad);
            foreach (var l in Layers.Where(l => l.IsCad == cad)) l.State = on.Contains(l.Name);
            Invalidate();
        }

        public void SwitchToEditMode() => GraphicMode = GraphicModes.Edit;
        public void SwitchToNormalMode() => GraphicMode = GraphicModes.Normal;
        public void SwitchToEmergencyMode() => GraphicMode = GraphicModes.Emergency;

        public void RefreshDisplay()
        {
            if (InvokeRequired) { if (IsHandleCreated) BeginInvoke(new Action(Invalidate)); }
            else Invalidate();
        }

        public void ZoomIn() => ZoomAt(new Point(Width / 2, Height / 2), 1.25f);
        public void ZoomOut() => ZoomAt(new Point(Width / 2, Height / 2), 0.8f);

        public void Zoom100()
        {
            PushZoom();
            var centre = ToWorld(new Point(Width / 2, Height / 2));
            scale = 0.1f;
            CenterOn(centre);
        }

        public void ZoomPrevious()
        {
            if (zoomHistory.Count == 0) return;
            var z = zoomHistory.Pop();
            origin = z.Origin;
            scale = z.Scale;
            Invalidate();
        }

        public void ZoomExtents()
        {
            var bounds = WorldBounds();
            if (bounds.Width <= 0 || bounds.Height <= 0 || Width <= 0 || Height <= 0) return;
            if (fitted) PushZoom();
            scale = Math.Min((Width - 20) / bounds.Width, (Height - 20) / bounds.Height);
            if (scale <= 0) scale = 0.1f;
            origin = new PointF(bounds.X - (Width / scale - bounds.Width) / 2, bounds.Y - (Height / scale - bounds.Height) / 2);
            fitted = true;
            Invalidate();
        }

        public void ZoomWindow() => State = States.ZoomWindow;
        public void Pan() => State = States.Pan;
        public void WindowSelect() => State = States.WindowSelect;
        public void Pointer() => State = States.Start;

        public void CropGraphic()
        {
            if (IsGraphicCropped())
            {
                ClipRectangle = null;
                StatusChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
            else State = States.CropWindow;
        }

        public bool IsGraphicCropped() => ClipRectangle != null && ClipRectangle.Length == 4;

        public void CenterOn(PointF world)
        {
            origin = new PointF(world.X - Width / 2f / scale, world.Y - Height / 2f / scale);
            Invalidate();
        }

        internal RectangleF WorldBounds()
        {
            var rects = Rows().Select(WorldRect).ToList();
            rects.AddRange(cadLines.Select(l => RectangleF.FromLTRB(Math.Min(l.A.X, l.B.X), Math.Min(l.A.Y, l.B.Y), Math.Max(l.A.X, l.B.X) + 1, Math.Max(l.A.Y, l.B.Y) + 1)));
            return rects.Count == 0 ? new RectangleF(0, 0, 10000, 8000) : rects.Aggregate(RectangleF.Union);
        }

        internal RectangleF ViewWorldRect => new RectangleF(origin, new SizeF(Width / scale, Height / scale));

        private void PushZoom() => zoomHistory.Push((origin, scale));

        private void ZoomAt(Point p, float factor)
        {
            PushZoom();
            var w = ToWorld(p);
            scale = Math.Max(0.0005f, Math.Min(50f, scale * factor));
            origin = new PointF(w.X - p.X / scale, w.Y - p.Y / scale);
            Invalidate();
        }

        private PointF ToWorld(Point p) => new PointF(p.X / scale + origin.X, p.Y / scale + origin.Y);

        private RectangleF ToScreen(RectangleF w) => new RectangleF((w.X - origin.X) * scale, (w.Y - origin.Y) * scale, w.Width * scale, w.Height * scale);

        private PointF ToScreen(PointF w) => new PointF((w.X - origin.X) * scale, (w.Y - origin.Y) * scale);

        internal RectangleF WorldRect(DataSetEntities.dtInsertRow r)
        {
            var size = shapeCreator.GetDefaultSize(r.BlckName);
            float w = r.Width > 0 ? (float)r.Width : size.Width, h = r.Height > 0 ? (float)r.Height : size.Height;
            if (((int)Math.Round(r.Rotation / 90)) % 2 != 0) { var t = w; w = h; h = t; }
            return new RectangleF((float)r.X - w / 2, (float)r.Y - h / 2, w, h);
        }

        private IEnumerable<DataSetEntities.dtInsertRow> HitRows(Point p)
        {
            var w = ToWorld(p);
            var tolerance = 3 / scale;
            return Rows().Where(r => Layers[r.layer ?? ""].State && RectangleF.Inflate(WorldRect(r), tolerance, tolerance).Contains(w)).Reverse();
        }

        #endregion

        #region Status and groups

        public void Status(string name, string value, StatusTypes type)
        {
            if (name == null) return;
            if (type == StatusTypes.Lights)
            {
                var device = StatusDevices[name];
                if (device == null) StatusDevices.Add(device = new StatusDevice(name, ""));
                device.LampStatus = (value ?? "").Replace(",", "").Replace(" ", "");
            }
            else
            {
                lock (pointStatus) pointStatus[name] = value;
            }
            RefreshDisplay();
        }

        public static void FixupStatusInLux(ref string monitorPoint, ref string value)
        {
            if (monitorPoint != null && monitorPoint.EndsWith("_LX", StringComparison.OrdinalIgnoreCase))
                monitorPoint = monitorPoint.Substring(0, monitorPoint.Length - 3);
            double lux;
            var first = (value ?? "").Trim().Split(' ').FirstOrDefault();
            value = double.TryParse(first, NumberStyles.Float, CultureInfo.InvariantCulture, out lux) ? lux.ToString("0", CultureInfo.InvariantCulture) : "0";
        }

        public void GetGroupProperties()
        {
            IsThreadActive = true;
            try
            {
                StatusMsg = "Reading groups...";
                Mre.Set();
                var members = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
                lock (data)
                {
                    foreach (DataSetEntities.dtGroupRow g in data.dtGroup.Rows)
                        if (!string.IsNullOrEmpty(g.GroupName)) Add(members, g.GroupName, g.InsertID);
                    foreach (var r in Rows().Where(r => (r.FuncName ?? "").StartsWith("DaliGp", StringComparison.OrdinalIgnoreCase)))
                        Add(members, r.ModName + "." + r.FuncName, r.ID);
                }
                groupMembers = members;
                StatusMsg = members.Count + " groups found";
            }
            finally
            {
                IsThreadActive = false;
                Mre.Set();
            }
        }

        private static void Add(Dictionary<string, List<int>> map, string key, int id)
        {
            List<int> list;
            if (!map.TryGetValue(key, out list)) map[key] = list = new List<int>();
            if (!list.Contains(id)) list.Add(id);
        }

        public void GetInsertedItems()
        {
            var ids = new HashSet<int>(Rows().Select(r => r.ID));
            groupNames = groupMembers.Where(g => g.Value.Any(ids.Contains)).Select(g => g.Key).OrderBy(n => n).ToList();
        }

        public bool ApplyColors()
        {
            groupColors.Clear();
            for (int i = 0; i < groupNames.Count; i++)
                foreach (var id in groupMembers[groupNames[i]])
                    groupColors[id] = groupPalette[i % groupPalette.Length];
            return groupNames.Count <= groupPalette.Length;
        }

        public void HighlightGroups(bool on)
        {
            if (on) { GetGroupProperties(); GetInsertedItems(); ApplyColors(); }
            else groupColors.Clear();
            Invalidate();
        }

        public void StartEditDaliGp(string module, string fb)
        {
            daliGroup = module + "." + fb;
            UnSelectEverything();
            foreach (var id in data.dtGroup.Rows.Cast<DataSetEntities.dtGroupRow>().Where(g => Same(g.GroupName, daliGroup)).Select(g => g.InsertID.ToString()).ToList())
                SelectObject(id);
            State = States.DaliGp_Edit;
        }

        private void ToggleDaliMember(DataSetEntities.dtInsertRow r)
        {
            var existing = data.dtGroup.Rows.Cast<DataSetEntities.dtGroupRow>().FirstOrDefault(g => Same(g.GroupName, daliGroup) && g.InsertID == r.ID);
            if (existing != null)
            {
                data.dtGroup.RemovedtGroupRow(existing);
                selected.RemoveAll(s => s.id == r.ID.ToString());
            }
            else
            {
                int next = data.dtGroup.Rows.Cast<DataSetEntities.dtGroupRow>().Select(g => g.GroupID).DefaultIfEmpty(0).Max() + 1;
                data.dtGroup.AdddtGroupRow(next, daliGroup, r.ID);
                Select(r);
            }
            IsDirty = true;
        }

        public void InitHeatmapLayer(IFrameSource frameSource, IHeatmapController controller)
        {
            if (heatmapController != null) heatmapController.FrameAvail -= OnHeatmapFrame;
            heatmapSource = frameSource;
            heatmapController = controller;
            controller.FrameAvail += OnHeatmapFrame;
            controller.HeatmapClosed += (s, e) => { heatmapSource = null; RefreshDisplay(); };
            RefreshDisplay();
        }

        private void OnHeatmapFrame(object sender, int frame) => RefreshDisplay();

        #endregion

        #region Inserting and deleting

        public bool CheckInsert(int x, int y, bool showMessage)
        {
            if (AllowOverLapping || !HitRows(new Point(x, y)).Any()) return false;
            if (showMessage) MessageBox.Show("An object already exists at this position.", "Information");
            return true;
        }

        public void InsertObject(List<DraggedObject> objects, int x, int y)
        {
            var at = ToWorld(new Point(x, y));
            if (SingleLampMode) objects = objects.Take(1).ToList();
            foreach (var o in objects)
            {
                string layer = LayerForType(o.Type);
                string func = Same(o.Type, "DEVICE") && string.IsNullOrEmpty(o.LonMarkObject) ? "" : o.LonMarkObject ?? "";
                if (func != "" && FunctionalBlockCheck != null)
                {
                    var check = new FunctionalBlockCheckEventArgs(o.Device, func);
                    FunctionalBlockCheck(this, check);
                    if (!check.IsFunctionalBlock)
                    {
                        MessageBox.Show(func + " is not a functional block of " + o.Device + ".", "Insert");
                        continue;
                    }
                }
                string block = Same(o.Type, "LIGHT") && !string.IsNullOrEmpty(CurrentBlock) ? CurrentBlock : ShapeCreator.BlockForType(o.Type);
                var row = data.dtInsert.NewdtInsertRow();
                row.ID = Rows().Select(r => r.ID).DefaultIfEmpty(0).Max() + 1;
                row.ModName = o.Device;
                row.FuncName = func;
                row.BlckName = block;
                row.layer = layer;
                row.FloorNumber = Rows().Select(r => r.FloorNumber).FirstOrDefault();
                var size = shapeCreator.GetDefaultSize(block);
                var place = new RectangleF(at.X - size.Width / 2, at.Y - size.Height / 2, size.Width, size.Height);
                while (!AllowOverLapping && Rows().Any(r => Same(r.layer, layer) && WorldRect(r).IntersectsWith(place)))
                    place.Offset(size.Width * 1.2f, 0);
                row.X = place.X + size.Width / 2;
                row.Y = place.Y + size.Height / 2;
                data.dtInsert.AdddtInsertRow(row);
                (InsertedIds ?? (InsertedIds = new List<int>())).Add(row.ID);
                Layers[layer].State = true;
                if (!string.IsNullOrEmpty(o.Device) && StatusDevices[o.Device] == null)
                {
                    StatusDevices.Add(new StatusDevice(o.Device, new string('0', 16)));
                    DeviceAdded?.Invoke(this, new StatusDeviceAddedArg(o.Device));
                }
                IsDirty = true;
            }
            Invalidate();
        }

        public void DeleteSelected()
        {
            if (selected.Count == 0) return;
            var deleted = new clsSelectedObjects();
            foreach (var s in selected.ToList())
            {
                var row = RowById(s.id);
                if (row == null) continue;
                if (Same(row.layer, "LIGHTS")) deleted.Add(s);
                foreach (var g in data.dtGroup.Rows.Cast<DataSetEntities.dtGroupRow>().Where(g => g.InsertID == row.ID).ToList())
                    data.dtGroup.RemovedtGroupRow(g);
                data.dtInsert.RemovedtInsertRow(row);
            }
            selected.Clear();
            IsDirty = true;
            Invalidate();
            if (deleted.Count > 0) LampDeletedEvent?.Invoke(this, new LampDeletedEventArgs(deleted));
        }

        public void RotateSelected()
        {
            foreach (var r in selected.Select(s => RowById(s.id)).Where(r => r != null))
                r.Rotation = (r.Rotation + 90) % 360;
            IsDirty = true;
            Invalidate();
        }

        public void CreateGroup(clsSelectedObjects objects)
        {
            var groups = data.dtGroup.Rows.Cast<DataSetEntities.dtGroupRow>().ToList();
            int groupId = groups.Select(g => g.GroupID).DefaultIfEmpty(0).Max() + 1;
            int n = groups.Select(g => g.GroupName).Distinct().Count() + 1;
            while (groups.Any(g => g.GroupName == "Group " + n)) n++;
            foreach (var o in objects)
            {
                int id;
                if (int.TryParse(o.id, out id)) data.dtGroup.AdddtGroupRow(groupId, "Group " + n, id);
            }
            IsDirty = true;
            Invalidate();
        }

        public void ChangeSelectedBlock(string block)
        {
            foreach (var r in selected.Select(s => RowById(s.id)).Where(r => r != null && Same(r.layer, "LIGHTS")))
            {
                r.BlckName = block;
                r.Width = 0;
                r.Height = 0;
            }
            IsDirty = true;
            Invalidate();
        }

        public void ShowProperties()
        {
            if (!IsSelected(true)) return;
            var lines = selected.Select(s => RowById(s.id)).Where(r => r != null).Take(20)
                .Select(r => string.Format(CultureInfo.InvariantCulture, "{0}: {1}.{2}  block {3}, layer {4}, type {5}, at ({6:0}, {7:0}){8}",
                    r.ID, r.ModName, r.FuncName, r.BlckName, r.layer, TypeOf(r), r.X, r.Y, string.IsNullOrEmpty(r.Text) ? "" : ", text " + r.Text));
            MessageBox.Show(string.Join(Environment.NewLine, lines) + (selected.Count > 20 ? Environment.NewLine + "..." : ""), "Properties (" + selected.Count + " selected)");
        }

        public void ShowLayersDialog()
        {
            using (var form = new Form { Text = "Layers", Size = new Size(280, 360), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            using (var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true })
            using (var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom })
            {
                foreach (var l in Layers) list.Items.Add(l.Name, l.State);
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog(this) != DialogResult.OK) return;
                for (int i = 0; i < list.Items.Count; i++)
                    Layers[(string)list.Items[i]].State = list.GetItemChecked(i);
            }
            Invalidate();
        }

        public void Print()
        {
            using (var document = new System.Drawing.Printing.PrintDocument { DocumentName = FloorName ?? "Floor" })
            using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
            {
                document.PrintPage += (s, e) =>
                {
                    var bounds = IsGraphicCropped()
                        ? RectangleF.FromLTRB((float)Math.Min(ClipRectangle[0], ClipRectangle[2]), (float)Math.Min(ClipRectangle[1], ClipRectangle[3]), (float)Math.Max(ClipRectangle[0], ClipRectangle[2]), (float)Math.Max(ClipRectangle[1], ClipRectangle[3]))
                        : WorldBounds();
                    float pageScale = Math.Min(e.MarginBounds.Width / bounds.Width, e.MarginBounds.Height / bounds.Height);
                    e.Graphics.TranslateTransform(e.MarginBounds.Left, e.MarginBounds.Top);
                    e.Graphics.SetClip(new RectangleF(0, 0, bounds.Width * pageScale, bounds.Height * pageScale));
                    DrawContent(e.Graphics, pageScale, bounds.Location, true);
                };
                if (dialog.ShowDialog(this) == DialogResult.OK) document.Print();
            }
        }

        public void DrawPolygonClickEvent(bool start, int id)
        {
            if (start)
            {
                polygonId = id;
                State = States.Polygon_Create;
                polygonPoints = new List<PointF>();
            }
            else
            {
                polygonId = -1;
                State = States.Start;
            }
            Invalidate();
        }

        private void FinishPolygon()
        {
            var row = Rows().FirstOrDefault(r => r.ID == polygonId);
            if (row != null && polygonPoints != null && polygonPoints.Count > 2)
            {
                row.Polygon = "P:" + PointsText(polygonPoints);
                if (ChangeModuleText != null) row.Text = ChangeModuleText(null, 2);
                IsDirty = true;
            }
            polygonPoints = new List<PointF>();
            Invalidate();
        }

        private static string PointsText(IEnumerable<PointF> points)
        {
            return string.Join(";", points.Select(p => p.X.ToString("0.#", CultureInfo.InvariantCulture) + "," + p.Y.ToString("0.#", CultureInfo.InvariantCulture)));
        }

        private static List<PointF> ParsePoints(string text)
        {
            return text.Substring(2).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(','))
                .Select(p => new PointF(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture)))
                .ToList();
        }

        private void InsertEstimationItem(Point at)
        {
            var item = GetSelectedEstimObject?.Invoke();
            if (item == null) return;
            var name = item.GetType().GetProperty("Name")?.GetValue(item) as string ?? item.ToString();
            var w = ToWorld(at);
            var row = data.dtInsert.NewdtInsertRow();
            row.ID = Rows().Select(r => r.ID).DefaultIfEmpty(0).Max() + 1;
            row.ModName = name;
            row.FuncName = "";
            row.BlckName = "DEVICE";
            row.layer = "DEVICES";
            row.EstimationType = item.GetType().Name;
            row.X = w.X;
            row.Y = w.Y;
            data.dtInsert.AdddtInsertRow(row);
            IsDirty = true;
            Invalidate();
        }

        #endregion

        #region Helpers

        internal static bool Same(string a, string b) => string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);

        private static int? LampNumber(string funcName)
        {
            if (string.IsNullOrEmpty(funcName)) return null;
            var digits = new string(funcName.SkipWhile(c => !char.IsDigit(c)).TakeWhile(char.IsDigit).ToArray());
            int n;
            return int.TryParse(digits, out n) ? n : (int?)null;
        }

        private static string LayerForType(string type)
        {
            switch ((type ?? "").ToUpperInvariant())
            {
                case "LIGHT": return "LIGHTS";
                case "SWITCH":
                case "SCENEPANEL": return "SWITCHES";
                case "PD":
                case "PHOTOCELL": return "PRESENCE";
                case "EMSENSOR": return "EMERGENCYSENSOR";
                case "BLIND": return "BLINDS";
                default: return "DEVICES";
            }
        }

        private static Color DefaultLayerColour(string name)
        {
            switch ((name ?? "").ToUpperInvariant())
            {
                case "LIGHTS": return Color.Yellow;
                case "DEVICES": return Color.Blue;
                case "SWITCHES": return Color.Green;
                case "PRESENCE": return Color.Purple;
                case "EMERGENCYSENSOR": return Color.Red;
                case "BLINDS": return Color.Brown;
                case "PORTINGS": return Color.DarkBlue;
                case "TEXT":
                case "DETAILTEXT": return Color.Black;
                default: return Color.Gray;
            }
        }

        private static Color ParseColour(string text, Color fallback)
        {
            if (string.IsNullOrWhiteSpace(text)) return fallback;
            int argb;
            if (int.TryParse(text, out argb)) return Color.FromArgb(255, Color.FromArgb(argb));
            try { return ColorTranslator.FromHtml(text); }
            catch (Exception) { return fallback; }
        }

        #endregion
    }
}
