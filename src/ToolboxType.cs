/*
 * Describes what a toolbox entry creates: the control's runtime Type and the width and height it
 * starts with, plus, for answer fields, which kind of answer it collects.
 */
using System;

namespace FormBuilder
{
    [Serializable]
    public class ToolboxType
    {
        private Type _type;
        private int _defaultWidth;
        private int _defaultHeight;
        private PXAnswerPanelType _answerPanelType;

        #region Properties

        /// <summary>
        /// The only member settable after construction; width, height and Type stay fixed.
        /// </summary>
        public PXAnswerPanelType AnswerPanelType
        {
            get { return _answerPanelType; }
            set { _answerPanelType = value; }
        }

        public int DefaultWidth
        {
            get { return _defaultWidth; }
        }

        public int DefaultHeight
        {
            get { return _defaultHeight; }
        }

        public Type Type
        {
            get { return _type; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves AnswerPanelType at the enum's zero value, PXTextBox, until the setter changes it.
        /// </summary>
        public ToolboxType(Type type, int defaultWidth, int defaultHeight)
        {
            _type = type;
            _defaultWidth = defaultWidth;
            _defaultHeight = defaultHeight;
        }

        public ToolboxType(Type type, int defaultWidth, int defaultHeight, PXAnswerPanelType answerType)
        {
            _type = type;
            _defaultWidth = defaultWidth;
            _defaultHeight = defaultHeight;
            _answerPanelType = answerType;
        }

        #endregion
    }
}
