// Stand-in for the floor-plan graphics engine: the typed data set of a floor's lamp/group XML (dtInsert, dtGroup, dtLayer).
using System;
using System.Data;
using System.Linq;

namespace Zalvanix.ZMC.Graphics
{
    public class DataSetEntities : DataSet
    {
        public const string XmlNamespace = "http://tempuri.org/DataSetEntities.xsd";

        public DataSetEntities()
        {
            DataSetName = "DataSetEntities";
            Namespace = XmlNamespace;
            Tables.Add(new dtInsertDataTable());
            Tables.Add(new dtGroupDataTable());
            Tables.Add(new dtLayerDataTable());
        }

        public dtInsertDataTable dtInsert => (dtInsertDataTable)Tables["dtInsert"];
        public dtGroupDataTable dtGroup => (dtGroupDataTable)Tables["dtGroup"];
        public dtLayerDataTable dtLayer => (dtLayerDataTable)Tables["dtLayer"];

        public class dtInsertDataTable : TypedTableBase<dtInsertRow>
        {
            public dtInsertDataTable()
            {
                TableName = "dtInsert";
                Columns.Add("ID", typeof(int));
                Columns.Add("ModName", typeof(string));
                Columns.Add("FuncName", typeof(string));
                Columns.Add("BlckName", typeof(string));
                Columns.Add("layer", typeof(string));
                Columns.Add("X", typeof(double));
                Columns.Add("Y", typeof(double));
                Columns.Add("Width", typeof(double));
                Columns.Add("Height", typeof(double));
                Columns.Add("Rotation", typeof(double));
                Columns.Add("Text", typeof(string));
                Columns.Add("FloorNumber", typeof(int));
                Columns.Add("EstimationType", typeof(string));
                Columns.Add("Polygon", typeof(string));
                Columns.Add("StatusType", typeof(string));
            }

            public dtInsertRow this[int index] => (dtInsertRow)Rows[index];
            public dtInsertRow NewdtInsertRow() => (dtInsertRow)NewRow();
            public void AdddtInsertRow(dtInsertRow row) => Rows.Add(row);
            public void RemovedtInsertRow(dtInsertRow row) => Rows.Remove(row);
            public dtInsertRow FindByID(int id) => this.FirstOrDefault(r => !r.IsNull("ID") && r.ID == id);
            protected override Type GetRowType() => typeof(dtInsertRow);
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new dtInsertRow(builder);
            protected override DataTable CreateInstance() => new dtInsertDataTable();
        }

        public class dtInsertRow : DataRow
        {
            internal dtInsertRow(DataRowBuilder rb) : base(rb) { }

            public int ID { get => (int)this["ID"]; set => this["ID"] = value; }
            public string ModName { get => Str("ModName"); set => this["ModName"] = value; }
            public string FuncName { get => Str("FuncName"); set => this["FuncName"] = value; }
            public string BlckName { get => Str("BlckName"); set => this["BlckName"] = value; }
            public string layer { get => Str("layer"); set => this["layer"] = value; }
            public double X { get => Num("X"); set => this["X"] = value; }
            public double Y { get => Num("Y"); set => this["Y"] = value; }
            public double Width { get => Num("Width"); set => this["Width"] = value; }
            public double Height { get => Num("Height"); set => this["Height"] = value; }
            public double Rotation { get => Num("Rotation"); set => this["Rotation"] = value; }
            public string Text { get => Str("Text"); set => this["Text"] = value; }
            public int FloorNumber { get => IsNull("FloorNumber") ? 0 : (int)this["FloorNumber"]; set => this["FloorNumber"] = value; }
            public string EstimationType { get => Str("EstimationType"); set => this["EstimationType"] = value; }
            public string Polygon { get => Str("Polygon"); set => this["Polygon"] = value; }

            public string StatusType { get => Str("StatusType"); set => this["StatusType"] = value; }

            public bool IsModNameNull() => IsNull("ModName");
            public bool IsFuncNameNull() => IsNull("FuncName");
            public bool IsBlckNameNull() => IsNull("BlckName");
            public bool IslayerNull() => IsNull("layer");
            public bool IsTextNull() => IsNull("Text");
            public bool IsEstimationTypeNull() => IsNull("EstimationType");
            public bool IsPolygonNull() => IsNull("Polygon");

            private string Str(string c) => IsNull(c) ? null : (string)this[c];
            private double Num(string c) => IsNull(c) ? 0 : Convert.ToDouble(this[c]);
        }

        public class dtGroupDataTable : TypedTableBase<dtGroupRow>
        {
            public dtGroupDataTable()
            {
                TableName = "dtGroup";
                Columns.Add("GroupID", typeof(int));
                Columns.Add("GroupName", typeof(string));
                Columns.Add("InsertID", typeof(int));
            }

            public dtGroupRow this[int index] => (dtGroupRow)Rows[index];
            public void AdddtGroupRow(int groupId, string groupName, int insertId) => Rows.Add(groupId, groupName, insertId);
            public void RemovedtGroupRow(dtGroupRow row) => Rows.Remove(row);
            protected override Type GetRowType() => typeof(dtGroupRow);
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new dtGroupRow(builder);
            protected override DataTable CreateInstance() => new dtGroupDataTable();
        }

        public class dtGroupRow : DataRow
        {
            internal dtGroupRow(DataRowBuilder rb) : base(rb) { }

            public int GroupID { get => IsNull("GroupID") ? 0 : (int)this["GroupID"]; set => this["GroupID"] = value; }
            public string GroupName { get => IsNull("GroupName") ? null : (string)this["GroupName"]; set => this["GroupName"] = value; }
            public int InsertID { get => IsNull("InsertID") ? 0 : (int)this["InsertID"]; set => this["InsertID"] = value; }
        }

        public class dtLayerDataTable : TypedTableBase<dtLayerRow>
        {
            public dtLayerDataTable()
            {
                TableName = "dtLayer";
                Columns.Add("Name", typeof(string));
                Columns.Add("State", typeof(bool));
                Columns.Add("Color", typeof(int));
            }

            public dtLayerRow this[int index] => (dtLayerRow)Rows[index];
            protected override Type GetRowType() => typeof(dtLayerRow);
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new dtLayerRow(builder);
            protected override DataTable CreateInstance() => new dtLayerDataTable();
        }

        public class dtLayerRow : DataRow
        {
            internal dtLayerRow(DataRowBuilder rb) : base(rb) { }

            public string Name { get => IsNull("Name") ? null : (string)this["Name"]; set => this["Name"] = value; }
            public bool State { get => !IsNull("State") && (bool)this["State"]; set => this["State"] = value; }
            public int Color { get => IsNull("Color") ? 0 : (int)this["Color"]; set => this["Color"] = value; }
        }
    }
}
