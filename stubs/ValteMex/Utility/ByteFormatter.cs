// Stand-in for ValteMex.Common.Utility.ByteFormatter (the maker's common library): turns a byte
// count into text in byte or bit units, either scaled automatically to the largest unit that
// keeps the number at 1 or more, or in the unit the caller names.
using System;
using System.Globalization;

namespace ValteMex.Common.Utility
{
    public static class ByteFormatter
    {
        private static readonly string[] ByteUnits = { "B", "KB", "MB", "GB" };
        private static readonly string[] BitUnits = { "b", "Kb", "Mb", "Gb" };

        /// <summary>Scales the value automatically, in bytes or (displayBytes false) in bits.</summary>
        public static string Format(long value, DataType dataType, MeasurementType measurementType, bool displayBytes)
        {
            double step = Step(dataType);
            double amount = displayBytes ? value : value * 8d;
            int power = 0;
            while (power < ByteUnits.Length - 1 && Math.Abs(amount) >= step)
            {
                amount /= step;
                power++;
            }
            return Compose(amount, displayBytes, power, measurementType);
        }

        /// <summary>Shows the value in the given unit; Automatic scales it in bytes.</summary>
        public static string Format(long value, DataType dataType, UnitType units, MeasurementType measurementType)
        {
            bool bytes = true;
            int power;
            switch (units)
            {
                case UnitType.Automatic:
                    return Format(value, dataType, measurementType, true);
                case UnitType.KBytes: power = 1; break;
                case UnitType.MBytes: power = 2; break;
                case UnitType.GBytes: power = 3; break;
                case UnitType.Kilobits: power = 1; bytes = false; break;
                case UnitType.Megabits: power = 2; bytes = false; break;
                case UnitType.Gigabits: power = 3; bytes = false; break;
                default: power = 0; break;
            }
            double amount = (bytes ? value : value * 8d) / Math.Pow(Step(dataType), power);
            return Compose(amount, bytes, power, measurementType);
        }

        private static double Step(DataType dataType)
        {
            return dataType == DataType.NetPerformance ? 1000d : 1024d;
        }

        private static string Compose(double amount, bool bytes, int power, MeasurementType measurementType)
        {
            string unit = (bytes ? ByteUnits : BitUnits)[power];
            if (measurementType == MeasurementType.BytesRate)
                unit += bytes ? "/s" : "ps";
            return amount.ToString("#,##0.##", CultureInfo.CurrentCulture) + " " + unit;
        }
    }
}
