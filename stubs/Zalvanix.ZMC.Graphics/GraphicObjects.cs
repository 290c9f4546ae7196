// Stand-in for the floor-plan graphics engine: selection, status devices, layers, event arguments, shape creators and services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Graphics
{
    public class clsSelectedObject
    {
        public string id;
        public string modulename;
        public string funcname;
        public GraphicWindow.StatusTypes statustype;
        public string layer;
        public string blockname;

        public static IEqualityComparer<clsSelectedObject> GetEqualityByLamp()
        {
            return new LampComparer();
        }

        public override string ToString()
        {
            return modulename + "." + funcname + "." + id;
        }

        private class LampComparer : IEqualityComparer<clsSelectedObject>
        {
            public bool Equals(clsSelectedObject a, clsSelectedObject b)
            {
                return string.Equals(a.modulename, b.modulename, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(a.funcname, b.funcname, StringComparison.OrdinalIgnoreCase);
            }

            public int GetHashCode(clsSelectedObject o)
            {
                return ((o.modulename ?? "") + "." + (o.funcname ?? "")).ToUpperInvariant().GetHashCode();
            }
        }
    }

    public class clsSelectedObjects : List<clsSelectedObject>
    {
        public clsSelectedObjects() { }

        public clsSelectedObjects(IEnumerable<clsSelectedObject> items) : base(items) { }
    }

    public class StatusDevice
    {
        public StatusDevice(string name, string lampStatus)
        {
            Name = name;
            LampStatus = lampStatus;
        }

        public string Name { get; private set; }
        public string LampStatus { get; set; }
        public Dictionary<string, string> Values { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    public class StatusDevices : List<StatusDevice>
    {
        public StatusDevice this[string name]
        {
            get { return this.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class GraphicLayer
    {
        public GraphicLayer(string name, bool state, Color color, bool isCad)
        {
            Name = name;
            State = state;
            Color = color;
            IsCad = isCad;
        }

        public string Name { get; private set; }
        public bool State { get; set; }
        public Color Color { get; set; }
        public bool IsCad { get; set; }
    }

    public class GraphicLayers : IEnumerable<GraphicLayer>
    {
        private readonly List<GraphicLayer> layers = new List<GraphicLayer>();

        public GraphicLayer this[string name]
        {
            get
            {
                var layer = layers.FirstOrDefault(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
                if (layer == null)
                {
                    layer = new GraphicLayer(name, false, Color.Black, false);
                    layers.Add(layer);
                }
                return layer;
            }
        }

        public int Count => layers.Count;

        public bool Contains(string name) => layers.Any(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));

        public GraphicLayer Add(string name, bool state, Color color, bool isCad)
        {
            var layer = this[name];
            layer.State = state;
            layer.Color = color;
            layer.IsCad = isCad;
            return layer;
        }

        public void Remove(string name) => layers.RemoveAll(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));

        public void Clear() => layers.Clear();

        public IEnumerator<GraphicLayer> GetEnumerator() => layers.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => layers.GetEnumerator();
    }

    public class DraggedObject
    {
        public string Type { get; set; }
        public string Device { get; set; }
        public string LonMarkObject { get; set; }
        public string NetworkVariable { get; set; }
        public string Command { get; set; }
        public string OldCommand { get; set; }
        public string SCPTdirection { get; set; }
        public string Subsystem { get; set; }
        public string FullPath { get; set; }
    }

    public class DragDropEventArg : EventArgs
    {
        public DragDropEventArg(List<DraggedObject> draggedObjects, int x, int y, bool forceEmLampSensor)
        {
            DraggedObjects = draggedObjects;
            X = x;
            Y = y;
            ForceEmLampSensor = forceEmLampSensor;
        }

        public List<DraggedObject> DraggedObjects { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
        public bool ForceEmLampSensor { get; private set; }
        public bool AllowDrop { get; set; } = true;
    }

    public class LampDeletedEventArgs : EventArgs
    {
        public LampDeletedEventArgs(clsSelectedObjects lampsDeleted)
        {
            LampsDeleted = lampsDeleted;
        }

        public clsSelectedObjects LampsDeleted { get; private set; }
    }

    public class FunctionalBlockCheckEventArgs : EventArgs
    {
        public FunctionalBlockCheckEventArgs(string module, string functionalBlock)
        {
            Module = module;
            FunctionalBlock = functionalBlock;
        }

        public string Module { get; private set; }
        public string FunctionalBlock { get; private set; }
        public bool IsFunctionalBlock { get; set; }
    }

    public class BlindControlArg : EventArgs
    {
        public enum ControlCommand { Up, Down, Stop, Open, Close }

        public BlindControlArg(ControlCommand command)
        {
            Command = command;
        }

        public ControlCommand Command { get; private set; }
    }

    public class RequestSelectedArg : EventArgs
    {
        public object SelectedDevice { get; set; }
    }

    public class StatusDeviceAddedArg : EventArgs
    {
        public StatusDeviceAddedArg(string deviceName)
        {
            DeviceName = deviceName;
        }

        public string DeviceName { get; private set; }
    }

    public interface IObjectOnDrawingsService
    {
        Dictionary<string, List<int>> FindEmSensorInDrawingsFromServer(string moduleName, string funcBlockName);
        Dictionary<string, string> FindLampsInDrawingsFromServer(string moduleName, int lampIndexOrSA);
        Dictionary<string, string> FindSwitchesOrSensorsInDrawingsFromServer(string moduleName, int lampIndexOrSA, bool isSwitch = false);
        List<KeyValuePair<string, string>> FindDevicesInDrawingsFromServer(List<string> moduleNames);
        Dictionary<string, List<(string, string, string, string)>> GetFloorXmlInfo(List<string> fileNames);
        void DeleteObjectFromDrawings(Dictionary<string, List<int>> floorsWithObj);
        void DeleteEmDevicesFromDB(IEnumerable<string> objectsTobeDeleted);
        List<(object, string, string, string, string)> FindMatchingGraphicsObjects(Func<(string, string, string, string), bool> predicate);
    }

    public class clsModuleSimulator
    {
        public enum DeviceTypeEmergency
        {
            Lamp = (int)EmergencyDeviceType.Lamp,
            Sensor = (int)EmergencyDeviceType.EmergencySensor,
            ESCP = (int)EmergencyDeviceType.ESCP
        }
    }

    public enum ShapeKind { Rectangle, Ellipse, Triangle, Text }

    public class ShapeCreator
    {
        private static readonly Dictionary<string, (ShapeKind Kind, float W, float H)> blocks =
            new Dictionary<string, (ShapeKind, float, float)>(StringComparer.OrdinalIgnoreCase)
            {
                { "LAMP_SQ", (ShapeKind.Rectangle, 600, 600) },
                { "LAMP_RECT", (ShapeKind.Rectangle, 1200, 300) },
                { "LAMP_RD", (ShapeKind.Ellipse, 400, 400) },
                { "EMLAMP", (ShapeKind.Rectangle, 600, 300) },
                { "LAMP_SEMIRD", (ShapeKind.Ellipse, 400, 200) },
                { "LAMP_POLE", (ShapeKind.Ellipse, 300, 300) },
                { "EXIT_1WAY", (ShapeKind.Triangle, 400, 200) },
                { "EXIT_2WAY", (ShapeKind.Triangle, 400, 200) },
                { "LAMP_STRIP", (ShapeKind.Rectangle, 1500, 100) },
                { "LAMP_SMRECT", (ShapeKind.Rectangle, 600, 150) },
                { "LAMP_MDRECT", (ShapeKind.Rectangle, 900, 300) },
                { "LAMP_RAFT", (ShapeKind.Rectangle, 1200, 600) },
                { "LAMP_TINYSQ", (ShapeKind.Rectangle, 150, 150) },
                { "LAMP_TINYRD", (ShapeKind.Ellipse, 150, 150) },
                { "SWITCH", (ShapeKind.Rectangle, 200, 200) },
                { "SCENEPANEL", (ShapeKind.Rectangle, 250, 300) },
                { "PD", (ShapeKind.Ellipse, 300, 300) },
                { "PHOTOCELL", (ShapeKind.Ellipse, 250, 250) },
                { "EMSENSOR", (ShapeKind.Triangle, 300, 300) },
                { "BLIND", (ShapeKind.Rectangle, 1000, 150) },
                { "CONTROLLER", (ShapeKind.Rectangle, 500, 400) },
                { "DEVICE", (ShapeKind.Rectangle, 600, 400) },
                { "TEXT", (ShapeKind.Text, 600, 150) },
                { "NOTE", (ShapeKind.Text, 1000, 200) },
            };

        public static string BlockForType(string draggedType)
        {
            switch ((draggedType ?? "").ToUpperInvariant())
            {
                case "LIGHT": return "LAMP_SQ";
                case "EMSENSOR": return "EMSENSOR";
                case "SWITCH": return "SWITCH";
                case "PD": return "PD";
                case "PHOTOCELL": return "PHOTOCELL";
                case "SCENEPANEL": return "SCENEPANEL";
                case "BLIND": return "BLIND";
                case "CONTROLLER": return "CONTROLLER";
                default: return "DEVICE";
            }
        }

        public virtual ShapeKind GetKind(string blockName, string layer)
        {
            return blocks.TryGetValue(blockName ?? "", out var b) ? b.Kind : ShapeKind.Rectangle;
        }

        public virtual SizeF GetDefaultSize(string blockName)
        {
            return blocks.TryGetValue(blockName ?? "", out var b) ? new SizeF(b.W, b.H) : new SizeF(400, 400);
        }

        public virtual void Draw(System.Drawing.Graphics g, RectangleF r, ShapeKind kind, Color fill, Color outline)
        {
            using (var brush = new SolidBrush(fill))
            using (var pen = new Pen(outline))
            {
                switch (kind)
                {
                    case ShapeKind.Ellipse:
                        g.FillEllipse(brush, r);
                        g.DrawEllipse(pen, r.X, r.Y, r.Width, r.Height);
                        break;
                    case ShapeKind.Triangle:
                        var pts = new[] { new PointF(r.Left + r.Width / 2, r.Top), new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom) };
                        g.FillPolygon(brush, pts);
                        g.DrawPolygon(pen, pts);
                        break;
                    case ShapeKind.Text:
                        break;
                    default:
                        g.FillRectangle(brush, r);
                        g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                        break;
                }
            }
        }
    }

    public class EstimationShapeCreator : ShapeCreator
    {
        public override void Draw(System.Drawing.Graphics g, RectangleF r, ShapeKind kind, Color fill, Color outline)
        {
            base.Draw(g, r, kind, fill, outline);
            if (kind == ShapeKind.Rectangle || kind == ShapeKind.Ellipse)
                using (var pen = new Pen(outline))
                {
                    g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                    g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
                }
        }
    }

    public class OperationRoundSensorShapeCreator : ShapeCreator
    {
        public override ShapeKind GetKind(string blockName, string layer)
        {
            if (string.Equals(layer, "PRESENCE", StringComparison.OrdinalIgnoreCase) || string.Equals(layer, "EMERGENCYSENSOR", StringComparison.OrdinalIgnoreCase))
                return ShapeKind.Ellipse;
            return base.GetKind(blockName, layer);
        }
    }
}
