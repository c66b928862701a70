namespace BraroRa.LDMS.Data
{
    /// <summary>
    /// A lookup value, such as a case status, grouped with the others of its kind by Code.
    /// </summary>
    public class TypeMaster
    {
        public int TypeMasterID { get; set; }
        public string Code { get; set; }
        public string TypeName { get; set; }
    }
}
