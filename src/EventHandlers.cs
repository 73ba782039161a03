/*
 * Delegate signatures for designer events: control selection, answer lookup, loading and saving
 * history forms, and moving and dropping panels with the mouse.
 */
using System;
using System.Windows.Forms;

namespace FormBuilder
{
    public delegate void ControlSelectedEventHandler(object sender, EventArgs e);
    /// <summary>
    /// Returns bool, so with several subscribers the caller sees only the last handler's result.
    /// </summary>
    public delegate bool GetAnswersEventHandler(object sender, AnswersEventArgs e);
    public delegate void GetHistoryFormEventHandler(object sender, HistoryFormEventArgs e);
    public delegate void LoadHistoryFormEventHandler(object sender, LoadHistoryFormEventArgs e);
    public delegate void LoadHistoryIDsEventHandler(object sender, LoadHistoryIDsEventArgs e);
    public delegate void QPMoveEventHandler(object sender, MouseEventArgs e);
    public delegate void QPDropEventHandler(object sender, MouseEventArgs e);
    public delegate void RequestFormEventHandler(object sender, HistoryFormEventArgs e);
    public delegate void SaveFormEventHandler(object sender, SaveFormEventArgs e);
}
