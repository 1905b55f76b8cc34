/*
 * Base for all chart settings: frame, coordinate system, fonts, legend, unit, layer order and
 * canvas size. Font sizes, frame width and coordinate-system width are either set directly or,
 * with autoscaling on, derived from the smaller canvas side relative to 550. The Dimensions and
 * autoscale setters both go through RecalculateFontSizesAndLineThickness, which stores the canvas
 * and, when autoscaling, overwrites those values. While autoscaling is on, the three font-size
 * setters ignore new values.
 */
using System;
using System.Collections.Generic;
using Landeno.PhotometrySuite.Charts.Abstractions.Enums;
using Landeno.PhotometrySuite.Charts.Abstractions.GfxBase;
using Landeno.PhotometrySuite.Core.Models;

namespace Landeno.PhotometrySuite.Charts.Abstractions.Settings;

/// <summary>
/// Abstract class for Settings. Inherited by all classes supporting settings.
/// </summary>
public abstract class Settings
{
    /// <summary>
    /// Initializes a new instance of the <see cref="Settings"/> class.
    /// </summary>
    protected Settings()
    {
        DrawFrame = true;
        FrameWidth = DefaultFrameWidth;
        FrameColor = LandenoColors.Black.WithAlpha(196);
        FrameFillColor = LandenoColors.White;
        IgnoreFrameDistance = false;
        CoordSysWidth = DefaultCoordSysWidth;
        CoordSysColor = LandenoColors.DarkGray.WithAlpha(127);
        FontName = Defaults.FontName;
        FontColor = LandenoColors.Black;
        FontSizeHugeInPt = DefaultHugeFontSize;
        FontSizeNormalInPt = DefaultNormalFontSize;
        FontSizeSmallInPt = DefaultSmallFontSize;
        DoAutoscaleFontSizeAndLineThickness = false;
        ScaleFactor = 1.0;
        ShowLegend = true;
        Unit = RenderingUnit.Pixel;
        Layerorder = [LayerType.CoordSys, LayerType.CoordSysLabels, LayerType.Data, LayerType.Legend, LayerType.Frame];
        // Both sides use DefaultCanvasHeight, giving a square 550 by 550 canvas that yields a
        // ScaleFactor of 1 if autoscaling is later turned on.
        Dimensions = new CanvasSize(DefaultCanvasHeight, DefaultCanvasHeight);
    }

    /// <summary>
    /// Default ctor with setting to copy from. Required for the 'ChartConfigurator'.
    /// </summary>
    /// <param name="settings">The settings that are copied from.</param>
    protected Settings(Settings settings)
    {
        DrawFrame = settings.DrawFrame;
        FrameWidth = settings.FrameWidth;
        FrameColor = settings.FrameColor;
        FrameFillColor = settings.FrameFillColor;
        IgnoreFrameDistance = settings.IgnoreFrameDistance;
        CoordSysWidth = settings.CoordSysWidth;
        CoordSysColor = settings.CoordSysColor;
        FontName = settings.FontName;
        FontColor = settings.FontColor;
        // The new object's autoscale flag is still false here, so these setters store the copied
        // font sizes instead of dropping them.
        FontSizeHugeInPt = settings.FontSizeHugeInPt;
        FontSizeNormalInPt = settings.FontSizeNormalInPt;
        FontSizeSmallInPt = settings.FontSizeSmallInPt;
        ShowLegend = settings.ShowLegend;
        Unit = settings.Unit;
        // Copied before autoscaling is switched on, which then recalculates it from Dimensions.
        ScaleFactor = settings.ScaleFactor;
        Dimensions = settings.Dimensions;
        DoAutoscaleFontSizeAndLineThickness = settings.DoAutoscaleFontSizeAndLineThickness;

        // The check runs only after the other values are copied; a null list or a count other than
        // five aborts the copy with ArgumentException.
        if (settings.Layerorder == null || settings.Layerorder.Count != 5)
        {
            throw new ArgumentException("Layerorder must contain 5 layer!");
        }

        // A new list is built so that later reordering on either object does not affect the other.
        Layerorder = new List<LayerType>();

        foreach (var item in settings.Layerorder)
        {
            Layerorder.Add(item);
        }
    }

    public bool DrawFrame { get; set; }

    public double FrameWidth { get; set; }

    public LandenoColor FrameColor { get; set; }

    public LandenoColor FrameFillColor { get; set; }

    public double CoordSysWidth { get; set; }

    public LandenoColor CoordSysColor { get; set; }

    public string FontName { get; set; }

    public LandenoColor FontColor { get; set; }

    public double FontSizeNormalInPt
    {
        get
        {
            return _fontSizeNormalInPt;
        }

        set
        {
            // While autoscaling is on the assignment is dropped silently and the value stays
            // whatever the last recalculation produced.
            if (!_doAutoScale)
            {
                _fontSizeNormalInPt = value;
            }
        }
    }

    public double FontSizeSmallInPt
    {
        get
        {
            return _fontSizeSmallInPt;
        }

        set
        {
            if (!_doAutoScale)
            {
                _fontSizeSmallInPt = value;
            }
        }
    }

    public double FontSizeHugeInPt
    {
        get
        {
            return _fontSizeHugeInPt;
        }

        set
        {
            if (!_doAutoScale)
            {
                _fontSizeHugeInPt = value;
            }
        }
    }

    public RenderingUnit Unit { get; set; }

    public bool ShowLegend { get; set; }

    public bool IgnoreFrameDistance { get; set; }

    public IList<LayerType> Layerorder { get; set; }

    public CanvasSize Dimensions
    {
        get
        {
            return _canvasSize;
        }

        set
        {
            RecalculateFontSizesAndLineThickness(value);
        }
    }

    /// <summary>
    /// Turning the flag on recomputes the sizes from the stored canvas at once; turning it off only
    /// stops future recalculations and keeps the scaled values.
    /// </summary>
    public bool DoAutoscaleFontSizeAndLineThickness
    {
        get
        {
            return _doAutoScale;
        }
        set
        {
            _doAutoScale = value;
            RecalculateFontSizesAndLineThickness(_canvasSize);
        }
    }

    /// <summary>
    /// A value set here lasts only until the next recalculation replaces it.
    /// </summary>
    public double ScaleFactor { get; set; }

    /// <summary>
    /// Stores the canvas even when autoscaling is off. Example: a 700 by 800 canvas gives min 700
    /// and ScaleFactor 700/550 ≈ 1.273, so the font sizes become about 19.09, 16.55 and 15.27, the
    /// frame width about 1.273 and the coordinate-system width about 1.018.
    /// </summary>
    private void RecalculateFontSizesAndLineThickness(CanvasSize size)
    {
        _canvasSize = size;

        if (!_doAutoScale)
        {
            return;
        }

        double min = size.Height;

        if (size.Width < size.Height)
        {
            min = size.Width;
        }

        // A zero smaller side would make every size zero, so the previous values are kept while
        // the zero canvas is still stored.
        if (min.Equals(0))
        {
            return;
        }

        ScaleFactor = min / DefaultCanvasHeight;
        // The backing fields are written directly because the public font-size setters reject
        // values while autoscaling is on.
        _fontSizeHugeInPt = DefaultHugeFontSize * ScaleFactor;
        _fontSizeNormalInPt = DefaultNormalFontSize * ScaleFactor;
        _fontSizeSmallInPt = DefaultSmallFontSize * ScaleFactor;
        FrameWidth = DefaultFrameWidth * ScaleFactor;
        CoordSysWidth = DefaultCoordSysWidth * ScaleFactor;
    }

    private CanvasSize _canvasSize;
    private bool _doAutoScale;
    private double _fontSizeHugeInPt;
    private double _fontSizeNormalInPt;
    private double _fontSizeSmallInPt;
    private const int DefaultCanvasHeight = 550;
    private const double DefaultHugeFontSize = 15.0;
    private const double DefaultNormalFontSize = 13.0;
    private const double DefaultSmallFontSize = 12.0;
    private const double DefaultCoordSysWidth = 0.8;
    private const double DefaultFrameWidth = 1.0;
}
