using System;

namespace GarteNo.Utils
{
    /// <summary>Функции преобразования времени и даты.</summary>
    public static class YDateTime
    {
        /// <summary>Преобразует номер времени GarteNo в секунды текущего дня.</summary>
        /// <param name="timeNum">Номер времени.</param>
        /// <returns>Секунды текущего дня.</returns>
        public static float TimeNumToSec(float timeNum)
        {
            // FLOAT_NULL stands for "now": the current time of day in whole seconds.
            float res;

            if(timeNum == YFloat.FLOAT_NULL)
            {
                res = (float)Math.Truncate(DateTime.Now.TimeOfDay.TotalSeconds);
            }
            else
            {
                // Извлекаем значения в случае корректного номера
                int timeNumInt = (int)(timeNum / 10000);
                // The hour is the part above 10000. For example, 143005 gives hour 14.
                int hour = timeNumInt;
                // Subtracting the hours leaves mmss. For example, (143005 - 140000) / 100 gives
                // minute 30.
                int minute = (int)((timeNum - timeNumInt * 10000) / 100);
                // Casting before the modulo drops any fraction. For example, 143005 gives second
                // 5.
                int second = (int)timeNum % 100;

                // Корректность номера
                if(hour >= 0 && hour <= 23 && minute >= 0 && minute <= 59 && second >= 0 && second <= 59)
                {
                    /// <remarks>Формат 23:59:59 == 23 * 3600 + 59 * 60 + 59 == 82800 + 3540 + 59 == 86399.</remarks>
                    res = hour * 3600 + minute * 60 + second;
                }
                else
                {
                    // Out-of-range parts, including a negative number, give FLOAT_NULL rather than
                    // a wrapped value.
                    res = YFloat.FLOAT_NULL;
                }
            }

            // For example, 143005 gives 14*3600 + 30*60 + 5 = 52205.
            return (res);
        }

        /// <summary>Преобразует количество секунт в номер времени GarteNo.</summary>
        /// <param name="seconds">Количество секунд.</param>
        /// <returns>Номер секунд.</returns>
        public static float SecToTimeNum(float seconds)
        {
            // Only 0–86399 is allowed, one day less one second; anything else gives FLOAT_NULL.
            if(seconds == YFloat.FLOAT_NULL || seconds > 86399 || seconds < 0)
            {
                return YFloat.FLOAT_NULL;
            }
            else
            {
                // Fractions of a second are truncated.
                int intSeconds = (int)seconds;
                int hour = intSeconds / 3600;
                int minutes = (intSeconds - hour * 3600) / 60;
                int rm = intSeconds - hour * 3600 - minutes * 60;
                // For example, 52205 gives hour 14, minutes 30 and 5 left over, so 143005.
                return (hour * 10000 + minutes * 100 + rm);
            }
        }

        /// <summary>Преобразует строку с датой в номер даты GarteNo.</summary>
        /// <param name="dateStr">Строковое значение даты (yyyymmdd, mm/dd/yyyy или yyyy/mm/dd).</param>
        /// <returns>Номер даты GarteNo.</returns>
        public static float StrToDateNum(string dateStr)
        {
            // FLOAT_NULL is the result for any input that is rejected.
            float res = YFloat.FLOAT_NULL;

            // The catch deals with a null string and non-numeric parts in the split form.
            try
            {
                // Число в формате yyyymmdd
                int dateInt;
                // A plain integer is read as yyyymmdd.
                if (int.TryParse(dateStr, out dateInt))
                {
                    int year = dateInt / 10000;
                    int month = dateInt / 100 % 100;
                    int day = dateInt % 100;

                    // Корректность даты
                    if (!(month > 12 || day > 31 || year > 2099 || month == 0 || day == 0 || year < 1900
                        || DateTime.DaysInMonth(year, month) < day))
                    {
                        // The GarteNo date number is yyyymmdd minus 19000000. For example,
                        // 20240315 gives 1240315.
                        res = dateInt - 19000000;
                    }
                }
                else
                {
                    // Only strings over 10 characters are trimmed; shorter ones are checked
                    // without trimming.
                    if (dateStr.Length > 10)
                    {
                        dateStr = dateStr.Trim();
                    }

                    // The slash form needs exactly three parts of at most 10 characters in all.
                    string[] parts = dateStr.Split('/');
                    if (dateStr.Length <= 10 && parts.Length == 3)
                    {
                        int month = int.Parse(parts[0]);
                        int day = int.Parse(parts[1]);
                        int year = int.Parse(parts[2]);

                        // Формат yyyy/mm/dd
                        if (month >= 1900)
                        {
                            // A first part of 1900 or more is taken as a year, so the parts rotate
                            // into year, month, day.
                            int first = month;
                            month = day;
                            day = year;
                            year = first;
                        }

                        // Корректность даты
                        if (month <= 12 && day <= 31 && year <= 2099 && month >= 1 && day >= 1 && year >= 1900
                            && DateTime.DaysInMonth(year, month) >= day)
                        {
                            // For example, 03/15/2024 gives (124*100 + 3)*100 + 15 = 1240315.
                            res = ((year - 1900) * 100 + month) * 100 + day;
                        }
                    }
                }
            }
            catch
            {
                // Also taken when DaysInMonth throws on an out-of-range year or month.
                res = YFloat.FLOAT_NULL;
            }
            return res;
        }

        /// <summary>Преобразует строку с временем в формате GarteNo в номер времени в дату GarteNo.</summary>
        /// <param name="timeStr">Строковое значение времени.</param>
        /// <returns>Номер времени GarteNo.</returns>
        public static float StrToTimeNum(string timeStr)
        {
            // The result is HHMMSS as a number, or FLOAT_NULL.
            float res;

            // Номер
            float timeNum;
            // Numeric text is read as an HHMMSS number first.
            if (float.TryParse(timeStr, out timeNum))
            {
                // Если не так, то неправильный номер времени
                if (timeNum < 0 || timeNum >= 240000)
                {
                    // Anything outside 0 to 235959 is rejected.
                    return (YFloat.FLOAT_NULL);
                }
                else
                {
                    // Извлекаем значения в случае корректного номера
                    int timeNumInt = (int)(timeNum / 10000);
                    int hour = timeNumInt;
                    // The int cast comes before / and %, so any fraction is dropped.
                    int minute = (int)timeNum / 100 % 100;
                    int second = (int)timeNum % 100;

                    // Корректность номера
                    if (hour > 23 || minute > 59 || second > 59)
                    {
                        return (YFloat.FLOAT_NULL);
                    }
                    else
                    {
                        // The parts are put back together, so a fractional input comes out whole.
                        res = (hour * 100 + minute) * 100 + second;
                    }
                }
            }
            else
            {
                TimeSpan time;
                // Otherwise a TimeSpan form such as 14:30:05 is tried.
                if(TimeSpan.TryParse(timeStr, out time))
                {
                    // Если не так, то неправильный номер времени
                    if (time.TotalDays >= 1 || time.TotalDays < 0)
                    {
                        // Only times inside one day, 0 to under 24 h, are accepted.
                        return (YFloat.FLOAT_NULL);
                    }
                    else
                    {
                        // Whole hours, minutes and seconds; any milliseconds are dropped.
                        res = (time.Hours * 100 + time.Minutes) * 100 + time.Seconds;
                    }
                }
                else
                {
                    // Неправильный формат времени
                    return (YFloat.FLOAT_NULL);
                }
            }

            return (res);
        }

        /// <summary>Преобразует номер даты GarteNo в строку.</summary>
        /// <param name="dateNum">Номер даты GarteNo.</param>
        /// <returns>Строковое значение даты.</returns>
        public static string DateNumToStr(float dateNum)
        {
            // The number is split back into parts; no range check is done. For example, 1240315
            // gives year 2024.
            int year = (int)dateNum / 10000 + 1900;
            int month = (int)dateNum / 100 % 100;
            int day = (int)dateNum % 100;
            // mm/dd/yyyy
            return (month.ToString("D2") + "/" + day.ToString("D2") + "/" + year.ToString("D2"));
        }

        /// <summary>Преобразует номер времени GarteNo в строку.</summary>
        /// <param name="timeNum">Номер времени GarteNo.</param>
        /// <returns>Строковое значение времени.</returns>
        public static string TimeNumToStr(float timeNum)
        {
            // No range check or FLOAT_NULL handling; the parts are split arithmetically. For
            // example, 143005 gives 14:30:05.
            int hour = (int)(timeNum / 10000), 
                minute = (int)(timeNum / 100) % 100, 
                second = (int)timeNum % 100;

            return (hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2"));
        }
    }
}
