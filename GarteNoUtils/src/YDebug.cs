using GarteNo.PlugIn;

namespace GarteNo.Utils
{
    /// <summary>Отладка</summary>
    public static class YDebug
    {
        /// <summary>AFL-переменная.</summary>
        private static ATAfl aflPlotDetailLevelParam = new ATAfl("GarteNo_Utils_YDebug_DetailLevel");

        /// <summary>Проверка вывода по уровню детализации.</summary>
        /// <param name="level">Уровень детализации. Если 0, то по-умолчанию.</param>
        /// <returns>true - удовлетворяет условию, false - не удовлетворяет.</returns>
        public static bool CheckLevel(int level)
        {
            // An unset detail level reads as 0, so only plots requested with level 0 or below are
            // drawn.
            float detailLevel = aflPlotDetailLevelParam.GetFloat(0);
            if (detailLevel >= level)
            {
                // Larger levels mean more detail: a plot is shown when the configured level is at
                // least the requested one.
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>Выводит отладочную информацию на график. См. AFGraph.Plot</summary>
        /// <param name="array">График.</param>
        /// <param name="plotName">Имя.</param>
        /// <param name="color">Цвет линии.</param>
        /// <param name="style">Стиль линии.</param>
        /// <param name="Min">Минимальное значение.</param>
        /// <param name="Max">Максимальное значение.</param>
        /// <param name="Level">Уровень детализации.</param>
        public static void Plot(ATArray array,
            string plotName, Color color, Style style, float Min, float Max,
            int Level)
        {
            // Skipped plots leave no trace on the chart, so names and scales do not come into
            // existence at lower detail levels.
            if (CheckLevel(Level))
            {
                // This overload forwards enum colour and style; the others differ only in taking
                // float or per-bar array values.
                AFGraph.Plot(array, plotName, color, style, Min, Max);
            }
        }

        /// <summary>Выводит отладочную информацию на график. См. AFGraph.Plot</summary>
        /// <param name="array">График.</param>
        /// <param name="plotName">Имя.</param>
        /// <param name="color">Цвет линии.</param>
        /// <param name="style">Стиль линии.</param>
        /// <param name="Min">Минимальное значение.</param>
        /// <param name="Max">Максимальное значение.</param>
        /// <param name="Level">Уровень детализации.</param>
        public static void Plot(ATArray array,
            string plotName, float color, float style, float Min, float Max,
            int Level)
        {
            // Float colour and style let a formula pass raw numeric codes.
            if (CheckLevel(Level))
            {
                AFGraph.Plot(array, plotName, color, style, Min, Max);
            }
        }

        /// <summary>Выводит отладочную информацию на график. См. AFGraph.Plot</summary>
        /// <param name="array">График.</param>
        /// <param name="plotName">Имя.</param>
        /// <param name="color">Цвет линии.</param>
        /// <param name="style">Стиль линии.</param>
        /// <param name="Min">Минимальное значение.</param>
        /// <param name="Max">Максимальное значение.</param>
        /// <param name="Level">Уровень детализации.</param>
        public static void Plot(ATArray array,
            string plotName, ATArray color, Style style, float Min, float Max,
            int Level)
        {
            // The array colour lets each bar be coloured on its own.
            if (CheckLevel(Level))
            {
                AFGraph.Plot(array, plotName, color, style, Min, Max);
            }
        }

        /// <summary>Выводит отладочную информацию на график. См. AFGraph.Plot</summary>
        /// <param name="array">График.</param>
        /// <param name="plotName">Имя.</param>
        /// <param name="color">Цвет линии.</param>
        /// <param name="style">Стиль линии.</param>
        /// <param name="Min">Минимальное значение.</param>
        /// <param name="Max">Максимальное значение.</param>
        /// <param name="Level">Уровень детализации.</param>
        public static void Plot(ATArray array,
            string plotName, ATArray color, float style, float Min, float Max,
            int Level)
        {
            // Array colour with a numeric style code.
            if (CheckLevel(Level))
            {
                AFGraph.Plot(array, plotName, color, style, Min, Max);
            }
        }

        /// <summary>Выводит отладочную информацию на график в виде цветовой линии. См. YPlot.ColorRibbon</summary>
        /// <param name="color">Массив цветов отрисовки.</param>
        /// <param name="plotName">Имя.</param>
        /// <param name="level">Уровень детализации.</param>
        public static void ColorRibbon(ATArray color, string plotName, int level)
        {
            // This check repeats CheckLevel inline; any change to the comparison must be made in
            // both places.
            if (aflPlotDetailLevelParam.GetFloat(0) >= level)
            {
                // The ribbon row counter advances only when the ribbon is drawn, so hidden ribbons
                // do not leave gaps.
                YPlot.ColorRibbon(color, plotName);
            }
        }

        /// <summary>Выводит отладочную информацию на график в виде ленты из двух цветов. См. YPlot.BoolRibbon.</summary>
        /// <param name="array">Логический массив.</param>
        /// <param name="plotName">Имя.</param>
        /// <param name="level">Уровень детализации.</param>
        public static void BoolRibbon(ATArray array, string plotName, int level)
        {
            // The level test comes first because a drawn ribbon takes a row that later ribbons
            // shift around.
            if (aflPlotDetailLevelParam.GetFloat(0) >= level)
            {
                YPlot.BoolRibbon(array, plotName);
            }
        }

        /// <summary>Выводит отладочную информацию на график в виде ленты из двух цветов. См. YPlot.BoolRibbon.</summary>
        /// <param name="array">Логический массив.</param>
        /// <param name="plotName">Имя.</param>
        /// <param name="trueColor">Цвет истинного состояния.</param>
        /// <param name="level">Уровень детализации.</param>
        public static void BoolRibbon(ATArray array, string plotName, Color trueColor, int level)
        {
            // The false colour is the alternating background chosen by the row parity.
            if (aflPlotDetailLevelParam.GetFloat(0) >= level)
            {
                // Only the true colour is customised here.
                YPlot.BoolRibbon(array, plotName, trueColor);
            }
        }
    }
}
