/*
 * Turns the connection string that MdbEngine reports into an Entity Framework connection string
 * that uses the BroadcastDbContext model and the SqlClient provider. An empty source gives true
 * with a null result, and any exception gives false.
 */
using System;
using System.Linq;
using Solrovan.Sys;

namespace DJinUtils.Helpers
{
    public static class DjinConnectionStringHelper
    {
        public static bool TryGetEFConnectionString(out string result)
        {
            result = null;
            try
            {
                var oleConnectionString = MdbEngine.GetDbConnectionString(DB_STR_TYPE.DST_BRDRW);

                // Callers must check result as well as the return value, since this path succeeds
                // with result still null.
                if (string.IsNullOrEmpty(oleConnectionString))
                    return true;

                // Keys are lowercased so matching ignores case, while values keep their case; each
                // element is split at its first '=' only, so a value containing '=' stays whole.
                var oleConnectionStringElements = oleConnectionString.Split(';').Select(x => x.Split(new[] { '=' }, 2)).ToList();
                oleConnectionStringElements.ForEach(x => x[0] = x[0].ToLower());

                // First throws when a key is absent, so all five keys are required; a key written
                // without '=' also throws at [1], and both cases end in the catch.
                var server = oleConnectionStringElements.First(x => x[0] == "server")[1];
                var database = oleConnectionStringElements.First(x => x[0] == "database")[1];
                var user = oleConnectionStringElements.First(x => x[0] == "user id")[1];
                var pass= oleConnectionStringElements.First(x => x[0] == "pwd")[1];
                var trusted = oleConnectionStringElements.First(x => x[0] == "trusted_connection")[1];


                // For example, "Server=S1;Database=D;User ID=u;Pwd=p;Trusted_Connection=no" yields
                // a provider connection string of data source=S1;initial catalog=D;User
                // ID=u;Password=p;Trusted_Connection=no;MultipleActiveResultSets=True;App=EntityFramework.
                result =
                @"metadata=res://*/Contexts.BroadcastDbContext.csdl|res://*/Contexts.BroadcastDbContext.ssdl|res://*/Contexts.BroadcastDbContext.msl;provider=System.Data.SqlClient;provider connection string=""data source=" +
                server + ";initial catalog=" + database + ";User ID=" + user + ";Password=" + pass + ";Trusted_Connection=" + trusted + ";MultipleActiveResultSets=True;App=EntityFramework\"";

                return true;
            }
            catch (Exception)
            {
                // The exception is swallowed and result stays null.
                return false;
            }
        }
    }
}
