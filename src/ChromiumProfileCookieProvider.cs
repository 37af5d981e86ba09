/*
 * Points the shared SQLite cookie reader at the profile's Cookies database, table cookies, with
 * the host stored in host_key.
 */
using TorroVia.Core.Models.Cookies;
using CytaLin.Commons.Interfaces;
using System.IO;


namespace TorroVia.Chromium.Models
{
    public class ChromiumProfileCookieProvider : SqliteBasedProfileCookieProvider
    {
        public ChromiumProfileCookieProvider(string profilePath, ICytaLin log) : base(Path.Combine(profilePath, "Cookies"), "cookies", new ColumnNames() { Host = "host_key", }, log) { } 
    }
}
