// Replacement for System.Data.OleDb's type names (stand-in for the Access database engine): the
// members this program uses. SQLite stores each value as given.
namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer = 3,
        VarWChar = 202,
        LongVarWChar = 203
    }
}
