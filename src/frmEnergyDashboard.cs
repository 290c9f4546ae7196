/*
 * Builds and shows a modal dashboard of lamp runtime and energy use per zone, in one of three
 * visual skins. Execute first flattens the argument tables into LampRuntime records behind a wait
 * dialog, then hands them to the view model, which the form's labels are bound to. Loading the
 * form selects the "All" zone, and each zone selection has the view model recompute runtime
 * buckets; the runtime chart is then rebound, its points are redrawn as coloured rectangles, and
 * the energy line chart is rebuilt from that zone's reports. The skin is applied once in the
 * constructor, and the later drawing code reads the same style to pick colours and sizes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.Runtime_Dashboard;
using ZMCBase;
using ZMCBase.Enums;

namespace Zalvanix.ZMC.Client
{
    public partial class frmEnergyDashboard : Form
    {
        /// <summary>
        /// Owns the bucketed runtime figures and the current zone; the labels bind to it, and the
        /// runtime chart uses its RuntimePercentages list as its data source.
        /// </summary>
        private readonly frmEnergyDashboardViewModel _viewModel;
        /// <summary>
        /// Upper bound of the bucket whose x position marks full red on the runtime chart. The
        /// retro legend placement also uses this value as a pixel offset.
        /// </summary>
        private const int DangerPercent = 120;

        /// <summary>
        /// Green, amber and red are the same colours the designer gives the min, average and max
        /// labels. Together with yellow they are the four stops passed to the annotation colour
        /// interpolation.
        /// </summary>
        private static Color _green = Color.FromArgb(25, 129, 65);
        private static Color _yellow = Color.FromArgb(249, 254, 0);
        private static Color _amber = Color.FromArgb(238, 162, 49);
        private static Color _red = Color.FromArgb(242, 3, 31);

        private static Color _retroDarkGreen = Color.FromArgb(40, 94, 46);
        private static Color _retroLightGreen = Color.FromArgb(152, 172, 122);

        private static Color _retroGrayText = Color.FromArgb(97, 95, 80);
        private static Color _retroGrayBg = Color.FromArgb(162, 161, 146);

        /// <summary>
        /// Each entry is (x position on the runtime chart, lower percent, upper percent) for one
        /// 10% band of lamp life. The last band has no real upper limit, so it ends at
        /// int.MaxValue. The view model receives this list on every zone change.
        /// </summary>
        public static List<(double, int, int)> RuntimeChartSetup = new List<(double, int, int)>
        {
            (.5, 00, 10),
            (1.5, 10, 20),
            (2.5, 20, 30),
            (3.5, 30, 40),
            (4.5, 40, 50),
            (5.5, 50, 60),
            (6.5, 60, 70),
            (7.5, 70, 80),
            (8.5, 80, 90),
            (9.5, 90, 100),
            (10.5, 100, 110),
            (11.5, 110, 120),
            (12.5, 120, 130),
            (13.5, 130, 140),
            (14.5, 140, 150),
            (15.5, 150, int.MaxValue)
        };


        private static Color _energyPurple = Color.FromArgb(201, 02, 237);
        private static Color _energyBlue = Color.FromArgb(2, 72, 245);
        private static Color _energyLightBlue = Color.FromArgb(86, 210, 238);

        /// <summary>
        /// Line styles for successive energy-report series. Both this list and the retro list hold
        /// five entries, because CreateEnergyReportSeries takes the index modulo this list's count
        /// for either one.
        /// </summary>
        private static List<(Color Color, ChartDashStyle DashStyle)> EnergySeriesStyles = new List<(Color, ChartDashStyle)>
        {
            (_energyPurple, ChartDashStyle.Solid),
            (_energyBlue, ChartDashStyle.Solid),
            (_energyLightBlue, ChartDashStyle.Dot),
            (_energyPurple, ChartDashStyle.Dot),
            (_energyBlue, ChartDashStyle.Dot)
        };

        private static Color _energyRetroGreen = Color.FromArgb(108, 139, 91);
        private static Color _energyRetroLightGreen = Color.FromArgb(131, 153, 104);

        private static List<(Color Color, ChartDashStyle DashStyle)> RetroEnergySeriesStyles = new List<(Color, ChartDashStyle)>
        {
            (_retroDarkGreen, ChartDashStyle.Solid),
            (_retroDarkGreen, ChartDashStyle.Dot),
            (_energyRetroGreen, ChartDashStyle.Solid),
            (_energyRetroGreen, ChartDashStyle.Dot),
            (_energyRetroLightGreen, ChartDashStyle.Dot),
        };

        /// <summary>
        /// X position at which annotation colour reaches full red. The constructor finds the band
        /// whose upper bound is DangerPercent, so with the list above this is 11.5; without a match
        /// the default tuple would give 0.
        /// </summary>
        private readonly double _dangerXValue;
        private readonly EnergyDashboardArgs _args;
        private const RuntimeDashboardStyle _defaultSkin = RuntimeDashboardStyle.Contemporary;

        /// <summary>
        /// Form height captured at Load, after any retro resize in the constructor.
        /// SetEnergyChartVisible restores it when a zone has energy data.
        /// </summary>
        private int initialHeight = 0;


        public frmEnergyDashboard(EnergyDashboardArgs args, List<LampRuntime> lampRuntimes)
        {
            // Controls must exist before InitZones fills the list box and SetBindings attaches
            // bindings.
            InitializeComponent();
            _args = args;
            var zones = InitZones();
            _viewModel = new frmEnergyDashboardViewModel(lampRuntimes, zones);
            // Example: the entry (11.5, 110, 120) matches Item3 == 120, so _dangerXValue is 11.5.
            _dangerXValue = RuntimeChartSetup.FirstOrDefault(rcs => rcs.Item3 == DangerPercent).Item1;
            SetBindings();
            // Runs after the bindings are set, because the retro skin adds one more binding, on
            // the drop-down button, to the same view model.
            SetSkin();
        }

        private void SetSkin()
        {
            // Contemporary is the designer layout as it stands, so it needs no changes. Style
            // values other than the three named ones also fall through the switch untouched.
            if (_args.RuntimeDashboardStyle == RuntimeDashboardStyle.Contemporary)
                return;

            switch (_args.RuntimeDashboardStyle)
            {
                case RuntimeDashboardStyle.Contemporary1:
                    SetContemporary1Style();
                    break;
                case RuntimeDashboardStyle.Retro:
                    SetRetroStyle();
                    break;
            }
        }

        private void SetContemporary1Style()
        {
            // Replaces the designer's green, amber and red text on the min, average and max values
            // with black.
            SetRuntimeLabelsForeColor(Color.Black);
        }

        private void SetRuntimeLabelRetroStyle(Label label, Point location)
        {
            label.BackColor = _retroLightGreen;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Location = location;
            label.Width = 60;
        }

        private void SetRuntimeLabelsForeColor(Color color)
        {
            minLabel.ForeColor = color;
            averageLabel.ForeColor = color;
            maxLabel.ForeColor = color;
        }

        private IEnumerable<Zone> InitZones()
        {
            // Keeps only rows flagged as runtime zones and removes duplicates using Zone's own
            // equality. Field<bool> reads the flag as a non-nullable bool.
            List<Zone> zones = _args.DtSummaryAlarmZones.Rows.Cast<DataRow>()
                                                            .Where(r => r.Field<bool>("Is_Runtime_Zone"))
                                                            .Select(r => new Zone
                                                            {
                                                                Id = (int)r["SAZ_Id"],
                                                                Name = (r["Name"].ToString())
                                                            })
                                                            .Distinct()
                                                            .ToList();

            // The synthetic "All" entry (Id 0) is always at index 0, which initRuntimeCharts
            // selects. It is not part of the returned list handed to the view model.
            dropDownListBox.Items.Add(new Zone { Id = 0, Name = "All" });
            zones.ForEach(z => dropDownListBox.Items.Add(z));

            return zones;
        }

        private static List<LampRuntime> getLampRuntimes(EnergyDashboardArgs args)
        {
            List<LampRuntime> lampRuntimes = new List<LampRuntime>();

            // batchCount counts rows since the last progress report and reportedCount counts rows
            // already reported. After the 1000th row the callback shows "Lamp 1000 of N", then
            // resets the batch. Rows after the last full thousand are never reported.
            int batchCount = 0, reportedCount = 0;

            WaitForm.WaitFor("", (fb) =>
            {

                var totalRuntimes = args.TotalRuntimes;

                foreach (DataRow runtime in args.Runtimes)
                {
                    int lampTypeId = runtime.Field<int>("lamptype_id");

                    DataRow lampType = args.LampTypes.FirstOrDefault(l => l.Field<int>("lamptype_id") == lampTypeId);
                    // An ILookup returns an empty sequence for a missing key, so runtimes with
                    // no ext rows still produce one entry each.
                    IEnumerable<DataRow> exts = args.ExtLookup[runtime.Field<int>("runtime_id")];

                    // Each runtime row may add several LampRuntime entries, one per ext row, so
                    // the list can end up longer than TotalRuntimes.
                    addRuntimes(lampRuntimes, runtime, lampType, exts, args.ZoneLookup);
                    if (++batchCount == 1000)
                    {
                        reportedCount += batchCount;
                        batchCount = 0;
                        fb($"Lamp {reportedCount} of {totalRuntimes}");
                    }
                }
            }, 300);
            return lampRuntimes;
        }


        private List<EnergyReport> GetEnergyReports(int id)
        {
            // Maps runtimeperiodical_id to its start date; the extension that turns periodical
            // rows into EnergyReports uses it. It is rebuilt on every zone change.
            Dictionary<int, DateTime> periodLookup = preparePeriodLookup(_args.DtRuntimePeriods);
            return _args.GetRuntimePeriodical(id).ToEnergyReports(periodLookup).ToList();
        }

        private Dictionary<int, DateTime> preparePeriodLookup(DataTable runtimePeriods)
        {
            // ToDictionary throws if two rows share a runtimeperiodical_id.
            return runtimePeriods.AsEnumerable()
                                 .ToDictionary(p => p.Field<int>("runtimeperiodical_id"), p => p.Field<DateTime>("startdate"));
        }


        private static void addRuntimes(List<LampRuntime> lampRuntimes, DataRow runtime, DataRow lampType, IEnumerable<DataRow> exts, ILookup<string, int> zoneIdLookup)
        {
            // Without ext rows, the lamp keeps the raw currentruntime value.
            if (!exts.Any())
            {
                lampRuntimes.Add(getLampRuntime(runtime, lampType, zoneIdLookup));
                return;
            }

            lampRuntimes.AddRange(exts.Select(ext =>
            {
                // Each ext row's offset is subtracted from the raw runtime and the result is
                // clamped at zero. Example: currentruntime 5000 with offset 1200 gives 3800; with
                // offset 6000 it gives 0.
                int calcRuntime = (int)runtime["currentruntime"] - (int)ext["offset"];
                return getLampRuntime(runtime, lampType, zoneIdLookup, calcRuntime < 0 ? 0 : calcRuntime);
            }));
        }

        private static LampRuntime getLampRuntime(DataRow runtime, DataRow lampType, ILookup<string, int> zoneIdLookup, int? calcRuntime = null)
        {
            // Zone comes from the appdevice name. An unknown name yields an empty lookup group, so
            // FirstOrDefault gives 0, the same Id as the "All" entry.
            return new LampRuntime
            {
                Runtime = calcRuntime ?? (int)runtime["currentruntime"],
                Life = (int)lampType["lifehours"],
                ZoneId = zoneIdLookup[runtime.Field<string>("appdevice")].FirstOrDefault()
            };
        }

        private int GetZoneId(string appDevice)
        {
            // Takes the text after the last '.' of each Module value and compares it to appDevice.
            // For example "a.b.c" is compared as "c". Returns 0 when no row matches.
            var zone = _args.DtSummaryAlarmZones.Rows.Cast<DataRow>()
                                                     .Select(r => new { Id = (int)r["SAZ_Id"], AppDevice = r["Module"].ToString().Split('.').Last() })
                                                     .FirstOrDefault(z => z.AppDevice == appDevice);
            return zone == null ? 0 : zone.Id;
        }


        private void SetBindings()
        {
            // One-way display of view model values. The PropertyChanged handler below refreshes
            // every binding on these controls whenever any property changes.
            minLabel.DataBindings.Add("Text", _viewModel, "MinRuntime");
            maxLabel.DataBindings.Add("Text", _viewModel, "MaxRuntime");
            averageLabel.DataBindings.Add("Text", _viewModel, "AverageRuntime");
            dropDownRoundedLabel.DataBindings.Add("Text", _viewModel, "CurrentZone");
            // Mono's simple bindings do not follow PropertyChanged, so each change re-reads them.
            _viewModel.PropertyChanged += (s, e) => { foreach (Control c in new Control[] { minLabel, maxLabel, averageLabel, dropDownRoundedLabel, dropDownButton }) foreach (Binding b in c.DataBindings) b.ReadValue(); };
        }

        private void RedrawAnnotations()
        {
            // Old annotations are anchored to points from the previous bind, so they are cleared
            // before the new set is built.
            chartRuntime.Annotations.Clear();

            chartRuntime.Series
                        .First()
                        .Points
                        .ToList()
                        .ForEach(pt =>
                        {
                            // The point itself is hidden and the anchored rectangle becomes the
                            // visible marker. This lets each marker carry its own colour and size.
                            pt.Color = Color.Transparent;
                            chartRuntime.Annotations.Add(GetRectangleAnnotation(pt));
                        });
        }

        private RectangleAnnotation GetRectangleAnnotation(DataPoint pt)
        {
            // The style is read again for each point, so it has to stay fixed after SetSkin for
            // the markers to match the rest of the skin.
            switch (_args.RuntimeDashboardStyle)
            {
                case RuntimeDashboardStyle.Contemporary:
                case RuntimeDashboardStyle.Contemporary1:
                    return GetContemporaryRectangleAnnotation(pt);
                case RuntimeDashboardStyle.Retro:
                    return GetRetroRectangleAnnotation(pt);
                default:
                    return GetContemporaryRectangleAnnotation(pt);
            }
        }

        private RectangleAnnotation GetContemporaryRectangleAnnotation(DataPoint pt)
        {
            return new RectangleAnnotation
            {
                AnchorDataPoint = pt,
                Visible = true,
                Width = 5,
                Height = 3,
                BackColor = GetAnnotationColor(pt.XValue),
                LineColor = Color.Transparent
            };
        }

        private RectangleAnnotation GetRetroRectangleAnnotation(DataPoint pt)
        {
            return new RectangleAnnotation
            {
                AnchorDataPoint = pt,
                Visible = true,
                Width = 3,
                Height = 2,
                BackColor = _retroDarkGreen,
                LineColor = Color.Transparent
            };
        }


        private Color GetAnnotationColor(double xValue)
        {
            // Position is turned into a 0..1 fraction of the red threshold and clamped, so every
            // band past 11.5 gets the same end colour. Example: x 5.5 gives about 0.48; x 15.5
            // gives 1.35, which is clamped to 1.
            var percent = xValue / _dangerXValue;
            percent = percent > 1 ? 1 : percent;
            return ColorInterpolator.InterpolateBetween(_green, _yellow, _amber, _red, percent);
        }

        private void frmEnergyDashboard_Load(object sender, EventArgs e)
        {
            // Must be read before initRuntimeCharts, because selecting a zone may call
            // SetEnergyChartVisible, which sets Height from this field.
            initialHeight = this.Height;
            initRuntimeCharts();
        }


        private void initRuntimeCharts()
        {
            // Point series bound by property name to the view model's items: lifetime band on X,
            // share of lamps on Y.
            var runtimeSeries = new Series
            {
                ChartType = SeriesChartType.Point,
                XValueMember = "PercentageOfLifetime",
                YValueMembers = "PercentageOfLamps"
            };

            this.chartRuntime.Series.Add(runtimeSeries);
            this.chartRuntime.DataSource = _viewModel.RuntimePercentages;
            this.chartRuntime.DataBind();
            this.chartRuntime.Update();

            // Setting index 0 fires SelectedIndexChanged, which runs the first ZoneChanged,
            // annotation drawing and energy chart build. Nothing else in the form does this
            // initial load.
            dropDownListBox.SelectedIndex = 0;
        }

        private void initEnergyChart()
        {
            // SelectedItem is always a Zone, because InitZones adds only Zone objects to the list.
            var zone = (Zone)dropDownListBox.SelectedItem;
            var energyReports = GetEnergyReports(zone.Id);
            var anyReports = energyReports.Any();

            SetEnergyChartVisible(anyReports);

            // With no reports the old series are left in place; they are only hidden along with
            // the charts.
            if (!anyReports)
                return;

            chartEnergyUsage.Series.Clear();
            chartEnergyLegend.Series.Clear();

            for (var i = 0; i < energyReports.Count(); i++)
            {
                // Each chart gets its own Series object built from the same report. The legend
                // chart's only chart area is hidden, so only its legend is seen.
                chartEnergyUsage.Series.Add(CreateEnergyReportSeries(i, energyReports[i]));
                chartEnergyLegend.Series.Add(CreateEnergyReportSeries(i, energyReports[i]));
            }
        }

        private void SetEnergyChartVisible(bool visible)
        {
            chartEnergyUsage.Visible = visible;
            chartEnergyLegend.Visible = visible;
            energyUsageLabel.Visible = visible && _args.RuntimeDashboardStyle != RuntimeDashboardStyle.Retro;

            // Without energy data the form shrinks to 50 px below the runtime chart. Example: the
            // designer layout gives 69 + 170 + 50 = 289; the retro layout, with a 295 px chart,
            // gives 414.
            if (visible)
                Height = initialHeight;
            else
                Height = chartRuntime.Location.Y + chartRuntime.Size.Height + 50;
        }

        private Series CreateEnergyReportSeries(int index, EnergyReport energyReport)
        {
            // Styles repeat every five reports. Example: index 6 gives remainder 1, the second
            // style.
            var remainder = index % EnergySeriesStyles.Count();
            var styles = _args.RuntimeDashboardStyle == RuntimeDashboardStyle.Retro ? RetroEnergySeriesStyles : EnergySeriesStyles;

            // The series is named after the report year; series names have to be unique within one
            // chart.
            var series = new Series(energyReport.Year)
            {
                BorderWidth = 3,
                ChartType = SeriesChartType.Line,
                Color = styles[remainder].Color,
                BorderDashStyle = styles[remainder].DashStyle
            };

            foreach (var energyUsage in energyReport.EnergyUsages)
                series.Points.Add(new DataPoint(energyUsage.Month, energyUsage.KWh));

            return series;
        }

        private void dropDownButton_Click(object sender, EventArgs e)
        {
            if (!dropDownListBox.Visible)
            {
                // Only when opening: the list gets 20 px per item but never extends below the
                // client area. Example: 4 items with 300 px of room gives 80 px.
                int remainingHeight = this.ClientRectangle.Height - dropDownListBox.Top;
                dropDownListBox.Height = Math.Min(dropDownListBox.Items.Count * 20, remainingHeight);
            }

            dropDownListBox.Visible = !dropDownListBox.Visible;
        }

        private void dropDownListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Hides the list first so a selection always closes the drop-down.
            dropDownListBox.Visible = false;
            _viewModel.ZoneChanged((Zone)((ListBox)sender).SelectedItem, RuntimeChartSetup);
            // The data source is the same list object, so DataBind re-reads the values ZoneChanged
            // has just computed. Annotations are redrawn afterwards to anchor to the new points.
            chartRuntime.DataBind();
            RedrawAnnotations();
            initEnergyChart();
        }

        private void dropDownRoundedLabel_Click(object sender, EventArgs e)
        {
            dropDownListBox.Visible = !dropDownListBox.Visible;
        }

        private void SetRetroStyle()
        {
            // The inner plot rectangles are percentages of each chart area, placing the plot
            // inside the screen shown in the background image.
            SetRetroChartStyle(
                chartRuntime,
                "Resources/runtime-steel-allinone.png",
                new Point(150, chartRuntime.Location.Y),
                new RectangleF { X = 37, Y = 23, Height = 42, Width = 57 });

            // The energy chart goes 10 px below the moved runtime chart; with the retro size that
            // is 69 + 295 + 10 = 374.
            SetRetroChartStyle(
                chartEnergyUsage,
                "Resources/energyusage-steel-allinone.png",
                new Point(chartRuntime.Location.X, chartRuntime.Location.Y + chartRuntime.Height + 10),
                new RectangleF { X = 36, Y = 24, Height = 50, Width = 57 });

            SetEnergyLegendRetroStyle();
            SetRuntimeLabelsRetroStyle();
            HideContemporaryLabels();
            SetDropDownRetroStyle();
            // The retro form size is set here, before Load, so initialHeight becomes 800 in this
            // skin.
            Height = 800;
            Width = 1366;
            this.BackgroundImage = Properties.Resources.blackmetal;
        }

        private void SetEnergyLegendRetroStyle()
        {
            chartEnergyLegend.BackColor = _retroLightGreen;
            chartEnergyLegend.BorderSkin.SkinStyle = BorderSkinStyle.None;
            chartEnergyLegend.BorderSkin.PageColor = Color.Transparent;
            // The legend sits 120 px right of and 122 px below the energy chart's top-left corner.
            chartEnergyLegend.Location = new Point(chartEnergyUsage.Location.X + DangerPercent, chartEnergyUsage.Location.Y + 122);
        }

        private void SetDropDownRetroStyle()
        {
            dropDownButton.Size = new Size(314, 66);
            dropDownButton.Location = new Point(560, 10);
            dropDownButton.BackgroundImage = Properties.Resources.toplabel_arrow;
            dropDownButton.Image = null;
            // In retro the button replaces the hidden rounded label as the zone-name display. That
            // is why the PropertyChanged handler also refreshes the button's bindings.
            dropDownButton.DataBindings.Add("Text", _viewModel, "CurrentZone");
            dropDownButton.ForeColor = _retroGrayText;
            dropDownButton.Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
            dropDownButton.BackgroundImageLayout = ImageLayout.Center;
            dropDownButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
            dropDownButton.FlatAppearance.MouseDownBackColor = Color.Transparent;

            dropDownListBox.BackColor = _retroGrayBg;
            // The list is inset 12 px on each side under the button and overlaps its bottom edge
            // by 5 px.
            dropDownListBox.Location = new Point(dropDownButton.Location.X + 12, dropDownButton.Location.Y + dropDownButton.Size.Height - 5);
            dropDownListBox.Width = dropDownButton.Width - 24;
            dropDownRoundedLabel.Visible = false;
        }

        private void SetRetroChartStyle(Chart chart, string backImage, Point location, RectangleF innerPlot)
        {
            chart.BackImage = backImage;
            chart.Location = location;
            chart.BackColor = Color.Transparent;
            chart.BackImageAlignment = ChartImageAlignmentStyle.Center;
            chart.BackImageWrapMode = ChartImageWrapMode.Unscaled;
            // Both retro charts get this same fixed size, which SetRetroStyle and
            // SetEnergyChartVisible rely on for their positions.
            chart.Size = new Size(1108, 295);
            chart.BorderSkin.SkinStyle = BorderSkinStyle.None;
            chart.BorderSkin.PageColor = Color.Transparent;
            SetRetroChartArea(chart.ChartAreas.First(), innerPlot);
        }

        private void SetRuntimeLabelsRetroStyle()
        {
            SetRuntimeLabelRetroStyle(minLabel, new Point { X = chartRuntime.Location.X + 70, Y = chartRuntime.Location.Y + 210 });
            SetRuntimeLabelRetroStyle(averageLabel, new Point { X = chartRuntime.Location.X + 165, Y = chartRuntime.Location.Y + 210 });
            SetRuntimeLabelRetroStyle(maxLabel, new Point { X = chartRuntime.Location.X + 263, Y = chartRuntime.Location.Y + 210 });
            SetRuntimeLabelsForeColor(_retroDarkGreen);
        }

        private void SetRetroChartArea(ChartArea chartArea, RectangleF innerPlot)
        {
            // InnerPlotPosition values are percentages of the chart area, not pixels.
            chartArea.InnerPlotPosition.X = innerPlot.X;
            chartArea.InnerPlotPosition.Y = innerPlot.Y;
            chartArea.InnerPlotPosition.Height = innerPlot.Height;
            chartArea.InnerPlotPosition.Width = innerPlot.Width;
            chartArea.AxisY.MajorGrid.LineColor = Color.Transparent;
            chartArea.AxisX.LineColor = _retroDarkGreen;
            chartArea.AxisY.LineColor = _retroDarkGreen;
            chartArea.AxisX.MajorTickMark.LineColor = _retroDarkGreen;
            chartArea.AxisY.MajorTickMark.LineColor = _retroDarkGreen;
            chartArea.AxisX.TitleForeColor = _retroDarkGreen;
            chartArea.AxisY.TitleForeColor = _retroDarkGreen;
            chartArea.AxisY.LabelStyle.ForeColor = _retroDarkGreen;

            // Custom labels come from the designer, so they are coloured one by one; only the
            // runtime and energy chart areas pass through here.
            foreach (var label in chartArea.AxisX.CustomLabels)
            {
                label.ForeColor = _retroDarkGreen;
            }
        }

        private void HideContemporaryLabels()
        {
            // The retro background supplies these captions, so the designer's rounded labels and
            // caption text are hidden. SetEnergyChartVisible also keeps the energy caption hidden
            // in this skin.
            energyUsageLabel.Visible = false;
            roundedLabel1.Visible = false;
            roundedLabel2.Visible = false;
            roundedLabel3.Visible = false;
            roundedLabel4.Visible = false;
            label1.Visible = false;
            label4.Visible = false;
            label6.Visible = false;
        }

        public static void Execute(EnergyDashboardArgs args)
        {
            // Runs before the form exists, so all row processing finishes under the wait dialog
            // before the dashboard opens.
            var lampRuntimes = getLampRuntimes(args);

            // The using block disposes the form once the modal dialog closes.
            using (var frmEnergyDashboard = new frmEnergyDashboard(args, lampRuntimes))
            {
                frmEnergyDashboard.ShowDialog();
            }
        }
    }
}
