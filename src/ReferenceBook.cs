/*
 * A dated, tagged note whose key, RefID, the context names explicitly.
 */
using System;

namespace BraroRa.LDMS.Data
{
    public class ReferenceBook
    {
        public int RefID { get; set; }
        public string Notes { get; set; }
        public string Tags { get; set; }
        public Nullable<System.DateTime> RefDate { get; set; }
    }
}
