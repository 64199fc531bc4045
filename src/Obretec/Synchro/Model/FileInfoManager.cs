/*
 * Reads file names that carry a "(dd-dd-dddd ~ dd-dd-dddd)" marker. ExtractMainFile maps a
 * companion file to its main file name by swapping the extension. ExtractLongFileRange turns the
 * two dates into a DateRange, which FileInfo.DateRange reads.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Obretec.Synchro.Model
{
    public class FileInfoManager
    {
        public static string ExtractMainFile(string filePath)
        {
            string extension = "";
            // The switch is case-sensitive, so ".ECF" or any unlisted extension falls to default
            // and ends in "".
            switch (System.IO.Path.GetExtension(filePath))
            {
                case ".ecf": extension = ".fac"; break;
                case ".ecs": extension = ".salx"; break;
                case ".cre": return filePath; // if file is already "main", no need to extract.
                default: break;
            }

            if (!string.IsNullOrWhiteSpace(extension))
            {

                // Group 1 is everything before " (", so "Shop (dd-dd-dddd ~ dd-dd-dddd).ecf"
                // becomes "Shop.fac". The space before "(" is required.
                Regex regex = new Regex("(.*) [(]\\d\\d-\\d\\d-\\d\\d\\d\\d ~ \\d\\d-\\d\\d-\\d\\d\\d\\d[)].*");  // Long File
                Match match = regex.Match(filePath);
                if (match.Success)
                {
                    if (match.Groups.Count >= 2)
                    {
                        string mainFileName = match.Groups[1].Value + extension;
                        return mainFileName;
                    }
                }
            }

            return "";
        }

        public static DateRange ExtractLongFileRange(string fileName)
        {
            // Unlike ExtractMainFile, no space is needed before "(". The captured group holds
            // "dd-dd-dddd ~ dd-dd-dddd".
            Regex regex = new Regex(".*[(](\\d\\d-\\d\\d-\\d\\d\\d\\d ~ \\d\\d-\\d\\d-\\d\\d\\d\\d)[)].*");
            Match match = regex.Match(fileName);

            string dateRange = "";
            if (match.Success)
            {
                if (match.Groups.Count >= 2)
                {
                    dateRange = match.Groups[1].Value;
                }
                else
                {
                    return new DateRange();
                }
            }
            else
            {
                return new DateRange();
            }

            string[] dates = dateRange.Split("~").Select(s => s.Split(")")[0].Trim()).ToArray();
            // Each date is in day-month-year order, so index 2 is the year. The values are not
            // checked, so day 31 of month 02 is kept as is.
            int[] d1 = dates[0].Split('-').Select(v => int.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            int[] d2 = dates[1].Split('-').Select(v => int.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

            Date firstDate = new Date(d1[2], d1[1], d1[0]);
            Date lastDate = new Date(d2[2], d2[1], d2[0]);

            return new DateRange(firstDate, lastDate);
        }
    }
}
