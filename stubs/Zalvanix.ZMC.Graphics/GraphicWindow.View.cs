// Stand-in for the floor-plan graphics engine: painting, mouse/keyboard/drag-drop input, context menus and the porting overlay.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Graphics
{
    public partial class GraphicWindow
    {
        private enum DragKind { None, Pan, Band, Move, Arrow }

        private static readonly string[] emergencyItems = { "History" };
        private static readonly string[] enhancedEmergencyItems = { "View Current Emergency Status ...", "Start Functional Test", "Start Duration Test" };

        private readonly List<(string Layer, RectangleF Rect, string Text)> portings = new List<(string, RectangleF, string)>();
        private readonly List<(string Layer, PointF A, PointF B)> portingLines = new List<(string, PointF, PointF)>();
        private DragKind dragKind;

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(backColour);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            DrawContent(g, scale, origin, true);

            if (polygonPoints != null && polygonPoints.Count > 0)
                using (var pen = new Pen(Color.Magenta, 2))
                    g.DrawLines(pen, polygonPoints.Select(ToScreen).Concat(new[] { (PointF)mouseNow }).ToArray());
            if (dragKind == DragKind.Band || dragKind == DragKind.Arrow)
                using (var pen = new Pen(Color.Blue) { DashStyle = DashStyle.Dash })
                {
                    if (dragKind == DragKind.Band) g.DrawRectangle(pen, ScreenRect(mouseDown, mouseNow));
                    else g.DrawLine(pen, mouseDown, mouseNow);
                }
            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            using (var brush = new SolidBrush(foreColour))
            {
                var caption = (FloorName ?? "") + "  " + graphicMode + (state != States.Start ? " / " + state : "") + (IsDirty ? "  *" : "");
                g.DrawString(caption, font, brush, 4, Height - 16);
            }
        }

        internal void DrawContent(System.Drawing.Graphics g, float s, PointF o, bool labels)
        {
            Func<PointF, PointF> P = w => new PointF((w.X - o.X) * s, (w.Y - o.Y) * s);
            Func<RectangleF, RectangleF> R = w => new RectangleF((w.X - o.X) * s, (w.Y - o.Y) * s, w.Width * s, w.Height * s);

            foreach (var l in cadLines.Concat(portingLines))
                if (Layers[l.Layer].State)
                    using (var pen = new Pen(Layers[l.Layer].Color))
                        g.DrawLine(pen, P(l.A), P(l.B));
            if (labels)
                foreach (var t in cadTexts.Where(t => Layers[t.Layer].State && t.Height * s >= 5))
                    using (var font = new Font(FontFamily.GenericSansSerif, t.Height * s, GraphicsUnit.Pixel))
                    using (var brush = new SolidBrush(Layers[t.Layer].Color))
                        g.DrawString(t.Text, font, brush, P(t.At));

            var selectedIds = new HashSet<string>(selected.Select(x => x.id));
            bool detail = Layers["DETAILTEXT"].State;
            using (var font = new Font(FontFamily.GenericSansSerif, 7.5f))
            using (var textBrush = new SolidBrush(foreColour))
            {
                foreach (var r in Rows().ToList())
                {
                    if (!Layers[r.layer ?? ""].State) continue;
                    var rect = R(WorldRect(r));
                    var kind = shapeCreator.GetKind(r.BlckName, r.layer);
                    if (kind == ShapeKind.Text)
                    {
                        if (labels) g.DrawString(r.Text ?? r.FuncName ?? "", font, textBrush, rect.Location);
                        continue;
                    }
                    bool isSelected = selectedIds.Contains(r.ID.ToString());
                    shapeCreator.Draw(g, rect, kind, FillFor(r), isSelected ? Color.Red : foreColour);
                    if (isSelected)
                        using (var pen = new Pen(Color.Red, 2))
                            g.DrawRectangle(pen, rect.X - 3, rect.Y - 3, rect.Width + 6, rect.Height + 6);
                    if (!r.IsPolygonNull() && r.Polygon.Length > 2)
                        DrawPolygon(g, r.Polygon, P);
                    if (r.EstimationType != null && TryGetEstimationItem != null && TryGetEstimationItem(r.ModName) == null)
                        using (var pen = new Pen(Color.Red, 2))
                        {
                            g.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                            g.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Top);
                        }
                    ObjectEmTestResultMarker(g, r, rect);
                    if (!labels || !showBlockText) continue;
                    var label = string.IsNullOrEmpty(r.FuncName) ? r.ModName : r.FuncName;
                    if (detail) label = r.ModName + "." + r.FuncName + (string.IsNullOrEmpty(r.Text) ? "" : " " + r.Text);
                    if (!string.IsNullOrEmpty(label)) g.DrawString(label, font, textBrush, rect.Left, rect.Bottom + 1);
                }

                foreach (var p in portings.Where(p => Layers[p.Layer].State))
                    using (var brush = new SolidBrush(Layers[p.Layer].Color))
                        g.DrawString(p.Text, font, brush, R(p.Rect).Location);
            }

            DrawHeatmap(g, s, P);

            if (IsGraphicCropped())
                using (var pen = new Pen(Color.DarkOrange, 1) { DashStyle = DashStyle.DashDot })
                {
                    var c = ClipRectangle;
                    g.DrawRectangle(pen, ScreenRect(Point.Round(P(new PointF((float)c[0], (float)c[1]))), Point.Round(P(new PointF((float)c[2], (float)c[3])))));
                }
        }

        private Color FillFor(DataSetEntities.dtInsertRow r)
        {
            Color c;
            var layerColour = Layers[r.layer ?? ""].Color;
            if (tempFill) return layerColour;
            if (groupColors.TryGetValue(r.ID, out c)) return c;
            string value;
            lock (pointStatus)
                if (pointStatus.TryGetValue((r.ModName ?? "") + "." + (r.FuncName ?? ""), out value))
                {
                    double v;
                    var first = (value ?? "").Trim().Split(' ', ',').FirstOrDefault();
                    return double.TryParse(first, NumberStyles.Float, CultureInfo.InvariantCulture, out v) && v > 0 ? Color.Gold : Color.Gainsboro;
                }
            if (Same(r.layer, "LIGHTS"))
            {
                var device = StatusDevices[r.ModName];
                var n = LampNumber(r.FuncName);
                if (device != null && n.HasValue && n.Value >= 1 && device.LampStatus != null && device.LampStatus.Length >= n.Value)
                    return device.LampStatus[n.Value - 1] != '0' ? Color.Gold : Color.Gainsboro;
            }
            return Color.FromArgb((layerColour.R + 510) / 3, (layerColour.G + 510) / 3, (layerColour.B + 510) / 3);
        }

        private void ObjectEmTestResultMarker(System.Drawing.Graphics g, DataSetEntities.dtInsertRow r, RectangleF rect)
        {
            if (EmTestResults == null) return;
            Zalvanix.ZMC.Server.ObjectEmTestResult result;
            if (!EmTestResults.TryGetValue((r.ModName ?? "") + "." + (r.FuncName ?? ""), out result)) return;
            var text = result.ToString();
            var colour = text.IndexOf("Fail", StringComparison.OrdinalIgnoreCase) >= 0 ? Color.Red
                : text.IndexOf("Pass", StringComparison.OrdinalIgnoreCase) >= 0 ? Color.Green : Color.Gray;
            using (var brush = new SolidBrush(colour))
                g.FillEllipse(brush, rect.Right - 4, rect.Top - 4, 8, 8);
        }

        private void DrawPolygon(System.Drawing.Graphics g, string text, Func<PointF, PointF> P)
        {
            var points = ParsePoints(text).Select(P).ToArray();
            if (points.Length < 2) return;
            using (var pen = new Pen(Color.Magenta, 2))
            {
                if (text.StartsWith("A:"))
                {
                    pen.CustomEndCap = new AdjustableArrowCap(4, 6);
                    g.DrawLines(pen, points);
                }
                else g.DrawPolygon(pen, points);
            }
        }

        private void DrawHeatmap(System.Drawing.Graphics g, float s, Func<PointF, PointF> P)
        {
            var source = heatmapSource;
            if (source == null || source.DataPoints == null) return;
            float max = source.MaxValue > 0 ? source.MaxValue : 1;
            float radius = (float)(source.StampSize > 0 ? source.StampSize : 300) * s;
            foreach (var dp in source.DataPoints)
            {
                var rows = Rows().Where(r => r.ID.ToString() == dp.Id || (r.ModName + "." + r.FuncName + "." + r.ID) == dp.Id || (Same(r.ModName, dp.ModuleName) && Same(r.layer, "PRESENCE") && LampNumber(r.FuncName) == dp.SensorNo));
                float f = Math.Max(0, Math.Min(1, dp.Value / max));
                using (var brush = new SolidBrush(Color.FromArgb(110, (int)(255 * f), 40, (int)(255 * (1 - f)))))
                    foreach (var r in rows)
                    {
                        var c = P(new PointF((float)r.X, (float)r.Y));
                        g.FillEllipse(brush, c.X - radius, c.Y - radius, radius * 2, radius * 2);
                    }
            }
            using (var font = new Font(FontFamily.GenericSansSerif, 9f))
                g.DrawString("Heatmap " + source.TimeStamp.ToString("g") + " (" + source.MaxValueDisplay + ")", font, Brushes.DarkRed, 4, 4);
        }

        private static Rectangle ScreenRect(Point a, Point b)
        {
            return Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
        }

        #endregion

        #region Mouse, keyboard and drag-drop

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Until it is shown, a window keeps its drawing fitted to each size its dock gives it.
            if (!IsHandleCreated) fitted = false;
            if (!fitted && Width > 0 && Height > 0) ZoomExtents();
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ZoomAt(e.Location, e.Delta > 0 ? 1.2f : 1 / 1.2f);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            mouseDown = mouseNow = e.Location;
            lastWorld = ToWorld(e.Location);
            var hit = HitRows(e.Location).FirstOrDefault();

            if (e.Button == MouseButtons.Right)
            {
                contextPoint = e.Location;
                contextRow = hit;
                if (hit != null && !selected.Any(x => x.id == hit.ID.ToString()))
                {
                    selected.Clear();
                    Select(hit);
                }
                Invalidate();
                ShowContextMenu(hit);
                return;
            }
            if (e.Button == MouseButtons.Middle || (e.Button == MouseButtons.Left && state == States.Pan))
            {
                dragKind = DragKind.Pan;
                return;
            }
            if (e.Button != MouseButtons.Left) return;

            switch (state)
            {
                case States.ZoomWindow:
                case States.WindowSelect:
                case States.CropWindow:
                    dragKind = DragKind.Band;
                    break;
                case States.Polygon_Create:
                    if (polygonPoints == null) polygonPoints = new List<PointF>();
                    if (e.Clicks >= 2) FinishPolygon();
                    else polygonPoints.Add(lastWorld);
                    break;
                case States.Polygon_CreateSelect:
                    InsertEstimationItem(e.Location);
                    break;
                case States.Arrow_Create:
                    dragKind = DragKind.Arrow;
                    break;
                case States.StateSelect:
                    if (hit != null)
                    {
                        var fill = FillFor(hit);
                        if ((ModifierKeys & Keys.Control) == 0) selected.Clear();
                        foreach (var r in Rows().Where(r => Same(r.layer, hit.layer) && FillFor(r) == fill).ToList())
                            Select(r);
                    }
                    break;
                case States.DaliGp_Edit:
                    if (hit != null && Same(hit.layer, "LIGHTS")) ToggleDaliMember(hit);
                    break;
                default:
                    if (hit == null)
                    {
                        if ((ModifierKeys & Keys.Control) == 0) selected.Clear();
                        dragKind = DragKind.Band;
                    }
                    else if (addressingModeActive != null && addressingModeActive() && !string.IsNullOrEmpty(hit.ModName))
                    {
                        AddressDevice(hit);
                    }
                    else
                    {
                        bool isSelected = selected.Any(x => x.id == hit.ID.ToString());
                        if ((ModifierKeys & Keys.Control) != 0)
                        {
                            if (isSelected) selected.RemoveAll(x => x.id == hit.ID.ToString());
                            else Select(hit);
                        }
                        else if (!isSelected)
                        {
                            selected.Clear();
                            Select(hit);
                        }
                        if (graphicMode == GraphicModes.Edit) dragKind = DragKind.Move;
                    }
                    break;
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var world = ToWorld(e.Location);
            switch (dragKind)
            {
                case DragKind.Pan:
                    origin = new PointF(origin.X - (e.X - mouseNow.X) / scale, origin.Y - (e.Y - mouseNow.Y) / scale);
                    break;
                case DragKind.Move:
                    foreach (var r in selected.Select(x => RowById(x.id)).Where(r => r != null))
                    {
                        r.X += world.X - lastWorld.X;
                        r.Y += world.Y - lastWorld.Y;
                    }
                    if (selected.Count > 0) IsDirty = true;
                    break;
            }
            lastWorld = world;
            mouseNow = e.Location;
            if (dragKind != DragKind.None || polygonPoints != null) Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mouseNow = e.Location;
            var kind = dragKind;
            var wasState = state;
            dragKind = DragKind.None;
            var band = ScreenRect(mouseDown, mouseNow);
            if (kind == DragKind.Band && band.Width > 3 && band.Height > 3)
            {
                var a = ToWorld(band.Location);
                var b = ToWorld(new Point(band.Right, band.Bottom));
                var world = RectangleF.FromLTRB(a.X, a.Y, b.X, b.Y);
                if (state == States.ZoomWindow)
                {
                    PushZoom();
                    scale = Math.Min(Width / world.Width, Height / world.Height);
                    origin = world.Location;
                    State = States.Start;
                }
                else if (state == States.CropWindow)
                {
                    ClipRectangle = new double[] { a.X, a.Y, b.X, b.Y };
                    State = States.Start;
                    StatusChanged?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    foreach (var r in Rows().Where(r => Layers[r.layer ?? ""].State && world.IntersectsWith(WorldRect(r))))
                        Select(r);
                }
            }
            if (e.Button == MouseButtons.Left && (wasState == States.Start || wasState == States.WindowSelect || wasState == States.StateSelect))
                StatusChanged?.Invoke(this, EventArgs.Empty);
            else if (kind == DragKind.Arrow && selected.Count == 1)
            {
                var row = RowById(selected[0].id);
                if (row != null)
                {
                    row.Polygon = "A:" + PointsText(new[] { new PointF((float)row.X, (float)row.Y), ToWorld(mouseNow) });
                    IsDirty = true;
                }
            }
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Delete || keyData == Keys.Escape || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && graphicMode == GraphicModes.Edit)
            {
                DeleteSelected();
                StatusChanged?.Invoke(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                if (state == States.Polygon_Create) FinishPolygon();
                else
                {
                    State = States.Start;
                    UnSelectEverything();
                }
            }
        }

        private void AddressDevice(DataSetEntities.dtInsertRow row)
        {
            int? group = (row.FuncName ?? "").StartsWith("DaliGp", StringComparison.OrdinalIgnoreCase) ? LampNumber(row.FuncName) : null;
            var result = addressingModeAddressDevice?.Invoke(row.ModName, group);
            if (result == null) return;
            if (result.StartsWith("FAULT="))
            {
                MessageBox.Show(result.Substring(6), "Addressing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            row.Text = result;
            IsDirty = true;
        }

        private static List<DraggedObject> GetDragged(IDataObject data)
        {
            if (data == null) return null;
            if (data.GetDataPresent(typeof(DraggedObject[]))) return ((DraggedObject[])data.GetData(typeof(DraggedObject[]))).ToList();
            if (data.GetDataPresent(typeof(List<DraggedObject>))) return (List<DraggedObject>)data.GetData(typeof(List<DraggedObject>));
            if (data.GetDataPresent(typeof(DraggedObject))) return new List<DraggedObject> { (DraggedObject)data.GetData(typeof(DraggedObject)) };
            return null;
        }

        private static readonly string[] knownTypes = { "LIGHT", "SWITCH", "PD", "PHOTOCELL", "SCENEPANEL", "EMSENSOR", "CONTROLLER", "BLIND", "DEVICE" };

        private static string NormaliseType(DraggedObject o)
        {
            var type = (o.Type ?? "").ToUpperInvariant();
            if (knownTypes.Contains(type)) return type;
            var fb = (o.LonMarkObject ?? "").Trim();
            Func<string, bool> starts = prefix => fb.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
            if (fb == "") return "DEVICE";
            if (starts("Emergency Sensor")) return "EMSENSOR";
            if (starts("Lamp") || starts("DaliGp") || starts("Relay") || starts("SwitchDim")) return "LIGHT";
            if (starts("Scene")) return "SCENEPANEL";
            if (starts("SW") || starts("Switch")) return "SWITCH";
            if (starts("OC") || starts("Occup") || starts("PD")) return "PD";
            if (starts("Lux") || starts("Photocell")) return "PHOTOCELL";
            if (starts("Blind")) return "BLIND";
            if (starts("Corridor") || starts("Controller")) return "CONTROLLER";
            return "DEVICE";
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            var objects = GetDragged(e.Data);
            e.Effect = objects != null && objects.Count > 0 ? DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            var objects = GetDragged(e.Data);
            e.Effect = objects != null && objects.Count > 0 ? DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            var objects = GetDragged(e.Data);
            if (objects == null || objects.Count == 0) return;
            foreach (var o in objects) o.Type = NormaliseType(o);
            var p = PointToClient(new Point(e.X, e.Y));
            var args = new DragDropEventArg(objects, p.X, p.Y, (ModifierKeys & Keys.Shift) != 0);
            int before = Rows().Count();
            DragDropEvent?.Invoke(this, args);
            var type = (objects[0].Type ?? "").ToUpperInvariant();
            bool clientInserts = type == "SWITCH" || type == "PD" || type == "PHOTOCELL" || type == "SCENEPANEL" || type == "EMSENSOR" || type == "CONTROLLER"
                || (type == "LIGHT" && Same(CurrentBlock, "EMLAMP"));
            if (args.AllowDrop && !clientInserts && Rows().Count() == before)
                InsertObject(objects, p.X, p.Y);
            Invalidate();
        }

        #endregion

        #region Context menus

        private void BuildMenus()
        {
            contextMenuNormal.MenuItems.AddRange(new[]
            {
                Item("Blind Up", "GW:Blind:Up"), Item("Blind Down", "GW:Blind:Down"), Item("Blind Stop", "GW:Blind:Stop"),
                Item("Blind Open", "GW:Blind:Open"), Item("Blind Close", "GW:Blind:Close"), Item("-", "GW:-"),
                Item("Auto Bind...", "GW:AutoBind"), Item("Insert Selected Device", "GW:InsertSelected"),
                Item("Request Module Status", "GW:ModuleStatus"), Item("Unselect All", "GW:Unselect"),
            });
            contextMenuEmergencyDevice.MenuItems.AddRange(new[] { Item("History", "History"), Item("Update Description", "GW:UpdateDescription") });
            ctxMnuEnhancedEmSensors.MenuItems.AddRange(enhancedEmergencyItems.Select(t => Item(t, t)).ToArray());
            contextMenuEdit.MenuItems.AddRange(new[] { Item("Delete", "GW:Delete"), Item("Rotate 90", "GW:Rotate") });
        }

        private MenuItem Item(string text, string tag)
        {
            var item = new MenuItem(text) { Tag = tag };
            item.Click += OnMenuItem;
            return item;
        }

        private void ShowContextMenu(DataSetEntities.dtInsertRow hit)
        {
            ContextMenu menu;
            if (graphicMode == GraphicModes.Edit) menu = contextMenuEdit;
            else if (hit == null) menu = contextMenuNormal;
            else if (Same(hit.BlckName, "ROUTER")) menu = contextMenuRouter;
            else if (string.IsNullOrEmpty(hit.FuncName)) menu = contextMenuDevice;
            else menu = contextMenuFunctionalBlock;
            if (menu.MenuItems.Count == 0) menu = contextMenuNormal;

            bool isEmergency = hit != null && Same(hit.layer, "EMERGENCYSENSOR");
            bool enhanced = isEmergency && isEnhacedEmergencies != null && isEnhacedEmergencies(hit.ModName);
            foreach (MenuItem item in menu.MenuItems)
            {
                var tag = item.Tag as string;
                if (tag == null) continue;
                bool mine = tag.StartsWith("GW:") || emergencyItems.Contains(tag) || enhancedEmergencyItems.Contains(tag);
                if (!mine) continue;
                item.Click -= OnMenuItem;
                item.Click += OnMenuItem;
                if (emergencyItems.Contains(tag) || tag == "GW:UpdateDescription") item.Visible = isEmergency;
                if (enhancedEmergencyItems.Contains(tag)) item.Visible = enhanced;
            }
            menu.Show(this, contextPoint);
        }

        private void OnMenuItem(object sender, EventArgs e)
        {
            var item = (MenuItem)sender;
            var tag = item.Tag as string ?? item.Text;
            if (tag.StartsWith("GW:Blind:"))
            {
                var command = (BlindControlArg.ControlCommand)Enum.Parse(typeof(BlindControlArg.ControlCommand), tag.Substring(9));
                BlindControl?.Invoke(this, new BlindControlArg(command));
                return;
            }
            switch (tag)
            {
                case "GW:AutoBind":
                    AutoBind?.Invoke(this, EventArgs.Empty);
                    break;
                case "GW:InsertSelected":
                    var request = new RequestSelectedArg();
                    RequestSelected?.Invoke(this, request);
                    if (request.SelectedDevice != null)
                        InsertObject(new List<DraggedObject> { new DraggedObject { Type = "DEVICE", Device = DeviceName(request.SelectedDevice) } }, contextPoint.X, contextPoint.Y);
                    else MessageBox.Show("Please select a device in the network view first.", "Information");
                    break;
                case "GW:ModuleStatus":
                    foreach (var module in selected.Select(x => x.modulename).Where(m => !string.IsNullOrEmpty(m)).Distinct(StringComparer.OrdinalIgnoreCase))
                    {
                        if (NetworkOnlineEvent != null && NetworkOnlineEvent(module)) ExecuteModuleCommand?.Invoke(module, 1, 18);
                        else MessageBox.Show("Module " + module + " is offline.", "Information");
                    }
                    break;
                case "GW:Unselect":
                    UnSelectEverything();
                    break;
                case "GW:Delete":
                    DeleteSelected();
                    break;
                case "GW:Rotate":
                    RotateSelected();
                    break;
                case "GW:UpdateDescription":
                    if (contextRow != null) UpdateDescription?.Invoke(this, new FunctionalBlockCheckEventArgs(contextRow.ModName, contextRow.FuncName));
                    break;
                default:
                    if (contextRow != null) EmSensorMenuItemEvent?.Invoke(item, new FunctionalBlockCheckEventArgs(contextRow.ModName, contextRow.FuncName));
                    break;
            }
        }

        private static string DeviceName(object device)
        {
            return device as string
                ?? device.GetType().GetProperty("AppDevice")?.GetValue(device) as string
                ?? device.GetType().GetProperty("Name")?.GetValue(device) as string
                ?? device.ToString();
        }

        #endregion

        #region Porting overlay

        internal void InsertPortingItems(DeviceTypes type, string layer)
        {
            if (!Layers.Contains(layer)) Layers.Add(layer, false, DefaultLayerColour(layer), false);
            if (type == DeviceTypes.Lines)
            {
                portingLines.AddRange(cadLines.Select(l => (layer, l.A, l.B)));
                return;
            }
            foreach (var r in Rows().Where(r => IsOfType(r, type)))
            {
                string text = IsShortAddressesSelected
                    ? (r.Text != null && r.Text.StartsWith("SA=") ? r.Text : r.FuncName)
                    : r.ModName + (string.IsNullOrEmpty(r.FuncName) ? "" : "." + r.FuncName);
                portings.Add((layer, WorldRect(r), text));
            }
        }

        private static bool IsOfType(DataSetEntities.dtInsertRow r, DeviceTypes type)
        {
            switch (type)
            {
                case DeviceTypes.Lamps: return Same(r.layer, "LIGHTS");
                case DeviceTypes.Switches: return Same(r.layer, "SWITCHES") && !Same(r.BlckName, "SCENEPANEL");
                case DeviceTypes.ScenesetSwitches: return Same(r.layer, "SWITCHES") && Same(r.BlckName, "SCENEPANEL");
                case DeviceTypes.Pds: return Same(r.layer, "PRESENCE") && !Same(r.BlckName, "PHOTOCELL");
                case DeviceTypes.Sensors: return Same(r.layer, "PRESENCE") && Same(r.BlckName, "PHOTOCELL");
                case DeviceTypes.EmergencySensor: return Same(r.layer, "EMERGENCYSENSOR");
                case DeviceTypes.Devices: return Same(r.layer, "DEVICES") && r.EstimationType == null;
                default: return false;
            }
        }

        internal void RemovePortingItems(bool refresh, string layer, bool keepLayer)
        {
            portings.RemoveAll(p => Same(p.Layer, layer));
            portingLines.RemoveAll(p => Same(p.Layer, layer));
            if (!keepLayer) Layers.Remove(layer);
            if (refresh) RefreshDisplay();
        }

        #endregion
    }

    public class NewGraphics
    {
        private readonly GraphicWindow owner;

        internal NewGraphics(GraphicWindow owner)
        {
            this.owner = owner;
        }

        public void InsertItems(GraphicWindow.DeviceTypes type, string layer) => owner.InsertPortingItems(type, layer);

        public void RemovePortingsLayerInfo(bool refresh, string layer) => owner.RemovePortingItems(refresh, layer, true);

        public void RemovePortingsLayerInfo(bool refresh, string layer, bool keepLayer) => owner.RemovePortingItems(refresh, layer, keepLayer);
    }
}
