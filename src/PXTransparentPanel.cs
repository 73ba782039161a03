/*
 * A Panel that, when Transparent is set, adds the WS_EX_TRANSPARENT extended window style and
 * skips painting its background. Because CreateParams is read when the window handle is created,
 * changing the flag affects the style only on a later handle creation.
 */
using System;
using System.Windows.Forms;

namespace FormBuilder
{
    [Serializable]
    public class PXTransparentPanel : Panel
    {
        bool _transparent;
        short _opacity;

        public short Opacity
        {
            get { return _opacity; }
            set { _opacity = value; }
        }

        public bool Transparent
        {
            get { return _transparent; }
            set { _transparent = value; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cParams = base.CreateParams;
                if (_transparent)
                    cParams.ExStyle = cParams.ExStyle | 0x00000020; //WS_EX_TRANSPARENT

                return cParams;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!_transparent)
                base.OnPaintBackground(e);
        }
    }
}
