using System;

namespace FormBuilder
{
    public delegate void ControlSelectedEventHandler(object sender, EventArgs e);
}
