/*
 * Fixed string identifiers exposed as static properties. GetPrivateKeys returns only NoId and
 * GestionPEId; Prefix and PrefixCurrency are not in the list.
 */
using System.Collections.Generic;

namespace Quanotra.Synchro.Model
{
    public class PrivateKeys
    {
        public static string NoId
        {
            get
            {
                return "@SyncNoId";
            }
        }

        public static string GestionPEId
        {
            get
            {
                return "@GestionPE";
            }
        }

        public static string Prefix
        {
            get
            {
                return "syn";
            }
        }

        public static string PrefixCurrency
        {
            get
            {
                return "tcc";
            }
        }

        //A list, to add or remove private keys
        public static List<string> GetPrivateKeys()
        {
            // A new list is built on each call, so a caller that adds or removes keys changes only
            // its own copy.
            return new List<string>()
            {
                NoId,
                GestionPEId
            };
        }
    }
}
