/*
 * Keeps three filenames for a form and derives three enable flags from them. Setting a filename
 * stores it first and then recomputes the flags that depend on it. A flag is true only when each
 * filename it depends on is neither null nor empty. The flags also have public setters, so a value
 * set from outside lasts only until a related filename changes.
 */
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// The view model for the frmGenerateTemplate form.
    /// </summary>
    public class frmGenerateTemplateViewModel : ZMCBase.BindableBase
    {
        private string _spreadsheetFilename;
        private string _templateFilename;
        private string _mergeFilename;
        private bool _canGenerateSpreadsheet;
        private bool _canGenerateTemplate;
        private bool _canOk;

        public string SpreadsheetFilename
        {
            get => _spreadsheetFilename;
            set
            {
                // The field is stored before the update calls because those calls read the backing
                // fields, not the incoming value.
                SetProperty(ref _spreadsheetFilename, value, nameof(SpreadsheetFilename));
                UpdateCanGenerateTemplate();
                UpdateCanOk();
            }
        }

        public string TemplateFilename
        {
            get => _templateFilename;
            set
            {
                SetProperty(ref _templateFilename, value, nameof(TemplateFilename));
                UpdateCanOk();
            }
        }

        public string MergeFilename
        {
            get => _mergeFilename;
            set
            {
                SetProperty(ref _mergeFilename, value, nameof(MergeFilename));
                // Only the merge filename decides this flag, so null or "" gives false.
                CanGenerateSpreadsheet = !string.IsNullOrEmpty(value);
                UpdateCanGenerateTemplate();
            }
        }

        public bool CanGenerateSpreadsheet
        {
            get => _canGenerateSpreadsheet;
            set => SetProperty(ref _canGenerateSpreadsheet, value, nameof(CanGenerateSpreadsheet));
        }

        public bool CanGenerateTemplate
        {
            get => _canGenerateTemplate;
            set => SetProperty(ref _canGenerateTemplate, value, nameof(CanGenerateTemplate));
        }

        public bool CanOk
        {
            get => _canOk;
            set => SetProperty(ref _canOk, value, nameof(CanOk));
        }

        private void UpdateCanGenerateTemplate()
        {
            // Needs both names, so a merge name with a null spreadsheet name gives false.
            CanGenerateTemplate = !string.IsNullOrEmpty(_mergeFilename) && !string.IsNullOrEmpty(_spreadsheetFilename);
        }

        private void UpdateCanOk()
        {
            // The merge filename does not affect this flag.
            CanOk = !string.IsNullOrEmpty(_spreadsheetFilename) && !string.IsNullOrEmpty(_templateFilename);
        }
    }
}
