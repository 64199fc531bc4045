/*
 * Builds "#BACKUP" lines for four file kinds: the marker, a tab, a title, then fixed
 * pipe-separated patterns that differ per method. The title is the file name without its
 * extension, cut at the first "(" and trimmed.
 */
using System;

namespace Quanotra.Synchro.Model
{
    public class Constants
    {
        public static string SalxBackup(string salxPath)
        {
            // For "Shop (dd-dd-dddd ~ dd-dd-dddd).salx" the title is "Shop"; a name without "(" is
            // kept whole.
            string title = System.IO.Path.GetFileNameWithoutExtension(salxPath).Split("(")[0].Trim();
            return "#BACKUP\t" + title + "|%1.salx|%1.ecs/n";
        }

        public static string FacBackup(string facPath)
        {
            string title = System.IO.Path.GetFileNameWithoutExtension(facPath).Split("(")[0].Trim();
            return "#BACKUP\t" + title + "|%1.fac|%1.edb\\%1.fc/i|%1.ecf/n|%1.ecf /n|%1.edb\\%1.dbm|%1.edb\\%1.dbn|%1.edb\\%1.dba|%1.edb\\%1.dbc|%1.edb\\%1.dbf|bvrose.png/n|bvr.png/n|bpr-signatures.bmp/n|logo 2/n|logo pour en-tete/n|portrait/n|ddlsv-l.png/n|ddlsv-d.png/n|grand logo pour en-tete/n|logo pour entête/n";
        }

        public static string CrbBackup(string crbPath)
        {
            string title = System.IO.Path.GetFileNameWithoutExtension(crbPath).Split("(")[0].Trim();
            return "#BACKUP\t" + title + "|%1.crb|%1.ecb/n";
        }

        public static string CrxBackup(string crxPath)
        {
            string title = System.IO.Path.GetFileNameWithoutExtension(crxPath).Split("(")[0].Trim();
            return "#BACKUP\t" + title + "|%1.crx|%1.ecx/n";
        }

    }
}
