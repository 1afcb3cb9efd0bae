/*
 * Wraps a DateTime. Methods that produce a date return a new CDateTime, while the public
 * m_objCalendar field can still be reassigned directly. Instances can be built from calendar
 * fields, a DateTime, another CDateTime, or a tick count. Tick counts are clamped to the DateTime
 * range and can optionally be converted from UTC to local time.
 */
using System;
using System.Diagnostics;

namespace com.dynamsoft.CSharpJavaMerger.Framework
{
    public class CDateTime
    {
        public static CDateTime GetMaxValue()
        {
            return new CDateTime(GetDateTimeMaxValue());
        }

        public static CDateTime GetMinValue()
        {
            return new CDateTime(GetDateTimeMinValue());
        }
        public DateTime m_objCalendar = new DateTime();

        private CDateTime()
        {
            m_objCalendar = new DateTime();
        }

        public CDateTime(DateTime objCalendar)
        {
            m_objCalendar = objCalendar;
        }

        public CDateTime(Int32 year, Int32 month, Int32 day)
        {
            m_objCalendar = new DateTime(year, month, day);
        }

        public CDateTime(Int32 year, Int32 month, Int32 day, Int32 hour, Int32 minute, Int32 second)
        {
            m_objCalendar = new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Ticks outside DateTime.MinValue to MaxValue trip a debug assertion and are clamped, so
        /// the DateTime constructor always gets an in-range value. With bUtcTicks set, the ticks
        /// are read as UTC and converted to local time. Otherwise they are kept as given, with
        /// Unspecified kind.
        /// </summary>
        public CDateTime(Int64 ticks, Boolean bUtcTicks)
        {
            m_objCalendar = new DateTime();
            if (ticks < DateTime.MinValue.Ticks)
            {
                Debug.Assert(false);
                ticks = DateTime.MinValue.Ticks;
            }
            if (ticks > DateTime.MaxValue.Ticks)
            {
                Debug.Assert(false);
                ticks = DateTime.MaxValue.Ticks;
            }
            if (bUtcTicks == false)
            {
                m_objCalendar = new DateTime(ticks);
            }
            else
            {
                m_objCalendar = new DateTime(ticks, DateTimeKind.Utc).ToLocalTime();
            }
        }

        /// <summary>
        /// Only the ticks are copied, so the copy has Unspecified kind even when the source was
        /// Local or Utc.
        /// </summary>
        public CDateTime(CDateTime objDateTime)
        {
            m_objCalendar = new DateTime(objDateTime.m_objCalendar.Ticks);
        }

        private static DateTime GetDateTimeMinValue()
        {
            return DateTime.MinValue;
        }

        private static DateTime GetDateTimeMaxValue()
        {
            return DateTime.MaxValue;
        }

        public DateTime GetValue()
        {
            return m_objCalendar;
        }

        /// <summary>
        /// DateTime.Parse uses the current culture, so the accepted formats depend on the machine.
        /// Unparseable text throws FormatException.
        /// </summary>
        public static CDateTime Parse(CString strDateTime)
        {
            return new CDateTime(DateTime.Parse(strDateTime.GetValue()));
        }

        public override String ToString()
        {
            return m_objCalendar.ToString();
        }

        /// <summary>
        /// Every S becomes f, the .NET fraction-of-second specifier, so "HH:mm:ss.SSS" formats as
        /// "HH:mm:ss.fff". An S inside quoted literal text is replaced as well.
        /// </summary>
        public CString ToString(CString strFormat)
        {
            Debug.Assert(strFormat != null);
            CString temp = strFormat.Replace("S", "f");
            return new CString(m_objCalendar.ToString(temp.GetValue()));
        }

        /// <summary>
        /// DateTime.Now ticks are already local, so they are passed as not UTC and stay
        /// unconverted.
        /// </summary>
        public static CDateTime GetNow()
        {
            return new CDateTime(DateTime.Now.Ticks, false);
        }

        public Int64 GetTicks()
        {
            return m_objCalendar.Ticks;
        }

        public CDateTime GetDate()
        {
            return new CDateTime(m_objCalendar.Date);
        }

        /// <summary>
        /// ToUniversalTime treats Unspecified values as local time; that is the kind the tick and
        /// copy constructors produce.
        /// </summary>
        public CDateTime ToUniversalTime()
        {
            return new CDateTime(m_objCalendar.ToUniversalTime());
        }

        /// <summary>
        /// AddYears and AddMonths clamp the day to the length of the target month. For example, 31
        /// January plus one month gives 28 or 29 February.
        /// </summary>
        public CDateTime AddYears(Int32 iYear)
        {
            return new CDateTime(m_objCalendar.AddYears(iYear));
        }

        public CDateTime AddMonths(Int32 iMonth)
        {
            return new CDateTime(m_objCalendar.AddMonths(iMonth));
        }

        public CDateTime AddDays(Double Day)
        {
            return new CDateTime(m_objCalendar.AddDays(Day));
        }

        public CDateTime AddHours(Double lHour)
        {
            return new CDateTime(m_objCalendar.AddHours(lHour));
        }

        public CDateTime AddMinutes(Double lMinute)
        {
            return new CDateTime(m_objCalendar.AddMinutes(lMinute));
        }

        public CDateTime AddSeconds(Double lSecond)
        {
            return new CDateTime(m_objCalendar.AddSeconds(lSecond));
        }

        public Int32 GetYear()
        {
            return m_objCalendar.Year;
        }

        public Int32 GetMonth()
        {
            return m_objCalendar.Month;
        }

        public Int32 GetDayOfMonth()
        {
            return m_objCalendar.Day;
        }

        public Int32 GetDayOfYear()
        {
            return m_objCalendar.DayOfYear;
        }

        public Int32 GetHour()
        {
            return m_objCalendar.Hour;
        }

        public Int32 GetMinute()
        {
            return m_objCalendar.Minute;
        }

        public Int32 GetSecond()
        {
            return m_objCalendar.Second;
        }

        public Int32 GetMillisecond()
        {
            return m_objCalendar.Millisecond;
        }
    }
}
