/*
 * Plain settable data holder carrying an integer progress value and an exit code kept as text.
 */
using System;

namespace Torritix.DordeTor.Client.RenvoVex.Models
{
    public class EsupportProgressModel
    {
        public int Progress { get; set; }

        public string ExitCode { get; set; }
    }
}
