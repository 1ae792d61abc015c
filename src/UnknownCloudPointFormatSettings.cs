/*
 * Adds color columns for point clouds to the point-file column settings, either as 0–255 byte
 * channels or as 0–1 fractions. Constructed with valid=true, it describes a default layout: N, E
 * and Z in columns 0–2, byte RGB in columns 3–5, blank-separated, dot decimals.
 * GetSettingsValueString serializes the layout after a version number.
 * ReadValuesFromSeparatedStrings extends the base parsing of one split line with the color
 * channels, falling back to mid values when a channel is missing or unreadable.
 */
using System;
using System.Globalization;
using System.Text;

namespace mm
{
    class UnknownCloudPointFormatSettings : UnknownPointFormatSettings
    {
        /// <summary>
        /// A value of -1 means the channel has no column; either the byte set or the fraction set,
        /// or both, may be assigned.
        /// </summary>
        public int R256Column { get; set; } = -1;
        public int G256Column { get; set; } = -1;
        public int B256Column { get; set; } = -1;
        public int R1Column { get; set; } = -1;
        public int G1Column { get; set; } = -1;
        public int B1Column { get; set; } = -1;

        public UnknownCloudPointFormatSettings(bool valid)
        {
            // With valid=false all columns stay -1 and both separators stay at their zero value,
            // Unknown, so IsValid fails.
            if (valid)
            {
                this.NColumn = 0;
                this.EColumn = 1;
                this.ZColumn = 2;
                this.R256Column = 3;
                this.G256Column = 4;
                this.B256Column = 5;
                this.ColumnSeparator = ColumnSeparators.Empty;
                this.DecimalSeparator = DecimalSeparators.Dot;
                // An empty array rather than null, so MaxColumns and IsValid take the non-null
                // path.
                this.FixedWidths = new int[] { };
            }
        }
        public static bool TryGetUnknownCloudPointFormatSettings(string settingsvaluestring, out UnknownCloudPointFormatSettings settings, out string msg)
        {
            settings = null;
            msg = null;
            return false;
        }
        private static int _currentVersion = 1;
        public static int CurrentVersion { get { return _currentVersion; } }
        public override string GetSettingsValueString()
        {
            bool[] usedcolumns;
            // Validation is the inherited IsValid, which checks only the separators and the N and
            // E columns; an invalid layout gives null.
            if (!this.IsValid(out usedcolumns)) return null;

            StringBuilder sb = new StringBuilder();
            // The field order is version, N, E, Z, R256, G256, B256, R1, G1, B1, decimal enum
            // value, column enum value, then any widths. The default valid layout gives
            // "1,0,1,2,3,4,5,-1,-1,-1,1,3".
            sb.Append(CurrentVersion.ToString()); sb.Append(",");
            sb.Append(this.NColumn.ToString()); sb.Append(",");
            sb.Append(this.EColumn.ToString()); sb.Append(",");
            sb.Append(this.ZColumn.ToString()); sb.Append(",");
            sb.Append(this.R256Column.ToString()); sb.Append(",");
            sb.Append(this.G256Column.ToString()); sb.Append(",");
            sb.Append(this.B256Column.ToString()); sb.Append(",");
            sb.Append(this.R1Column.ToString()); sb.Append(",");
            sb.Append(this.G1Column.ToString()); sb.Append(",");
            sb.Append(this.B1Column.ToString()); sb.Append(",");
            sb.Append(((int)this.DecimalSeparator).ToString()); sb.Append(",");
            sb.Append(((int)this.ColumnSeparator).ToString());
            if (this.FixedWidths != null)
                for (int i = 0; i < this.FixedWidths.Length; ++i) { sb.Append(","); sb.Append(this.FixedWidths[i].ToString()); }
            return sb.ToString();
        }
        protected override UnknownPointFormatSettings.LineValues ReadValuesFromSeparatedStrings(string[] line, NumberFormatInfo numformat)
        {
            LineValues values = base.ReadValuesFromSeparatedStrings(line, numformat);
            // Bounding the index by both MaxColumns and the real field count turns short lines
            // into not-ok channels instead of index exceptions.
            int maxindex = Math.Min(this.MaxColumns - 1, line.Length - 1);
            byte val8; int column;
            // byte.TryParse accepts only whole numbers 0–255 in the current culture. On failure
            // the channel is 127 and its ok flag is false.
            column = this.R256Column; val8 = 127; values.R256ok = column > -1 && column <= maxindex && byte.TryParse(line[column], out val8); values.R256 = values.R256ok ? val8 : (byte)127;
            column = this.G256Column; val8 = 127; values.G256ok = column > -1 && column <= maxindex && byte.TryParse(line[column], out val8); values.G256 = values.G256ok ? val8 : (byte)127;
            column = this.B256Column; val8 = 127; values.B256ok = column > -1 && column <= maxindex && byte.TryParse(line[column], out val8); values.B256 = values.B256ok ? val8 : (byte)127;
            double val1;
            // Fractions use the file's number format and must lie in [0,1]. For example, "1.2"
            // parses but fails the range check, giving R1 = 0.5 and R1ok = false.
            column = this.R1Column; val1 = 0.5; values.R1ok = column > -1 && column <= maxindex && double.TryParse(line[column], NumberStyles.Number, numformat, out val1) && val1 >= 0.0 && val1 <= 1.0; values.R1 = values.R1ok ? val1 : 0.5;
            column = this.G1Column; val1 = 0.5; values.G1ok = column > -1 && column <= maxindex && double.TryParse(line[column], NumberStyles.Number, numformat, out val1) && val1 >= 0.0 && val1 <= 1.0; values.G1 = values.G1ok ? val1 : 0.5;
            column = this.B1Column; val1 = 0.5; values.B1ok = column > -1 && column <= maxindex && double.TryParse(line[column], NumberStyles.Number, numformat, out val1) && val1 >= 0.0 && val1 <= 1.0; values.B1 = values.B1ok ? val1 : 0.5;
            return values;
        }
    }
}
