/*
 * A Binding pairs a hub element with a target element, each naming a device and a device type, and
 * can write itself as XML. Binding also serves as its own equality comparer for hashed
 * collections.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Zalvanix.ZMC.Client.TemplateGenerator
{
    public class Binding : IEqualityComparer<Binding>
    {
        public BindingElement Hub { get; set; }
        public BindingElement Target { get; set; }

        /// <summary>
        /// Gets a value indicating whether [contains virtual device].
        /// Helper to show colour coded for virtual devices
        /// </summary>
        /// <value><c>true</c> if [contains virtual device]; otherwise, <c>false</c>.</value>
        public bool ContainsVirtualDevice => Hub.Device.IsVirtual || Target.Device.IsVirtual;

        public bool Equals(Binding x, Binding y)
        {
            // Compares the elements by reference, since BindingElement defines no equality of its
            // own, so bindings built from separate but identical elements differ.
            return x.Hub == y.Hub && x.Target == y.Target;
        }

        public int GetHashCode(Binding obj)
        {
            // Hashes the joined text, which is the same whenever the elements are the same
            // objects, so equal bindings share a hash.
            return obj.ToString().GetHashCode();
        }

        public override string ToString()
        {
            // No separator: hub text A.In and target text B.Out give A.InB.Out.
            return string.Format("{0}{1}", Hub, Target);
        }

        public XElement ToXElement()
        {
            XElement element = new XElement("Binding");
            // The attribute values are the elements' ToString text, SemanticName.DeviceType.
            element.SetAttributeValue(XName.Get("Hub"), Hub);
            element.SetAttributeValue(XName.Get("Tgt"), Target);
            return element;
        }
    }

    public class BindingElement
    {
        public Device Device { get; set; }

        public String DeviceType { get; set; }

        public BindingElement(String deviceName, String deviceType)
        {
            Device = new Device {Name = deviceName};
            DeviceType = deviceType;
        }

        public BindingElement(Device device, String deviceType)
        {
            Device = device;
            DeviceType = deviceType;
        }

        public override string ToString()
        {
            return Device.SemanticName + "." + DeviceType;
        }
    }
}
