using System.Windows.Forms;
using System.Drawing;

namespace FormBuilder
{
    public class PXGrid
    {
        private int _hCells;
        /// <summary>
        /// Gets or sets the number of cell rows
        /// </summary>
        public int HCells
        {
            get { return _hCells; }
            set { _hCells = value; }
        }

        private int _vCells;
        /// <summary>
        /// Gets or sets the number of cell columns
        /// </summary>
        public int VCells
        {
            get { return _vCells; }
            set { _vCells = value; }
        }

        private Point _origin;
        /// <summary>
        /// Gets or sets the top left corner of the grid
        /// </summary>
        public Point Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        private Size _cellSize;
        /// <summary>
        /// Gets or sets the size of a cell in pixels
        /// </summary>
        public Size CellSize
        {
            get { return _cellSize; }
            set { _cellSize = value; }
        }

        public PXGrid()
        {
            Origin = new Point(0, 0);
            CellSize = new Size(10, 10);
            HCells = 1;
            VCells = 1;
        }

        public virtual void DrawGrid(Graphics g, Pen p)
        {
            Point p1 = new Point();
            Point p2 = new Point();

            //Draw horizontal lines (left to right)
            p1.X = Origin.X;
            p2.X = Origin.X + VCells * CellSize.Width;

            for (int i = 0; i <= HCells; i++)
            {
                p1.Y = Origin.Y + i * CellSize.Height;
                p2.Y = p1.Y;

                g.DrawLine(p, p1, p2);
            }

            //Draw vertical lines (up to down)
            p1.Y = Origin.Y;
            p2.Y = Origin.Y + HCells * CellSize.Height;

            for (int i = 0; i <= VCells; i++)
            {
                p1.X = Origin.X + i * CellSize.Width;
                p2.X = p1.X;

                g.DrawLine(p, p1, p2);
            }
        }
    }
}
