using System;
using GarteNo.PlugIn;

namespace GarteNo.Utils.Wrappers
{
    /// <summary>Класс взаимодейсвия с переменными (для внешних DLL-библиотек).</summary>
    public static class YVarWrapper
    {
        #region Режим Заданиия

        #region GlobalVar - Глобальная переменная

        /// <summary>Глобальная переменная. Возвращает имя переменной с префиксом.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Имя переменной.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YGlobalVarName(int argNum, ATVar* args)
        {
            // Every exported function swallows exceptions so that a failure cannot break the
            // calling formula; reading functions return None instead.
            try
            {
                // Passing false gives the name with its prefix, as the summary describes; the
                // flag's meaning is defined in YVar.
                string res = YVar.GlobalVarName(args[0].GetString(), false);
                return new ATVar(res);
            }
            catch
            {
                // None signals failure to the formula, including a missing or wrong-type argument.
                return ATVar.None;
            }
        }

        /// <summary>Глобальная переменная. Сохраняет значение.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <param name="varValue">Значение числа.</param>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        [ABParameter(1, Type = ABParameterType.Float, Description = "varValue")]
        unsafe public static ATVar YGlobalVarSet(int argNum, ATVar* args)
        {
            try
            {
                // The value is numeric; text values go through YGlobalVarSetText.
                YVar.GlobalVarSet(args[0].GetString(), args[1].GetFloat());
            }
            catch
            {
            }
            // Setters always return None, whether or not they succeeded.
            return ATVar.None;
        }

        /// <summary>Глобальная переменная. Получение значения.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Значение переменной.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YGlobalVarGet(int argNum, ATVar* args)
        {
            try
            {
                // The getter's result is wrapped as it stands; the value for a missing variable is
                // decided by YVar.
                return new ATVar(YVar.GlobalVarGet(args[0].GetString()));
            }
            catch
            {
                return ATVar.None;
            }
        }

        /// <summary>Глобальная переменная. Сохранения текстового значения.</summary>
        /// <param name="varName">Имя переменной</param>
        /// <param name="varValue">Значение текста.</param>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        [ABParameter(1, Type = ABParameterType.String, Description = "varValue")]
        unsafe public static ATVar YGlobalVarSetText(int argNum, ATVar* args)
        {
            try
            {
                // The text counterpart of YGlobalVarSet.
                YVar.GlobalVarSetText(args[0].GetString(), args[1].GetString());
            }
            catch
            {
            }
            return ATVar.None;
        }

        /// <summary>Глобальная переменная. Получение текстового значения.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Значение текста.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YGlobalVarGetText(int argNum, ATVar* args)
        {
            try
            {
                // Returns the stored text, or None if the lookup throws.
                return new ATVar(YVar.GlobalVarGetText(args[0].GetString()));
            }
            catch
            {
                return ATVar.None;
            }
        }

        /// <summary>Глобальная переменная. Удаление всех.</summary>
        [ABMethod]
        unsafe public static ATVar YGlobalVarsRemove(int argNum, ATVar* args)
        {
            try
            {
                // Removes every global variable; failures are silently ignored.
                YVar.GlobalVarsRemove();
            }
            catch
            {
            }
            return ATVar.None;
        }

        /// <summary>Глобальная переменная. Трассировка.</summary>
        [ABMethod]
        unsafe public static ATVar YGlobalVarsTrace(int argNum, ATVar* args)
        {
            try
            {
                // Sends the global variables to the trace output.
                YVar.GlobalVarsTrace();
            }
            catch
            {
            }
            return ATVar.None;
        }

        #endregion

        #region SecurityVar - Переменная обособленная по инструменту

        /// <summary>Переменная привязанная к текущей акции. Возвращает имя переменной.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Имя переменной.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YSecurityVarName(int argNum, ATVar* args)
        {
            try
            {
                // The name is scoped to the current security.
                string res = YVar.SecurityVarName(args[0].GetString(), false);
                return new ATVar(res);
            }
            catch
            {
                return ATVar.None;
            }
        }

        /// <summary>Переменная привязанная к текущей акции. Сохранение значения.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <param name="varValue">Значение.</param>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        [ABParameter(1, Type = ABParameterType.Float, Description = "varValue")]
        unsafe public static ATVar YSecurityVarSet(int argNum, ATVar* args)
        {
            try
            {
                // Stored for the current security only.
                YVar.SecurityVarSet(args[0].GetString(), args[1].GetFloat());
            }
            catch
            {
            }
            return ATVar.None;
        }

        /// <summary>Переменная привязанная к текущей акции. Получение значение.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Значение.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YSecurityVarGet(int argNum, ATVar* args)
        {
            try
            {
                // Read for the current security only.
                return new ATVar(YVar.SecurityVarGet(args[0].GetString()));
            }
            catch
            {
                return ATVar.None;
            }
        }

        /// <summary>Переменная привязанная к текущей акции. Сохранение текстового значения.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <param name="varValue">Значение текста.</param>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        [ABParameter(1, Type = ABParameterType.String, Description = "varValue")]
        unsafe public static ATVar YSecurityVarSetText(int argNum, ATVar* args)
        {
            try
            {
                // Text stored for the current security.
                YVar.SecurityVarSetText(args[0].GetString(), args[1].GetString());
            }
            catch
            {
            }
            return ATVar.None;
        }

        /// <summary>Переменная привязанная к текущей акции. Получение текстового значения.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Значение текста.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YSecurityVarGetText(int argNum, ATVar* args)
        {
            try
            {
                // Text read for the current security.
                return new ATVar(YVar.SecurityVarGetText(args[0].GetString()));
            }
            catch
            {
                return ATVar.None;
            }
        }

        /// <summary>Переменная привязанная к текущей акции. Удаление всех.</summary>
        [ABMethod]
        unsafe public static ATVar YSecurityVarsRemove(int argNum, ATVar* args)
        {
            try
            {
                // Removes variables scoped to securities.
                YVar.SecurityVarsRemove();
            }
            catch
            {
            }
            return ATVar.None;
        }

        /// <summary>Переменная привязанная к текущей акции. Трассировка.</summary>
        [ABMethod]
        unsafe public static ATVar YSecurityVarsTrace(int argNum, ATVar* args)
        {
            try
            {
                // Traces variables scoped to securities.
                YVar.SecurityVarsTrace();
            }
            catch
            {
            }
            return ATVar.None;
        }

        #region SecurityVarBT - Тестирование переменной привязанной к инструменту

        /// <summary>Тестирование переменной привязанной к инструменту. Возвращает имя переменной.</summary>
        /// <param name="secName">Имя акции.</param>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Имя переменной.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "secName")]
        [ABParameter(1, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YSecurityVarNameBT(int argNum, ATVar* args)
        {
            try
            {
                // The BT forms take the security name explicitly instead of using the current one.
                string res = YVar.SecurityVarNameBT(args[0].GetString(), args[1].GetString(), false);
                return new ATVar(res);
            }
            catch
            {
                return ATVar.None;
            }
        }

        /// <summary>Тестирование переменной привязанной к инструменту. Сохранение значения.</summary>
        /// <param name="secName">Имя акции.</param>
        /// <param name="varName">Имя переменной.</param>
        /// <param name="varValue">Значение.</param>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "secName")]
        [ABParameter(1, Type = ABParameterType.String, Description = "varName")]
        [ABParameter(2, Type = ABParameterType.Float, Description = "varValue")]
        unsafe public static ATVar YSecurityVarSetBT(int argNum, ATVar* args)
        {
            try
            {
                // The value is stored under the given security rather than the current one.
                YVar.SecurityVarSetBT(args[0].GetString(), args[1].GetString(), args[2].GetFloat());
            }
            catch
            {
            }
            return ATVar.None;
        }

        /// <summary>Тестирование переменной привязанной к инструменту. Получение значения.</summary>
        /// <param name="secName">Имя акции.</param>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Значение.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "secName")]
        [ABParameter(1, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YSecurityVarGetBT(int argNum, ATVar* args)
        {
            try
            {
                // Reads the numeric value for the given security.
                return new ATVar(YVar.SecurityVarGetBT(args[0].GetString(), args[1].GetString()));
            }
            catch
            {
                return ATVar.None;
            }
        }

        /// <summary>Тестирование переменной привязанной к инструменту. Сохранение текстового значения.</summary>
        /// <param name="secName">Имя акции.</param>
        /// <param name="varName">Имя переменной.</param>
        /// <param name="varValue">Значение текста.</param>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "secName")]
        [ABParameter(1, Type = ABParameterType.String, Description = "varName")]
        [ABParameter(2, Type = ABParameterType.String, Description = "varValue")]
        unsafe public static ATVar YSecurityVarSetTextBT(int argNum, ATVar* args)
        {
            try
            {
                // Text stored for the given security.
                YVar.SecurityVarSetTextBT(args[0].GetString(), args[1].GetString(), args[2].GetString());
            }
            catch
            {
            }
            return ATVar.None;
        }

        /// <summary>Тестирование переменной привязанной к инструменту. Получение текстового значения.</summary>
        /// <param name="secName">Имя акции.</param>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Значение текста.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "secName")]
        [ABParameter(1, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YSecurityVarGetTextBT(int argNum, ATVar* args)
        {
            try
            {
                return new ATVar(YVar.SecurityVarGetTextBT(args[0].GetString(), args[1].GetString()));
            }
            catch
            {
                return ATVar.None;
            }
        }

        #endregion

        #endregion

        #region ChartVar - Переменная привязанная к графику

        /// <summary>Переменная привязанная к текущему графику. Возвращает имя переменной.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Имя переменной.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YChartVarName(int argNum, ATVar* args)
        {
            try
            {
                // The name is scoped to the current chart.
                string res = YVar.ChartVarName(args[0].GetString(), false);
                return new ATVar(res);
            }
            catch
            {
                return ATVar.None;
            }
        }

        /// <summary>Переменная привязанная к текущему графику. Сохранение значения.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <param name="varValue">Значение.</param>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        [ABParameter(1, Type = ABParameterType.Float, Description = "varValue")]
        unsafe public static ATVar YChartVarSet(int argNum, ATVar* args)
        {
            try
            {
                // Stored for the current chart only.
                YVar.ChartVarSet(args[0].GetString(), args[1].GetFloat());
            }
            catch
            {
            }
            return ATVar.None;
        }

        /// <summary>Переменная привязанная к текущему графику. Получение значение.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Значение.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YChartVarGet(int argNum, ATVar* args)
        {
            try
            {
                // Read for the current chart only.
                return new ATVar(YVar.ChartVarGet(args[0].GetString()));
            }
            catch
            {
                return ATVar.None;
            }
        }

        /// <summary>Переменная привязанная к текущему графику. Сохранение текстового значения.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <param name="varValue">Значение текста.</param>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        [ABParameter(1, Type = ABParameterType.String, Description = "varValue")]
        unsafe public static ATVar YChartVarSetText(int argNum, ATVar* args)
        {
            try
            {
                // Text stored for the current chart.
                YVar.ChartVarSetText(args[0].GetString(), args[1].GetString());
            }
            catch
            {
            }
            return ATVar.None;
        }

        /// <summary>Переменная привязанная к текущему графику. Получение текстового значения.</summary>
        /// <param name="varName">Имя переменной.</param>
        /// <returns>Значение текста.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YChartVarGetText(int argNum, ATVar* args)
        {
            try
            {
                // Text read for the current chart.
                return new ATVar(YVar.ChartVarGetText(args[0].GetString()));
            }
            catch
            {
                return ATVar.None;
            }
        }

        /// <summary>Переменная привязанная к текущему графику. Удаление всех.</summary>
        [ABMethod]
        unsafe public static ATVar YChartVarsRemove(int argNum, ATVar* args)
        {
            try
            {
                // Removes variables scoped to charts.
                YVar.ChartVarsRemove();
            }
            catch
            {
            }
            return ATVar.None;
        }

        /// <summary>Переменная привязанная к текущему графику. Трассировка.</summary>
        [ABMethod]
        unsafe public static ATVar YChartVarsTrace(int argNum, ATVar* args)
        {
            try
            {
                // Traces variables scoped to charts.
                YVar.ChartVarsTrace();
            }
            catch
            {
            }
            return ATVar.None;
        }

        #endregion

        #region VarType - Тип переменной

        /// <summary>Тип переменной.</summary>
        /// <param name="varName">Имя переменной без префикса.</param>
        /// <returns>Тип переменной. Если переменная не существует -1.
        /// 0 - глобальная переменная, 1 - переменная инструмента, 2 - переменная графика.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YVarType(int argNum, ATVar* args)
        {
            try
            {
                // The result is a float code: -1 when absent, otherwise 0, 1 or 2 by scope.
                float res = YVar.VarType(args[0].GetString());
                return new ATVar(res);
            }
            catch
            {
                return ATVar.None;
            }
        }

        /// <summary>Тип переменной. Локализация в StaticVar.</summary>
        /// <param name="varName">Имя переменной без префикса.</param>
        /// <returns>Тип переменной. Если переменная не существует -1.
        /// 0 - глобальная переменная, 1 - переменная инструмента, 2 - переменная графика.</returns>
        [ABMethod, ABParameter(0, Type = ABParameterType.String, Description = "varName")]
        unsafe public static ATVar YStaticVarType(int argNum, ATVar* args)
        {
            try
            {
                // Same codes, but found by looking among static variables.
                float res = YVar.StaticVarType(args[0].GetString());
                return new ATVar(res);
            }
            catch
            {
                return ATVar.None;
            }
        }
        #endregion

        #endregion
    }
}
