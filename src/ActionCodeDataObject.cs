/*
 * Holds one action code with its description, a used flag and a data type, all of which can be set
 * after construction; the constructor takes the data type as an int and casts it to
 * PXAnswerPanelType.
 */
using System.Windows.Forms;

namespace FormBuilder
{
    public class ActionCodeDataObject
    {
        private string _code;
        private string _description;
        private bool _isUsed;
        private PXAnswerPanelType _dataType;

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public bool IsUsed
        {
            get { return _isUsed; }
            set { _isUsed = value; }
        }
        public PXAnswerPanelType DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }
        public ActionCodeDataObject(string code, string description, int dataType)
        {
            _code = code;
            _description = description;
            _isUsed = false;
            // The cast does no range check, so an int with no matching enum member is stored as
            // that raw number.
            _dataType = (PXAnswerPanelType)dataType;
        }
    }
}
