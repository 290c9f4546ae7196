using System;
using System.IO;
using System.Xml.Serialization;

namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// One estimation item: a kind of fitting or device placed on a floor plan when estimating,
    /// stored as one XML file in the estimation items folder.
    /// </summary>
    [Serializable]
    public class EstimationItem
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public double Power { get; set; }
        public decimal Cost { get; set; }

        [XmlIgnore]
        public string FileName { get; set; }

        public static EstimationItem Load(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(EstimationItem));
            using (FileStream stream = File.OpenRead(fileName))
            {
                EstimationItem item = (EstimationItem)serializer.Deserialize(stream);
                item.FileName = fileName;
                if (string.IsNullOrEmpty(item.Name))
                    item.Name = Path.GetFileNameWithoutExtension(fileName);
                return item;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
