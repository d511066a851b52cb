/*
 * Reports an exception to the user: both Show overloads turn it into text, the second after a
 * caller message and a newline, and hand it to ShowErrorOnPanel, which writes it to the trace and
 * then draws it in red on white from the chart's top-left corner.
 */
using GarteNo.PlugIn;

namespace GarteNo.Utils
{
    public class YException
    {
        private const string fontName = "Arial";        // имя шрифта
        private const float fontSize = 10;              // размер шрифта
        private const float fontWeight = 400;           // толщина шрифта

        public static void Show(System.Exception e)
        {
            ShowErrorOnPanel(e.ToString());
        }

        public static void Show(string message, System.Exception e)
        {
            ShowErrorOnPanel(message + System.Environment.NewLine + e.ToString());
        }

        private static void ShowErrorOnPanel(string message)
        {
            // The trace call runs before any drawing, so the message is recorded even if a drawing
            // call throws; that failure is logged through DotNetLog instead of being rethrown.
            try
            {
                // Заносим данные в стек трассировки GarteNo
                AFMisc.Trace(message);

                // Размеры графика
                float chartHeight = AFMisc.StatusV("pxchartheight").GetFloat();
                float chartWidth = AFMisc.StatusV("pxchartwidth").GetFloat();

                AFGraph.GfxSetBkMode(GfxBkMode.Opaque);
                AFGraph.GfxSetTextColor(Color.Red);
                AFGraph.GfxSetBkColor(Color.White);
                AFGraph.GfxSetTextAlign(GfxTextAlign.Top | GfxTextAlign.Left);
                AFGraph.GfxSelectFont(YException.fontName, YException.fontSize, YException.fontWeight, 0, 0, 0);

                // Выводим ошибку
                AFGraph.GfxDrawText(message, 0, 0, chartWidth, chartHeight, GfxDrawTAlign.Title);
            }
            catch(System.Exception e)
            {
                IndicatorBase.DotNetLog("YException", "Error", e.ToString());
            }
        }
    }
}
