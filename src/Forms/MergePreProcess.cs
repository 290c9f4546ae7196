/*
 * Handles the files around merging: a reference file that lists each network device with a
 * signature, and merge files for devices picked in a selection dialog. Both jobs use a
 * mergeFileProcessor in Full mode inside WaitFor and report the result in a message box. The
 * reference file lives at a fixed path under the given drive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public static class MergePreProcess
    {
        public static string ReferenceFilePath(string drive)
        {
            // A null drive yields the relative path Zalvanix\Merge\Reference.xml, resolved against
            // the current directory.
            return Path.Combine(drive ?? "", "Zalvanix", "Merge", "Reference.xml");
        }

        public static void GenerateReferenceFile(INetworkEngine net, string drive)
        {
            string path = ReferenceFilePath(drive);
            int count = 0;
            WaitForm.WaitFor("Generating reference file ...", () =>
            {
                var root = new XElement("Reference", new XAttribute("Created", DateTime.Now.ToString("s")));
                using (var processor = new mergeFileProcessor(net, drive, frmAdjustAutoMergeSelection.MergeMode.Full))
                    foreach (string device in net.GetAllAppDeviceNames())
                    {
                        root.Add(new XElement("Device", new XAttribute("Name", device), new XAttribute("Signature", processor.GetSignature(device))));
                        count++;
                    }
                // The folder is created from the full path, so a relative or not-yet-existing
                // location can still be saved.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                new XDocument(root).Save(path);
            });
            MessageBox.Show(string.Format("Reference file written for {0} devices:\r\n{1}", count, path), "Merge", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static Dictionary<string, string> ReadReference(string drive)
        {
            var result = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            string path = ReferenceFilePath(drive);
            // Returns null when no reference file exists, as opposed to an empty dictionary for a
            // file without devices. A repeated device name keeps the last signature.
            if (!File.Exists(path)) return null;
            foreach (var device in XDocument.Load(path).Root.Elements("Device"))
                result[(string)device.Attribute("Name")] = (string)device.Attribute("Signature");
            return result;
        }

        public static void GenerateMergeFile(INetworkEngine net, string drive)
        {
            var devices = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
            // The dialog fills devices through the ref argument; a false result means it was
            // cancelled and nothing is written.
            if (!frmAdjustAutoMergeSelection.Execute(net, ref devices, drive, frmAdjustAutoMergeSelection.MergeMode.Full)) return;
            if (devices.Count == 0)
            {
                MessageBox.Show("No devices selected.", "Merge", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string path;
            using (var dlg = new SaveFileDialog() { Filter = "Merge File|*.Merge|All Files|*.*", DefaultExt = "Merge", Title = "Create Merge File" })
            {
                // Cancelling the save dialog ends here, even though devices were already selected.
                if (dlg.ShowDialog() != DialogResult.OK) return;
                path = dlg.FileName;
            }
            WaitForm.WaitFor("Generating merge file ...", () =>
            {
                using (var processor = new mergeFileProcessor(net, drive, frmAdjustAutoMergeSelection.MergeMode.Full))
                    processor.GenerateMergeFile(devices, path);
            });
            // The count comes from the selection, not from what the processor wrote.
            MessageBox.Show(string.Format("Merge file written for {0} devices:\r\n{1}", devices.Count, path), "Merge", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
