/*
 * Event-argument classes that carry form data from the code raising an event to its handlers. They
 * hold saved form XML with a dirty flag, survey answers as XML with a survey ID and a name, and
 * identifiers, screen IDs and XML for history forms. Each class only holds values and checks none
 * of them, so a value stays null or false until the raiser sets it.
 */
#region using directives

using System;

#endregion

namespace FormBuilder
{
    #region Save Form Event

    public class SaveFormEventArgs : EventArgs
    {
        /// <summary>
        /// These are public fields, not properties, and raisers assign them directly. formDirty
        /// stays false unless the sender sets it.
        /// </summary>
        public string formXMLString;
        public bool formDirty;
    }

    /// <summary>
    /// The property setters store whatever they are given, null included.
    /// </summary>
    public class AnswersEventArgs : EventArgs
    {
        private string devName;
        private string answerXml;
        private string surveyID;
        public string SurveyID
        {
            get { return surveyID; }
            set { surveyID = value; }
        }
        public string DevName
        {
            get { return devName; }
            set { devName = value; }
        }
        public string AnswerXml
        {
            get { return answerXml; }
            set { answerXml = value; }
        }
    }

    #endregion

    #region History Events

    /// <summary>
    /// Names one history form by its XML form ID and the screen it belongs to.
    /// </summary>
    public class HistoryFormEventArgs : EventArgs
    {
        private string xmlFormID;
        public string XmlFormID
        {
            get { return xmlFormID; }
            set { xmlFormID = value; }
        }

        private string screenID;
        public string ScreenID
        {
            get { return screenID; }
            set { screenID = value; }
        }
    }

    /// <summary>
    /// Carries the loaded form's XML together with its ID and screen, so a handler gets the content
    /// and where it belongs in one object.
    /// </summary>
    public class LoadHistoryFormEventArgs : EventArgs
    {
        private string formID;
        public string FormID
        {
            get { return formID; }
            set { formID = value; }
        }


        private string formXml;
        public string FormXml
        {
            get { return formXml; }
            set { formXml = value; }
        }

        private string screenID;
        public string ScreenID
        {
            get { return screenID; }
            set { screenID = value; }
        }
    }

    /// <summary>
    /// Carries the list of history form IDs as a single XML string instead of a collection.
    /// </summary>
    public class LoadHistoryIDsEventArgs : EventArgs
    {
        private string formIDsXML;

        public string FormIDsXML
        {
            get { return formIDsXML; }
            set { formIDsXML = value; }
        }
    }

    #endregion
}
