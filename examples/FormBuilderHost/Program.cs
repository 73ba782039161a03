/*
 * Example of a program that embeds FormBuilder: it loads the files named on its command line into
 * PXFormBuilder, PXFormEditor or PXFormHistory, shows the dialog, and writes what the dialog hands
 * back (the saved form, the entered answers) to standard output.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FormBuilder;

namespace FormBuilderHost
{
    static class Program
    {
        const string Usage =
            "usage: FormBuilderHost builder <form.xml | \"\"> [actioncodes.xml]\n" +
            "       FormBuilderHost exported <exported form file> [actioncodes.xml]\n" +
            "       FormBuilderHost editor <form.xml> [device name] [form ID]\n" +
            "       FormBuilderHost history <history IDs.xml> (version <id> is read from <id>.xml beside it)";

        /// <summary>
        /// Windows Forms dialogs need the main thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Every mode needs a mode word and a file argument, so fewer than two arguments print
            // the usage and exit with code 2, the same code an unknown mode gets.
            if (args.Length < 2)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            Application.EnableVisualStyles();
            switch (args[0])
            {
                case "builder":
                case "exported":
                    PXFormBuilder builder = new PXFormBuilder();
                    // Each save raised while the dialog is open prints the form XML to standard
                    // output, so a session with several saves prints several forms.
                    builder.FormBuilderDlg.SaveFormEvent += (sender, e) => Console.WriteLine(e.formXMLString);
                    // Without the optional third argument an empty action-code list is loaded.
                    builder.LoadActionCodes(args.Length > 2 ? File.ReadAllText(args[2]) : "");
                    // An empty file argument, passed as "", starts from an empty form instead of
                    // reading a file.
                    string form = args[1] == "" ? "" : File.ReadAllText(args[1]);
                    if (args[0] == "exported")
                    {
                        builder.LoadEncryptedForm(form, true);
                    }
                    else
                    {
                        builder.LoadForm(form, true);
                    }
                    builder.SetCaption("Form builder: " + args[1]);
                    // Run blocks until the dialog closes, and the exit code is then 0 whether or
                    // not anything was saved.
                    Application.Run(builder.FormBuilderDlg);
                    return 0;
                case "editor":
                    PXFormEditor editor = new PXFormEditor();
                    editor.FormEditorDlg.GetAnswersEvent += (sender, e) =>
                    {
                        Console.WriteLine("device: " + e.DevName + ", form ID: " + e.SurveyID);
                        Console.WriteLine(e.AnswerXml);
                        return true;
                    };
                    // Arguments go in the order device name, form XML, form ID; the two optional
                    // ones default to empty strings.
                    editor.LoadForm(args.Length > 2 ? args[2] : "", File.ReadAllText(args[1]), args.Length > 3 ? args[3] : "");
                    editor.SetCaption("Form editor: " + args[1]);
                    Application.Run(editor.FormEditorDlg);
                    return 0;
                case "history":
                    PXFormHistory history = new PXFormHistory();
                    // The folder is fixed once from the full path, so version files are looked up
                    // beside the IDs file even when it was named relative to the current
                    // directory.
                    string folder = Path.GetDirectoryName(Path.GetFullPath(args[1]));
                    history.FormHistoryDlg.GetHistoryForm += (sender, e) =>
                    {
                        string file = Path.Combine(folder, e.XmlFormID + ".xml");
                        // A version whose file is missing is skipped silently, and nothing is
                        // loaded for it.
                        if (File.Exists(file))
                        {
                            history.LoadHistoryForm(e.XmlFormID, File.ReadAllText(file), e.ScreenID);
                        }
                    };
                    // The handler is attached before the IDs load, so a version request raised
                    // while they load still finds it.
                    history.LoadIDs(File.ReadAllText(args[1]));
                    history.SetCaption("Form history: " + args[1]);
                    Application.Run(history.FormHistoryDlg);
                    return 0;
                default:
                    Console.Error.WriteLine(Usage);
                    return 2;
            }
        }
    }
}
