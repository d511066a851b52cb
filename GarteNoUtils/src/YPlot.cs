using GarteNo.PlugIn;

namespace GarteNo.Utils
{
    // не лучшее решение, потому что не работает с панельями отличными от Price Chart
    public static class YPlot
    {
        /// <summary>
        /// A small font so labels fit inside the thin ribbon rows.
        /// </summary>
        private const string fontName = "Arial";        // имя шрифта
        private const float fontSize = 6;               // размер шрифта
        private const float fontWeight = 300;           // толщина шрифта

        /// <summary>AFL-переменная запоминающая строку вывода ленты.</summary>
        private static ATAfl aflRibbonOffset = new ATAfl("GarteNo.Utils.YPlot.RibbonOffset");

        /// <summary>Фоновый цвет с учетом смещения.</summary>
        /// <returns>Сведения для функции Background.</returns>
        public static Color RibbonBkColor()
        {
            // Запоминаем линию
            float rowParam = aflRibbonOffset.GetFloat(0);
            // The background alternates white and grey by the parity of the row about to be drawn,
            // so neighbouring ribbons can be told apart.
            Color res;
            if ((int)(rowParam) % 2 == 0)
            {
                // An even row, including the first row 0, is white.
                res = Color.White;
            }
            else
            {
                res = Color.LightGrey;
            }
            return (res);
        }

        /// <summary>Вывод линии цветов с именем. (Основа)</summary>
        /// <param name="color">Массив цветов.</param>
        /// <param name="plotName">Имя графика.</param>
        /// <remarks>При использовании в отладочных целях используйте условный вывод. (См. YDebug)
        /// Может быть вызвана много раз, но корректно отображает только первые 20. Больше 20 отображения на графике,
        /// но выводит на экран корректное имя только в левом углу внизу.</remarks>
        public static void ColorRibbon(ATArray color, string plotName)
        {
            // Запоминаем линию
            float rowParam = aflRibbonOffset.GetFloat(0);

            // A constant series at height row+1, drawn as an area on a 0–100 own scale, forms a
            // band one unit high. For example, row 0 fills 0–1 % of the height and row 1 fills 0–2
            // %; later rows are drawn over the earlier ones, so each shows as a stripe.
            ATArray rb = new ATArray();
            rb.Fill(rowParam + 1);
            // NoLabel and NoTitle keep the helper series out of the axis labels and title; the
            // name is drawn by hand below.
            AFGraph.Plot(rb, plotName, color, Style.Area | Style.OwnScale | Style.NoLabel | Style.NoTitle, 0, 100);

            AFGraph.GfxSetBkMode(GfxBkMode.Transparent);
            AFGraph.GfxSetTextAlign(GfxTextAlign.Bottom | GfxTextAlign.Right);
            AFGraph.GfxSelectFont(fontName, fontSize, fontWeight, 0, 0, 0);
            AFGraph.GfxSetTextColor(Color.Black);

            // График прижат к правому краю
            float pos;
            // The label is right-aligned at the right edge of the plot area, 5 px inside it.
            pos = AFMisc.StatusV("pxchartright").GetFloat();

            // Расчет положения.
            float barHeight = AFMisc.StatusV("pxchartbottom").GetFloat();
            // The label y is measured down from the top using the row's share of the chart's
            // bottom pixel. For example, with pxchartbottom 500 and row 0, y is 500 * 100 / 100 +
            // 1 = 501.
            float place = barHeight * (100 - rowParam) / 100 + 1;

            AFGraph.GfxTextOut(plotName, pos - 5, place);

            // The row counter moves on only after drawing, so the background colour and position
            // of this ribbon both use the same row.
            aflRibbonOffset.Set(rowParam + 1);
        }

        /// <summary>Вывод линии цвета (true - Цвет истины, false - противоположный цвет).</summary>
        /// <param name="array">Логический массив.</param>
        /// <param name="plotName">Имя графика.</param>
        /// <param name="trueColor">Цвет истинного условия.</param>
        /// <param name="falseColor">Цвет ложного условия. По-умолчанию - противоположный.</param>
        /// <remarks>Может быть вызвана много раз, но корректно отображает только первые 20. Больше 20 отображения на графике,
        /// но выводит на экран корректное имя только в левом углу внизу.</remarks>
        public static void BoolRibbon(ATArray array, string plotName, float trueColor, float falseColor)
        {
            // A null false colour picks up the alternating row background.
            if (falseColor == YFloat.FLOAT_NULL)
            {
                // The colour enum is turned into its numeric code so that Iif gets a float colour.
                falseColor = (int)RibbonBkColor();
            }

            if (trueColor == YFloat.FLOAT_NULL)
            {
                // Red is the default true colour.
                trueColor = (int)Color.Red;
            }

            // Each bar gets the true or false colour depending on the bar's boolean value.
            ATArray colors = AFTools.Iif(array, trueColor, falseColor);

            ColorRibbon(colors, plotName);
        }

        /// <summary>Вывести линию true - цвет истины, false - противоположный цвет.</summary>
        /// <param name="array">Логический массив.</param>
        /// <param name="plotName">Имя графика.</param>
        /// <param name="trueColor">Цвет истинного условия.</param>
        /// <param name="falseColor">Цвет ложного условия. По-умолчанию - противоположный.</param>
        /// <remarks>Может быть вызвана много раз, но корректно отображает только первые 20. Больше 20 отображения на графике,
        /// но выводит на экран корректное имя только в левом углу внизу.</remarks>
        public static void BoolRibbon(ATArray array, string plotName, Color trueColor, Color falseColor)
        {
            // Enum colours are compared with the null marker through their integer codes.
            if ((int)falseColor == YFloat.FLOAT_NULL)
            {
                falseColor = RibbonBkColor();
            }

            if ((int)trueColor == YFloat.FLOAT_NULL)
            {
                trueColor = Color.Red;
            }

            ATArray colors = AFTools.Iif(array, trueColor, falseColor);

            ColorRibbon(colors, plotName);
        }

        /// <summary>Вывести линию цвета true - цвет истины, false - противоположный цвет.</summary>
        /// <param name="array">Логический массив.</param>
        /// <param name="plotName">Имя графика.</param>
        /// <param name="trueColor">Цвет истинного условия.</param>
        /// <remarks>Может быть вызвана много раз, но корректно отображает только первые 20. Больше 20 отображения на графике,
        /// но выводит на экран корректное имя только в левом углу внизу.</remarks>
        public static void BoolRibbon(ATArray array, string plotName, Color trueColor)
        {
            if ((int)trueColor == YFloat.FLOAT_NULL)
            {
                trueColor = Color.Red;
            }

            // The background is chosen before ColorRibbon advances the row, so it matches this
            // ribbon's parity.
            ATArray colors = AFTools.Iif(array, trueColor, RibbonBkColor());

            ColorRibbon(colors, plotName);
        }

        /// <summary>Вывести линию красный - истина, белый/серый - ложь.</summary>
        /// <param name="array">Логический массив.</param>
        /// <param name="plotName">Имя графика.</param>
        /// <remarks>Может быть вызвана много раз, но корректно отображает только первые 20. Больше 20 отображения на графике,
        /// но выводит на экран корректное имя только в левом углу внизу.</remarks>
        public static void BoolRibbon(ATArray array, string plotName)
        {
            // Red for true over the alternating background for false.
            ATArray colors = AFTools.Iif(array, Color.Red, RibbonBkColor());

            ColorRibbon(colors, plotName);
        }

    }
}
