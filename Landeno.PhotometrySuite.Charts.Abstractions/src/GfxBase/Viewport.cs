using System.Collections.Generic;

namespace Landeno.PhotometrySuite.Charts.Abstractions.GfxBase
{
    /// <summary>
    /// Maps a user-space view box onto a render area. Children are drawn, while definitions are
    /// kept alongside them but not drawn.
    /// </summary>
    public class Viewport : IViewport
    {
        public Viewport()
        {
            // The default view box and render size are both 500 by 500, so one user unit maps to
            // one render unit.
            ViewBoxX = 0;
            ViewBoxY = 0;
            ViewBoxWidth = 500;
            ViewBoxHeight = 500;
            RenderWidth = 500;
            RenderHeight = 500;
            UnitForRendering = RenderingUnit.Pixel;
            // Each instance gets its own lists, so viewports never share children or definitions.
            Childrens = new List<IDrawable>();
            Definitions = new List<INonDrawable>();
        }

        public Viewport(double viewBoxX, double viewBoxY, double viewBoxWidth, double viewBoxHeight, double renderWidth, double renderHeight, RenderingUnit unit)
        {
            ViewBoxX = viewBoxX;
            ViewBoxY = viewBoxY;
            ViewBoxWidth = viewBoxWidth;
            ViewBoxHeight = viewBoxHeight;
            RenderWidth = renderWidth;
            RenderHeight = renderHeight;
            UnitForRendering = unit;
            Childrens = new List<IDrawable>();
            Definitions = new List<INonDrawable>();
        }

        /// <summary>
        /// x coordinate of "view box" (most left position) from user prespective.
        /// </summary>
        public double ViewBoxX { get; set; }

        /// <summary>
        /// y coordinate of "view box" (most top position) from user prespective.
        /// </summary>
        public double ViewBoxY { get; set; }

        /// <summary>
        /// width of the "view box" from user perspective.
        /// </summary>
        public double ViewBoxWidth { get; set; }

        /// <summary>
        /// height of the "view box" from user perspective.
        /// </summary>
        public double ViewBoxHeight { get; set; }

        /// <summary>
        /// render width, this might be the physical width of the device.
        /// </summary>
        public double RenderWidth { get; set; }

        /// <summary>
        /// render height, this might be the physical height of the device.
        /// </summary>
        public double RenderHeight { get; set; }

        public RenderingUnit UnitForRendering { get; set; }

        public ICollection<IDrawable> Childrens { get; set; }

        public ICollection<INonDrawable> Definitions { get; set; }

        /// <summary>
        /// Uses 96 pixels and 72 points per inch, so 12 pt gives 16 px and 10 pt gives 13.33,
        /// truncated to 13. UnitForRendering and the render size play no part.
        /// </summary>
        public int PtToPx(double fontSizeInPt)
        {
            return (int)(fontSizeInPt * 96 / 72);
        }

        /// <summary>
        /// Always returns null here.
        /// </summary>
        public object Transform()
        {
            return null;
        }
    }
}
