// Replacement for System.Data.OleDb's data reader (stand-in for the Access database engine): it
// hands every call to the SQLite reader underneath.
using System;
using System.Collections;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbDataReader : DbDataReader
    {
        private readonly SqliteDataReader _Inner;

        internal OleDbDataReader(SqliteDataReader oInner)
        {
            _Inner = oInner;
        }

        public override object this[int ordinal] { get { return _Inner[ordinal]; } }
        public override object this[string name] { get { return _Inner[name]; } }
        public override int Depth { get { return _Inner.Depth; } }
        public override int FieldCount { get { return _Inner.FieldCount; } }
        public override bool HasRows { get { return _Inner.HasRows; } }
        public override bool IsClosed { get { return _Inner.IsClosed; } }
        public override int RecordsAffected { get { return _Inner.RecordsAffected; } }
        public override bool GetBoolean(int ordinal) { return _Inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return _Inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _Inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return _Inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _Inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        /// <summary>
        /// Gives SQLite's declared column type name, unlike System.Data.OleDb, which gives OLE DB
        /// type names such as DBTYPE_I4.
        /// </summary>
        public override string GetDataTypeName(int ordinal) { return _Inner.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return _Inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return _Inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return _Inner.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return _Inner.GetEnumerator(); }
        public override Type GetFieldType(int ordinal) { return _Inner.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return _Inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return _Inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return _Inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return _Inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return _Inner.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return _Inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _Inner.GetOrdinal(name); }
        public override DataTable GetSchemaTable() { return _Inner.GetSchemaTable(); }
        public override string GetString(int ordinal) { return _Inner.GetString(ordinal); }
        public override object GetValue(int ordinal) { return _Inner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return _Inner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return _Inner.IsDBNull(ordinal); }
        public override bool NextResult() { return _Inner.NextResult(); }
        public override bool Read() { return _Inner.Read(); }
        public override void Close() { _Inner.Close(); }
    }
}
