/*
 * Describes how to read a text point file of unknown layout: the column of each coordinate, the
 * decimal separator, and the column separator or fixed column widths. IsValid checks that
 * combination. GetSplitSettings turns the separators into a SplitSettings that is built once and
 * reused for every line. TextToSeparatedValues and LineToSeparatedValues split each line into
 * trimmed strings and then call the virtual ReadValuesFromSeparatedStrings, which subclasses
 * extend with more fields. SeparatorString gives display names for the separator choices.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace mm
{
    class UnknownPointFormatSettings
    {
        public int NColumn { get; set; } = -1;
        public int EColumn { get; set; } = -1;
        public int ZColumn { get; set; } = -1;

        /// <summary>
        /// No more than this many columns are ever considered.
        /// </summary>
        private int _maxcolumns = 10;
        /// <summary>
        /// In fixed-width mode the limit is the number of widths, so 3 widths give 3. This getter
        /// throws if FixedWidths is null in that mode.
        /// </summary>
        public int MaxColumns { get { return (this.ColumnSeparator == ColumnSeparators.FixedWidth) ? Math.Min(this._maxcolumns, this.FixedWidths.Length) : this._maxcolumns; } }

        public DecimalSeparators DecimalSeparator { get; set; }
        public ColumnSeparators ColumnSeparator { get; set; }
        public int[] FixedWidths { get; set; }

        public virtual bool IsValid(out bool[] usedcolumns)
        {
            bool isvalid = true;
            // Avoids MaxColumns when FixedWidths is null so the getter cannot throw.
            int maxcolumns = (this.FixedWidths == null) ? this._maxcolumns : this.MaxColumns;
            if (this.ColumnSeparator == ColumnSeparators.FixedWidth)
            {
                int n = this.FixedWidths == null ? 0 : this.FixedWidths.Length;
                // Fixed widths need between 2 and the column limit of entries, each at least 1,
                // and the usable column count shrinks to the number of widths.
                if (n < 2 || n > maxcolumns) isvalid = false;
                if (n < maxcolumns) maxcolumns = n;
                for (int i = 0; i < n; ++i) if (this.FixedWidths[i] < 1) isvalid = false;
            }
            // Rejects unknown separators and the one ambiguous pair, comma as both column and
            // decimal separator.
            isvalid = isvalid && this.ColumnSeparator != ColumnSeparators.Unknown && this.DecimalSeparator != DecimalSeparators.Unknown &&
                (this.ColumnSeparator != ColumnSeparators.Comma || (this.ColumnSeparator == ColumnSeparators.Comma && this.DecimalSeparator != DecimalSeparators.Comma));
            // Marks the columns already claimed, so N and E on the same column fail. For example,
            // N=0 with E=0 fails on E. The Z column is not checked here.
            usedcolumns = new bool[maxcolumns];

            int column; bool ok;

            // The range check comes before the array lookup, so out-of-range columns fail instead
            // of throwing.
            column = this.NColumn; ok = column > -1 && column < maxcolumns && !usedcolumns[column];
            if (ok) usedcolumns[column] = true; isvalid &= ok;

            column = this.EColumn; ok = column > -1 && column < maxcolumns && !usedcolumns[column];
            if (ok) usedcolumns[column] = true; isvalid &= ok;

            return isvalid;
        }

        public virtual string GetSettingsValueString() { return null; }

        public enum DecimalSeparators { Unknown = 0, Dot, Comma };
        /// <summary>
        /// These integer values are what the subclass writes into the settings string, so changing
        /// them changes stored strings.
        /// </summary>
        public enum ColumnSeparators { Unknown, Comma, Semicolon, Empty, Tab, FixedWidth = 9 };

        internal class SplitSettings
        {
            public bool FixedWidthSplit { get; set; }
            public bool EmptySplit { get; set; }
            public char[] Split { get; set; }
            public NumberFormatInfo NumFormat { get; set; }
        }
        public SplitSettings GetSplitSettings()
        {
            SplitSettings splitsettings = new SplitSettings();
            splitsettings.FixedWidthSplit = this.ColumnSeparator == ColumnSeparators.FixedWidth;
            splitsettings.EmptySplit = false;
            splitsettings.Split = new char[] { };
            if (!splitsettings.FixedWidthSplit)
            {
                if (ColumnSeparator == ColumnSeparators.Comma) splitsettings.Split = new char[] { ',' };
                else if (ColumnSeparator == ColumnSeparators.Semicolon) splitsettings.Split = new char[] { ';' };
                else if (ColumnSeparator == ColumnSeparators.Tab) splitsettings.Split = new char[] { '\t' };
                else splitsettings.EmptySplit = true;
            }

            // Built fresh rather than taken from the current culture, so parsing does not depend
            // on the machine's regional settings.
            splitsettings.NumFormat = new NumberFormatInfo();
            splitsettings.NumFormat.NumberDecimalSeparator = (DecimalSeparator == DecimalSeparators.Comma) ? "," : ".";
            splitsettings.NumFormat.NumberGroupSeparator = "";
            return splitsettings;
        }
        public static string SeparatorString(DecimalSeparators separator)
        {
            if (separator == DecimalSeparators.Dot) return "Piste";
            if (separator == DecimalSeparators.Comma) return "Pilkku";
            return "Tuntematon";
        }
        public static string SeparatorString(ColumnSeparators separator)
        {
            if (separator == ColumnSeparators.Comma) return SeparatorString(DecimalSeparators.Comma);
            if (separator == ColumnSeparators.Semicolon) return "Puolipiste";
            if (separator == ColumnSeparators.Empty) return "Väli";
            if (separator == ColumnSeparators.Tab) return "Sarkain";
            if (separator == ColumnSeparators.FixedWidth) return "Sarakeleveydet";
            return "Tuntematon";
        }

        /// <summary>
        /// A default instance has every ok flag false and Line null. The ok flags tell which values
        /// parsed.
        /// </summary>
        internal struct LineValues
        {
            public string[] Line;
            public double N, E, Z;
            public bool Nok, Eok, Zok;
            public string Number, Code;
            public bool Numberok;

            public byte R256, G256, B256;
            public double R1, G1, B1;
            public int RGB;
            public bool R256ok, G256ok, B256ok, R1ok, G1ok, B1ok, RGBok;
        }
        /// <summary>
        /// Lines are split on '\n' only, and the per-field Trim removes any trailing '\r'. Null
        /// text gives null. For a count of 1 or more the list has exactly count entries: extra
        /// lines are ignored and missing ones are padded with empty LineValues. For example, 3
        /// lines with count 5 give 3 parsed entries and 2 empty ones.
        /// </summary>
        public List<LineValues> TextToSeparatedValues(string txt, int count)
        {
            if (txt == null) return null;
            SplitSettings splitsettings = this.GetSplitSettings();
            List<LineValues> values = new List<LineValues>();

            string[] lines = txt.Split(new char[] { '\n' });
            foreach (string line in lines)
            {
                LineValues lineValues = this.LineToSeparatedValues(line, splitsettings);
                values.Add(lineValues);
                if (values.Count >= count) break;
            }
            while (values.Count < count) values.Add(new LineValues());
            return values;
        }
        public LineValues LineToSeparatedValues(string line, SplitSettings splitsettings)
        {
            string[] lineValues = this.LineToSeparatedStrings(line, splitsettings, this.FixedWidths);
            LineValues values = this.ReadValuesFromSeparatedStrings(lineValues, splitsettings.NumFormat);
            // Set afterwards because ReadValuesFromSeparatedStrings builds a new struct.
            values.Line = lineValues;
            return values;
        }
        /// <summary>
        /// Any exception while splitting, such as a null line or malformed quotes, yields an empty
        /// array, so every value on that line ends up not-ok.
        /// </summary>
        private string[] LineToSeparatedStrings(string line, SplitSettings splitsettings, int[] fixedwidths)
        {
            string[] lineValues = null;
            try
            {
                if (splitsettings.FixedWidthSplit)
                {
                    List<string> values = new List<string>();
                    if (fixedwidths != null)
                    {
                        int index = 0;
                        foreach (int width in fixedwidths)
                        {
                            // Each width takes up to that many characters from the current
                            // position. After the line runs out, the remaining widths give empty
                            // strings. For example, "abcde" with widths 2,2,4,3 gives "ab", "cd",
                            // "e", "".
                            int takeChars = Math.Min(line.Length - index, width);
                            values.Add(line.Substring(index, takeChars));
                            index += takeChars;
                            if (line.Length < index) break;
                        }
                    }
                    lineValues = values.ToArray();
                }
                else if (splitsettings.EmptySplit)
                {
                    // Empty entries are dropped, so a run of blanks counts as one separator.
                    lineValues = splitsettings.EmptySplit ? line.Split(splitsettings.Split, System.StringSplitOptions.RemoveEmptyEntries) : line.Split(splitsettings.Split);
                    for (int i = 0; i < lineValues.Length; ++i)
                    {
                        string val = lineValues[i];
                        // Strips one pair of surrounding double quotes. A lone quote character is
                        // kept because its length is 1.
                        if (val.Length > 1 && val.StartsWith("\"") && val.EndsWith("\"")) lineValues[i] = val.Substring(1, val.Length - 2);
                    }
                }
                else // Delimited with quotes
                {
                    // Comma, semicolon and tab go through TextFieldParser with quote handling, so
                    // a quoted field may contain the delimiter.
                    List<string> res = new List<string>();
                    StringReader reader = new StringReader(line);
                    using (TextFieldParser parser = new TextFieldParser(reader))
                    {
                        parser.TextFieldType = FieldType.Delimited;
                        parser.SetDelimiters(splitsettings.Split[0].ToString());
                        parser.HasFieldsEnclosedInQuotes = true;

                        while (!parser.EndOfData)
                        {
                            //Process row
                            string[] linefields = parser.ReadFields();
                            foreach (string field in linefields) res.Add(field.ToString());
                        }
                    }
                    lineValues = res.ToArray();
                }
                // Trimming applies to every split mode.
                for (int i = 0; i < lineValues.Length; ++i) lineValues[i] = lineValues[i].Trim();
            }
            catch
            {
                lineValues = new string[] { };
            }
            return lineValues;
        }
        /// <summary>
        /// A coordinate is set only when its column is assigned, within range and parses with the
        /// file's format. Otherwise the value stays 0.0 and its ok flag is false. For example,
        /// ["100.5","200","x"] with columns 0,1,2 gives N=100.5, E=200, and Z not ok.
        /// </summary>
        protected virtual UnknownPointFormatSettings.LineValues ReadValuesFromSeparatedStrings(string[] line, NumberFormatInfo numformat)
        {
            LineValues values = new LineValues();
            int maxindex = Math.Min(this.MaxColumns - 1, line.Length - 1);
            double val; int column;
            if (this.NColumn != -1) { column = this.NColumn; val = double.NaN; if (values.Nok = column <= maxindex && double.TryParse(line[column], NumberStyles.Number, numformat, out val)) values.N = val; }
            if (this.EColumn != -1) { column = this.EColumn; val = double.NaN; if (values.Eok = column <= maxindex && double.TryParse(line[column], NumberStyles.Number, numformat, out val)) values.E = val; }
            if (this.ZColumn != -1) { column = this.ZColumn; val = double.NaN; if (values.Zok = column <= maxindex && double.TryParse(line[column], NumberStyles.Number, numformat, out val)) values.Z = val; }
            return values;
        }
    }
}
