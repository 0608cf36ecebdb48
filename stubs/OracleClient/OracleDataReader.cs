// Stands in for System.Data.OracleClient.OracleDataReader and OracleLob: reads through a
// MySqlConnector reader; GetOracleLob hands a BLOB (or CLOB) column over as a readable stream.
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using MySqlConnector;

namespace System.Data.OracleClient
{
    /// <summary>
    /// Passes each call to one MySqlDataReader. Decimals from GetValue, GetValues and GetDecimal
    /// lose their trailing zeros, and Read and NextResult turn a MySqlException into an
    /// OracleException.
    /// </summary>
    public sealed class OracleDataReader : DbDataReader
    {
        private readonly MySqlDataReader inner;

        internal OracleDataReader(MySqlDataReader inner) { this.inner = inner; }

        public OracleLob GetOracleLob(int i)
        {
            object v = inner.GetValue(i);
            // A string (CLOB) becomes its UTF-16 little-endian bytes, so "ab" gives a Length of 4.
            // A byte array is used as it is, and DBNull or any other type gives an empty stream.
            return new OracleLob(v is string s ? Encoding.Unicode.GetBytes(s) : v as byte[] ?? new byte[0]);
        }

        public override object this[int ordinal] => inner[ordinal];
        public override object this[string name] => inner[name];
        public override int Depth => inner.Depth;
        public override int FieldCount => inner.FieldCount;
        public override bool HasRows => inner.HasRows;
        public override bool IsClosed => inner.IsClosed;
        public override int RecordsAffected => inner.RecordsAffected;
        public override bool GetBoolean(int ordinal) => inner.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => inner.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => inner.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => inner.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => inner.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => (decimal)AsOracleNumber(inner.GetDecimal(ordinal));
        public override double GetDouble(int ordinal) => inner.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override Type GetFieldType(int ordinal) => inner.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => inner.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => inner.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => inner.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => inner.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => inner.GetInt64(ordinal);
        // Oracle folds unquoted names to upper case, so result columns read as Oracle gives them.
        public override string GetName(int ordinal) => inner.GetName(ordinal).ToUpperInvariant();
        public override int GetOrdinal(string name) => inner.GetOrdinal(name);
        public override DataTable GetSchemaTable() => inner.GetSchemaTable();
        public override string GetString(int ordinal) => inner.GetString(ordinal);
        public override object GetValue(int ordinal) => AsOracleNumber(inner.GetValue(ordinal));

        public override int GetValues(object[] values)
        {
            int n = inner.GetValues(values);
            for (int i = 0; i < n; i++) values[i] = AsOracleNumber(values[i]);
            return n;
        }

        // An Oracle NUMBER keeps no trailing zeros (8, not 8.0 from a NUMBER(3,1) column).
        internal static object AsOracleNumber(object value) => value is decimal d ? d / 1.000000000000000000000000000000000m : value;
        public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
        public override bool NextResult() => OracleException.Wrap(() => inner.NextResult());
        public override bool Read() => OracleException.Wrap(() => inner.Read());
        public override void Close() => inner.Close();

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A LOB value read whole from the row: Length in bytes, Read from the start.</summary>
    public sealed class OracleLob : MemoryStream
    {
        internal OracleLob(byte[] value) : base(value, false) { }
    }
}
