using System;
using System.Text;
using GarteNo.PlugIn;

namespace GarteNo.Utils
{
    /// <summary>
    /// Static helper for leveled trace output and on-chart text; its state lives in AFL variables,
    /// so it lasts only as long as those variables do.
    /// </summary>
    public static class YTrace
    {
        private const string fontName = "Arial";        // имя шрифта
        // нормальный шрифт
        private const float fontSizeNorm = 8;           // размер шрифта
        private const float fontWeightNorm = 300;       // толщина шрифта
        private const Color fontColorNorm = Color.Black; // цвет шрифта
        // ошибочный шрифт
        private const float fontSizeErr = 20;           // размер шрифта
        private const float fontWeightErr = 700;        // толщина шрифта
        private const Color fontColorErr = Color.Red;   // цвет шрифта

        /// <summary>Уровень трассировки.</summary>
        public enum TraceLevel
        {
            /// <summary>Любой уровень трассировки.</summary>
            All = -1,
            /// <summary>Уровень трассировки "Трассировка".</summary>
            Trace = 0,
            /// <summary>Уровень трассировки "Информация".</summary>
            Information = 1,
            /// <summary>Уровень трассировки "Ошибка".</summary>
            Error = 2
        }

        /// <summary>AFL-переменная управления логированием.</summary>
        private static ATAfl aflLogLevel = new ATAfl("GarteNo_Utils_YTrace_LogLevel");
        /// <summary>AFL-переменная запоминающая выделение.</summary>
        private static ATAfl aflIndent = new ATAfl("GarteNo.Utils.YTrace.Ident");
        /// <summary>AFL-переменная запоминающая строку вывода информации.</summary>
        private static ATAfl aflInfoRow = new ATAfl("GarteNo.Utils.YTrace.InfoRow");
        /// <summary>AFL-переменная запоминающая строку вывода сообщения об ошибке.</summary>
        private static ATAfl aflErrorOffset = new ATAfl("GarteNo.Utils.YTrace.ErrorOffset");
        /// <summary>AFL-переменная запоминающая строку вывода версии.</summary>
        private static ATAfl aflVersionRow = new ATAfl("GarteNo.Utils.YTrace.VersionRow");

        /// <summary>Получить текщий уровень трассировки.</summary>
        /// <returns>Уровень трассировки.</returns>
        private static string GetTraceLevel()
        {
            // An unset log level reads as "ALL", so everything is logged until a formula sets the
            // variable; the value is upper-cased, which makes the comparison case-insensitive.
            string tl = aflLogLevel.GetString("ALL");
            return tl.ToUpper();
        }

        /// <summary>Проверяет, активен ли данный уровень трассировки.</summary>
        /// <param name="type">Проверяемый уровень трассировки.</param>
        /// <returns>true - уровень трассировки активен, false - не активен.</returns>
        private static bool IsLoggable(TraceLevel type)
        {
            // Any level string other than OFF, ALL, TRACE, INFORMATION or ERROR leaves this false,
            // so an unknown or misspelled value disables all output.
            bool res = false;

            // The level is read again on every call, so a change made by the formula takes effect
            // on the next message.
            string traceLevel = GetTraceLevel();
            // OFF is checked first and wins over the message level, including TraceLevel.All.
            if (traceLevel == "OFF")
            {
                res = false;
            }
            else
                if (traceLevel == "ALL"
                    || (traceLevel == "TRACE" && type >= TraceLevel.Trace)
                    || (traceLevel == "INFORMATION" && type >= TraceLevel.Information)
                    || (traceLevel == "ERROR" && type >= TraceLevel.Error))
                {
                    // A message passes when its level is at or above the configured threshold; ALL
                    // lets every level through, including TraceLevel.All, whose value of -1 passes
                    // no other threshold.
                    res = true;
                }

            return (res);
        }

        /// <summary>Вывод сообщения.</summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="indent">Признак выделения.</param>
        private static void Write(string message, bool indent)
        {
            // Массив цен
            ATArray ap = ABHost.GetStockArray(StockField.Close);

            // Запоминаем выделение
            float shift = aflIndent.GetFloat(0);
            // Padding is added only when nesting is above zero; otherwise the message starts right
            // after the prefix.
            string padding = string.Empty;
            if (indent && shift > 0)
            {
                // One space per level of nesting, at most 24.
                padding = string.Empty.PadRight(((int)Math.Min(shift, 24)), ' ');
            }

            // Each line carries the formula name, chart id and last close price; the last bar is
            // read from index Length-1.
            AFMisc.Trace(" " + AFInfo.Name() + " " + AFMisc.GetChartId() + " " + ap[ap.Length-1].ToString("#####.####") + ": " + padding + message);
        }

        /// <summary>Трассировка без выделения.</summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="level">Уровень трассировки.</param>
        public static void TraceNI(string message, TraceLevel level)
        {
            // This variant never indents, even inside a TraceCallBegin/TraceCallEnd block.
            if (IsLoggable(level))
            {
                Write(message, false);
            }
        }

        /// <summary>Трассировка.</summary>
        /// <param name="message">Трассировочное сообщение.</param>
        /// <param name="level">Уровень трассировки.</param>
        public static void Trace(string message, TraceLevel level)
        {
            // The indented variant uses the depth kept by TraceCallBegin/TraceCallEnd.
            if (IsLoggable(level))
            {
                Write(message, true);
            }
        }

        /// <summary>Трассировка вызова функции.</summary>
        /// <param name="functionName">Имя функции.</param>
        internal static void TraceCall(string functionName)
        {
            // Logged only at Trace level, with the current indentation and no change to depth.
            if (IsLoggable(TraceLevel.Trace))
            {
                Write("Call: " + functionName, true);
            }
        }

        /// <summary>Трассировка входа в функцию.</summary>
        /// <param name="functionName">Имя функции.</param>
        internal static void TraceCallBegin(string functionName)
        {
            // The depth is raised after the begin line is written, so that line uses the caller's
            // depth and later lines nest under it.
            if (IsLoggable(TraceLevel.Trace))
            {
                Write("Call begin: " + functionName, true);
                // Depth changes only while Trace logging is active, so changing the level between
                // begin and end leaves begin and end unbalanced.
                aflIndent.Set(aflIndent.GetFloat(0) + 1);
            }
        }

        /// <summary>Трассировка выхода из функции.</summary>
        /// <param name="functionName">Имя функции.</param>
        internal static void TraceCallEnd(string functionName)
        {
            // Unlike begin, end lowers the depth first, so the end line lines up with its matching
            // begin line.
            if (IsLoggable(TraceLevel.Trace))
            {
                aflIndent.Set(aflIndent.GetFloat(0) - 1);
                Write("Call end: " + functionName, true);
            }
        }

        /// <summary>Выводит message, если condition равно false. Полезно для отладки</summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="condition">Условие.</param>
        public static void TraceAssert(string message, bool condition, TraceLevel level)
        {
            // Evaluation short-circuits on a true condition, so the level is read only when the
            // assertion fails.
            if (!condition && IsLoggable(level))
            {
                Write("Assert: " + message, true);
            }
        }

        /// <summary>Трассировка обычной переменной.</summary>
        /// <param name="varName">Имя переменной.</param>
        public static void TraceVar(string varName)
        {
            // The variable is looked up only when logging is active, so no lookup cost occurs when
            // tracing is off.
            if (IsLoggable(TraceLevel.Trace))
            {
                ATVar variable = ABHost.GetVariable(varName);
                Write("Variable '" + varName + "': " + variable.ToString(), true);
            }
        }

        /// <summary>Трассировка статической переменной.</summary>
        /// <param name="varName">Имя переменной.</param>
        public static void TraceStaticVar(string varName)
        {
            if (IsLoggable(TraceLevel.Trace))
            {
                // The value is read with StaticVarGet, so it is shared across formulas rather than
                // local to this one.
                ATVar variable = AFMisc.StaticVarGet(varName);
                Write("Static variable '" + varName + "': " + variable.ToString(), true);
            }
        }

        /// <summary>Вывести информационное сообщение на панель.</summary>
        /// <param name="message">Сообщение.</param>
        /// <remarks>Информационная панель всегда внизу слева графика.</remarks>
        public static void PrintInfo(string message)
        {
            // Запоминаем текущую строку вывода
            float row = aflInfoRow.GetFloat(2);

            // Drawing state is set fully on each call because other drawing may have changed it in
            // the meantime.
            AFGraph.GfxSetBkMode(GfxBkMode.Transparent);
            AFGraph.GfxSetTextAlign(GfxTextAlign.Bottom | GfxTextAlign.Left);
            // The info and version panels share the normal font; the row spacing of 12 px below
            // assumes that size.
            AFGraph.GfxSelectFont(fontName, fontSizeNorm, fontWeightNorm, 1, 0, 0);
            AFGraph.GfxSetTextColor(fontColorNorm);

            // Rows stack upward from the bottom edge at 12 px per row; the default row 2 starts
            // the first line 24 px above the bottom.
            AFGraph.GfxTextOut(message, 1, AFMisc.StatusV("pxheight").GetFloat() - 12 * row);

            // Сохраняем новую строку вывода
            aflInfoRow.Set(row + 1);
        }

        /// <summary>Вывести информационное сообщение на панель.</summary>
        /// <param name="message">Сообщение.</param>
        /// <remarks>Информационная панель всегда внизу справа графика.</remarks>
        public static void PrintVersion(string message)
        {
            // Запоминаем текущую строку вывода
            float row = aflVersionRow.GetFloat(0);

            // The version panel keeps its own row counter, starting at 0, so it does not share
            // rows with the info panel.
            AFGraph.GfxSetBkMode(GfxBkMode.Transparent);
            AFGraph.GfxSetTextAlign(GfxTextAlign.Bottom | GfxTextAlign.Right);
            AFGraph.GfxSelectFont(fontName, fontSizeNorm, fontWeightNorm, 1, 0, 0);
            AFGraph.GfxSetTextColor(fontColorNorm);

            // Right alignment at x = pxwidth puts the text against the right edge; row 0 sits on
            // the bottom edge.
            AFGraph.GfxTextOut(message, AFMisc.StatusV("pxwidth").GetFloat(), AFMisc.StatusV("pxheight").GetFloat() - 12 * row);

            // Сохраняем новую строку вывода
            aflVersionRow.Set(row + 1);
        }

        /// <summary>Вывести информационное сообщение на панель.</summary>
        /// <param name="message">Сообщение.</param>
        /// <remarks>Сообщения управления логгированием всегда вверху слева графика.</remarks>
        public static void PrintMessage(string message)
        {
            // With no size or colour given, the large red error font is used.
            PrintMessage(message, fontSizeErr, fontColorErr);
        }

        /// <summary>Вывести информационное сообщение на панель.</summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="fontSize">Размер шрифта.</param>
        /// <remarks>Сообщения управления логгированием всегда вверху слева графика.</remarks>
        public static void PrintMessage(string message, float fontSize)
        {
            // Only the size is overridden; the colour stays red.
            PrintMessage(message, fontSize, fontColorErr);
        }

        /// <summary>Вывести информационное сообщение на панель.</summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="fontSize">Размер шрифта.</param>
        /// <param name="fontColor">Цвет шрифта.</param>
        /// <remarks>Сообщения управления логгированием всегда вверху слева графика.</remarks>
        public static void PrintMessage(string message, float fontSize, Color fontColor)
        {
            // Проверки
            if (!ATFloat.IsTrue(fontSize) || fontSize < 0 || fontSize > 48)
            {
                // A zero, null, negative or over-48 size falls back to 20. The 48 limit keeps a
                // single message from taking up the chart.
                fontSize = fontSizeErr;
            }

            // Запоминаем текущую строку вывода и сдвиг
            float offset = aflErrorOffset.GetFloat(28);

            // Messages go at the top left and move down the panel; the offset is in pixels, not
            // rows.
            AFGraph.GfxSetBkMode(GfxBkMode.Transparent);
            AFGraph.GfxSetTextAlign(GfxTextAlign.Bottom | GfxTextAlign.Left);
            // The bold error weight is used for every colour and size passed in.
            AFGraph.GfxSelectFont(fontName, fontSize, fontWeightErr, 1, 0, 0);
            AFGraph.GfxSetTextColor(fontColor);

            // Расчет новой строки вывода (fontSize + 0.5 fontSize (межстрочный интервал))
            float place = 1.5f * fontSize + offset;

            // Because the text is bottom-aligned, y is where the baseline falls. For example, with
            // the default size 20 and no earlier messages, y is 30 + 28 = 58, and the next size-20
            // message is placed at 88.
            AFGraph.GfxTextOut(message, 1, place);

            // Сохраняем новую строку вывода
            aflErrorOffset.Set(place);
        }
    }
}
