// Replacement for System.Data.OleDb's parameter (stand-in for the Access database engine): a
// name, a type and a value; the command binds parameters by position, as OLE DB does.
namespace System.Data.OleDb
{
    public class OleDbParameter
    {
        public OleDbParameter(string sName, OleDbType oType)
        {
            ParameterName = sName;
            OleDbType = oType;
        }

        public OleDbParameter(string sName, OleDbType oType, int iSize)
            : this(sName, oType)
        {
            Size = iSize;
        }

        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public int Size { get; set; }
        public object Value { get; set; }
    }
}
