/*
 * Exposes the host's chart-setup, colour, low-level drawing and plotting functions as typed C#
 * overloads on one static class. Every method wraps its arguments in ATVar values and passes them
 * to PlugIn.ABHost.CallFunction, along with a function name held as bytes in a static field. The
 * few getters read the returned ATVar through GetFloat. Shorter overloads fill omitted arguments
 * with fixed numbers, ATFloat.Null or Color.Default, and either forward to a longer overload of
 * the same name or call the host directly. The Plot, PlotForeign, PlotOHLC and
 * SetChartBkGradientFill entry points read PlugIn.ABHost.abVersion on every call and drop trailing
 * arguments for lower host versions. Apart from the readonly name fields, no state is kept between
 * calls.
 */
using System;

namespace GarteNo
{
    /// <summary>
    /// The debugger steps over these wrapper bodies rather than into them, so stepping from plug-in
    /// code moves straight past the argument packing to the next caller line.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public static class AFGraph
    {
        /// <summary>
        /// Each field holds a host function name converted once by PlugIn.ABHost.StringToByteArray
        /// when the class is first initialised. Every overload of a function passes the same field
        /// rather than converting the name on each call.
        /// </summary>
        static readonly byte[] FnSetBarFillColor = PlugIn.ABHost.StringToByteArray("SetBarFillColor");
        static readonly byte[] FnSetChartBkGradientFill = PlugIn.ABHost.StringToByteArray("SetChartBkGradientFill");
        /// <summary>
        /// Some names here are written in upper case and others in mixed case, and each field is
        /// handed over exactly as converted. Editing a spelling or its case therefore changes the
        /// bytes the host receives for that function.
        /// </summary>
        static readonly byte[] FnGetChartBkColor = PlugIn.ABHost.StringToByteArray("GETCHARTBKCOLOR");
        static readonly byte[] FnSetChartBkColor = PlugIn.ABHost.StringToByteArray("SETCHARTBKCOLOR");
        static readonly byte[] FnColorHsb = PlugIn.ABHost.StringToByteArray("COLORHSB");
        static readonly byte[] FnColorRgb = PlugIn.ABHost.StringToByteArray("COLORRGB");
        static readonly byte[] FnColorBlend = PlugIn.ABHost.StringToByteArray("COLORBLEND");
        static readonly byte[] FnSetChartOptions = PlugIn.ABHost.StringToByteArray("SetChartOptions");
        static readonly byte[] FnSetGradientFill = PlugIn.ABHost.StringToByteArray("SetGradientFill");
        static readonly byte[] FnGfxArc = PlugIn.ABHost.StringToByteArray("GfxArc");
        static readonly byte[] FnGfxChord = PlugIn.ABHost.StringToByteArray("GfxChord");
        static readonly byte[] FnGfxCircle = PlugIn.ABHost.StringToByteArray("GfxCircle");
        static readonly byte[] FnGfxDrawText = PlugIn.ABHost.StringToByteArray("GfxDrawText");
        static readonly byte[] FnGfxEllipse = PlugIn.ABHost.StringToByteArray("GfxEllipse");
        static readonly byte[] FnGfxGradientRect = PlugIn.ABHost.StringToByteArray("GfxGradientRect");
        static readonly byte[] FnGfxLineTo = PlugIn.ABHost.StringToByteArray("GfxLineTo");
        static readonly byte[] FnGfxMoveTo = PlugIn.ABHost.StringToByteArray("GfxMoveTo");
        static readonly byte[] FnGfxPie = PlugIn.ABHost.StringToByteArray("GfxPie");
        static readonly byte[] FnGfxPolygon = PlugIn.ABHost.StringToByteArray("GfxPolygon");
        static readonly byte[] FnGfxPolyline = PlugIn.ABHost.StringToByteArray("GfxPolyline");
        static readonly byte[] FnGfxRectangle = PlugIn.ABHost.StringToByteArray("GfxRectangle");
        static readonly byte[] FnGfxRoundRect = PlugIn.ABHost.StringToByteArray("GfxRoundRect");
        static readonly byte[] FnGfxSelectFont = PlugIn.ABHost.StringToByteArray("GfxSelectFont");
        static readonly byte[] FnGfxSelectPen = PlugIn.ABHost.StringToByteArray("GfxSelectPen");
        static readonly byte[] FnGfxSelectSolidBrush = PlugIn.ABHost.StringToByteArray("GfxSelectSolidBrush");
        static readonly byte[] FnGfxSetBkColor = PlugIn.ABHost.StringToByteArray("GfxSetBkColor");
        static readonly byte[] FnGfxSetBkMode = PlugIn.ABHost.StringToByteArray("GfxSetBkMode");
        static readonly byte[] FnGfxSetOverlayMode = PlugIn.ABHost.StringToByteArray("GfxSetOverlayMode");
        static readonly byte[] FnGfxSetPixel = PlugIn.ABHost.StringToByteArray("GfxSetPixel");
        static readonly byte[] FnGfxSetTextAlign = PlugIn.ABHost.StringToByteArray("GfxSetTextAlign");
        static readonly byte[] FnGfxSetTextColor = PlugIn.ABHost.StringToByteArray("GfxSetTextColor");
        static readonly byte[] FnGfxTextOut = PlugIn.ABHost.StringToByteArray("GfxTextOut");
        static readonly byte[] FnGfxSetCoordsMode = PlugIn.ABHost.StringToByteArray("GfxSetCoordsMode");
        static readonly byte[] FnGfxGetTextWidth = PlugIn.ABHost.StringToByteArray("GfxGetTextWidth");
        static readonly byte[] FnGfxSetZOrder = PlugIn.ABHost.StringToByteArray("GfxSetZOrder");
        static readonly byte[] FnGfxSelectHatchBrush = PlugIn.ABHost.StringToByteArray("GfxSelectHatchBrush");
        static readonly byte[] FnGfxSelectStockObject = PlugIn.ABHost.StringToByteArray("GfxSelectStockObject");
        /// <summary>
        /// These name fields serve the plotting overloads near the end of the class. Plot,
        /// PlotForeign and PlotOHLC choose how many wrapped arguments accompany these names
        /// according to the host version.
        /// </summary>
        static readonly byte[] FnPlot = PlugIn.ABHost.StringToByteArray("PLOT");
        static readonly byte[] FnPlotForeign = PlugIn.ABHost.StringToByteArray("PLOTFOREIGN");
        static readonly byte[] FnPlotGrid = PlugIn.ABHost.StringToByteArray("PLOTGRID");
        static readonly byte[] FnPlotOHLC = PlugIn.ABHost.StringToByteArray("PLOTOHLC");
        static readonly byte[] FnPlotShapes = PlugIn.ABHost.StringToByteArray("PLOTSHAPES");
        static readonly byte[] FnPlotText = PlugIn.ABHost.StringToByteArray("PLOTTEXT");
        static readonly byte[] FnPlotTextSetFont = PlugIn.ABHost.StringToByteArray("PLOTTEXTSETFONT");
        static readonly byte[] FnPlotVAPOverlay = PlugIn.ABHost.StringToByteArray("PLOTVAPOVERLAY");
        static readonly byte[] FnPlotVAPOverlayA = PlugIn.ABHost.StringToByteArray("PLOTVAPOVERLAYA");


        /// <summary>
        /// Unlike most Color overloads below, the Color is passed straight to an ATVar constructor
        /// without a float or int cast. The wrapped value is therefore whatever the Color-accepting
        /// ATVar constructor produces.
        /// </summary>
        public static void SetBarFillColor(Color color)
        {
            PlugIn.ABHost.CallFunction(FnSetBarFillColor, new ATVar(color));
        }

        /// <summary>
        /// A single numeric colour is wrapped as a float ATVar and sent as the only argument.
        /// </summary>
        public static void SetBarFillColor(float color)
        {
            PlugIn.ABHost.CallFunction(FnSetBarFillColor, new ATVar(color));
        }

        /// <summary>
        /// The whole array is wrapped as one ATVar argument, so the host receives every element in
        /// a single call rather than one scalar colour.
        /// </summary>
        public static void SetBarFillColor(ATArray color)
        {
            PlugIn.ABHost.CallFunction(FnSetBarFillColor, new ATVar(color));
        }

        /// <summary>
        /// Reuses topColor as the title background and leaves both y bounds as ATFloat.Null. For
        /// example, a call with (a, b) forwards (a, b, a, Null, Null) to the five-argument
        /// overload, where the version check runs.
        /// </summary>
        public static void SetChartBkGradientFill(float topColor, float bottomColor)
        {
            SetChartBkGradientFill(topColor, bottomColor, topColor, ATFloat.Null, ATFloat.Null);
        }

        /// <summary>
        /// Fills both y bounds with ATFloat.Null and forwards to the five-argument overload. The
        /// version check therefore stays in one place.
        /// </summary>
        public static void SetChartBkGradientFill(float topColor, float bottomColor, float titleBkColor)
        {
            SetChartBkGradientFill(topColor, bottomColor, titleBkColor, ATFloat.Null, ATFloat.Null);
        }
        /// <summary>
        /// Only maxy is filled, with ATFloat.Null, before forwarding to the five-argument overload.
        /// </summary>
        public static void SetChartBkGradientFill(float topColor, float bottomColor, float titleBkColor, float miny) {
            SetChartBkGradientFill(topColor, bottomColor, titleBkColor, miny, ATFloat.Null);
        }
        /// <summary>
        /// All float overloads end here. At abVersion 5.25 or higher, all five values are sent.
        /// Below that, only the three colours go out, so miny and maxy are silently dropped. For
        /// example, at 5.20 a call with explicit bounds sends just topColor, bottomColor and
        /// titleBkColor.
        /// </summary>
        public static void SetChartBkGradientFill(float topColor, float bottomColor, float titleBkColor, float miny, float maxy) {
            // AFL: SetChartBkGradientFill( sc.GetColorValue(), sc.GetColorValue(), sc.GetColorValue(), sc.GetValue(), sc.GetValue() )

            if (PlugIn.ABHost.abVersion >= 5.25f) {
                PlugIn.ABHost.CallFunction(FnSetChartBkGradientFill, new ATVar(topColor),
                                           new ATVar(bottomColor), new ATVar(titleBkColor),
                                           new ATVar(miny), new ATVar(maxy));
            } else {
                PlugIn.ABHost.CallFunction(FnSetChartBkGradientFill, new ATVar(topColor),
                                           new ATVar(bottomColor), new ATVar(titleBkColor));
            }
        }

        /// <summary>
        /// Each Color overload casts its colours to float and funnels into the float five-argument
        /// overload. The abVersion branch is therefore shared rather than repeated. As in the float
        /// form, the two-colour variant copies topColor into the title background slot.
        /// </summary>
        public static void SetChartBkGradientFill(Color topColor, Color bottomColor)
        {
            SetChartBkGradientFill((float)topColor, (float)bottomColor, (float)topColor, ATFloat.Null, ATFloat.Null);
        }

        /// <summary>
        /// Casts all three colours to float and passes ATFloat.Null for both y bounds.
        /// </summary>
        public static void SetChartBkGradientFill(Color topColor, Color bottomColor, Color titleBkColor)
        {
            SetChartBkGradientFill((float)topColor, (float)bottomColor, (float)titleBkColor, ATFloat.Null, ATFloat.Null);
        }

        /// <summary>
        /// Casts the colours to float, keeps miny, and sets maxy to ATFloat.Null before reaching
        /// the version-checked overload.
        /// </summary>
        public static void SetChartBkGradientFill(Color topColor, Color bottomColor, Color titleBkColor, float miny)
        {
            SetChartBkGradientFill((float)topColor, (float)bottomColor, (float)titleBkColor, miny, ATFloat.Null);
        }

        /// <summary>
        /// Casts the three colours to float and passes both bounds unchanged, so the host version
        /// alone decides whether the bounds are sent.
        /// </summary>
        public static void SetChartBkGradientFill(Color topColor, Color bottomColor, Color titleBkColor, float miny, float maxy)
        {
            SetChartBkGradientFill((float)topColor, (float)bottomColor, (float)titleBkColor, miny, maxy);
        }

        /// <summary>
        /// Calls the host with no arguments and converts the returned ATVar to a float through
        /// GetFloat. That float is the colour value the caller gets back.
        /// </summary>
        public static float GetChartBkColor()
        {
            return PlugIn.ABHost.CallFunction(FnGetChartBkColor).GetFloat();
        }

        /// <summary>
        /// The Color is cast to float before wrapping, so the host receives the enum's numeric
        /// value as a float argument.
        /// </summary>
        public static void SetChartBkColor(Color color)
        {
            PlugIn.ABHost.CallFunction(FnSetChartBkColor, new ATVar((float)color));
        }

        /// <summary>
        /// Wraps an already numeric colour and sends it as the only argument.
        /// </summary>
        public static void SetChartBkColor(float color)
        {
            PlugIn.ABHost.CallFunction(FnSetChartBkColor, new ATVar(color));
        }

        /// <summary>
        /// The three scalars are wrapped in order (hue, saturation, brightness), and the host
        /// result is reduced to a float with GetFloat.
        /// </summary>
        public static float ColorHsb(float hue, float saturation, float brightness)
        {
            ATVar val = PlugIn.ABHost.CallFunction(FnColorHsb, new ATVar(hue), new ATVar(saturation), new ATVar(brightness));
            return val.GetFloat();
        }

        /// <summary>
        /// The array form sends three array arguments but still returns the result through
        /// GetFloat. The caller therefore receives a single float, not an ATArray.
        /// </summary>
        public static float ColorHsb(ATArray hue, ATArray saturation, ATArray brightness)
        {
            ATVar val = PlugIn.ABHost.CallFunction(FnColorHsb, new ATVar(hue), new ATVar(saturation), new ATVar(brightness));
            return val.GetFloat();
        }

        /// <summary>
        /// The channels go to the host in red, green, blue order. The reply is converted with
        /// GetFloat so it can be passed to the other float colour parameters in this class.
        /// </summary>
        public static float ColorRgb(float red, float green, float blue)
        {
            ATVar val = PlugIn.ABHost.CallFunction(FnColorRgb, new ATVar(red), new ATVar(green), new ATVar(blue));
            return val.GetFloat();
        }
        
        /// <summary>
        /// As with ColorHsb, the array arguments are sent as-is while the return value is read back
        /// as one float through GetFloat.
        /// </summary>
        public static float ColorRgb(ATArray red, ATArray green, ATArray blue)
        {
            ATVar val = PlugIn.ABHost.CallFunction(FnColorRgb, new ATVar(red), new ATVar(green), new ATVar(blue));
            return val.GetFloat();
        }

        /// <summary>
        /// Omitting the factor means 0.5, so the call becomes ColorBlend(fromColor, toColor, 0.5f).
        /// </summary>
        public static float ColorBlend(float fromColor, float toColor)
        {
            return ColorBlend(fromColor, toColor, 0.5f);
        }

        /// <summary>
        /// Sends both colours and the factor in that order and returns the host result as a float.
        /// </summary>
        public static float ColorBlend(float fromColor, float toColor, float factor)
        {
            ATVar val = PlugIn.ABHost.CallFunction(FnColorBlend, new ATVar(fromColor), new ATVar(toColor), new ATVar(factor));
            return val.GetFloat();
        }

        /// <summary>
        /// Supplies the 0.5 factor and stays on the Color overload, which performs the float casts.
        /// </summary>
        public static float ColorBlend(Color fromColor, Color toColor)
        {
            return ColorBlend(fromColor, toColor, 0.5f);
        }

        /// <summary>
        /// Both colours are cast to float before wrapping. The factor is passed unchanged and the
        /// result is returned through GetFloat.
        /// </summary>
        public static float ColorBlend(Color fromColor, Color toColor, float factor)
        {
            ATVar val = PlugIn.ABHost.CallFunction(FnColorBlend, new ATVar((float)fromColor), new ATVar((float)toColor), new ATVar(factor));
            return val.GetFloat();
        }

        /// <summary>
        /// The host always receives exactly six arguments from SetChartOptions. Every shorter
        /// overload pads the missing trailing slots rather than sending fewer values.
        /// </summary>
        public static void SetChartOptions(float mode, float flags, float gridFlags, float ymin, float ymax, float blankbars)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar(mode), new ATVar(flags), new ATVar(gridFlags), new ATVar(ymin), new ATVar(ymax), new ATVar(blankbars));
        }

        /// <summary>
        /// blankbars is padded with 0, so (m, f, g, lo, hi) sends (m, f, g, lo, hi, 0).
        /// </summary>
        public static void SetChartOptions(float mode, float flags, float gridFlags, float ymin, float ymax)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar(mode), new ATVar(flags), new ATVar(gridFlags), new ATVar(ymin), new ATVar(ymax), new ATVar(0f));
        }

        /// <summary>
        /// Both ymax and blankbars are sent as 0 when only ymin is given.
        /// </summary>
        public static void SetChartOptions(float mode, float flags, float gridFlags, float ymin)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar(mode), new ATVar(flags), new ATVar(gridFlags), new ATVar(ymin), new ATVar(0f), new ATVar(0f));
        }

        /// <summary>
        /// With gridFlags supplied explicitly, it is passed as given, and the three trailing
        /// numbers are sent as 0.
        /// </summary>
        public static void SetChartOptions(float mode, float flags, float gridFlags)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar(mode), new ATVar(flags), new ATVar(gridFlags), new ATVar(0f), new ATVar(0f), new ATVar(0f));
        }

        /// <summary>
        /// When gridFlags is omitted, the fixed value 256 is sent rather than 0. For example,
        /// SetChartOptions(2, 4) sends (2, 4, 256, 0, 0, 0). Supplying 0 explicitly through the
        /// three-argument overload therefore behaves differently from omitting it.
        /// </summary>
        public static void SetChartOptions(float mode, float flags)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar(mode), new ATVar(flags), new ATVar(256f), new ATVar(0f), new ATVar(0f), new ATVar(0f));
        }

        /// <summary>
        /// flags defaults to 0, gridFlags to 256, and the numeric range and blankbars to 0.
        /// </summary>
        public static void SetChartOptions(float mode)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar(mode), new ATVar(0f), new ATVar(256f), new ATVar(0f), new ATVar(0f), new ATVar(0f));
        }

        /// <summary>
        /// The parameterless form sends (0, 0, 256, 0, 0, 0).
        /// </summary>
        public static void SetChartOptions()
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar(0f), new ATVar(0f), new ATVar(256f), new ATVar(0f), new ATVar(0f), new ATVar(0f));
        }
        
        /// <summary>
        /// The enum overloads cast mode, flags and grid to float, so the host receives the enum's
        /// numeric values. Otherwise they match the float overloads slot for slot.
        /// </summary>
        public static void SetChartOptions(ChartOptionMode mode, ChartOptionFlag flags, ChartOptionGrid grid, float ymin, float ymax, float blankbars)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar((float)mode), new ATVar((float)flags), new ATVar((float)grid), new ATVar(ymin), new ATVar(ymax), new ATVar(blankbars));
        }

        /// <summary>
        /// blankbars is padded with 0 after the cast enum values and the given range.
        /// </summary>
        public static void SetChartOptions(ChartOptionMode mode, ChartOptionFlag flags, ChartOptionGrid grid, float ymin, float ymax)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar((float)mode), new ATVar((float)flags), new ATVar((float)grid), new ATVar(ymin), new ATVar(ymax), new ATVar(0f));
        }

        /// <summary>
        /// ymax and blankbars are padded with 0.
        /// </summary>
        public static void SetChartOptions(ChartOptionMode mode, ChartOptionFlag flags, ChartOptionGrid grid, float ymin)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar((float)mode), new ATVar((float)flags), new ATVar((float)grid), new ATVar(ymin), new ATVar(0f), new ATVar(0f));
        }

        /// <summary>
        /// An explicit grid enum is cast and sent, and the remaining three numbers are 0.
        /// </summary>
        public static void SetChartOptions(ChartOptionMode mode, ChartOptionFlag flags, ChartOptionGrid grid)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar((float)mode), new ATVar((float)flags), new ATVar((float)grid), new ATVar(0f), new ATVar(0f), new ATVar(0f));
        }

        /// <summary>
        /// Omitting grid sends 256 in its slot, the same as the float overload with two arguments.
        /// </summary>
        public static void SetChartOptions(ChartOptionMode mode, ChartOptionFlag flags)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar((float)mode), new ATVar((float)flags), new ATVar(256f), new ATVar(0f), new ATVar(0f), new ATVar(0f));
        }

        /// <summary>
        /// flags is sent as 0 and grid as 256, with zeros for the rest.
        /// </summary>
        public static void SetChartOptions(ChartOptionMode mode)
        {
            PlugIn.ABHost.CallFunction(FnSetChartOptions, new ATVar((float)mode), new ATVar(0f), new ATVar(256f), new ATVar(0f), new ATVar(0f), new ATVar(0f));
        }

        /// <summary>
        /// All three Color arguments are cast to float, while baseLine is passed unchanged. The
        /// host always gets four values.
        /// </summary>
        public static void SetGradientFill(Color topColor, Color bottomColor, float baseLine, Color baseLineColor)
        {
            PlugIn.ABHost.CallFunction(FnSetGradientFill, new ATVar((float)topColor), new ATVar((float)bottomColor), new ATVar(baseLine), new ATVar((float)baseLineColor));
        }

        /// <summary>
        /// An omitted baseline colour becomes Color.Default before the four-argument Color overload
        /// applies the float casts.
        /// </summary>
        public static void SetGradientFill(Color topColor, Color bottomColor, float baseLine)
        {
            SetGradientFill(topColor, bottomColor, baseLine, Color.Default);
        }

        /// <summary>
        /// The baseline is set to ATFloat.Null and its colour to Color.Default.
        /// </summary>
        public static void SetGradientFill(Color topColor, Color bottomColor)
        {
            SetGradientFill(topColor, bottomColor, ATFloat.Null, Color.Default);
        }

        /// <summary>
        /// The float overload passes all four numbers straight through without conversion.
        /// </summary>
        public static void SetGradientFill(float topColor, float bottomColor, float baseLine, float baseLineColor)
        {
            PlugIn.ABHost.CallFunction(FnSetGradientFill, new ATVar(topColor), new ATVar(bottomColor), new ATVar(baseLine), new ATVar(baseLineColor));
        }

        /// <summary>
        /// In the float family, an omitted baseline colour is sent as -1, whereas the Color family
        /// uses Color.Default. The two short forms therefore do not share a default expression.
        /// </summary>
        public static void SetGradientFill(float topColor, float bottomColor, float baseLine)
        {
            SetGradientFill(topColor, bottomColor, baseLine, -1f);
        }

        /// <summary>
        /// The baseline becomes ATFloat.Null and the baseline colour -1 before the four-argument
        /// float overload is called.
        /// </summary>
        public static void SetGradientFill(float topColor, float bottomColor)
        {
            SetGradientFill(topColor, bottomColor, ATFloat.Null, -1f);
        }

        /// <summary>
        /// The eight coordinates are wrapped in parameter order, as four x, y pairs. No range or
        /// ordering check is made before the call.
        /// </summary>
        public static void GfxArc(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
            PlugIn.ABHost.CallFunction(FnGfxArc, new ATVar(x1), new ATVar(y1), new ATVar(x2), new ATVar(y2), new ATVar(x3), new ATVar(y3), new ATVar(x4), new ATVar(y4));
        }

        /// <summary>
        /// Uses the same eight-coordinate layout as GfxArc, sent unchanged to the chord function.
        /// </summary>
        public static void GfxChord(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
            PlugIn.ABHost.CallFunction(FnGfxChord, new ATVar(x1), new ATVar(y1), new ATVar(x2), new ATVar(y2), new ATVar(x3), new ATVar(y3), new ATVar(x4), new ATVar(y4));
        }

        /// <summary>
        /// Sends the centre x, y and the radius as three float arguments.
        /// </summary>
        public static void GfxCircle(float x1, float y1, float radius)
        {
            PlugIn.ABHost.CallFunction(FnGfxCircle, new ATVar(x1), new ATVar(y1), new ATVar(radius));
        }

        /// <summary>
        /// Sends the text, the four rectangle edges and a numeric format, six arguments in all.
        /// </summary>
        public static void GfxDrawText(string text, float left, float top, float right, float bottom, float format)
        {
            PlugIn.ABHost.CallFunction(FnGfxDrawText, new ATVar(text), new ATVar(left), new ATVar(top), new ATVar(right), new ATVar(bottom), new ATVar(format));
        }

        /// <summary>
        /// The format enum is cast to int before wrapping, so the host receives the enum's integer
        /// value in the sixth slot.
        /// </summary>
        public static void GfxDrawText(string text, float left, float top, float right, float bottom, GfxDrawTAlign format)
        {
            PlugIn.ABHost.CallFunction(FnGfxDrawText, new ATVar(text), new ATVar(left), new ATVar(top), new ATVar(right), new ATVar(bottom), new ATVar((int)format));
        }

        /// <summary>
        /// Without a format, 0 is sent, keeping the argument count at six.
        /// </summary>
        public static void GfxDrawText(string text, float left, float top, float right, float bottom)
        {
            PlugIn.ABHost.CallFunction(FnGfxDrawText, new ATVar(text), new ATVar(left), new ATVar(top), new ATVar(right), new ATVar(bottom), new ATVar(0f));
        }

        /// <summary>
        /// Sends the two corner points in order with no normalisation of which corner is larger.
        /// </summary>
        public static void GfxEllipse(float x1, float y1, float x2, float y2)
        {
            PlugIn.ABHost.CallFunction(FnGfxEllipse, new ATVar(x1), new ATVar(y1), new ATVar(x2), new ATVar(y2));
        }

        /// <summary>
        /// Sends the rectangle followed by the start and end colours as floats.
        /// </summary>
        public static void GfxGradientRect(float x1, float y1, float x2, float y2, float fromColor, float toColor)
        {
            PlugIn.ABHost.CallFunction(FnGfxGradientRect, new ATVar(x1), new ATVar(y1), new ATVar(x2), new ATVar(y2), new ATVar(fromColor), new ATVar(toColor));
        }

        /// <summary>
        /// The colours are cast to int here, unlike SetChartBkColor and SetGradientFill, which cast
        /// Color to float. A different ATVar constructor is therefore used for the same colour
        /// values.
        /// </summary>
        public static void GfxGradientRect(float x1, float y1, float x2, float y2, Color fromColor, Color toColor)
        {
            PlugIn.ABHost.CallFunction(FnGfxGradientRect, new ATVar(x1), new ATVar(y1), new ATVar(x2), new ATVar(y2), new ATVar((int)fromColor), new ATVar((int)toColor));
        }

        /// <summary>
        /// Sends only the target point. Any starting position comes from earlier drawing calls on
        /// the host side.
        /// </summary>
        public static void GfxLineTo(float x, float y)
        {
            PlugIn.ABHost.CallFunction(FnGfxLineTo, new ATVar(x), new ATVar(y));
        }

        /// <summary>
        /// Sends the point as two float arguments and returns nothing.
        /// </summary>
        public static void GfxMoveTo(float x, float y)
        {
            PlugIn.ABHost.CallFunction(FnGfxMoveTo, new ATVar(x), new ATVar(y));
        }

        /// <summary>
        /// Uses the same eight-coordinate argument layout as GfxArc and GfxChord.
        /// </summary>
        public static void GfxPie(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
            PlugIn.ABHost.CallFunction(FnGfxPie, new ATVar(x1), new ATVar(y1), new ATVar(x2), new ATVar(y2), new ATVar(x3), new ATVar(y3), new ATVar(x4), new ATVar(y4));
        }

        /// <summary>
        /// Two points are required, and up to ten more x, y pairs can follow through xy. The host
        /// always gets a fixed block of 24 arguments. Passing null explicitly for xy throws a
        /// NullReferenceException at the first Length check.
        /// </summary>
        public static void GfxPolygon(float x1, float y1, float x2, float y2, params float[] xy)
        {
            // An odd count cannot form complete pairs. For example, xy = {5, 6, 7} has length 3
            // and throws ArgumentException before anything is sent.
            if ((xy.Length % 2) != 0)
                throw new ArgumentException("Invalid number of arguments of GfxPolygon call.");
            // 20 extra values fill exactly slots 4 to 23 of the fixed array. At most 12 points are
            // sent, and 22 extra values are rejected.
            if (xy.Length > 20)
                throw new ArgumentException("Too many parameters of GfxPolygon call.");

            // The array size is fixed at 24 regardless of the point count, so the host sees the
            // same argument count on every call.
            ATVar[] val = new ATVar[24];
            val[0] = new ATVar(x1);
            val[1] = new ATVar(y1);
            val[2] = new ATVar(x2);
            val[3] = new ATVar(y2);
            // Extra coordinates are copied in order starting at slot 4, directly after the two
            // required points.
            for (int i = 0; i < xy.Length; i++)
            {
                val[4 + i] = new ATVar(xy[i]);
            }
            // Unused slots are filled with ATVar.Null. For example, xy of length 6 fills slots 4
            // to 9, and slots 10 to 23 get ATVar.Null.
            for (int i = 4 + xy.Length; i < 24; i++)
            {
                val[i] = ATVar.Null;
            }
            // The whole 24-slot array is passed as the argument list, including the ATVar.Null
            // padding.
            PlugIn.ABHost.CallFunction(FnGfxPolygon, val);
        }

        /// <summary>
        /// Applies the same even-count rule, the same limit of 20 extra values and the same 24-slot
        /// padding as GfxPolygon, but sends them to the polyline function. The exception messages
        /// differ slightly between the two methods.
        /// </summary>
        public static void GfxPolyline(float x1, float y1, float x2, float y2, params float[] xy)
        {
            if ((xy.Length % 2) != 0)
                throw new ArgumentException("Invalid number of arguments of GfxPolyline call.");
            if (xy.Length > 20)
                throw new ArgumentException("Too many arguments of GfxPolyline call.");

            // Fixed 24-slot buffer: four required coordinates, up to twenty optional ones, and
            // ATVar.Null for the rest.
            ATVar[] val = new ATVar[24];
            val[0] = new ATVar(x1);
            val[1] = new ATVar(y1);
            val[2] = new ATVar(x2);
            val[3] = new ATVar(y2);
            for (int i = 0; i < xy.Length; i++)
            {
                val[4 + i] = new ATVar(xy[i]);
            }
            // Padding starts right after the last copied value. With no extra pairs, slots 4 to 23
            // are all ATVar.Null.
            for (int i = 4 + xy.Length; i < 24; i++)
            {
                val[i] = ATVar.Null;
            }
            PlugIn.ABHost.CallFunction(FnGfxPolyline, val);
        }

        /// <summary>
        /// Sends the two corners unchanged as four float arguments.
        /// </summary>
        public static void GfxRectangle(float x1, float y1, float x2, float y2)
        {
            PlugIn.ABHost.CallFunction(FnGfxRectangle, new ATVar(x1), new ATVar(y1), new ATVar(x2), new ATVar(y2));
        }

        /// <summary>
        /// Sends the rectangle corners followed by the third x, y pair, six values in all.
        /// </summary>
        public static void GfxRoundRect(float x1, float y1, float x2, float y2, float x3, float y3)
        {
            PlugIn.ABHost.CallFunction(FnGfxRoundRect, new ATVar(x1), new ATVar(y1), new ATVar(x2), new ATVar(y2), new ATVar(x3), new ATVar(y3));
        }

        /// <summary>
        /// Font Name
        /// &gt; 0 - Character height
        /// &lt;0 - Character cell height (per EM square)
        /// 
        /// Recommended value:
        /// 
        /// -8.5  = 6pt
        /// -11.5 = 8pt
        /// -14.4 = 10pt
        /// -17.0 = 12pt
        /// -19.7 = 14pt
        /// -22.7 = 16pt
        /// -25.4 = 18pt
        /// -29.4 = 20pt 
        /// </summary>
        public static void GfxSelectFont(string facename, float pointsize, float weight, float italic, float underline, float orientation)
        {
            // All six font parameters are sent, with the orientation supplied by the caller.
            PlugIn.ABHost.CallFunction(FnGfxSelectFont, new ATVar(facename), new ATVar(pointsize), new ATVar(weight), new ATVar(italic), new ATVar(underline), new ATVar(orientation));
        }

        /// <summary>
        /// Orientation is sent as 0 when omitted.
        /// </summary>
        public static void GfxSelectFont(string facename, float pointsize, float weight, float italic, float underline)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectFont, new ATVar(facename), new ATVar(pointsize), new ATVar(weight), new ATVar(italic), new ATVar(underline), new ATVar(0f));
        }

        /// <summary>
        /// Both underline and orientation are sent as 0.
        /// </summary>
        public static void GfxSelectFont(string facename, float pointsize, float weight, float italic)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectFont, new ATVar(facename), new ATVar(pointsize), new ATVar(weight), new ATVar(italic), new ATVar(0f), new ATVar(0f));
        }

        /// <summary>
        /// italic, underline and orientation are all sent as 0 after the given weight.
        /// </summary>
        public static void GfxSelectFont(string facename, float pointsize, float weight)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectFont, new ATVar(facename), new ATVar(pointsize), new ATVar(weight), new ATVar(0f), new ATVar(0f), new ATVar(0f));
        }

        /// <summary>
        /// An omitted weight is sent as 400, with the three flags and orientation as 0. For
        /// example, GfxSelectFont("Arial", -11.5f) sends ("Arial", -11.5, 400, 0, 0, 0).
        /// </summary>
        public static void GfxSelectFont(string facename, float pointsize)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectFont, new ATVar(facename), new ATVar(pointsize), new ATVar(400f), new ATVar(0f), new ATVar(0f), new ATVar(0f));
        }
        
        /// <summary>
        /// Sends colour, width and a numeric pen style, three arguments in all.
        /// </summary>
        public static void GfxSelectPen(float color, float width, float penStyle)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectPen, new ATVar(color), new ATVar(width), new ATVar(penStyle));
        }

        /// <summary>
        /// The pen style enum is cast to int before wrapping.
        /// </summary>
        public static void GfxSelectPen(float color, float width, GfxPenStyle penStyle)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectPen, new ATVar(color), new ATVar(width), new ATVar((int)penStyle));
        }

        /// <summary>
        /// Both the Color and the pen style are cast to int here.
        /// </summary>
        public static void GfxSelectPen(Color color, float width, GfxPenStyle penStyle)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectPen, new ATVar((int)color), new ATVar(width), new ATVar((int)penStyle));
        }

        /// <summary>
        /// An omitted pen style is sent as 0.
        /// </summary>
        public static void GfxSelectPen(float color, float width)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectPen, new ATVar(color), new ATVar(width), new ATVar(0f));
        }

        /// <summary>
        /// The Color is cast to int, and the pen style defaults to 0.
        /// </summary>
        public static void GfxSelectPen(Color color, float width)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectPen, new ATVar((int)color), new ATVar(width), new ATVar(0f));
        }

        /// <summary>
        /// An omitted width is sent as 1 and the style as 0, so GfxSelectPen(c) sends (c, 1, 0).
        /// </summary>
        public static void GfxSelectPen(float color)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectPen, new ATVar(color), new ATVar(1f), new ATVar(0f));
        }

        /// <summary>
        /// Casts the Color to int, then sends width 1 and style 0.
        /// </summary>
        public static void GfxSelectPen(Color color)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectPen, new ATVar((int)color), new ATVar(1f), new ATVar(0f));
        }

        /// <summary>
        /// Sends a single numeric colour.
        /// </summary>
        public static void GfxSelectSolidBrush(float color)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectSolidBrush, new ATVar(color));
        }

        /// <summary>
        /// The Color is cast to int before being sent as the only argument.
        /// </summary>
        public static void GfxSelectSolidBrush(Color color)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectSolidBrush, new ATVar((int)color));
        }

        /// <summary>
        /// Sends a numeric background colour as the only argument.
        /// </summary>
        public static void GfxSetBkColor(float color)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetBkColor, new ATVar(color));
        }

        /// <summary>
        /// Casts the Color to int, matching the other Gfx Color overloads.
        /// </summary>
        public static void GfxSetBkColor(Color color)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetBkColor, new ATVar((int)color));
        }

        /// <summary>
        /// Sends the mode number unchanged.
        /// </summary>
        public static void GfxSetBkMode(float bkmode)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetBkMode, new ATVar(bkmode));
        }

        /// <summary>
        /// The GfxBkMode enum is cast to int before wrapping.
        /// </summary>
        public static void GfxSetBkMode(GfxBkMode bkmode)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetBkMode, new ATVar((int)bkmode));
        }

        /// <summary>
        /// Marked Obsolete, so callers get a compiler warning. The method itself sends mode 0.
        /// </summary>
        [Obsolete()]
        public static void GfxSetOverlayMode()
        {
            PlugIn.ABHost.CallFunction(FnGfxSetOverlayMode, new ATVar(0f));
        }

        /// <summary>
        /// Sends the numeric overlay mode unchanged.
        /// </summary>
        public static void GfxSetOverlayMode(float mode)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetOverlayMode, new ATVar(mode));
        }

        /// <summary>
        /// The overlay enum is cast to int before wrapping.
        /// </summary>
        public static void GfxSetOverlayMode(GfxOverLayMode mode)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetOverlayMode, new ATVar((int)mode));
        }

        /// <summary>
        /// Sends the pixel position followed by the numeric colour.
        /// </summary>
        public static void GfxSetPixel(float x, float y, float color)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetPixel, new ATVar(x), new ATVar(y), new ATVar(color));
        }

        /// <summary>
        /// Casts the Color to int for the third argument.
        /// </summary>
        public static void GfxSetPixel(float x, float y, Color color)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetPixel, new ATVar(x), new ATVar(y), new ATVar((int)color));
        }

        /// <summary>
        /// Sends the numeric alignment value unchanged.
        /// </summary>
        public static void GfxSetTextAlign(float align)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetTextAlign, new ATVar(align));
        }

        /// <summary>
        /// The alignment enum is cast to int before wrapping.
        /// </summary>
        public static void GfxSetTextAlign(GfxTextAlign align)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetTextAlign, new ATVar((int)align));
        }
        
        /// <summary>
        /// Sends a numeric text colour as the only argument.
        /// </summary>
        public static void GfxSetTextColor(float color)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetTextColor, new ATVar(color));
        }

        /// <summary>
        /// Casts the Color to int before sending it.
        /// </summary>
        public static void GfxSetTextColor(Color color)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetTextColor, new ATVar((int)color));
        }

        /// <summary>
        /// Sends the text first, then its x and y position.
        /// </summary>
        public static void GfxTextOut(string text, float x, float y)
        {
            PlugIn.ABHost.CallFunction(FnGfxTextOut, new ATVar(text), new ATVar(x), new ATVar(y));
        }

        /// <summary>
        /// Sends the numeric coordinate mode as the only argument.
        /// </summary>
        public static void GfxSetCoordsMode(float mode)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetCoordsMode, new ATVar(mode));
        }

        /// <summary>
        /// Sends the text and returns the host result converted with GetFloat, so the width comes
        /// back as a float.
        /// </summary>
        public static float GfxGetTextWidth(string text)
        {
            ATVar val = PlugIn.ABHost.CallFunction(FnGfxGetTextWidth, new ATVar(text));
            return val.GetFloat();
        }

        /// <summary>
        /// Sends the layer number unchanged.
        /// </summary>
        public static void GfxSetZOrder(float layer)
        {
            PlugIn.ABHost.CallFunction(FnGfxSetZOrder, new ATVar(layer));
        }

        /// <summary>
        /// Sends the colour and hatch style as two float arguments.
        /// </summary>
        public static void GfxSelectHatchBrush(float color, float style)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectHatchBrush, new ATVar(color), new ATVar(style));
        }

        /// <summary>
        /// Color and Style are passed to ATVar without casts, so their wrapped form depends on the
        /// ATVar constructors that accept those enums.
        /// </summary>
        public static void GfxSelectHatchBrush(Color color, Style style)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectHatchBrush, new ATVar(color), new ATVar(style));
        }

        /// <summary>
        /// Sends the numeric stock-object selector as the only argument.
        /// </summary>
        public static void GfxSelectStockObject(float style)
        {
            PlugIn.ABHost.CallFunction(FnGfxSelectStockObject, new ATVar(style));
        }

        /// <param name="color">Plot color. Use colorDefault to change color with each call</param>
        /// <param name="style">Plot stuyle. Use colorwise() or styleThick on the second style</param>
        /// <param name="width">Line thickness (0.5, 1.0, 1.5, 2.0, etc) Available # AB 4.30, old version will ignore it.</param>
        public static void Plot(ATArray array, string plotName, float color, float style, float min, float max, float xShift, float zOrder, float width)
        {
            // Version gate: above 5.51, all nine values are sent. Above 5.20, width is dropped and
            // eight are sent. Otherwise, zOrder and width are both dropped. The comparisons are
            // strict, so an abVersion of exactly 5.51 takes the eight-argument branch and silently
            // ignores width.
            if (PlugIn.ABHost.abVersion > 5.51f)
                PlugIn.ABHost.CallFunction(FnPlot, new ATVar(array), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder), new ATVar(width));
            else if (PlugIn.ABHost.abVersion > 5.20f)
                PlugIn.ABHost.CallFunction(FnPlot, new ATVar(array), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder));
            else
                PlugIn.ABHost.CallFunction(FnPlot, new ATVar(array), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift));
        }

        /// <summary>
        /// width is filled with 1 before entering the version-checked overload.
        /// </summary>
        public static void Plot(ATArray array, string plotName, float color, float style, float min, float max, float xShift, float zOrder)
        {
            Plot(array, plotName, color, style, min, max, xShift, zOrder, 1f);
        }

        /// <summary>
        /// zOrder becomes 0 and width 1.
        /// </summary>
        public static void Plot(ATArray array, string plotName, float color, float style, float min, float max, float xShift)
        {
            Plot(array, plotName, color, style, min, max, xShift, 0f, 1f);
        }

        /// <summary>
        /// xShift and zOrder become 0, and width 1.
        /// </summary>
        public static void Plot(ATArray array, string plotName, float color, float style, float min, float max)
        {
            Plot(array, plotName, color, style, min, max, 0f, 0f, 1f);
        }

        /// <summary>
        /// max is set to ATFloat.Null, while the later slots get 0, 0 and 1.
        /// </summary>
        public static void Plot(ATArray array, string plotName, float color, float style, float min)
        {
            Plot(array, plotName, color, style, min, ATFloat.Null, 0f, 0f, 1f);
        }

        /// <summary>
        /// Both min and max are ATFloat.Null, so Plot(a, "x", c, s) forwards (a, "x", c, s, Null,
        /// Null, 0, 0, 1).
        /// </summary>
        public static void Plot(ATArray array, string plotName, float color, float style)
        {
            Plot(array, plotName, color, style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        public static void Plot(ATArray array, string plotName, float color)
        {
            // In the float-colour family, an omitted style is sent as 1.
            Plot(array, plotName, color, 1f, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        // Color, Style enum versions

        public static void Plot(ATArray array, string plotName, Color color, Style style, float min, float max, float xShift, float zOrder, float width)
        {
            // Color and Style are cast to float and routed into the float overload, so the version
            // branch is reached from every overload in this group.
            Plot(array, plotName, (float)color, (float)style, min, max, xShift, zOrder, width);
        }

        public static void Plot(ATArray array, string plotName, Color color, Style style, float min, float max, float xShift, float zOrder)
        {
            // Casts both enums and supplies width 1.
            Plot(array, plotName, (float)color, (float)style, min, max, xShift, zOrder, 1f);
        }

        public static void Plot(ATArray array, string plotName, Color color, Style style, float min, float max, float xShift)
        {
            // Casts both enums, then supplies zOrder 0 and width 1.
            Plot(array, plotName, (float)color, (float)style, min, max, xShift, 0f, 1f);
        }

        public static void Plot(ATArray array, string plotName, Color color, Style style, float min, float max)
        {
            // Casts both enums, with xShift 0, zOrder 0 and width 1.
            Plot(array, plotName, (float)color, (float)style, min, max, 0f, 0f, 1f);
        }

        public static void Plot(ATArray array, string plotName, Color color, Style style)
        {
            // Casts both enums and sends both bounds as ATFloat.Null.
            Plot(array, plotName, (float)color, (float)style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        /// <summary>
        /// The style is filled with the number 1 rather than a Style member, then sent through the
        /// float overload.
        /// </summary>
        public static void Plot(ATArray array, string plotName, Color color)
        {
            Plot(array, plotName, (float)color, 1f, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        // ATArray color versions

        public static void Plot(ATArray array, string plotName, ATArray color, float style, float min, float max, float xShift, float zOrder, float width)
        {
            // A per-bar colour array goes through the same three-way version gate as the float
            // overload: nine, eight or seven arguments depending on abVersion.
            if (PlugIn.ABHost.abVersion > 5.51f)
                PlugIn.ABHost.CallFunction(FnPlot, new ATVar(array), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder), new ATVar(width));
            else if (PlugIn.ABHost.abVersion > 5.20f)
                PlugIn.ABHost.CallFunction(FnPlot, new ATVar(array), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder));
            else
                PlugIn.ABHost.CallFunction(FnPlot, new ATVar(array), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift));
        }

        /// <summary>
        /// width becomes 1 before the gate.
        /// </summary>
        public static void Plot(ATArray array, string plotName, ATArray color, float style, float min, float max, float xShift, float zOrder)
        {
            Plot(array, plotName, color, style, min, max, xShift, zOrder, 1f);
        }

        /// <summary>
        /// zOrder 0 and width 1 are supplied.
        /// </summary>
        public static void Plot(ATArray array, string plotName, ATArray color, float style, float min, float max, float xShift)
        {
            Plot(array, plotName, color, style, min, max, xShift, 0f, 1f);
        }

        /// <summary>
        /// xShift 0, zOrder 0 and width 1 are supplied.
        /// </summary>
        public static void Plot(ATArray array, string plotName, ATArray color, float style, float min, float max)
        {
            Plot(array, plotName, color, style, min, max, 0f, 0f, 1f);
        }

        /// <summary>
        /// max becomes ATFloat.Null.
        /// </summary>
        public static void Plot(ATArray array, string plotName, ATArray color, float style, float min)
        {
            Plot(array, plotName, color, style, min, ATFloat.Null, 0f, 0f, 1f);
        }

        /// <summary>
        /// Both bounds become ATFloat.Null.
        /// </summary>
        public static void Plot(ATArray array, string plotName, ATArray color, float style)
        {
            Plot(array, plotName, color, style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        // Color, Style enum ATArray color versions

        public static void Plot(ATArray array, string plotName, ATArray color, Style style, float min, float max, float xShift, float zOrder, float width)
        {
            // The Style is cast to float, and the array colour passes through unchanged to the
            // version-checked overload.
            Plot(array, plotName, color, (float)style, min, max, xShift, zOrder, width);
        }

        public static void Plot(ATArray array, string plotName, ATArray color, Style style, float min, float max, float xShift, float zOrder)
        {
            // Casts the style and supplies width 1.
            Plot(array, plotName, color, (float)style, min, max, xShift, zOrder, 1f);
        }

        public static void Plot(ATArray array, string plotName, ATArray color, Style style, float min, float max, float xShift)
        {
            // Casts the style, then supplies zOrder 0 and width 1.
            Plot(array, plotName, color, (float)style, min, max, xShift, 0f, 1f);
        }

        public static void Plot(ATArray array, string plotName, ATArray color, Style style, float min, float max)
        {
            // Casts the style, then supplies xShift, zOrder and width defaults of 0, 0 and 1.
            Plot(array, plotName, color, (float)style, min, max, 0f, 0f, 1f);
        }

        public static void Plot(ATArray array, string plotName, ATArray color, Style style)
        {
            // Casts the style and sends both bounds as ATFloat.Null.
            Plot(array, plotName, color, (float)style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        public static void Plot(ATArray array, string plotName, ATArray color)
        {
            // Here an omitted style is Style.Line, whereas the float-colour overload fills the
            // number 1.
            Plot(array, plotName, color, Style.Line, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        /// <summary>
        /// The first argument is a ticker string rather than a data array. The abVersion thresholds
        /// are the same as in Plot: above 5.51 nine arguments, above 5.20 eight, otherwise seven.
        /// </summary>
        public static void PlotForeign(string ticker, string plotName, float color, float style, float min, float max, float xShift, float zOrder, float width)
        {
            if (PlugIn.ABHost.abVersion > 5.51f)
                PlugIn.ABHost.CallFunction(FnPlotForeign, new ATVar(ticker), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder), new ATVar(width));
            else if (PlugIn.ABHost.abVersion > 5.20f)
                PlugIn.ABHost.CallFunction(FnPlotForeign, new ATVar(ticker), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder));
            else
                PlugIn.ABHost.CallFunction(FnPlotForeign, new ATVar(ticker), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift));
        }

        /// <summary>
        /// width becomes 1.
        /// </summary>
        public static void PlotForeign(string ticker, string plotName, float color, float style, float min, float max, float xShift, float zOrder)
        {
            PlotForeign(ticker, plotName, color, style, min, max, xShift, zOrder, 1f);
        }

        /// <summary>
        /// zOrder 0 and width 1.
        /// </summary>
        public static void PlotForeign(string ticker, string plotName, float color, float style, float min, float max, float xShift)
        {
            PlotForeign(ticker, plotName, color, style, min, max, xShift, 0f, 1f);
        }

        /// <summary>
        /// xShift 0, zOrder 0 and width 1.
        /// </summary>
        public static void PlotForeign(string ticker, string plotName, float color, float style, float min, float max)
        {
            PlotForeign(ticker, plotName, color, style, min, max, 0f, 0f, 1f);
        }

        /// <summary>
        /// max becomes ATFloat.Null.
        /// </summary>
        public static void PlotForeign(string ticker, string plotName, float color, float style, float min)
        {
            PlotForeign(ticker, plotName, color, style, min, ATFloat.Null, 0f, 0f, 1f);
        }

        /// <summary>
        /// Both bounds become ATFloat.Null.
        /// </summary>
        public static void PlotForeign(string ticker, string plotName, float color, float style)
        {
            PlotForeign(ticker, plotName, color, style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        public static void PlotForeign(string ticker, string plotName, float color)
        {
            // An omitted style is sent as the number 1 in this float-colour form.
            PlotForeign(ticker, plotName, color, 1f, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        // Color, Style versions

        public static void PlotForeign(string ticker, string plotName, Color color, Style style, float min, float max, float xShift, float zOrder, float width)
        {
            // Both enums are cast to float and passed to the version-checked float overload.
            PlotForeign(ticker, plotName, (float)color, (float)style, min, max, xShift, zOrder, width);
        }

        public static void PlotForeign(string ticker, string plotName, Color color, Style style, float min, float max, float xShift, float zOrder)
        {
            // Casts both enums and supplies width 1.
            PlotForeign(ticker, plotName, (float)color, (float)style, min, max, xShift, zOrder, 1f);
        }

        public static void PlotForeign(string ticker, string plotName, Color color, Style style, float min, float max, float xShift)
        {
            // Casts both enums, with zOrder 0 and width 1.
            PlotForeign(ticker, plotName, (float)color, (float)style, min, max, xShift, 0f, 1f);
        }

        public static void PlotForeign(string ticker, string plotName, Color color, Style style, float min, float max)
        {
            // Casts both enums, with 0, 0 and 1 for the trailing slots.
            PlotForeign(ticker, plotName, (float)color, (float)style, min, max, 0f, 0f, 1f);
        }

        public static void PlotForeign(string ticker, string plotName, Color color, Style style)
        {
            // Casts both enums and uses ATFloat.Null for min and max.
            PlotForeign(ticker, plotName, (float)color, (float)style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        public static void PlotForeign(string ticker, string plotName, Color color)
        {
            // Stays on the Color and Style overload with Style.Line, unlike Plot's Color form,
            // which fills the number 1.
            PlotForeign(ticker, plotName, color, Style.Line, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        // ATArray color versions

        public static void PlotForeign(string ticker, string plotName, ATArray color, float style, float min, float max, float xShift, float zOrder, float width)
        {
            // The array-colour ticker form applies the same nine, eight or seven argument choice
            // by abVersion.
            if (PlugIn.ABHost.abVersion > 5.51f)
                PlugIn.ABHost.CallFunction(FnPlotForeign, new ATVar(ticker), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder), new ATVar(width));
            else if (PlugIn.ABHost.abVersion > 5.20f)
                PlugIn.ABHost.CallFunction(FnPlotForeign, new ATVar(ticker), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder));
            else
                PlugIn.ABHost.CallFunction(FnPlotForeign, new ATVar(ticker), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift));
        }

        /// <summary>
        /// width becomes 1.
        /// </summary>
        public static void PlotForeign(string ticker, string plotName, ATArray color, float style, float min, float max, float xShift, float zOrder)
        {
            PlotForeign(ticker, plotName, color, style, min, max, xShift, zOrder, 1f);
        }

        /// <summary>
        /// zOrder 0 and width 1.
        /// </summary>
        public static void PlotForeign(string ticker, string plotName, ATArray color, float style, float min, float max, float xShift)
        {
            PlotForeign(ticker, plotName, color, style, min, max, xShift, 0f, 1f);
        }

        /// <summary>
        /// xShift 0, zOrder 0 and width 1.
        /// </summary>
        public static void PlotForeign(string ticker, string plotName, ATArray color, float style, float min, float max)
        {
            PlotForeign(ticker, plotName, color, style, min, max, 0f, 0f, 1f);
        }

        /// <summary>
        /// max becomes ATFloat.Null.
        /// </summary>
        public static void PlotForeign(string ticker, string plotName, ATArray color, float style, float min)
        {
            PlotForeign(ticker, plotName, color, style, min, ATFloat.Null, 0f, 0f, 1f);
        }

        /// <summary>
        /// Both bounds become ATFloat.Null.
        /// </summary>
        public static void PlotForeign(string ticker, string plotName, ATArray color, float style)
        {
            PlotForeign(ticker, plotName, color, style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        // Color, Style enum versions
        
        public static void PlotForeign(string ticker, string plotName, ATArray color, Style style, float min, float max, float xShift, float zOrder, float width)
        {
            // The style enum is cast to float, and the colour array is passed through.
            PlotForeign(ticker, plotName, color, (float)style, min, max, xShift, zOrder, width);
        }

        public static void PlotForeign(string ticker, string plotName, ATArray color, Style style, float min, float max, float xShift, float zOrder)
        {
            // Casts the style and supplies width 1.
            PlotForeign(ticker, plotName, color, (float)style, min, max, xShift, zOrder, 1f);
        }

        public static void PlotForeign(string ticker, string plotName, ATArray color, Style style, float min, float max, float xShift)
        {
            // Casts the style, then supplies zOrder 0 and width 1.
            PlotForeign(ticker, plotName, color, (float)style, min, max, xShift, 0f, 1f);
        }

        public static void PlotForeign(string ticker, string plotName, ATArray color, Style style, float min, float max)
        {
            // Casts the style, then supplies 0, 0 and 1 for the trailing slots.
            PlotForeign(ticker, plotName, color, (float)style, min, max, 0f, 0f, 1f);
        }

        public static void PlotForeign(string ticker, string plotName, ATArray color, Style style)
        {
            // Casts the style and sends both bounds as ATFloat.Null.
            PlotForeign(ticker, plotName, color, (float)style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        public static void PlotForeign(string ticker, string plotName, ATArray color)
        {
            // An omitted style is Style.Line.
            PlotForeign(ticker, plotName, color, Style.Line, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        /// <param name="level">GridLevel - PlotGrid can draw a horizontal line at an arbitrary level in the chart window. If PlotGrid function is called once, GarteNo does not draw standard grid. If PlotGrid is called twice, GarteNo draws custom grid only and does not draw standard grid.
        /// If PlotGrid is used, intraday anchor dates will not be drawn. Custom grid replaces date anchor horizontal lines with its own horizonta lines.
        /// </param>
        /// <param name="color">Grid line color</param>
        /// <param name="pattern">Line pattern. Possible line patterns: 
        /// 1 – dotted line 
        /// 2 – dashed, evenly spaced line 
        /// 4 – dash-dot pattern 
        /// 8 – dash-dot-dot pattern 
        /// 16 – custom pattern
        ///</param>
        /// <param name="width">Line width in points</param>
        /// <param name="label">Label value. Set to 1 to draw Y axis label on the right side of axis. Set to 0 to disable drawing the label. You can put any value into label
        /// if you want to hide the grid but show a label. 
        /// </param>
        public static void PlotGrid(float level, Color color, float pattern, float width, float label)
        {
            // The Color is cast to float, and all five values are always sent.
            PlugIn.ABHost.CallFunction(FnPlotGrid, new ATVar(level), new ATVar((float)color), new ATVar(pattern), new ATVar(width), new ATVar(label));
        }

        public static void PlotGrid(float level, float color, float pattern, float width, float label)
        {
            // Sends all five numbers unchanged.
            PlugIn.ABHost.CallFunction(FnPlotGrid, new ATVar(level), new ATVar(color), new ATVar(pattern), new ATVar(width), new ATVar(label));
        }

        public static void PlotGrid(float level, Color color, float pattern, float width)
        {
            // label is sent as 1 when omitted.
            PlugIn.ABHost.CallFunction(FnPlotGrid, new ATVar(level), new ATVar((float)color), new ATVar(pattern), new ATVar(width), new ATVar(1f));
        }

        public static void PlotGrid(float level, float color, float pattern, float width)
        {
            // An omitted label becomes 1.
            PlugIn.ABHost.CallFunction(FnPlotGrid, new ATVar(level), new ATVar(color), new ATVar(pattern), new ATVar(width), new ATVar(1f));
        }

        public static void PlotGrid(float level, Color color, float pattern)
        {
            // width and label both become 1.
            PlugIn.ABHost.CallFunction(FnPlotGrid, new ATVar(level), new ATVar((float)color), new ATVar(pattern), new ATVar(1f), new ATVar(1f));
        }

        public static void PlotGrid(float level, float color, float pattern)
        {
            // width 1 and label 1 follow the given pattern.
            PlugIn.ABHost.CallFunction(FnPlotGrid, new ATVar(level), new ATVar(color), new ATVar(pattern), new ATVar(1f), new ATVar(1f));
        }

        public static void PlotGrid(float level, Color color)
        {
            // pattern, width and label are all sent as 1.
            PlugIn.ABHost.CallFunction(FnPlotGrid, new ATVar(level), new ATVar((float)color), new ATVar(1f), new ATVar(1f), new ATVar(1f));
        }

        public static void PlotGrid(float level, float color)
        {
            // pattern, width and label default to 1.
            PlugIn.ABHost.CallFunction(FnPlotGrid, new ATVar(level), new ATVar(color), new ATVar(1f), new ATVar(1f), new ATVar(1f));
        }

        public static void PlotGrid(float level)
        {
            // Color.Default is wrapped directly with no cast, unlike the other Color overloads of
            // PlotGrid, which cast to float first.
            PlugIn.ABHost.CallFunction(FnPlotGrid, new ATVar(level), new ATVar(Color.Default), new ATVar(1f), new ATVar(1f), new ATVar(1f));
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, float color, float style, float min, float max, float xShift, float zOrder, float width)
        {
            // The four price arrays always lead. After them, abVersion picks twelve arguments
            // above 5.51, eleven above 5.20, and ten otherwise, dropping width and then zOrder.
            if (PlugIn.ABHost.abVersion > 5.51f)
                PlugIn.ABHost.CallFunction(FnPlotOHLC, new ATVar(open), new ATVar(high), new ATVar(low), new ATVar(close), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder), new ATVar(width));
            else if (PlugIn.ABHost.abVersion > 5.20f)
                PlugIn.ABHost.CallFunction(FnPlotOHLC, new ATVar(open), new ATVar(high), new ATVar(low), new ATVar(close), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder));
            else
                PlugIn.ABHost.CallFunction(FnPlotOHLC, new ATVar(open), new ATVar(high), new ATVar(low), new ATVar(close), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift));
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, float color, float style, float min, float max, float xShift, float zOrder)
        {
            // width becomes 1.
            PlotOHLC(open, high, low, close, plotName, color, style, min, max, xShift, zOrder, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, float color, float style, float min, float max, float xShift)
        {
            // zOrder 0 and width 1.
            PlotOHLC(open, high, low, close, plotName, color, style, min, max, xShift, 0f, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, float color, float style, float min, float max)
        {
            // xShift 0, zOrder 0 and width 1.
            PlotOHLC(open, high, low, close, plotName, color, style, min, max, 0f, 0f, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, float color, float style, float min)
        {
            // max becomes ATFloat.Null.
            PlotOHLC(open, high, low, close, plotName, color, style, min, ATFloat.Null, 0f, 0f, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, float color, float style)
        {
            // Both bounds become ATFloat.Null.
            PlotOHLC(open, high, low, close, plotName, color, style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, float color)
        {
            // An omitted style is sent as the number 1.
            PlotOHLC(open, high, low, close, plotName, color, 1f, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        // Color, Style versions

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, Color color, Style style, float min, float max, float xShift, float zOrder, float width)
        {
            // Color and Style are cast to float and passed to the version-checked float overload.
            PlotOHLC(open, high, low, close, plotName, (float)color, (float)style, min, max, xShift, zOrder, width);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, Color color, Style style, float min, float max, float xShift, float zOrder)
        {
            // Casts both enums and supplies width 1.
            PlotOHLC(open, high, low, close, plotName, (float)color, (float)style, min, max, xShift, zOrder, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, Color color, Style style, float min, float max, float xShift)
        {
            // Casts both enums, with zOrder 0 and width 1.
            PlotOHLC(open, high, low, close, plotName, (float)color, (float)style, min, max, xShift, 0f, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, Color color, Style style, float min, float max)
        {
            // Casts both enums, with 0, 0 and 1 trailing.
            PlotOHLC(open, high, low, close, plotName, (float)color, (float)style, min, max, 0f, 0f, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, Color color, Style style)
        {
            // Casts both enums and uses ATFloat.Null for both bounds.
            PlotOHLC(open, high, low, close, plotName, (float)color, (float)style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, Color color)
        {
            // Stays on the Color and Style overload with Style.Line.
            PlotOHLC(open, high, low, close, plotName, color, Style.Line, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        // ATArray color versions

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color, float style, float min, float max, float xShift, float zOrder, float width)
        {
            // The array-colour form uses the same twelve, eleven or ten argument choice as the
            // float overload.
            if (PlugIn.ABHost.abVersion > 5.51f)
                PlugIn.ABHost.CallFunction(FnPlotOHLC, new ATVar(open), new ATVar(high), new ATVar(low), new ATVar(close), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder), new ATVar(width));
            else if (PlugIn.ABHost.abVersion > 5.20f)
                PlugIn.ABHost.CallFunction(FnPlotOHLC, new ATVar(open), new ATVar(high), new ATVar(low), new ATVar(close), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift), new ATVar(zOrder));
            else
                PlugIn.ABHost.CallFunction(FnPlotOHLC, new ATVar(open), new ATVar(high), new ATVar(low), new ATVar(close), new ATVar(plotName), new ATVar(color), new ATVar(style), new ATVar(min), new ATVar(max), new ATVar(xShift));
        }

        /// <summary>
        /// width becomes 1.
        /// </summary>
        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color, float style, float min, float max, float xShift, float zOrder)
        {
            PlotOHLC(open, high, low, close, plotName, color, style, min, max, xShift, zOrder, 1f);
        }

        /// <summary>
        /// zOrder 0 and width 1.
        /// </summary>
        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color, float style, float min, float max, float xShift)
        {
            PlotOHLC(open, high, low, close, plotName, color, style, min, max, xShift, 0f, 1f);
        }

        /// <summary>
        /// xShift 0, zOrder 0 and width 1.
        /// </summary>
        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color, float style, float min, float max)
        {
            PlotOHLC(open, high, low, close, plotName, color, style, min, max, 0f, 0f, 1f);
        }

        /// <summary>
        /// max becomes ATFloat.Null.
        /// </summary>
        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color, float style, float min)
        {
            PlotOHLC(open, high, low, close, plotName, color, style, min, ATFloat.Null, 0f, 0f, 1f);
        }

        /// <summary>
        /// Both bounds become ATFloat.Null.
        /// </summary>
        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color, float style)
        {
            PlotOHLC(open, high, low, close, plotName, color, style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        // Color, Style enum ATArray color versions

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color, Style style, float min, float max, float xShift, float zOrder, float width)
        {
            // The style enum is cast to float before the version-checked call.
            PlotOHLC(open, high, low, close, plotName, color, (float)style, min, max, xShift, zOrder, width);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color, Style style, float min, float max, float xShift, float zOrder)
        {
            // Casts the style and supplies width 1.
            PlotOHLC(open, high, low, close, plotName, color, (float)style, min, max, xShift, zOrder, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color, Style style, float min, float max, float xShift)
        {
            // Casts the style, then supplies zOrder 0 and width 1.
            PlotOHLC(open, high, low, close, plotName, color, (float)style, min, max, xShift, 0f, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color, Style style, float min, float max)
        {
            // Casts the style, then supplies 0, 0 and 1 trailing.
            PlotOHLC(open, high, low, close, plotName, color, (float)style, min, max, 0f, 0f, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color, Style style)
        {
            // Casts the style and uses ATFloat.Null for min and max.
            PlotOHLC(open, high, low, close, plotName, color, (float)style, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        public static void PlotOHLC(ATArray open, ATArray high, ATArray low, ATArray close, string plotName, ATArray color)
        {
            // An omitted style is Style.Line.
            PlotOHLC(open, high, low, close, plotName, color, Style.Line, ATFloat.Null, ATFloat.Null, 0f, 0f, 1f);
        }

        /// <summary>
        /// Plots shapes on the Y axis.
        /// </summary>
        /// <param name="shape">Type of the shape. shapeStar - 0; shapeSmallCircle =1; shapeCircle=2; shapeHollowSmallCircle=3; shapeHollowCircle=4; shapeUpTriangle = 5; shapeDownTriangle=6; shapeHollowUpTriangle=7; shapeHollowDownTriangle=8; shapeSquare=9; shapeHollowSquare=10; shapeDigit0=20; shapeDigit1=21; shapeDigit2=22; shapeDigit3=23; shapeDigit4=24; shapeDigit5=25; shapeDigit6=26; shapeDigit7=27; shapeDigit8=28; shapeDigit9=29; shapeUpArrow=30; shapeDownArrow=31; shapeLeftArrow=32; shapeRightArrow=33; shapeSmallUpTriangle=34; shapeSmallDownTriangle=35; shapeUpArrowhead=36; shapeDownArrowhead=37; shapeHeart=38; shapeFlag=39; shapeNoPlot=46; shapePositionAbove=-14; shapePositionBelow=-12; shapeIconLeft=14; shapeIconRight=16; shapeHollow=64; shapeSmall=128; 
        /// </param>
        /// <param name="color">Color of the shape</param>
        /// <param name="layer">Layer 0 draw shapes over the white bars, Layer 1 draws shapes over the color bars</param>
        /// <param name="yLevel">Y level</param>
        /// <param name="offset">Shape offset. Offset in pixels can be used to move shapes up or down on the chart</param>
        /// <param name="xShift">X shift</param>
        public static void PlotShapes(ATArray shape, ATArray color, float layer, ATArray yLevel, ATArray offset, float xShift)
        {
            // All six values are sent, with yLevel and offset as arrays so they can vary along the
            // data.
            PlugIn.ABHost.CallFunction(FnPlotShapes, new ATVar(shape), new ATVar(color), new ATVar(layer), new ATVar(yLevel), new ATVar(offset), new ATVar(xShift));
        }

        public static void PlotShapes(ATArray shape, ATArray color, float layer, ATArray yLevel, ATArray offset)
        {
            // xShift is sent as 0.
            PlotShapes(shape, color, layer, yLevel, offset, 0f);
        }

        public static void PlotShapes(ATArray shape, ATArray color, float layer, ATArray yLevel, float offset, float xShift)
        {
            // Takes a scalar offset with an array yLevel and still sends six arguments.
            PlugIn.ABHost.CallFunction(FnPlotShapes, new ATVar(shape), new ATVar(color), new ATVar(layer), new ATVar(yLevel), new ATVar(offset), new ATVar(xShift));
        }

        public static void PlotShapes(ATArray shape, ATArray color, float layer, ATArray yLevel, float offset)
        {
            // xShift defaults to 0.
            PlotShapes(shape, color, layer, yLevel, offset, 0);
        }

        /// <summary>
        /// An omitted offset is -12, so (s, c, l, y) sends (s, c, l, y, -12, 0).
        /// </summary>
        public static void PlotShapes(ATArray shape, ATArray color, float layer, ATArray yLevel)
        {
            PlotShapes(shape, color, layer, yLevel, -12, 0);
        }

        /// <summary>
        /// Both yLevel and offset are scalar here.
        /// </summary>
        public static void PlotShapes(ATArray shape, ATArray color, float layer, float yLevel, float offset, float xShift)
        {
            PlugIn.ABHost.CallFunction(FnPlotShapes, new ATVar(shape), new ATVar(color), new ATVar(layer), new ATVar(yLevel), new ATVar(offset), new ATVar(xShift));
        }

        public static void PlotShapes(ATArray shape, ATArray color, float layer, float yLevel, float offset)
        {
            // xShift defaults to 0.
            PlotShapes(shape, color, layer, yLevel, offset, 0);
        }

        public static void PlotShapes(ATArray shape, ATArray color, float layer, float yLevel)
        {
            // offset -12 and xShift 0 are supplied.
            PlotShapes(shape, color, layer, yLevel, -12, 0);
        }

        public static void PlotShapes(ATArray shape, ATArray color, float layer)
        {
            // yLevel becomes ATFloat.Null, offset -12 and xShift 0.
            PlotShapes(shape, color, layer, ATFloat.Null, -12, 0);
        }

        public static void PlotShapes(ATArray shape, ATArray color)
        {
            // layer defaults to 0, yLevel to ATFloat.Null, offset to -12 and xShift to 0.
            PlotShapes(shape, color, 0, ATFloat.Null, -12, 0);
        }

        //Color versions
        public static void PlotShapes(ATArray shape, Color color, float layer, ATArray yLevel, ATArray offset, float xShift)
        {
            // In the Color overloads, the colour is cast to int before wrapping. The six-argument
            // layout is otherwise the same as the array-colour form.
            PlugIn.ABHost.CallFunction(FnPlotShapes, new ATVar(shape), new ATVar((int)color), new ATVar(layer), new ATVar(yLevel), new ATVar(offset), new ATVar(xShift));
        }

        public static void PlotShapes(ATArray shape, Color color, float layer, ATArray yLevel, ATArray offset)
        {
            // xShift 0 is supplied.
            PlotShapes(shape, color, layer, yLevel, offset, 0f);
        }

        public static void PlotShapes(ATArray shape, Color color, float layer, ATArray yLevel, float offset, float xShift)
        {
            // Casts the Color to int, with a scalar offset.
            PlugIn.ABHost.CallFunction(FnPlotShapes, new ATVar(shape), new ATVar((int)color), new ATVar(layer), new ATVar(yLevel), new ATVar(offset), new ATVar(xShift));
        }

        public static void PlotShapes(ATArray shape, Color color, float layer, ATArray yLevel, float offset)
        {
            // xShift 0.
            PlotShapes(shape, color, layer, yLevel, offset, 0);
        }

        public static void PlotShapes(ATArray shape, Color color, float layer, ATArray yLevel)
        {
            // offset -12 and xShift 0.
            PlotShapes(shape, color, layer, yLevel, -12, 0);
        }

        public static void PlotShapes(ATArray shape, Color color, float layer, float yLevel, float offset, float xShift)
        {
            // Both yLevel and offset are scalar, and the colour is cast to int.
            PlugIn.ABHost.CallFunction(FnPlotShapes, new ATVar(shape), new ATVar((int)color), new ATVar(layer), new ATVar(yLevel), new ATVar(offset), new ATVar(xShift));
        }

        public static void PlotShapes(ATArray shape, Color color, float layer, float yLevel, float offset)
        {
            // xShift 0.
            PlotShapes(shape, color, layer, yLevel, offset, 0);
        }

        public static void PlotShapes(ATArray shape, Color color, float layer, float yLevel)
        {
            // offset -12 and xShift 0.
            PlotShapes(shape, color, layer, yLevel, -12, 0);
        }

        public static void PlotShapes(ATArray shape, Color color, float layer)
        {
            // yLevel ATFloat.Null, offset -12 and xShift 0.
            PlotShapes(shape, color, layer, ATFloat.Null, -12, 0);
        }

        public static void PlotShapes(ATArray shape, Color color)
        {
            // layer 0, with yLevel, offset and xShift defaulted as above.
            PlotShapes(shape, color, 0, ATFloat.Null, -12, 0);
        }

        //float color versions
        public static void PlotShapes(ATArray shape, float color, float layer, ATArray yLevel, ATArray offset, float xShift)
        {
            // The float colour is cast to int, so any fractional part is discarded. For example,
            // 27.9 is sent as 27.
            PlugIn.ABHost.CallFunction(FnPlotShapes, new ATVar(shape), new ATVar((int)color), new ATVar(layer), new ATVar(yLevel), new ATVar(offset), new ATVar(xShift));
        }

        public static void PlotShapes(ATArray shape, float color, float layer, ATArray yLevel, ATArray offset)
        {
            // xShift 0 is supplied.
            PlotShapes(shape, color, layer, yLevel, offset, 0f);
        }

        public static void PlotShapes(ATArray shape, float color, float layer, ATArray yLevel, float offset, float xShift)
        {
            // Casts the colour to int, with a scalar offset.
            PlugIn.ABHost.CallFunction(FnPlotShapes, new ATVar(shape), new ATVar((int)color), new ATVar(layer), new ATVar(yLevel), new ATVar(offset), new ATVar(xShift));
        }

        public static void PlotShapes(ATArray shape, float color, float layer, ATArray yLevel, float offset)
        {
            // xShift 0.
            PlotShapes(shape, color, layer, yLevel, offset, 0);
        }

        public static void PlotShapes(ATArray shape, float color, float layer, ATArray yLevel)
        {
            // offset -12 and xShift 0.
            PlotShapes(shape, color, layer, yLevel, -12, 0);
        }

        public static void PlotShapes(ATArray shape, float color, float layer, float yLevel, float offset, float xShift)
        {
            // Scalar yLevel and offset, with the colour cast to int.
            PlugIn.ABHost.CallFunction(FnPlotShapes, new ATVar(shape), new ATVar((int)color), new ATVar(layer), new ATVar(yLevel), new ATVar(offset), new ATVar(xShift));
        }

        public static void PlotShapes(ATArray shape, float color, float layer, float yLevel, float offset)
        {
            // xShift 0.
            PlotShapes(shape, color, layer, yLevel, offset, 0);
        }

        public static void PlotShapes(ATArray shape, float color, float layer, float yLevel)
        {
            // offset -12 and xShift 0.
            PlotShapes(shape, color, layer, yLevel, -12, 0);
        }

        public static void PlotShapes(ATArray shape, float color, float layer)
        {
            // yLevel ATFloat.Null, offset -12 and xShift 0.
            PlotShapes(shape, color, layer, ATFloat.Null, -12, 0);
        }

        public static void PlotShapes(ATArray shape, float color)
        {
            // layer 0, with the remaining defaults as above.
            PlotShapes(shape, color, 0, ATFloat.Null, -12, 0);
        }

        /// <param name="text">Arbitrary text string</param>
        /// <param name="xBar">X coordinate (bar number)</param>
        /// <param name="yLevel">Y axis level</param>
        /// <param name="color">text color</param>
        /// <param name="bkColor">text background color. Use -1 to set no background.</param>
        /// <param name="yOffset">Y pixel offset. Offset in pixels to adjust exact position of text</param>
        public static void PlotText(string text, float xBar, float yLevel, float color, float bkColor, float yOffset)
        {
            // Sends all six arguments unchanged.
            PlugIn.ABHost.CallFunction(FnPlotText, new ATVar(text), new ATVar(xBar), new ATVar(yLevel), new ATVar(color), new ATVar(bkColor), new ATVar(yOffset));
        }

        public static void PlotText(string text, float xBar, float yLevel, float color, float bkColor)
        {
            // yOffset becomes 0.
            PlugIn.ABHost.CallFunction(FnPlotText, new ATVar(text), new ATVar(xBar), new ATVar(yLevel), new ATVar(color), new ATVar(bkColor), new ATVar(0f));
        }

        public static void PlotText(string text, float xBar, float yLevel, float color)
        {
            // The background is wrapped as the int -1 and yOffset as 0.
            PlugIn.ABHost.CallFunction(FnPlotText, new ATVar(text), new ATVar(xBar), new ATVar(yLevel), new ATVar(color), new ATVar(-1), new ATVar(0f));
        }

        public static void PlotText(string text, float xBar, float yLevel, Color color, Color bkColor, float yOffset)
        {
            // Both Colors are cast to int here, whereas PlotTextSetFont casts Color to float.
            PlugIn.ABHost.CallFunction(FnPlotText, new ATVar(text), new ATVar(xBar), new ATVar(yLevel), new ATVar((int)color), new ATVar((int)bkColor), new ATVar(yOffset));
        }

        public static void PlotText(string text, float xBar, float yLevel, Color color, Color bkColor)
        {
            // Casts both Colors to int, with yOffset 0.
            PlugIn.ABHost.CallFunction(FnPlotText, new ATVar(text), new ATVar(xBar), new ATVar(yLevel), new ATVar((int)color), new ATVar((int)bkColor), new ATVar(0f));
        }

        public static void PlotText(string text, float xBar, float yLevel, Color color)
        {
            // Casts the colour to int. The background is the int -1 and yOffset 0.
            PlugIn.ABHost.CallFunction(FnPlotText, new ATVar(text), new ATVar(xBar), new ATVar(yLevel), new ATVar((int)color), new ATVar(-1), new ATVar(0f));
        }

        /// <param name="text">Arbitrary text string</param>
        /// <param name="fontName">Name of font Use NULL to restore default application font.</param>
        /// <param name="pointSize">Size of font in points</param>
        /// <param name="xBar">X coordinate (bar number)</param>
        /// <param name="yLevel">Y axis level</param>
        /// <param name="color">text color</param>
        /// <param name="bkColor">text background color. Use -1 to set no background.</param>
        /// <param name="yOffset">Y pixel offset. Offset in pixels to adjust exact position of text</param>
        public static void PlotTextSetFont(string text, string fontName, float pointSize, float xBar, float yLevel, float color, float bkColor, float yOffset)
        {
            // Sends all eight arguments, with the font name and size placed between the text and
            // its position.
            PlugIn.ABHost.CallFunction(FnPlotTextSetFont, new ATVar(text), new ATVar(fontName), new ATVar(pointSize), new ATVar(xBar), new ATVar(yLevel), new ATVar(color), new ATVar(bkColor), new ATVar(yOffset));
        }

        public static void PlotTextSetFont(string text, string fontName, float pointSize, float xBar, float yLevel, float color, float bkColor)
        {
            // yOffset becomes 0.
            PlugIn.ABHost.CallFunction(FnPlotTextSetFont, new ATVar(text), new ATVar(fontName), new ATVar(pointSize), new ATVar(xBar), new ATVar(yLevel), new ATVar(color), new ATVar(bkColor), new ATVar(0f));
        }

        public static void PlotTextSetFont(string text, string fontName, float pointSize, float xBar, float yLevel, float color)
        {
            // The background is sent as the float -1, unlike PlotText, which wraps -1 as an int.
            PlugIn.ABHost.CallFunction(FnPlotTextSetFont, new ATVar(text), new ATVar(fontName), new ATVar(pointSize), new ATVar(xBar), new ATVar(yLevel), new ATVar(color), new ATVar(-1f), new ATVar(0f));
        }

        //Color++ versions

        public static void PlotTextSetFont(string text, string fontName, float pointSize, float xBar, float yLevel, Color color, Color bkColor, float yOffset)
        {
            // Color and bkColor are cast to float before wrapping.
            PlugIn.ABHost.CallFunction(FnPlotTextSetFont, new ATVar(text), new ATVar(fontName), new ATVar(pointSize), new ATVar(xBar), new ATVar(yLevel), new ATVar((float)color), new ATVar((float)bkColor), new ATVar(yOffset));
        }

        public static void PlotTextSetFont(string text, string fontName, float pointSize, float xBar, float yLevel, Color color, Color bkColor)
        {
            // Casts both Colors to float, with yOffset 0.
            PlugIn.ABHost.CallFunction(FnPlotTextSetFont, new ATVar(text), new ATVar(fontName), new ATVar(pointSize), new ATVar(xBar), new ATVar(yLevel), new ATVar((float)color), new ATVar((float)bkColor), new ATVar(0f));
        }

        public static void PlotTextSetFont(string text, string fontName, float pointSize, float xBar, float yLevel, Color color)
        {
            // Casts the colour to float. The background is -1 and yOffset 0.
            PlugIn.ABHost.CallFunction(FnPlotTextSetFont, new ATVar(text), new ATVar(fontName), new ATVar(pointSize), new ATVar(xBar), new ATVar(yLevel), new ATVar((float)color), new ATVar(-1f), new ATVar(0f));
        }

        /// <param name="lines">Number of price levels displayed</param>
        /// <param name="width">Width in pixels. The width is per-bar basis. Note that if you don't want vertical line percentages, you should – for example - set width to preferred number of pixels per single bar, then calculate bar width in pixels as a product of width * InWidth(0) and finally set volume width as a fraction of the bar width – that is set volume width to bar width * percent_you_want/100.</param>
        /// <param name="color">Volume color: values from colorDefault to colorYellow. The color of histogram is set by the color parameter. If color is set to color Default, GarteNo automatically colors every price separately: greated volumes are greener, lower volumes are redder. If you want solid color (for example custom color) you should specify it in the 3rd parameter.</param>
        /// <param name="vapstyle">Default is 540 = vapLine | vapLeft | vapLeftPercent | vapInsetDown . You can combine the vapstyle from LSB in following order: orientation:(vapLeft or vapRight), percents (vapLeftPercents or vapRightPercents), sorting (vapInsetDown or vapInsetUp), type (vapLine or vapBars), and optional (vapInsetLimit or vapNotRushed). For example to draw right to left (from right border), in window percents, with not sorted orientation and draw bars, you would set volume style to (vapLine or vapBar or vapRight or vapRightPercent) which is also equivalent to (VapBar + VapRight) as all individual options are powers of 2.
        /// </param>
        public static void PlotVAPOverlay(float lines, float width, float color, float vapstyle)
        {
            // Sends the four numbers unchanged.
            PlugIn.ABHost.CallFunction(FnPlotVAPOverlay, new ATVar(lines), new ATVar(width), new ATVar(color), new ATVar(vapstyle));
        }

        //Color++ vers

        public static void PlotVAPOverlay(float lines, float width, Color color, VapStyle vapstyle)
        {
            // Both the Color and the VapStyle are cast to float.
            PlugIn.ABHost.CallFunction(FnPlotVAPOverlay, new ATVar(lines), new ATVar(width), new ATVar((float)color), new ATVar((float)vapstyle));
        }

        public static void PlotVAPOverlay(float lines, float width)
        {
            // An omitted colour is sent as 27 and the style as 0.
            PlugIn.ABHost.CallFunction(FnPlotVAPOverlay, new ATVar(lines), new ATVar(width), new ATVar(27f), new ATVar(0f));
        }

        public static void PlotVAPOverlay(float lines)
        {
            // width defaults to 5, wrapped from an int literal, with colour 27 and style 0.
            PlugIn.ABHost.CallFunction(FnPlotVAPOverlay, new ATVar(lines), new ATVar(5), new ATVar(27f), new ATVar(0f));
        }

        public static void PlotVAPOverlay()
        {
            // Sends 300 lines, width 5, colour 27 and style 0. The two int literals use whichever
            // ATVar constructor takes int.
            PlugIn.ABHost.CallFunction(FnPlotVAPOverlay, new ATVar(300), new ATVar(5), new ATVar(27f), new ATVar(0f));
        }

        /// <summary>
        /// Draws VAP graphs for given array (segments) of pices ranges
        /// </summary>
        /// <param name="segments">Numeric array where every other element is the start of segment and the element after it is the end of the segment. If 0 or empty array is passed both values are set to the first and last bar respectively. This array can be generated, for example, by function BarIndex() and selecting signal's high and low points with AFL function ValueWhen(). For example: SegmentHighLow = BarIndex() * ExRem( BuySignal OR SellSignal, BuySignal OR SellSignal )</param>
        /// <param name="lines">Number of price levels displayed</param>
        /// <param name="width">Width of horizontal line histogram in pixels</param>
        /// <param name="color">Volume color: values from colorDefault to colorYellow. The color of histogram is set by the color parameter. If color is set to colorDefault, GarteNo automatically colors every price separately: greated volumes are greener, lower volumes are redder. If you want solid color (for example custom color) you should specify it in the 3rd parameter.</param>
        /// <param name="vapstyle">Default is VapBar | VapLeft | VapLeftPercentage | VapInsetDown . You can combine the vapstyle from LSB in following order: orientation:(vapLeft or vapRight), percents (vapLeftPercents or vapRightPercents), sorting (vapInsetDown or vapInsetUp), type (vapLine or vapBars), and optional (vapInsetLimit or vapNotRushed). For example to draw right to left (from right border), in window percents, with not sorted orientation and draw bars, you would set volume style to (vapLine or vapBar or vapRight or vapRightPercent) which is also equivalent to (VapBar + VapRight) as all individual options are powers of 2.
        /// </param>
        public static void PlotVAPOverlayA(ATArray segments, float lines, float width, float color, float vapstyle)
        {
            // Sends the segment array first, then the four numbers unchanged.
            PlugIn.ABHost.CallFunction(FnPlotVAPOverlayA, new ATVar(segments), new ATVar(lines), new ATVar(width), new ATVar(color), new ATVar(vapstyle));
        }

        public static void PlotVAPOverlayA(ATArray segments, float lines, float width, Color color, VapStyle vapstyle)
        {
            // Casts the Color and VapStyle to float after the segment array.
            PlugIn.ABHost.CallFunction(FnPlotVAPOverlayA, new ATVar(segments), new ATVar(lines), new ATVar(width), new ATVar((float)color), new ATVar((float)vapstyle));
        }

        public static void PlotVAPOverlayA(ATArray segments, float lines, float width)
        {
            // The default style here is 8, unlike PlotVAPOverlay's 0, while the colour default is
            // also 27.
            PlugIn.ABHost.CallFunction(FnPlotVAPOverlayA, new ATVar(segments), new ATVar(lines), new ATVar(width), new ATVar(27f), new ATVar(8f));
        }

        public static void PlotVAPOverlayA(ATArray segments, float lines)
        {
            // width defaults to 80 here rather than PlotVAPOverlay's 5.
            PlugIn.ABHost.CallFunction(FnPlotVAPOverlayA, new ATVar(segments), new ATVar(lines), new ATVar(80), new ATVar(27f), new ATVar(8f));
        }

        public static void PlotVAPOverlayA(ATArray segments)
        {
            // Sends 300 lines, width 80, colour 27 and style 8 for the given segments.
            PlugIn.ABHost.CallFunction(FnPlotVAPOverlayA, new ATVar(segments), new ATVar(300), new ATVar(80), new ATVar(27f), new ATVar(8f));
        }
    }
}
