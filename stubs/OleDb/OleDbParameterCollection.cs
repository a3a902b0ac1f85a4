// Replacement for System.Data.OleDb's parameter list (stand-in for the Access database engine).
using System.Collections.Generic;

namespace System.Data.OleDb
{
    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public new OleDbParameter Add(OleDbParameter oParameter)
        {
            base.Add(oParameter);
            return oParameter;
        }

        public OleDbParameter AddWithValue(string sName, object oValue)
        {
            // The type is not used by SQLite, which keeps each value as given.
            return Add(new OleDbParameter(sName, OleDbType.VarWChar) { Value = oValue });
        }
    }
}
