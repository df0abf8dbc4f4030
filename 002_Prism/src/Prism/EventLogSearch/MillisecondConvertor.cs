/*
 * Turns an hour or minute interval into whole milliseconds. The two static factories call the
 * private constructor, which picks the calculation. The hour path has a five-minute floor, and
 * either path leaves the 24-hour default when the result does not fit in an int.
 */
using System;

namespace Prism.EventLogSearch
{
    public class MillisecondConvertor
    {
        enum ConvertFrom
        {
            Hours,
            Minutes
        }

        private float _interval = 24;
        /// <summary>
        /// Default of 24 hours, 86,400,000 ms, which is kept when conversion overflows.
        /// </summary>
        private int _value = 24 * 3600 * 1000;

        public int Value
        {
            get
            {
                return _value;
            }
        }

        private float _oneHrMillSec = 1000 * 60 * 60;
        private float _oneMinMillSec = 1000 * 60;

        private MillisecondConvertor(ConvertFrom type,float value)
        {
            _interval = value;

            switch (type)
            {
                case ConvertFrom.Hours:
                    CalculateHoursInMillisecond();
                    break;
                case ConvertFrom.Minutes:
                    CalculateMinutesInMillisecond();
                    break;
            }

        }

        public static MillisecondConvertor GetMillisecondConvertorFromHours(float value)
        {
            return new MillisecondConvertor(ConvertFrom.Hours, value);
        }

        public static MillisecondConvertor GetMillisecondConvertorFromMinutes(float value)
        {
            return new MillisecondConvertor(ConvertFrom.Minutes, value);
        }

        private void CalculateHoursInMillisecond()
        {
            float totalms = _interval * _oneHrMillSec;
            // Hour intervals below five minutes are raised to 300,000 ms; 0.05 hours gives 180,000
            // ms and becomes 300,000.
            if (totalms < (5*_oneMinMillSec))
            {
                _value = Convert.ToInt32(5*_oneMinMillSec);
                return;
            }
            try
            {
                // Convert.ToInt32 throws OverflowException past int.MaxValue (about 596.5 hours);
                // the empty catch then leaves _value unchanged.
                _value = Convert.ToInt32(totalms);
            }
            catch
            {
            }
        }

        private void CalculateMinutesInMillisecond()
        {
            // No lower bound here, so 0 minutes gives 0 ms, and large values overflow into the
            // empty catch just as the hour path does.
            float totalms = _interval * _oneMinMillSec;
            try
            {
                _value = Convert.ToInt32(totalms);
            }
            catch
            {
            }
        }
    }
}
