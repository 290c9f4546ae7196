// Stands in for the maker's Zalvanix.ZMC.Global.GraphicItemInfo (one item selected on a floor drawing).
namespace Zalvanix.ZMC.Global
{
    public class GraphicItemInfo
    {
        public string Type { get; set; }

        public string Module { get; set; }

        public string FuncName { get; set; }

        public int? DaliLampIdx { get; set; }
    }
}
